// 外部库 obvebex.Xml 的替身（stand-in）：只有本项目调用的构造函数和 GetChildNodeText。
using System;
using System.Xml;

namespace obvebex.Xml
{
    public class XMLReader
    {
        private XmlNode node;

        //path 如 "root/querycondition"，节点名不区分大小写
        public XMLReader(string xml, string path)
        {
            XmlDocument doc = new XmlDocument();
            doc.LoadXml(xml);
            node = doc;
            foreach (string name in path.Split('/'))
            {
                node = Child(node, name);
                if (node == null)
                {
                    break;
                }
            }
        }

        private static XmlNode Child(XmlNode parent, string name)
        {
            foreach (XmlNode n in parent.ChildNodes)
            {
                if (string.Equals(n.Name, name, StringComparison.OrdinalIgnoreCase))
                {
                    return n;
                }
            }
            return null;
        }

        //子节点文本，节点或子节点不存在时为 null
        public string GetChildNodeText(string name)
        {
            XmlNode n = node == null ? null : Child(node, name);
            return n == null ? null : n.InnerText;
        }
    }
}
