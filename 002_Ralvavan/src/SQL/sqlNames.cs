/*
 * Maps database engine kinds between the sqlTypes enum and their string names, and looks up
 * per-engine data in the info array of a RalvavanTypes object. Names converts enum values to and
 * from strings, lists the engines found in info and finds an engine's database prefix.
 * ConnectionString finds an engine's connection string in one shared RalvavanTypes instance and
 * can rewrite the database name inside it. Engine names from info are compared, ignoring case,
 * with the output of Names.sqlTypesToString. Ralvavan_SqlConnectionString instead returns fixed
 * connection strings chosen by a type held in the instance.
 */
using System;
using System.Collections.Generic;
using Ralvavan.WebServices;
namespace Ralvavan.SQL
{
    /// <summary>
    /// none is the first member, so it is the default value of any sqlTypes field that is not
    /// assigned.
    /// </summary>
    public enum sqlTypes { none, sql2000, sql2005, vistaDB }

    /// <summary>
    /// Class that can be used to handle names of server types in a same way
    /// </summary>
    public struct sqlTypesList
    {
        /// <summary>
        /// These spellings are what Registry2 stores for CurrentServerType and what the lower-cased
        /// string switches in this file compare against.
        /// </summary>
        public const string sql2000 = "sql2000";
        public const string sql2005 = "sql2005";
        public const string vistadb = "vistadb";
        public const string none = "none";
    }

    public class Names
    {

        public Names()
	    {

	    }


        /// <summary>
        /// Converts string value to sqlType
        /// </summary>
        /// <param name="type">String value of type to convert</param>
        /// <returns>sqlType that equals values stored in type-parameter</returns>
        public static sqlTypes stringToSqlTypes(string type)
        {
            // Matching ignores case, and any unrecognised name maps to none. A null argument
            // throws from ToLower.
            switch (type.ToLower())
            {
                case "sql2000":
                    return sqlTypes.sql2000;
                case "sql2005":
                    return sqlTypes.sql2005;
                case "vistadb":
                    return sqlTypes.vistaDB;
                default:
                    return sqlTypes.none;
            }
        }

        /// <summary>
        /// Converts sqlTypes to string
        /// </summary>
        /// <param name="type">sqlTypes -value to convert</param>
        /// <returns>string equivalent to type</returns>
        public static string sqlTypesToString(sqlTypes type)
        {
            switch (type)
            {
                case sqlTypes.sql2000:
                    return sqlTypesList.sql2000;
                case sqlTypes.sql2005:
                    return sqlTypesList.sql2005;
                case sqlTypes.vistaDB:
                    // Returns "vistaDB" rather than sqlTypesList.vistadb. The callers in this file
                    // lower-case both sides before comparing, so an engine named "vistadb" still
                    // matches. none yields an empty string.
                    return "vistaDB";
                default:
                    return "";
            }
        }



        /// <summary>
        /// Returns list of installed server types
        /// </summary>
        public static List<sqlTypes> InstalledList
        {
            get
            {
                try
                {
                    // Every path through the loop body returns on its first pass, so the body runs
                    // exactly once.
                    int i = 0;
                    while (i < 2)
                    {
                        // Builds a new RalvavanTypes on every read instead of using
                        // ConnectionString.mato.
                        RalvavanTypes types = new RalvavanTypes();
                        List<sqlTypes> sqlt = new List<sqlTypes>();

                        int count = types == null ? 0 : types.info.Length;
                        // With no entries, a flash message is shown and an empty list is returned.
                        // A null info array throws here instead and reaches the catch, which also
                        // yields an empty list.
                        if (count < 1)
                        {
                            RALVAVAN.Message.iMindMessages.showFlashMessage(RALVAVAN.Message.iMindMessages.n21, 3000, 100);
                            return sqlt;
                        }

                        foreach (RalvavanTypes.webList dtype in types.info)
                        {
                            sqlTypes t = stringToSqlTypes(dtype.engine);

                            // Keeps each engine once, in the order it is first seen. Engine names
                            // that stringToSqlTypes does not know are added as none.
                            if (!sqlt.Contains(t))
                                sqlt.Add(t);
                        }
                        return sqlt;
                    }
                }
                catch
                { 
                }
                return new List<sqlTypes>();
            }
        }

