/*
 * Handles requests by turning the fields under root/querycondition of an XML request into SQL
 * parameters. Each outcome is wrapped in a gbk XML reply with a head code (1 for success, 0 for
 * failure), a message, and a body of row elements. Most public methods only name a table, a field
 * list or a query and pass it to Insert, UpdateAJ, Select or Vehicle. A field list serves as
 * column names, request child names and parameter names at once, so each name must match the
 * column and the request element. Vehicle formats a reply already fetched from the police service
 * rather than querying the database.
 */
using System.Data;
using System.Data.Common;
using System.Security;
using System.Text;
using System.Text.RegularExpressions;
using obvebex.Xml;

namespace JCXT.DAL
{
    /// <summary>
    /// writeObjectOut 各功能号的数据处理
    /// </summary>
    public class Interforce
    {
        /// <summary>
        /// Shared start of the result queries. Callers append one more condition. cljg &lt;&gt; ''
        /// also leaves out NULL cljg, because a comparison with NULL is never true.
        /// </summary>
        private const string AJJG = "select ajbh, hphm, hpzl, cljg, clsj from AJ where cljg <> '' and ";

        //返回报文：code 1 成功，0 失败
        private static string Result(string code, string message, string body)
        {
            // message is escaped but body is inserted as it is, so body must already be escaped
            // XML, as Element produces it.
            return "<?xml version='1.0' encoding='gbk'?><root><head><code>" + code + "</code><message>" + SecurityElement.Escape(message) + "</message></head><body>" + body + "</body></root>";
        }

        private static string Element(string name, string text)
        {
            return "<" + name + ">" + SecurityElement.Escape(text) + "</" + name + ">";
        }

        //请求 root/querycondition 中所列字段，依次为字段名、值
        private static object[] Fields(string WriteXmlDoc, string fields)
        {
            XMLReader reader = new XMLReader(WriteXmlDoc, "root/querycondition");
            string[] names = fields.Split(',');
            // Names and values alternate, the layout that DbHelper's Command expects: "MJ" gives {
            // "MJ", text of the MJ child }.
            object[] args = new object[names.Length * 2];
            for (int i = 0; i < names.Length; i++)
            {
                args[2 * i] = names[i];
                args[2 * i + 1] = reader.GetChildNodeText(names[i]);
            }
            return args;
        }

        //写入请求中所列字段，数据库拒绝时返回原因
        private static string Insert(string table, string fields, string WriteXmlDoc)
        {
            try
            {
                // The regex prefixes each column name with @, so the fields "ajbh,lx" give "insert
                // into PICVID (ajbh,lx) values (@ajbh,@lx)".
                DbHelper.Execute("insert into " + table + " (" + fields + ") values (" + Regex.Replace(fields, @"\w+", "@$0") + ")", Fields(WriteXmlDoc, fields));
            }
            catch (DbException ex)
            {
                // Only DbException is caught, and it becomes a code 0 reply that carries the
                // database's message. Other failures propagate to the caller.
                return Result("0", ex.Message, "");
            }
            return Result("1", "写入成功", "");
        }

        //按 ajbh 修改案件所列字段
        private static string UpdateAJ(string fields, string WriteXmlDoc)
        {
            // For "cljg,clsj" the SET clause becomes "cljg=@cljg,clsj=@clsj". ajbh is appended to
            // the list so its request value is read and bound in the WHERE clause. Zero affected
            // rows is reported as a missing case. Database errors are not caught here, unlike in
            // Insert.
            if (DbHelper.Execute("update AJ set " + Regex.Replace(fields, @"\w+", "$0=@$0") + " where ajbh=@ajbh", Fields(WriteXmlDoc, fields + ",ajbh")) == 0)
            {
                return Result("0", "案件不存在", "");
            }
            return Result("1", "写入成功", "");
        }

        //每条记录一个 row；无记录且 none 不为 null 时返回失败
        private static string Select(string sql, string fields, string WriteXmlDoc, string none)
        {
            // fields names the request values bound to the @parameters in sql. The output columns
            // come from the query itself.
            DataTable dt = DbHelper.Query(sql, Fields(WriteXmlDoc, fields)).Tables[0];
            // When none is null, an empty result is still a success with an empty body, as ZhuCe
            // and GetJBXXWG rely on.
            if (dt.Rows.Count == 0 && none != null)
            {
                return Result("0", none, "");
            }
            StringBuilder body = new StringBuilder();
            foreach (DataRow dr in dt.Rows)
            {
                body.Append("<row>");
                foreach (DataColumn dc in dt.Columns)
                {
                    // Each column becomes an element named after it, with DBNull shown as empty
                    // text, e.g. <ajbh>AJ1</ajbh>.
                    body.Append(Element(dc.ColumnName, validate.ValidateValue(dr[dc])));
                }
                body.Append("</row>");
            }
            return Result("1", "读取成功", body.ToString());
        }

        //公安返回的车辆信息；result 为 "" 时号牌为空，为 "0" 时调用失败
        private static string Vehicle(string result, string fields)
        {
            // "" and "0" in the police reply are checked as sentinel values before any parsing.
            if (result == "")
            {
                return Result("0", "号牌号码或号牌种类为空", "");
            }
            if (result == "0")
            {
                return Result("0", "公安接口调用失败", "");
            }
            // A body without a veh child means no vehicle matched. The fields below are read from
            // root/body/veh.
            if (new XMLReader(result, "root/body").GetChildNodeText("veh") == null)
            {
                return Result("0", "未查到车辆信息", "");
            }
            XMLReader veh = new XMLReader(result, "root/body/veh");
            StringBuilder row = new StringBuilder("<row>");
            // The output follows the order of fields, not the order of the police reply.
            foreach (string name in fields.Split(','))
            {
                row.Append(Element(name, veh.GetChildNodeText(name)));
            }
            return Result("1", "读取成功", row + "</row>");
        }

