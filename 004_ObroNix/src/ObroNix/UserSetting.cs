/*
 * Keeps user preferences in static fields and saves them as a small XML file under the user's
 * Documents folder. Creating a UserSetting loads the file when it exists, and saveSettingToFile
 * writes the current values back. Both work on the shared static ContextsPerPageView.
 */
using System;
using System.Runtime.Remoting;
using System.IO;
using System.Xml;
using System.Windows.Forms;
namespace ObroNix
{
    public  class UserSetting
    {
        /// <summary>
        /// Resolved once, when the class is first used; Personal maps to the user's Documents
        /// folder.
        /// </summary>
        private static string mydoc = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
        private  static string userSettingPath = mydoc +"\\"+ "Ralvavan Saved Files" + "\\" + "Personal Settings";
        /// <summary>
        /// Config file sits at Documents\Ralvavan Saved Files\Personal Settings\ObroNix.config.
        /// </summary>
        private static string configPath = userSettingPath + "\\" + "ObroNix.config";

        /// <summary>
        /// Held as text exactly as read from or written to the XML attribute, and nothing here
        /// checks that it is a number. The default "30" applies until a loaded file supplies
        /// another value.
        /// </summary>
        public static string ContextsPerPageView = "30";

        public UserSetting()
        {

            if (File.Exists(configPath))
            {
                loadSettingFromFile();
            }

        }
        public static bool activateUserSetting()
        {
            bool ret = false;
           
           


            return ret;


        }
        public static bool deactivateUserSetting()
        {
            bool ret = false;
            

            return ret;

        }
        public static void setToDefault()
        {
            

        }
        

       
        /// <summary>
        /// Writes an XML declaration and one root element, for example &lt;Client
        /// ItemsPerPage="30"/&gt;, replacing any earlier file.
        /// </summary>
        public static void saveSettingToFile()
        {
            XmlDocument doc = new XmlDocument();
            XmlDeclaration xmldecl = doc.CreateXmlDeclaration("1.0", "utf-8", null);
            doc.InsertBefore(xmldecl, doc.DocumentElement);
            XmlElement root = doc.CreateElement("Client");
            root.SetAttribute("ItemsPerPage", ContextsPerPageView);
            doc.AppendChild(root);
           
            try
            {
                // Creates the settings folder on first save. Any failure here or in Save is
                // swallowed, so callers never learn that the file was not written.
                if (!Directory.Exists(Path.GetDirectoryName(configPath)))
                    Directory.CreateDirectory(Path.GetDirectoryName(configPath));
                doc.Save(configPath);
            }
            catch (Exception)
            {
            }
        }

        public static void loadSettingFromFile()
        {
            if (!File.Exists(configPath))
                return;
            XmlDocument doc = new XmlDocument();
            // A malformed or unreadable file makes Load throw, and nothing in this method catches
            // it.
            doc.Load(configPath);
             XmlNode client = doc.SelectSingleNode("Client");
             if (client != null)
             {
                 // A missing attribute leaves the current value in place rather than resetting it
                 // to the default.
                 if (client.Attributes["ItemsPerPage"] != null)
                 ContextsPerPageView = client.Attributes["ItemsPerPage"].Value;
             }

        }
    }
}
