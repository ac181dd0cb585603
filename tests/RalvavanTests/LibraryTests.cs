/*
 * Each test points Registry.clientLocation at one shared temporary folder and first writes the
 * shipped RalvaVanConfig.xml there, so a test may overwrite the file. The tests check what
 * Registry and Registry2 store, how Registry2 keys its values by the current engine, how
 * XML.GetValue and Names read the config, how ConnectionString swaps the database name, and how
 * the flash notice appears and hides through the Ui helpers.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using Ralvavan.Config;
using Ralvavan.SQL;
using RALVAVAN.Message;
using Xunit;

namespace RalvavanTests
{
    /// <summary>
    /// ClientLocation names a folder holding a copy of the shipped RalvaVanConfig.xml, before any
    /// test, as ConnectionString reads it once.
    /// </summary>
    public class LibraryTests
    {
        private static readonly string shipped = File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "RalvaVanConfig.xml"));
        /// <summary>
        /// The trailing slash is needed because WriteConfig appends the file name directly to the
        /// folder.
        /// </summary>
        private static readonly string folder = Ui.NewFolder() + "/";
        /// <summary>
        /// With the shipped config, getSring(sqlTypes.sql2000) returns exactly this string.
        /// </summary>
        private const string sql2000 = "Persist Security Info=False;Integrated Security=SSPI;database=PCSecretary;server=(local);Connect Timeout=30;";

        /// <summary>
        /// xUnit builds a new instance for each test, so this restores the shipped config before
        /// each one.
        /// </summary>
        public LibraryTests()
        {
            Registry.clientLocation = folder;
            WriteConfig(shipped);
        }

        private static void WriteConfig(string xml)
        {
            File.WriteAllText(folder + "RalvaVanConfig.xml", xml);
        }

        [Fact]
        public void Registry_keeps_the_locations_under_PCSecretary()
        {
            Registry.serverLocation = "http://localhost/notes-server";
            Registry.noteLocation = "/tmp/notes";

            Assert.Equal("http://localhost/notes-server", Registry.serverLocation);
            Assert.Equal("/tmp/notes", Registry.noteLocation);
            // Reading the registry key directly shows where Registry stores its values.
            // ClientLocation holds the folder the constructor set.
            using (Microsoft.Win32.RegistryKey key = Microsoft.Win32.Registry.CurrentUser.OpenSubKey("Software\\Ralvavan\\PCSecretary"))
            {
                Assert.Equal("/tmp/notes", key.GetValue("NoteLocation"));
                Assert.Equal(folder, key.GetValue("ClientLocation"));
            }
        }

        [Fact]
        public void Registry2_keeps_server_and_connection_per_engine()
        {
            Registry2.currentServerType = sqlTypes.vistaDB;
            Registry2.serverLocation = "server-vistadb";
            Registry2.ConnectionString = "connection-vistadb";
            // Values set after switching engines are stored separately, so switching back to
            // vistaDB at the next step returns the vistaDB values.
            Registry2.currentServerType = sqlTypes.sql2000;
            Registry2.serverLocation = "server-2000";
            Registry2.ConnectionString = "connection-2000";

            Assert.Equal(sqlTypes.sql2000, Registry2.currentServerType);
            Assert.Equal("connection-2000", Registry2.ConnectionString);
            Registry2.currentServerType = sqlTypes.vistaDB;
            Assert.Equal("server-vistadb", Registry2.serverLocation);
            Assert.Equal("connection-vistadb", Registry2.ConnectionString);
        }

        [Theory]
        [InlineData(sqlTypes.sql2000)]
        [InlineData(sqlTypes.sql2005)]
        [InlineData(sqlTypes.vistaDB)]
        public void Registry2_serverLocation_also_sets_the_root_value(sqlTypes type)
        {
            Registry2.currentServerType = type;
            Registry2.serverLocation = "mirrored-" + type;

            Assert.Equal("mirrored-" + type, Registry.serverLocation);
        }

        [Fact]
        public void Registry2_none_uses_the_root_server_and_the_vistadb_connection()
        {
            Registry2.currentServerType = sqlTypes.vistaDB;
            Registry2.ConnectionString = "connection-vistadb-only";
            // An unknown engine name written straight into the registry reads back as none. In
            // that state serverLocation writes the root value and ConnectionString returns the
            // string set for vistaDB.
            Registry.SetValue("Software\\Ralvavan\\PCSecretary", "CurrentServerType", "oracle");

            Assert.Equal(sqlTypes.none, Registry2.currentServerType);
            Registry2.serverLocation = "root-only";
            Assert.Equal("root-only", Registry.serverLocation);
            Assert.Equal("connection-vistadb-only", Registry2.ConnectionString);
        }

        [Fact]
        public void XML_GetValue_reads_the_config_in_ClientLocation()
        {
            Assert.Equal("sql2000", XML.GetValue("webList", "engine"));
        }

        [Fact]
        public void XML_GetValue_stops_at_the_parents_end_tag()
        {
            WriteConfig("<r><webList><prefix>p</prefix></webList><engine>after</engine></r>");

            // The engine element sits after the webList end tag, so it is not found and the result
            // is "". A missing parent also gives "".
            Assert.Equal("", XML.GetValue("webList", "engine"));
            Assert.Equal("p", XML.GetValue("webList", "prefix"));
            Assert.Equal("", XML.GetValue("missing", "prefix"));
        }

        [Fact]
        public void Names_lists_the_installed_engines_and_their_prefixes()
        {
            Assert.Equal(new List<sqlTypes> { sqlTypes.sql2000, sqlTypes.sql2005, sqlTypes.vistaDB }, Names.InstalledList);
            Assert.Equal("PS2005_", Names.getDatabasePrefix(sqlTypes.sql2005));
        }

        [Fact]
        public void Names_collapses_unknown_engines_and_flashes_n21_for_an_empty_list()
        {
            Assert.Equal("", Names.getDatabasePrefix(sqlTypes.none));

            // Both oracle and mysql map to none, which is listed only once and in first position.
            // The entry SQL2000 still maps to sql2000.
            WriteConfig("<r><webList><engine>oracle</engine></webList><webList><engine>SQL2000</engine></webList><webList><engine>mysql</engine></webList></r>");
            Assert.Equal(new List<sqlTypes> { sqlTypes.none, sqlTypes.sql2000 }, Names.InstalledList);
            // vistaDB is absent from this config, so its prefix is "".
            Assert.Equal("", Names.getDatabasePrefix(sqlTypes.vistaDB));

            // A config with no webList gives an empty list, which also posts notice n21.
            WriteConfig("<r />");
            Assert.Empty(Names.InstalledList);
            Ui.WaitForFlash(iMindMessages.n21);
        }

        [Fact]
        public void ConnectionString_gives_the_engines_string_with_another_database()
        {
            Assert.Equal(sql2000, ConnectionString.getSring(sqlTypes.sql2000));
            // Only the database value changes, from PCSecretary to Notes.
            Assert.Equal(sql2000.Replace("database=PCSecretary", "database=Notes"), ConnectionString.getSring(sqlTypes.sql2000, "Notes"));
        }

        [Fact]
        public void ConnectionString_rewrites_each_engines_database_name()
        {
            // Each engine names its database differently: sql2005 uses Initial catalog, vistaDB
            // uses the Notes.vdb3 file, and none gives "".
            Assert.Equal("Data Source=(local)\\SQLEXPRESS;Initial catalog=Notes;Integrated Security=True;", ConnectionString.getSring(sqlTypes.sql2005, "Notes"));
            Assert.Equal("Data Source =Notes.vdb3; Open Mode = NonexclusiveReadWrite", ConnectionString.getSring(sqlTypes.vistaDB, "Notes"));
            Assert.Equal("", ConnectionString.getSring(sqlTypes.none, "Notes"));
        }

        [Fact]
        public void showFlashMessage_shows_the_notice_at_a_fraction_opacity_then_hides_it()
        {
            // The opacity 75 is a percentage and shows as 0.75. The notice hides after 700 ms.
            iMindMessages.showFlashMessage("Water the plants", 700, 75);

            Ui.WaitForFlash("Water the plants");
            // The opacity is read on the UI thread and compared to three decimal places.
            Assert.Equal(0.75, Ui.Run(() => iMindMessages.flashmessage.Opacity), 3);
            Ui.WaitFor(() => !iMindMessages.flashmessage.Visible, "the notice to hide");
        }
    }
}
