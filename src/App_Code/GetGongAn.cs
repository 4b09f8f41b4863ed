/*
 * Looks up one vehicle on an external web service by plate number and plate type, and returns the
 * reply URL-decoded as UTF-8. It returns an empty string when either input is null or empty, and
 * "0" when the call or the decoding throws.
 */
using System;
using System.Web;
using System.Configuration;

public class GetGongAn
{
	public GetGongAn()
	{
	}
    //取公安网民终端的车辆信息
    public static string GetGongAnCarInfor(string hphm, string hpzl)
    {
        string xmlResult = "";
        if (!string.IsNullOrEmpty(hphm) && !string.IsNullOrEmpty(hpzl))
        {
            hphm = JCXT.JugeCode.Common.GetGongAnHphm(hphm);
            hpzl = JCXT.JugeCode.Common.GetGongAnHpzl(hpzl);
            string xml = "";

            string WriteXmlDoc = "<?xml version='1.0' encoding='gbk'?><root><QueryCondition>";
            WriteXmlDoc = WriteXmlDoc + "<hpzl>" + hpzl + "</hpzl>";
            WriteXmlDoc = WriteXmlDoc + "<hphm>" + hphm + "</hphm>";
            WriteXmlDoc = WriteXmlDoc + "</QueryCondition></root>";
            // This setting is read before the try, so a missing jkxlh setting throws to the caller
            // instead of yielding "0".
            string jkxlh = System.Configuration.ConfigurationManager.AppSettings["jkxlh"].ToString();

            try
            {
                GongAnWebService.TmriOutAccess tmri = new GongAnWebService.TmriOutAccess();
                xml = tmri.queryObjectOut("01", jkxlh, "01C21", WriteXmlDoc);
                xmlResult = HttpUtility.UrlDecode(xml, System.Text.Encoding.UTF8);
            }
            catch (Exception)
            {
                xmlResult = "0";
            }

        }
        return xmlResult;
    }

}
