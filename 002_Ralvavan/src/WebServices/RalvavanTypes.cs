using System;
using System.Collections.Generic;
using System.Xml;

namespace Ralvavan.WebServices
{
    /// <summary>
    /// The list of RALVAVAN web servers, read from RalvaVanConfig.xml in the ClientLocation folder,
    /// the file that XML.GetValue reads.
    /// </summary>
    public class RalvavanTypes
    {
        public class webList
        {
            public string engine;
            public string prefix;
            public string connection;
        }

        public webList[] info;

        /// <summary>
        /// Reads every webList element. A missing or unreadable file gives an empty info. A
        /// missing child element leaves its field null.
        /// </summary>
        public RalvavanTypes()
        {
            List<webList> list = new List<webList>();
            try
            {
                XmlDocument doc = new XmlDocument();
                doc.Load(Ralvavan.Config.Registry.clientLocation + "RalvaVanConfig.xml");
                foreach (XmlNode node in doc.GetElementsByTagName("webList"))
                {
                    webList server = new webList();
                    server.engine = node["engine"]?.InnerText;
                    server.prefix = node["prefix"]?.InnerText;
                    server.connection = node["connection"]?.InnerText;
                    list.Add(server);
                }
            }
            catch (Exception)
            {
                list.Clear();
            }
            info = list.ToArray();
        }
    }
}