        //登录：Password 与 User.HashPassword 所存散列比对
        public static string ZhuCe(string WriteXmlDoc)
        {
            // args[1] is the User_Name value and args[3] is the Password value, following the
            // name/value layout of Fields.
            object[] args = Fields(WriteXmlDoc, "User_Name,Password");
            DataTable dt = User.GetUserInfoByName((string)args[1]).Tables[0];
            // An unknown user gets an empty stored value, which fails the ':' check below, so a
            // missing user and a wrong password get the same reply.
            string stored = dt.Rows.Count == 0 ? "" : validate.ValidateValue(dt.Rows[0]["Password"]);
            // The ':' check keeps HashPassword from parsing a value that has no salt. The password
            // is rehashed with the stored salt, and the whole "salt:hash" string is compared. So
            // sending the stored string itself as the password fails.
            if (args[3] == null || !stored.Contains(":") || User.HashPassword((string)args[3], stored) != stored)
            {
                return Result("0", "用户名或密码错误", "");
            }
            return Select("select ID, User_Name, Par_Code, ParterID, MJ from Users where User_Name=@User_Name", "User_Name", WriteXmlDoc, null);
        }

        //警员初始岗位
        public static string GetFirstStationCode(string WriteXmlDoc)
        {
            // Each user with this MJ gives one row. An MJ with no user gives code 0.
            return Select("select StationCode from Users where MJ=@MJ", "MJ", WriteXmlDoc, "无此警员");
        }

        public static string InsertPicVid(string WriteXmlDoc)
        {
            return Insert("PICVID", "ajbh,lx,wjm,nr", WriteXmlDoc);
        }

        //案件
        public static string Add(string WriteXmlDoc)
        {
            return Insert("AJ", "ajbh,hphm,hpzl,wfdd,wfsj,wfxw,mj", WriteXmlDoc);
        }

        public static string AddZDLQX(string WriteXmlDoc)
        {
            return Insert("ZDLQX", "hphm,hpzl,wfdd,wfsj,wfxw,mj", WriteXmlDoc);
        }

        public static string AddVerify(string WriteXmlDoc)
        {
            return Insert("JC", "hphm,hpzl,jcdd,jcjg,mj", WriteXmlDoc);
        }

        public static string AddCYJLb(string WriteXmlDoc)
        {
            return Insert("CYJL", "hphm,hpzl,clsbdh,cyjg,cyr", WriteXmlDoc);
        }

        public static string AddCYJLbPDA(string WriteXmlDoc)
        {
            return Insert("CYJL", "hphm,hpzl,clsbdh,cyjg,cyr,sbxlh", WriteXmlDoc);
        }

        public static string rgjyxm(string WriteXmlDoc)
        {
            return Insert("RGJY", "hphm,hpzl,xmdm,xmjg,jyy", WriteXmlDoc);
        }

        public static string Addhxz(string WriteXmlDoc)
        {
            return Insert("AJHXZ", "ajbh,qzcs,kldd,mj", WriteXmlDoc);
        }

        public static string AddVideoPath(string WriteXmlDoc)
        {
            return Insert("SPDZ", "ajbh,spdz", WriteXmlDoc);
        }

        public static string ADDBXD(string WriteXmlDoc)
        {
            return Insert("BXD", "sbxlh,gzms,bxr,lxdh", WriteXmlDoc);
        }

        public static string ADDChaijie(string WriteXmlDoc)
        {
            return Insert("CJD", "hphm,hpzl,clsbdh,cjdw,mj", WriteXmlDoc);
        }

        //PDA 执法处理结果
        public static string AJJGINFOR(string WriteXmlDoc)
        {
            // Only an existing case is changed. An unknown ajbh gets the not-found reply from
            // UpdateAJ.
            return UpdateAJ("cljg,clsj", WriteXmlDoc);
        }

        public static string Updatehgbz(string WriteXmlDoc)
        {
            return UpdateAJ("hgbz", WriteXmlDoc);
        }

        //警员的案件处理结果
        public static string GetPoliceResult(string WriteXmlDoc)
        {
            // Returns the handled cases of this mj in AJJG column order, or code 0 when there are
            // none.
            return Select(AJJG + "mj=@mj", "mj", WriteXmlDoc, "无处理结果");
        }

        public static string GetPoliceResultbyOne(string WriteXmlDoc)
        {
            return Select(AJJG + "ajbh=@ajbh", "ajbh", WriteXmlDoc, "无处理结果");
        }

        //车辆的违章记录
        public static string GetJBXXWG(string WriteXmlDoc)
        {
            // Lists every case of the vehicle, handled or not. An empty list still counts as
            // success.
            return Select("select ajbh, wfdd, wfsj, wfxw, cljg from AJ where hphm=@hphm and hpzl=@hpzl", "hphm,hpzl", WriteXmlDoc, null);
        }

        public static string Getvehicle(string result, string WriteXmlDoc)
        {
            // These ten veh fields, in this order, make up the reply row.
            return Vehicle(result, "hphm,hpzl,clpp1,clxh,csys,syr,clsbdh,fdjh,zt,yxqz");
        }

        //一书四表
        public static string GongAnCarResult(string result, string WriteXmlDoc)
        {
            // The same lookup as Getvehicle, with a shorter field list that starts with syr.
            return Vehicle(result, "syr,hphm,hpzl,clpp1,csys,clsbdh,fdjh");
        }
    }
}
