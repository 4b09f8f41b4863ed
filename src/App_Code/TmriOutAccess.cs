/*
 * An ASMX web service whose single web method, writeObjectOut, routes an XML payload to a handler
 * chosen by the xtlb code and returns that handler's string. Most handlers hand the payload
 * straight to JCXT.DAL.Interforce and return its reply unchanged. The two vehicle handlers first
 * read hphm and hpzl from root/querycondition and query the remote service through GetGongAn. They
 * then pass both the raw reply and the original payload to an Interforce formatter. writeObjectOut
 * does not read the jkxlh and jkid parameters.
 */
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.Services;
using JCXT.DAL;
using obvebex.Xml;
using System.Data.SqlClient;

/// <summary>
/// TmriOutAccess 的摘要说明
/// </summary>
[WebService(Namespace = "http://tempuri.org/")]
[WebServiceBinding(ConformsTo = WsiProfiles.BasicProfile1_1)]
public class TmriOutAccess : System.Web.Services.WebService
{
    public TmriOutAccess()
    {
    }

    /// <summary>
    /// Codes are matched as exact strings, so "01" does not select the "1" case. The codes D401,
    /// D402, D403 and D404 reuse the handlers of 28, 23, 11 and 22. Any code without a handler
    /// leaves the reply as the empty string.
    /// </summary>
    [WebMethod]
    public string writeObjectOut(string xtlb, string jkxlh, string jkid, string WriteXmlDoc)
    {
        //功能号，调用方设备序列号（原始记录用序列号，辅警助手传3002）
        string reader = "";
        switch (xtlb)
        {
            case "1":
                reader = ZhuCe(WriteXmlDoc);
                break;
            //图片视频
            case "2":
                reader = InsertPicVid(WriteXmlDoc);
                break;
            case "11":
                reader = InsertAJ(WriteXmlDoc);
                break;
            case "12":
                reader = InsertQX(WriteXmlDoc);
                break;
            case "13":
                break;
            //检查
            case "14":
                reader = InsertOutCheck(WriteXmlDoc);
                break;
            case "15":
                // This returns a fixed text and ignores the payload.
                reader = test(WriteXmlDoc);
                break;
            case "16":
                reader = AddCYJLb(WriteXmlDoc);
                break;
            case "17":
                reader = rgjyxm(WriteXmlDoc);
                break;

            case "18":
                // This is the same remote lookup as code 27, but Interforce.GongAnCarResult
                // formats the reply instead of Getvehicle.
                reader = GetGongAnYSCarInfor(WriteXmlDoc);//一书四表
                break;

            case "19":
                reader = GetPoliceResult(WriteXmlDoc);//处理结果 
                break;
            case "20":
                reader = GetPoliceResultbyOne(WriteXmlDoc);//查询某个案件的处理结果
                break;
            case "21":
                reader = WriteHgbz(WriteXmlDoc);//回跟查
                break;
            case "22":
                reader = AddCYJLbPDA(WriteXmlDoc);
                break;
            case "23":
                reader = InsertAJhxz(WriteXmlDoc);//案件行政
                break;
            case "24":
                reader = GetFirstStationCode(WriteXmlDoc);//警员初始岗位
                break;
            case "25"://视频地址保存
                reader = AddVideoPath(WriteXmlDoc);
                break;
            case "26":
                break;
            case "27":
                reader = GetGongAnCarInfor(WriteXmlDoc);//三期辅警调用公安接口
                break;
            case "28":
                reader = ADDBXD(WriteXmlDoc);//三期辅警报修单
                break;
            case "29":
                reader = ADDChaijie(WriteXmlDoc);//三期辅警拆解单
                break;

            case "D401":
                reader = ADDBXD(WriteXmlDoc);//三期辅警报修单
                break;
            case "D402":
                reader = InsertAJhxz(WriteXmlDoc);//案件行政
                break;
            case "D403":
                reader = InsertAJ(WriteXmlDoc);
                break;
            case "D404":
                reader = AddCYJLbPDA(WriteXmlDoc);
                break;




            case "30":
                reader = AJJGINFOR(WriteXmlDoc);//PDA执法处理结果
                break;
        }
        return reader;
    }
    /// <summary>
    /// The handlers below are thin wrappers, and the Interforce method each one calls sometimes has
    /// a different name; for example, InsertAJ calls Interforce.Add and InsertOutCheck calls
    /// AddVerify.
    /// </summary>
    private string AJJGINFOR(string WriteXmlDoc)
    {
        return JCXT.DAL.Interforce.AJJGINFOR(WriteXmlDoc);
    }
    //警综登陆
    private string ZhuCe(string WriteXmlDoc)
    {
        return JCXT.DAL.Interforce.ZhuCe(WriteXmlDoc);
    }
    //图片视频
    private string InsertPicVid(string WriteXmlDoc)
    {
        return JCXT.DAL.Interforce.InsertPicVid(WriteXmlDoc);
    }
    //处罚信息
    private string Getjbxxwg(string WriteXmlDoc)
    {
        return JCXT.DAL.Interforce.GetJBXXWG(WriteXmlDoc);
    }
    //是否存在违章数据
    private string GetIsWGWF(string WriteXmlDoc)
    {
        //获取信息赋值
        XMLReader reader = new XMLReader(WriteXmlDoc, "root/querycondition");
        // This parses hphm and hpzl from root/querycondition, gets a count from
        // DalPrintPre.IsWGWF, and wraps that count in a fixed reply.
        string hphm = reader.GetChildNodeText("hphm");
        string hpzl = reader.GetChildNodeText("hpzl");
        DalPrintPre Dal = new DalPrintPre();
        string count = Dal.IsWGWF(hpzl, hphm).ToString();
        // Only wgwf varies; for example, a count of 3 gives <wgwf>3</wgwf>, while code, message,
        // dq, czzt, sfjc and jczmc are fixed literals.
        string xml = "<?xml version='1.0' encoding='gbk'?><root><head><code>1</code><message>读取成功</message></head><body><wgwf>" + count + "</wgwf><dq>1</dq><czzt>0</czzt><sfjc>0</sfjc><jczmc>0</jczmc></body></root>";
        return xml;

    }
    //视频地址保存
    private string AddVideoPath(string WriteXmlDoc)
    {
        return JCXT.DAL.Interforce.AddVideoPath(WriteXmlDoc);
    }
    private string GetFirstStationCode(string WriteXmlDoc)
    {
        return JCXT.DAL.Interforce.GetFirstStationCode(WriteXmlDoc);
    }
    //案件行政强制
    private string InsertAJhxz(string WriteXmlDoc)
    {
        return JCXT.DAL.Interforce.Addhxz(WriteXmlDoc);
    }
    //回跟查
    private string WriteHgbz(string WriteXmlDoc)
    {
        return JCXT.DAL.Interforce.Updatehgbz(WriteXmlDoc);
    }
    private string ADDBXD(string WriteXmlDoc)
    {
        return JCXT.DAL.Interforce.ADDBXD(WriteXmlDoc);

    }
    private string rgjyxm(string WriteXmlDoc)
    {
        return JCXT.DAL.Interforce.rgjyxm(WriteXmlDoc);
    }
    private string AddCYJLbPDA(string WriteXmlDoc)
    {
        return JCXT.DAL.Interforce.AddCYJLbPDA(WriteXmlDoc);
    }
    private string AddCYJLb(string WriteXmlDoc)
    {
        return JCXT.DAL.Interforce.AddCYJLb(WriteXmlDoc);
    }
    private string test(string WriteXmlDoc)
    {
        return "成功！";
    }
    //独立录取
    private string InsertQX(string WriteXmlDoc)
    {
        return JCXT.DAL.Interforce.AddZDLQX(WriteXmlDoc);
    }
    private string InsertAJ(string WriteXmlDoc)
    {
        // Codes 11 and D403 both land here, so changes to Interforce.Add affect both.
        return JCXT.DAL.Interforce.Add(WriteXmlDoc);
    }
    private string GetPoliceResult(string WriteXmlDoc)
    {
        return JCXT.DAL.Interforce.GetPoliceResult(WriteXmlDoc);
    }
    private string GetPoliceResultbyOne(string WriteXmlDoc)
    {
        return JCXT.DAL.Interforce.GetPoliceResultbyOne(WriteXmlDoc);
    }
    private string InsertOutCheck(string WriteXmlDoc)
    {
        return JCXT.DAL.Interforce.AddVerify(WriteXmlDoc);
    }
    //新疆辅警拆解单
    private string ADDChaijie(string WriteXmlDoc)
    {
        return JCXT.DAL.Interforce.ADDChaijie(WriteXmlDoc);
    }

