/*
 * NUnit tests send requests through writeObjectOut, keyed by function number (xtlb), with a
 * querycondition document. They then check the reply text or count rows in the database. The
 * fixture setup inserts one user with a hashed password, that user's Parter row and one Popedom
 * grant; the principal, login and station tests depend on these rows. The write tests build values
 * from the function number and field name so each record can be found again. The case tests chain
 * adds, updates and reads on AJ, and the vehicle tests check the rows returned for plate queries.
 */
using System;
using JCXT.DAL;
using NUnit.Framework;

[TestFixture]
public class Tests
{
    private TmriOutAccess service = new TmriOutAccess();

    private string Call(string xtlb, string fields)
    {
        // Wraps fields in the request layout that Interforce reads. The second and third arguments
        // are passed empty.
        return service.writeObjectOut(xtlb, "", "", "<?xml version='1.0' encoding='gbk'?><root><querycondition>" + fields + "</querycondition></root>");
    }

    private int Count(string sql)
    {
        return Convert.ToInt32(DbHelper.Query(sql).Tables[0].Rows[0][0]);
    }

    [TestFixtureSetUp]
    public void AddUser()
    {
        // The stored Password comes from HashPassword with a fresh salt, so it differs on each run
        // and can only be checked through login. MJ 510001 and StationCode S09 feed the station
        // test, and ParterID D2 points to the Parter row below.
        DbHelper.Execute("insert into Users (ID, User_Name, Password, user_code, Par_Code, typeid, fatherid, MJ, ParterID, StationCode) values (7, 'zhang', @pw, 'U7', 'P01', '1', 'F0', '510001', 'D2', 'S09')", "pw", User.HashPassword("pw", null));
        // D2's FatherID, D1, is what the principal test expects as p.FatherID.
        DbHelper.Execute("insert into Parter (ID, Par_Name, FatherID) values ('D2', '二大队', 'D1')");
        DbHelper.Execute("insert into Popedom (Par_Code, Res_Code) values ('P01', 'R_AJ')");
    }

    [Test]
    public void PrincipalOfStoredUser()
    {
        MyPrincipal p = new MyPrincipal("zhang");
        MyIdentity id = (MyIdentity)p.Identity;
        // The expected values are the Users columns inserted in AddUser, joined with '|' so one
        // assertion shows all of them.
        Assert.AreEqual("7|zhang|P01|1|U7|F0|510001", id.ID + "|" + id.Name + "|" + id.Par_Code + "|" + id.TypeId + "|" + id.User_Code + "|" + id.Fatherid + "|" + id.MJ);
        Assert.AreEqual("P01|D2|D1", p.Role + "|" + p.ParterID + "|" + p.FatherID);
        // P01 is both the Role and the Popedom key inserted in AddUser, and R_AJ is its only
        // grant.
        Assert.IsTrue(p.HasPermission("R_AJ") && p.IsInRole("P01"));
        Assert.IsFalse(p.HasPermission("R_X") || p.IsInRole("P02"));
    }

    [Test]
    public void LoginAndStation()
    {
        // The expected row holds exactly the five columns that ZhuCe selects for this user.
        StringAssert.Contains("<code>1</code><message>读取成功</message></head><body><row><ID>7</ID><User_Name>zhang</User_Name><Par_Code>P01</Par_Code><ParterID>D2</ParterID><MJ>510001</MJ></row>", Call("1", "<user_name>zhang</user_name><password>pw</password>"));
        StringAssert.Contains("<code>0</code><message>用户名或密码错误", Call("1", "<user_name>zhang</user_name><password>x</password>"));
        // Sending the stored salt:hash string as the password must fail, because it is hashed
        // again rather than compared directly.
        StringAssert.Contains("<code>0</code>", Call("1", "<user_name>zhang</user_name><password>" + User.GetUserInfoByName("zhang").Tables[0].Rows[0]["Password"] + "</password>"));
        // A request with no password element is refused.
        StringAssert.Contains("<code>0</code>", Call("1", "<user_name>zhang</user_name>"));
        // S09 is the StationCode inserted for MJ 510001. MJ 0 has no user and gives code 0.
        StringAssert.Contains("<StationCode>S09</StationCode>", Call("24", "<MJ>510001</MJ>"));
        StringAssert.Contains("<code>0</code>", Call("24", "<MJ>0</MJ>"));
    }

    [Test]
    public void TestAndUnusedCodes()
    {
        // Functions 15 and 13 are expected to reply with fixed strings rather than the XML
        // envelope.
        Assert.AreEqual("成功！", Call("15", ""));
        Assert.AreEqual("", Call("13", ""));
    }