        /// <summary>
        /// Returns database prefix from XML
        /// </summary>
        /// <param name="type_">Type of server which prefix we want to check</param>
        /// <returns>Server type prefix as string</returns>
        public static string getDatabasePrefix(sqlTypes type_)
        {
            string retValue = "";
            try
            {
                RalvavanTypes types = new RalvavanTypes();

                // Returns the prefix of the first entry whose engine equals the type's name,
                // ignoring case. No match, an empty info array, or any exception gives an empty
                // string.
                if (types.info.Length > 0)
                {
                    foreach (RalvavanTypes.webList dtype in types.info)
                    {
                        string stypes = sqlTypesToString(type_).ToLower();
                        if (dtype.engine.ToLower() == stypes)
                            return dtype.prefix;
                    }
                }
            }
            catch
            {
                retValue = "";
            }
            return retValue;
        }
    }

    public class ConnectionString
    {
        private static string sql2000_Cstring = "";
        private static string sql2005_Cstring = "";
        private static string vistaDB_Cstring = "";

        /// <summary>
        /// Created once when ConnectionString is first used, and shared by the constructor and both
        /// static getSring overloads.
        /// </summary>
        public static RalvavanTypes mato = new RalvavanTypes();

        public ConnectionString()
        {
           
            int count = mato.info.Length;
            if (count < 1)
                return;

            // Copies each known engine's connection into the matching static field. If info lists
            // an engine more than once, the last entry wins; entries for other engines are
            // ignored.
            foreach (RalvavanTypes.webList dtype in mato.info)
            {
                switch (dtype.engine.ToLower())
                {
                    case "sql2000":
                        sql2000_Cstring = dtype.connection;
                        break;
                    case "sql2005":
                        sql2005_Cstring = dtype.connection;
                        break;
                    case "vistadb":
                        vistaDB_Cstring = dtype.connection;
                        break;
                    default:
                        break;
                }
            }
        }

        /// <summary>
        /// GetString overloaded method, returns connectionstring with its databaseName changed
        /// </summary>
        /// <param name="stype">sqlTypes -value</param>
        /// <param name="databaseName">Database name to change in connectionString</param>
        /// <returns>ConnectionString as string</returns>
        public static string getSring(sqlTypes stype, string databaseName)    // databasename as overload
        {
            string connectionString = getSring(stype);
            // An engine missing from mato, or one whose connection is empty or null, returns an
            // empty string before any rewriting.
            if (connectionString == null || connectionString == "")
                return "";
            
            int cstartIndx = -1, cendIndx = -1;
            
            switch (stype)
            {
                case sqlTypes.sql2000:
                    // The key is searched in a lower-cased copy, whose indexes also fit the
                    // original string. Example: for "server=(local);Database=Old;x=1" the start is
                    // 15 and the next ";" is at 27, so "Database=Old" becomes "database=New". With
                    // no ";" after the key, the match runs to the end of the string.
                    cstartIndx = connectionString.ToLower().IndexOf("database=");
                    if (cstartIndx > -1)
                        cendIndx = connectionString.IndexOf(";", cstartIndx);

                    if (cendIndx < 0)
                        cendIndx = connectionString.Length;
                    // String.Replace swaps every occurrence of the matched text, not only the one
                    // at cstartIndx.
                    if (cstartIndx > -1)
                        connectionString = connectionString.Replace(connectionString.Substring(cstartIndx, cendIndx - cstartIndx), "database=" + databaseName);
                    break;
                case sqlTypes.sql2005:
                    // This matches inside "Initial Catalog=", so "Initial " is kept and only
                    // "Catalog=Old" is replaced by "catalog=" plus the new name.
                    cstartIndx = connectionString.ToLower().IndexOf("catalog=");
                    if (cstartIndx > -1)
                        cendIndx = connectionString.IndexOf(";", cstartIndx);

                    if (cendIndx < 0)
                        cendIndx = connectionString.Length;
                    if (cstartIndx > -1 && cendIndx > -1)
                        connectionString = connectionString.Replace(connectionString.Substring(cstartIndx, cendIndx - cstartIndx), "catalog=" + databaseName);
                    break;
                case sqlTypes.vistaDB:
                    // Replaces the text from "pcsecretary" up to the next "." and keeps the
                    // extension. Example: "Data Source=PCSecretary.vdb3" with databaseName "Other"
                    // gives "Data Source=Other.vdb3". Without a "." after the match, the string is
                    // returned unchanged.
                    cstartIndx = connectionString.ToLower().IndexOf("pcsecretary");
                    if (cstartIndx > -1)
                        cendIndx = connectionString.IndexOf(".", cstartIndx);
                    if (cstartIndx > -1 && cendIndx > -1)
                        connectionString = connectionString.Replace(connectionString.Substring(cstartIndx, cendIndx - cstartIndx), databaseName);

                    break;
                // none has no database key to rewrite, so it yields an empty string.
                default:
                    connectionString = "";
                    break;
            }

            return connectionString;
        }

