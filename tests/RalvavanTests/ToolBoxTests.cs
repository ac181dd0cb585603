/*
 * Tests Form_ToolBox as it is reached through the browser's toolbox button, and tests its static
 * get_program_location. The constructor sets both ProgramFiles variables for the whole process
 * before each test, and one test replaces them with its own folders. The icon test checks which
 * tool icons show, hides the box, creates a tool file and shows the box again. The purchase test
 * waits for the modal offer, reads its text and declines it.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using ObroNix;
using Xunit;

namespace RalvavanTests
{
    /// <summary>
    /// Windows always sets both ProgramFiles variables; Form_ToolBox needs them.
    /// </summary>
    public class ToolBoxTests
    {
        /// <summary>
        /// The order of these names matches the order of the expected visibility arrays.
        /// </summary>
        private static readonly string[] icons = { "pictureBox_ManageAccounts", "pictureBox_windowSync", "pictureBox_WindowsImport", "pictureBox_backup", "pictureBox_databaseImport" };

        public ToolBoxTests()
        {
            Environment.SetEnvironmentVariable("ProgramFiles", "/opt");
            Environment.SetEnvironmentVariable("ProgramFiles(x86)", "/opt");
        }

        [Fact]
        public void Toolbox_shows_the_icons_of_tools_found_and_rechecks_them_when_shown_again()
        {
            // toolFolder() under Mono, with MONO_IOMAP mapping its backslashes.
            string tools = "/Ralvavan/One Album Server/Tools";
            // The finally block removes the tree only if this test created it, leaving an existing
            // one alone.
            bool madeTools = !Directory.Exists("/Ralvavan");
            Form_browser browser = Ui.Run(() => { Form_browser form = new Form_browser(); form.Show(); return form; });
            try
            {
                ObroNixTests.Click(browser, "button_toolbox");
                // The first click opens the toolbox. Single also checks that only one toolbox is
                // open.
                Form toolBox = Ui.Run(() => Application.OpenForms.OfType<Form_ToolBox>().Single());
                Func<bool[]> shown = () => Ui.Run(() => icons.Select(icon => ObroNixTests.Find<PictureBox>(toolBox, icon).Visible).ToArray());
                // No tool files exist yet, so every icon is hidden.
                Assert.Equal(new[] { false, false, false, false, false }, shown());

                ObroNixTests.Click(toolBox, "button_done");
                // Done only hides the toolbox, so the same form can be shown again.
                Assert.False(Ui.Run(() => toolBox.Visible));
                Directory.CreateDirectory(tools + "/Manage Users");
                File.WriteAllText(tools + "/Manage Users/PSUmgr.exe", "");
                ObroNixTests.Click(browser, "button_toolbox");

                // The second click shows the same form again and checks the tools once more. The
                // new Manage Users file makes only the first icon visible.
                Assert.Same(toolBox, Ui.Run(() => Application.OpenForms.OfType<Form_ToolBox>().Single()));
                Assert.Equal(new[] { true, false, false, false, false }, shown());
            }
            finally
            {
                Ui.Run(() => browser.Close());
                // Closing the browser does not close the toolbox, so the toolbox is closed
                // separately.
                Ui.Run(() => Application.OpenForms.OfType<Form_ToolBox>().ToList().ForEach(form => form.Close()));
                File.Delete(tools + "/Manage Users/PSUmgr.exe");
                if (madeTools)
                    Directory.Delete("/Ralvavan", true);
            }
        }

        [Fact]
        public void Missing_tool_offers_its_purchase_naming_its_file_and_No_closes_the_offer()
        {
            Form_browser browser = Ui.Run(() => { Form_browser form = new Form_browser(); form.Show(); return form; });
            Func<Form> offer = () => Application.OpenForms.Cast<Form>().FirstOrDefault(form => form.GetType().Name == "MessageBoxForm");
            try
            {
                ObroNixTests.Click(browser, "button_toolbox");
                Form toolBox = Ui.Run(() => Application.OpenForms.OfType<Form_ToolBox>().Single());
                // The click opens a modal offer, so it is posted to keep the test thread free.
                Ui.Post(() => ObroNixTests.Find<Button>(toolBox, "button_windowsSync_filewatch").PerformClick());

                Ui.WaitFor(() => offer() != null, "the purchase offer");
                // Mono's message box draws its text from a private field.
                string text = Ui.Run(() => (string)offer().GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(offer()));
                Assert.Equal("Cannot find the file Ralvavan File Sync.exe. Do you want to purchase this option?", text);

                // Button text can carry an '&' mnemonic marker, so it is removed before comparing
                // with "No".
                Ui.Run(() => offer().Controls.OfType<Button>().Single(button => button.Text.Replace("&", "") == "No").PerformClick());
                Ui.WaitFor(() => offer() == null, "the offer to close");
            }
            finally
            {
                Ui.Run(() => browser.Close());
                Ui.Run(() => Application.OpenForms.OfType<Form_ToolBox>().ToList().ForEach(form => form.Close()));
            }
        }

        [Fact]
        public void get_program_location_tries_ProgramFiles_x86_and_gives_empty_when_not_found()
        {
            string programFiles = Ui.NewFolder(), programFilesX86 = Ui.NewFolder();
            // These replace the constructor's "/opt" values for this test only.
            Environment.SetEnvironmentVariable("ProgramFiles", programFiles);
            Environment.SetEnvironmentVariable("ProgramFiles(x86)", programFilesX86);
            File.WriteAllText(programFiles + "/here.exe", "");
            File.WriteAllText(programFilesX86 + "/moved.exe", "");
            Directory.CreateDirectory(programFilesX86 + "/Tool Folder");

            Assert.Equal(programFiles + "/here.exe", Form_ToolBox.get_program_location(programFiles + "/here.exe"));
            // A path that is missing under ProgramFiles is looked up again under ProgramFiles(x86)
            // with the same rest of the path, and the x86 path is returned.
            Assert.Equal(programFilesX86 + "/moved.exe", Form_ToolBox.get_program_location(programFiles + "/moved.exe"));
            // Folders are resolved the same way as files.
            Assert.Equal(programFilesX86 + "/Tool Folder", Form_ToolBox.get_program_location(programFiles + "/Tool Folder"));
            // A path found in neither place gives an empty string, and so does a relative path.
            Assert.Equal("", Form_ToolBox.get_program_location(programFiles + "/missing.exe"));
            Assert.Equal("", Form_ToolBox.get_program_location("Tools/relative.exe"));
        }
    }
}
