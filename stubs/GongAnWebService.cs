// 公安交通管理系统服务器的替身（stand-in）：代替 Web 引用 GongAnWebService.TmriOutAccess，
// 从自己的车辆登记文件（appSetting GongAnVehFile，如 stubs/gongan.xml）查车，按公安格式 URL 编码返回。
using System;
using System.Configuration;
using System.IO;
using System.Text;
using System.Xml;
using obvebex.Xml;

namespace GongAnWebService
{
    public class TmriOutAccess
    {
        public string queryObjectOut(string xtlb, string jkxlh, string jkid, string QueryXmlDoc)
        {
            XMLReader query = new XMLReader(QueryXmlDoc, "root/QueryCondition");
            string hpzl = query.GetChildNodeText("hpzl");
            string hphm = query.GetChildNodeText("hphm");

            XmlDocument registry = new XmlDocument();
            registry.Load(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, ConfigurationManager.AppSettings["GongAnVehFile"]));
            StringBuilder body = new StringBuilder();
            int rownum = 0;
            foreach (XmlNode veh in registry.SelectNodes("root/veh"))
            {
                if (veh["hpzl"].InnerText == hpzl && veh["hphm"].InnerText == hphm)
                {
                    body.Append(veh.OuterXml);
                    rownum++;
                }
            }
            string xml = "<?xml version=\"1.0\" encoding=\"GBK\"?><root><head><code>1</code><message>数据下载成功！</message><rownum>" + rownum + "</rownum></head><body>" + body + "</body></root>";
            return Uri.EscapeDataString(xml);
        }
    }
}
