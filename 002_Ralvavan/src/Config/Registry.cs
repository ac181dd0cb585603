using System;
using Microsoft.Win32;

namespace Ralvavan.Config
{
    /// <summary>
    /// Reads and writes the root PCSecretary values with no per-engine subkeys.
    /// Registry2.serverLocation's setter writes the same root ServerLocation for every type.
    /// </summary>
    public class Registry
    {
        public static Microsoft.Win32.RegistryKey key;

        /// <summary>
        /// Get Value from registry
        /// </summary>
        /// <param name="keyPath">Keypath, where is the subfolder we want for example: \\Software\\PCSecretary</param>
        /// <param name="valueName">Name of the key where the value is stored</param>
        /// <returns>Value if found</returns>
        public static string GetValue(string keyPath, string valueName)
        {
            string retValue = "";
            try
            {
                // The key is opened read-only. A missing key or value gives "", and any exception
                // is swallowed with the same result.
                key = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(keyPath);
                if (key != null && key.GetValue(valueName) != null)
                    retValue = (string)key.GetValue(valueName);
            }
            catch (Exception)
            {
            }
            finally
            {
                if (key != null)
                    key.Close();
            }
            return retValue;
        }



        /// <summary>
        /// Updates value to registry, if exists, modifies and if not creates
        /// </summary>
        /// <param name="sKeyName">Path where to create registry</param>
        /// <param name="sName">Name of the key where to create value</param>
        /// <param name="sValue">New value to enter</param>
        public static void SetValue(string sKeyName, string sName, string sValue)
        {
            // The key is opened writable and created when missing. Errors are swallowed, so a
            // failed write is silent.
            RegistryKey reg =
            Microsoft.Win32.Registry.CurrentUser.OpenSubKey(sKeyName, true);
            try
            {
                if (reg == null)
                {
                    reg = Microsoft.Win32.Registry.CurrentUser.CreateSubKey(sKeyName);
                }
                reg.SetValue(sName, sValue);
                reg.Close();
            }
            catch (Exception)
            {
            }
            finally
            {
                if (reg != null)
                    reg.Close();
            }
        }


    

        /// <summary>
        /// Location of notes: Server url
        /// </summary>
        public static string serverLocation
        {
            get {
                return GetValue("Software\\Ralvavan\\PCSecretary", "ServerLocation");
            }
            set
            {
                SetValue("Software\\Ralvavan\\PCSecretary", "ServerLocation", value);
            }
        }

        /// <summary>
        /// Notes local folder
        /// </summary>
        public static string noteLocation
        {
            get
            {
                return GetValue("Software\\Ralvavan\\PCSecretary", "NoteLocation");
            }
            set
            {
                SetValue("Software\\Ralvavan\\PCSecretary", "NoteLocation", value);
            }
        }


        /// <summary>
        /// Location of customer: Server url
        /// </summary>
        public static string clientLocation
        {
            get
            {
                // XML.GetValue reads this value to find the folder holding RalvaVanConfig.xml. The
                // stored folder must end with a separator.
                return GetValue("Software\\Ralvavan\\PCSecretary", "ClientLocation");
            }
            set
            {
                SetValue("Software\\Ralvavan\\PCSecretary", "ClientLocation", value);
            }
        }
    }
}
