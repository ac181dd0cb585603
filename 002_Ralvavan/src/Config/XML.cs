using System;
using System.Xml;

namespace Ralvavan.Config
{
    public class XML
    {
        /// <summary>
        /// Returns the inner XML of the first childNodeName element met after parentNodeName in
        /// RalvaVanConfig.xml. Returns "" when either element is not found, or when any step throws.
        /// </summary>
        public static string GetValue(string parentNodeName, string childNodeName)
        {
            XmlTextReader xmlReader = null;
            string tmp = "";
            try
            {
                // Opens the document and advances the reader to the root element
                string fullPath = Ralvavan.Config.Registry.GetValue("Software\\Ralvavan\\PCSecretary", "ClientLocation");
                // ClientLocation is joined to the file name with no separator, so the stored
                // folder must end with one.
                string xmlFile = fullPath + @"RalvaVanConfig.xml";
                xmlReader = new XmlTextReader(xmlFile);
                xmlReader.MoveToContent();

                // Moves the reader to the parent node
                while (!xmlReader.Name.Equals(parentNodeName) && !xmlReader.EOF)
                    xmlReader.Read();

                // Moves the reader to the child node, stopping at the end of the parent node
                while (true)
                {
                    // The search stops at the child, at the parent's end tag or at EOF. A
                    // childNodeName that appears only after the parent closes is never returned.
                    if ((xmlReader.Name.Equals(childNodeName)) || (xmlReader.Name.Equals(parentNodeName) && xmlReader.NodeType == XmlNodeType.EndElement) || xmlReader.EOF)
                        break;

                    xmlReader.Read();
                }
                if (xmlReader.Name.Equals(childNodeName))
                    tmp = xmlReader.ReadInnerXml();
                else
                    tmp = ""; // Ei löytynny

            }
            catch (Exception)
            {
            }
            finally
            {
                if (xmlReader != null)
                    xmlReader.Close();
            }
            return tmp;
        }


    }
}
