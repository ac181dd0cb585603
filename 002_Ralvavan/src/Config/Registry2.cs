/*
 * Stores PCSecretary settings under the current user's Software\Ralvavan\PCSecretary key, keeping
 * ServerLocation and ConnectionString in a subkey named after the engine. The currentServerType
 * getter reads CurrentServerType from the registry into the static currentServerType_ field, and
 * its setter writes it back. serverLocation and ConnectionString choose their subkey from that
 * field, not from the registry. Until currentServerType has been read or set, those two properties
 * therefore use the field's initial sql2000 value. Every read and write goes through GetValue and
 * SetValue, which swallow any exception.
 */
using System;
using Ralvavan.SQL;

namespace Ralvavan.Config
{
    /// <summary>
    /// Like Registry, but keeps ServerLocation and ConnectionString in a subkey per engine under
    /// Software\Ralvavan\PCSecretary.
    /// </summary>
    public class Registry2
    {

        /// <summary>
        /// Shared by every GetValue call: each call reassigns it to the key it opens and closes it
        /// in the finally block, so no key opened here is left open between calls.
        /// </summary>
        public static Microsoft.Win32.RegistryKey key = null;

        /// <summary>
        /// Get Value from registry
        /// </summary>
        /// <param name="keyPath">Keypath, where is the subfolder we want for example: \\Software\\PCSecretary</param>
        /// <param name="valueName">Name of the key where the value is stored</param>
        /// <returns>Value if found</returns>
        public static string GetValue(string keyPath, string valueName)
        {
            // Returned unchanged when the subkey or value does not exist or any step throws, so
            // callers cannot tell a missing value from one stored as an empty string.
            string retValue = "";
            try
            {
                // OpenSubKey opens the key read-only and returns null when the path does not
                // exist, which the null check below handles.
                key = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(keyPath);

                // GetValue gives null for a missing value name. A value stored with a non-string
                // registry type makes the cast throw, and the catch turns that into the empty
                // result.
                if(key != null && key.GetValue(valueName) != null)
                    retValue = (string)key.GetValue(valueName);
            }
            catch(Exception)
            {
            }
            finally
            {
                if(key != null)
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
            // An existing key is opened writable first. CreateSubKey is reached only when
            // OpenSubKey returns null, and it creates any missing levels of the path.
            Microsoft.Win32.RegistryKey reg =
            Microsoft.Win32.Registry.CurrentUser.OpenSubKey(sKeyName, true);
            try
            {
                if (reg == null)
                {
                    reg = Microsoft.Win32.Registry.CurrentUser.CreateSubKey(sKeyName);
                }
                // Any failure here, such as missing write access, is swallowed, so the value is
                // silently left unwritten and the caller gets no signal.
                reg.SetValue(sName, sValue);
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
        /// Cache read by serverLocation and ConnectionString. It starts as sql2000 and is replaced
        /// each time the currentServerType getter or setter runs.
        /// </summary>
        private static SQL.sqlTypes currentServerType_ = sqlTypes.sql2000;
        /// <summary>
        /// The type of server we are currently using, returns sqlTypes-enum 
        /// </summary>
        public static SQL.sqlTypes currentServerType
        {
            get
            {
                // Every read goes to the registry and overwrites the cache. A missing value gives
                // an empty string and so sqlTypes.none. The switch works on the lower-cased text,
                // so "VistaDB" and "vistadb" both map to vistaDB.
                string tmpS = GetValue("Software\\Ralvavan\\PCSecretary", "CurrentServerType");
                switch (tmpS.ToLower())
                {
                    case "sql2000":
                        currentServerType_ = sqlTypes.sql2000;
                        break;
                    case "sql2005":
                        currentServerType_ = sqlTypes.sql2005;
                        break;
                    case "vistadb":
                        currentServerType_ = sqlTypes.vistaDB;
                        break;
                    default:
                        currentServerType_ = sqlTypes.none;
                        break;
                }
                return currentServerType_;
            }
            set
            {
                currentServerType_ = value;
                string str;
                // Writes the sqlTypesList spellings, which the getter's cases match, so a value
                // written here reads back as the same enum. none is stored as "none" and reads
                // back through the getter's default case.
                switch (currentServerType_)
                {
                    case sqlTypes.sql2000:
                        str = sqlTypesList.sql2000;
                        break;
                    case sqlTypes.sql2005:
                        str = sqlTypesList.sql2005;
                        break;
                    case sqlTypes.vistaDB:
                        str = sqlTypesList.vistadb;
                        break;
                    default:
                        str = sqlTypesList.none;
                        break;
                }
                SetValue("Software\\Ralvavan\\PCSecretary", "CurrentServerType", str);
            }
        }

        public sqlTypes serverType;

        /// <summary>
        /// Location of server
        /// </summary>
        public static string serverLocation
        {
            get
            {
                // Picks the subkey from the cached field only, without re-reading
                // CurrentServerType from the registry. For none, the value comes from the root
                // key, the same value that Registry.serverLocation reads.
                switch (currentServerType_)
                {
                    case sqlTypes.sql2000:
                        return GetValue("Software\\Ralvavan\\PCSecretary\\sql2000", "ServerLocation");
                    case sqlTypes.sql2005:
                        return GetValue("Software\\Ralvavan\\PCSecretary\\sql2005", "ServerLocation");
                    case sqlTypes.vistaDB:
                        return GetValue("Software\\Ralvavan\\PCSecretary\\vistadb", "ServerLocation");
                    default:
                        return GetValue("Software\\Ralvavan\\PCSecretary", "ServerLocation");
                }
                
            }
            set
            {
                // Every type also writes the value to the root key below.
                switch (currentServerType_)
                {
                    case sqlTypes.sql2000:
                        SetValue("Software\\Ralvavan\\PCSecretary\\sql2000", "ServerLocation", value);
                        break;
                    case sqlTypes.sql2005:
                        SetValue("Software\\Ralvavan\\PCSecretary\\sql2005", "ServerLocation", value);
                        break;
                    case sqlTypes.vistaDB:
                        SetValue("Software\\Ralvavan\\PCSecretary\\vistadb", "ServerLocation", value);
                        break;
                    default:
                        SetValue("Software\\Ralvavan\\PCSecretary", "ServerLocation", value);
                        break;
                }

                SetValue("Software\\Ralvavan\\PCSecretary", "ServerLocation", value);
	        }
        }

        /// <summary>
        /// Location of notes
        /// </summary>
        public static string noteLocation
        {
            get
            {
                // Same root value as Registry.noteLocation, so both classes read and write one
                // shared setting.
                return GetValue("Software\\Ralvavan\\PCSecretary", "NoteLocation");
            }
            set
            {
                SetValue("Software\\Ralvavan\\PCSecretary", "NoteLocation", value);
            }
        }

        /// <summary>
        /// Location of clients
        /// </summary>
        public static string clientLocation
        {
            get
            {
                // XML.GetValue reads this same value to locate RalvaVanConfig.xml.
                return GetValue("Software\\Ralvavan\\PCSecretary", "ClientLocation");
            }
            set
            {
                SetValue("Software\\Ralvavan\\PCSecretary", "ClientLocation", value);
            }
        }

     
        /// <summary>
        /// Connection string used to connect to database
        /// </summary>
        public static string ConnectionString
        {
            get
            {
                // Unlike serverLocation, none falls back to the vistadb subkey here rather than
                // the root key.
                switch (currentServerType_)
                {
                    case sqlTypes.sql2000:
                        return GetValue("Software\\Ralvavan\\PCSecretary\\sql2000", "ConnectionString");
                    case sqlTypes.sql2005:
                        return GetValue("Software\\Ralvavan\\PCSecretary\\sql2005", "ConnectionString");
                    case sqlTypes.vistaDB:
                        return GetValue("Software\\Ralvavan\\PCSecretary\\vistadb", "ConnectionString");
                    default:
                        return GetValue("Software\\Ralvavan\\PCSecretary\\vistadb", "ConnectionString");
                }
            }
            set
            {
                // Mirrors the getter, so with the type none a connection string written here is
                // read back from the vistadb subkey.
                switch (currentServerType_)
                {
                    case sqlTypes.sql2000:
                        SetValue("Software\\Ralvavan\\PCSecretary\\sql2000", "ConnectionString", value);
                        break;
                    case sqlTypes.sql2005:
                        SetValue("Software\\Ralvavan\\PCSecretary\\sql2005", "ConnectionString", value);
                        break;
                    case sqlTypes.vistaDB:
                        SetValue("Software\\Ralvavan\\PCSecretary\\vistadb", "ConnectionString", value);
                        break;
                    default:
                        SetValue("Software\\Ralvavan\\PCSecretary\\vistadb", "ConnectionString", value);
                        break;
                }
            }
        }        
        
    }
}