        /// <summary>
        /// Converting specified type to string format
        /// </summary>
        /// <param name="type">sqlTypes to convert</param>
        /// <returns>sqlTypes in string format</returns>
        public string sqlTypesToString(sqlTypes type)
        {
            // Gives the "sqlTypes.x" form that the string constructor of
            // Ralvavan_SqlConnectionString accepts.
            switch (type)
            {
                case sqlTypes.sql2000:
                    return "sqlTypes.sql2000";
                case sqlTypes.sql2005:
                    return "sqlTypes.sql2005";
                case sqlTypes.vistaDB:
                    return "sqlTypes.vistaDB";
                default:
                    return "";
            }
        }


        /// <summary>
        /// Get connectionstring based on chosen sqlTypes
        /// </summary>
        /// <param name="type_">sqlType which connectionstring we want</param>
        /// <returns>ConnectionString as string</returns>
        public static string getSring(sqlTypes type_)
        {
            int count = mato.info.Length;
            if (count < 1)
                return "";

            foreach (RalvavanTypes.webList dtype in mato.info)
            {
                // A linear scan that returns the first matching entry. The enum side goes through
                // Names.sqlTypesToString, so none is compared as an empty name.
                if(dtype.engine.ToLower() == Names.sqlTypesToString(type_).ToLower())
                    return dtype.connection;
            }
            return "";
        }
    }


    /// <summary>
    /// Registry values for Ralvavan_SqlConnectionString
    /// </summary>
    internal class Ralvavan_SqlConnectionString
    {
        private sqlTypes type_ = sqlTypes.sql2000;

        public Ralvavan_SqlConnectionString(sqlTypes type)
        {
            type_ = type;
        }

        public Ralvavan_SqlConnectionString(string type) // constructor-overload for string
        {
            // Matches only the exact, case-sensitive "sqlTypes.x" forms produced by
            // sqlTypesToString. Anything else falls back to sql2000.
            switch (type)
            {
                case "sqlTypes.sql2000":
                    type_ = sqlTypes.sql2000;
                    break;
                case "sqlTypes.sql2005":
                    type_ = sqlTypes.sql2005;
                    break;
                case "sqlTypes.vistaDB":
                    type_ = sqlTypes.vistaDB;
                    break;
                default:
                    type_ = sqlTypes.sql2000;
                    break;
            }
        }

        /// <summary>
        /// Converting specified type to string format
        /// </summary>
        /// <param name="type">sqlTypes to convert</param>
        /// <returns>sqlTypes in string format</returns>
        public string sqlTypesToString(sqlTypes type)
        {
            switch (type)
            {
                case sqlTypes.sql2000:
                    return "sqlTypes.sql2000";
                case sqlTypes.sql2005:
                    return "sqlTypes.sql2005";
                case sqlTypes.vistaDB:
                    return "sqlTypes.vistaDB";
                default:
                    return "";
            }
        }

        /// <summary>
        /// Returns connectionstring based on current type_
        /// </summary>
        /// <returns>Returns connectionstring based on current type_</returns>
        public string getSring()
        {
            string retS = null;
            // Returns fixed strings rather than values from RalvavanTypes. sql2005 leaves retS
            // null, and none gets the same string as sql2000.
            switch (type_)
            {
                case sqlTypes.sql2000:
                    retS = "Persist Security Info=False;Integrated Security=SSPI;database=PCSecretary;server=(local);Connect Timeout=30; Connection LifeTime=60;";
                    break;
                case sqlTypes.vistaDB:
                    retS = "Data Source =pcsecretary.vdb3; Open Mode = NonexclusiveReadWrite";
                    break;
                case sqlTypes.sql2005:
                    break;
                default:
                    retS = "Persist Security Info=False;Integrated Security=SSPI;database=PCSecretary;server=(local);Connect Timeout=30; Connection LifeTime=60;";
                    break;
            }

            return retS;
        }
    }
}