    /// <summary>
    /// Each case pairs a function number with the table and columns it must write. Several numbers
    /// share a table.
    /// </summary>
    [TestCase("2", "PICVID", "ajbh,lx,wjm,nr")]
    [TestCase("11", "AJ", "ajbh,hphm,hpzl,wfdd,wfsj,wfxw,mj")]
    [TestCase("D403", "AJ", "ajbh,hphm,hpzl,wfdd,wfsj,wfxw,mj")]
    [TestCase("12", "ZDLQX", "hphm,hpzl,wfdd,wfsj,wfxw,mj")]
    [TestCase("14", "JC", "hphm,hpzl,jcdd,jcjg,mj")]
    [TestCase("16", "CYJL", "hphm,hpzl,clsbdh,cyjg,cyr")]
    [TestCase("22", "CYJL", "hphm,hpzl,clsbdh,cyjg,cyr,sbxlh")]
    [TestCase("D404", "CYJL", "hphm,hpzl,clsbdh,cyjg,cyr,sbxlh")]
    [TestCase("17", "RGJY", "hphm,hpzl,xmdm,xmjg,jyy")]
    [TestCase("23", "AJHXZ", "ajbh,qzcs,kldd,mj")]
    [TestCase("D402", "AJHXZ", "ajbh,qzcs,kldd,mj")]
    [TestCase("25", "SPDZ", "ajbh,spdz")]
    [TestCase("28", "BXD", "sbxlh,gzms,bxr,lxdh")]
    [TestCase("D401", "BXD", "sbxlh,gzms,bxr,lxdh")]
    [TestCase("29", "CJD", "hphm,hpzl,clsbdh,cjdw,mj")]
    public void WriteStoresRecord(string xtlb, string table, string fields)
    {
        // Each field gets the value xtlb plus the field name, e.g. case 25 sends
        // <spdz>25spdz</spdz>, and the where clause matches on every column.
        string xml = "", where = "1=1";
        foreach (string f in fields.Split(','))
        {
            xml += "<" + f + ">" + xtlb + f + "</" + f + ">";
            where += " and " + f + "='" + xtlb + f + "'";
        }
        StringAssert.Contains("<code>1</code><message>写入成功", Call(xtlb, xml));
        // Exactly one row must match all of the columns.
        Assert.AreEqual(1, Count("select count(*) from " + table + " where " + where));
    }

    [Test]
    public void CaseResultFlow()
    {
        // Function 11 adds case AJ1 with no cljg, so the result query for M1 finds nothing at
        // first.
        Call("11", "<ajbh>AJ1</ajbh><hphm>川A1</hphm><hpzl>02</hpzl><mj>M1</mj>");
        StringAssert.Contains("无处理结果", Call("19", "<mj>M1</mj>"));
        // Function 30 sets cljg and clsj. After that, AJ1 appears both by ajbh (function 20) and
        // by mj (function 19), with columns in AJJG order.
        StringAssert.Contains("写入成功", Call("30", "<ajbh>AJ1</ajbh><cljg>已罚款</cljg><clsj>2026-12-01</clsj>"));
        string row = "<row><ajbh>AJ1</ajbh><hphm>川A1</hphm><hpzl>02</hpzl><cljg>已罚款</cljg><clsj>2026-12-01</clsj></row>";
        StringAssert.Contains(row, Call("20", "<ajbh>AJ1</ajbh>"));
        StringAssert.Contains(row, Call("19", "<mj>M1</mj>"));
        // Function 21 sets hgbz, which is then checked directly in the table.
        StringAssert.Contains("写入成功", Call("21", "<ajbh>AJ1</ajbh><hgbz>1</hgbz>"));
        Assert.AreEqual(1, Count("select count(*) from AJ where ajbh='AJ1' and hgbz='1'"));
    }

    [Test]
    public void CaseErrors()
    {
        // The first add of AJ2 sets up a duplicate, and the second add is expected to be rejected
        // with code 0.
        Call("11", "<ajbh>AJ2</ajbh>");
        StringAssert.Contains("<code>0</code>", Call("11", "<ajbh>AJ2</ajbh>"));
        // An add without ajbh is also expected to fail.
        StringAssert.Contains("<code>0</code>", Call("11", "<hphm>川A2</hphm>"));
        // Updates and result reads for an unknown ajbh get the not-found messages from UpdateAJ
        // and Select.
        StringAssert.Contains("案件不存在", Call("30", "<ajbh>NO</ajbh><cljg>x</cljg>"));
        StringAssert.Contains("案件不存在", Call("21", "<ajbh>NO</ajbh><hgbz>1</hgbz>"));
        StringAssert.Contains("无处理结果", Call("20", "<ajbh>NO</ajbh>"));
    }

    [Test]
    public void VehicleFromGongAn()
    {
        // The request's plate 川A12345 and type 2 come back as A12345 and 02, the forms that
        // GetGongAnHphm and GetGongAnHpzl produce.
        StringAssert.Contains("<row><hphm>A12345</hphm><hpzl>02</hpzl><clpp1>长安</clpp1><clxh>SC7164</clxh><csys>A</csys><syr>张三</syr><clsbdh>LS5A3DBE1AB000001</clsbdh><fdjh>A0001</fdjh><zt>A</zt><yxqz>2027-06-30</yxqz></row>", Call("27", "<hphm>川A12345</hphm><hpzl>2</hpzl>"));
        // The lower-case a in the plate is upper-cased before the lookup, so it finds the same
        // vehicle.
        StringAssert.Contains("<row><syr>张三</syr><hphm>A12345</hphm><hpzl>02</hpzl><clpp1>长安</clpp1><csys>A</csys><clsbdh>LS5A3DBE1AB000001</clsbdh><fdjh>A0001</fdjh></row>", Call("18", "<hphm>川a12345</hphm><hpzl>02</hpzl>"));
        // Without hpzl, the reply is the empty-plate failure, the case where Vehicle receives "".
        StringAssert.Contains("<code>0</code><message>号牌号码或号牌种类为空", Call("27", "<hphm>川A12345</hphm>"));
        // An unregistered plate gives a body with no veh, which is reported as no vehicle found.
        StringAssert.Contains("<code>0</code><message>未查到车辆信息", Call("18", "<hphm>川A99999</hphm><hpzl>02</hpzl>"));
    }
}