    //取公安网民终端的车辆信息
    private string GetGongAnCarInfor(string WriteXmlDoc)
    {
        // This stays "1" unless a field is missing; "0" then suppresses the remote call.
        string xml = "1";
        string result = "";
        XMLReader reader = new XMLReader(WriteXmlDoc, "root/querycondition");

        string hphm = reader.GetChildNodeText("hphm");
        string hpzl = reader.GetChildNodeText("hpzl");

        // Only a null (absent) value blocks the call here; an empty hphm or hpzl still reaches
        // GetGongAn, which then returns the empty string itself.
        if (hphm == null)
        {
            xml = "0";
        }
        if (hpzl == null)
        {
            xml = "0";
        }
        if (xml != "0")
        {
            result = GetGongAn.GetGongAnCarInfor(hphm, hpzl);
        }
        // Getvehicle is always called, together with the original payload. Its result is empty
        // (call skipped or inputs empty), "0" (remote call failed) or the decoded reply.
        return JCXT.DAL.Interforce.Getvehicle(result, WriteXmlDoc);
    }
    /// <summary>
    /// This makes the same input checks as GetGongAnCarInfor; only the final formatter differs.
    /// </summary>
    private string GetGongAnYSCarInfor(string WriteXmlDoc)
    {
        string xml = "1";
        string result = "";
        XMLReader reader = new XMLReader(WriteXmlDoc, "root/querycondition");

        string hphm = reader.GetChildNodeText("hphm");
        string hpzl = reader.GetChildNodeText("hpzl");

        if (hphm == null)
        {
            xml = "0";
        }
        if (hpzl == null)
        {
            xml = "0";
        }
        if (xml != "0")
        {
            result = GetGongAn.GetGongAnCarInfor(hphm, hpzl);
        }
        // GongAnCarResult receives the same three kinds of result that Getvehicle does above.
        return JCXT.DAL.Interforce.GongAnCarResult(result, WriteXmlDoc);


    }
   
}
