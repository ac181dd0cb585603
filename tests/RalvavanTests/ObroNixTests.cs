/*
 * Drives Form_browser on the shared UI thread from Ui: controls are looked up by name, text is
 * typed and buttons are clicked through Ui.Run, and the list view is read back as one string array
 * per row. The constructor removes the user's saved config so that each test starts without it,
 * and Dispose closes the form, resets the static page size and puts the saved file back. Some
 * tests build or call ListViewColumnSorter, ThumbNailList_2, UserSetting and Form_4 directly, and
 * they reach ObjectIdentifier2 through reflection.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using ObroNix;
using RALVAVAN.ColumnSorter.WebBrowser;
using Xunit;

namespace RalvavanTests
{
    /// <summary>
    /// Form_browser as ObroNix's Program makes it, shown on the UI thread. The user's saved
    /// ObroNix.config is put back after each test.
    /// </summary>
    public class ObroNixTests : IDisposable
    {
        /// <summary>
        /// The tests write and read this file to give the browser a page size, and the browser
        /// writes it back when it closes.
        /// </summary>
        private static readonly string configPath = Environment.GetFolderPath(Environment.SpecialFolder.Personal) + "/Ralvavan Saved Files/Personal Settings/ObroNix.config";
        /// <summary>
        /// xUnit makes a new instance for each test, so this is read once per test, and before the
        /// constructor deletes the file.
        /// </summary>
        private readonly string savedConfig = File.Exists(configPath) ? File.ReadAllText(configPath) : null;
        private Form_browser browser;

        public ObroNixTests()
        {
            if (savedConfig != null)
                File.Delete(configPath);
            // The form is made and shown on the UI thread, and Run hands the finished form back to
            // the test thread.
            browser = Ui.Run(() => { Form_browser form = new Form_browser(); form.Show(); return form; });
        }

        public void Dispose()
        {
            // Closing writes the config, so the user's saved file can only be restored after this.
            Ui.Run(() => browser.Close());
            // The page size is static and outlives the form, and tests change it by loading a
            // config or by setting it. Resetting it here keeps one test's size from capping the
            // list in a later test.
            UserSetting.ContextsPerPageView = "30";
            if (savedConfig != null)
                File.WriteAllText(configPath, savedConfig);
            else if (File.Exists(configPath))
                File.Delete(configPath);
        }

        internal static T Find<T>(Form form, string name) where T : Control
        {
            // Searches all nested controls. If no control has the name, the index throws.
            return (T)form.Controls.Find(name, true)[0];
        }

        internal static void Click(Form form, string button)
        {
            // PerformClick runs to completion inside Run, so a click that opens a modal window
            // would block here. Such clicks go through Ui.Post instead.
            Ui.Run(() => Find<Button>(form, button).PerformClick());
        }

        private void Add(string text)
        {
            Ui.Run(() => Find<TextBox>(browser, "textBox_address").Text = text);
            Click(browser, "button_add");
        }

        private string[][] Rows()
        {
            // The first sub-item is the item's own text. The tests read the columns as 0 name, 1
            // added, 2 type, 3 modified, 4 path and 5 size.
            return Ui.Run(() => Find<ListView>(browser, "listView_items").Items.Cast<ListViewItem>()
                .Select(item => item.SubItems.Cast<ListViewItem.ListViewSubItem>().Select(cell => cell.Text).ToArray()).ToArray());
        }

        private void ClickColumn(int column)
        {
            // OnColumnClick is protected, so reflection calls it to raise ColumnClick just as a
            // header click would.
            Ui.Run(() => typeof(ListView).GetMethod("OnColumnClick", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(Find<ListView>(browser, "listView_items"), new object[] { new ColumnClickEventArgs(column) }));
        }

        [Fact]
        public void Adding_a_file_a_folder_and_a_web_address_lists_them()
        {
            string folder = Ui.NewFolder();
            string file = Path.Combine(folder, "notes.txt");
            File.WriteAllBytes(file, new byte[2500]);
            // Every item added in this test is expected to show today's date in column 1.
            string today = DateTime.Today.ToShortDateString();

            Add(file);
            Add(folder);
            Add("https://example.org");

            string[][] rows = Rows();
            Assert.Equal(3, rows.Length);
            // Rows are picked out by their path in column 4 because the test does not check their
            // order.
            string[] fileRow = rows.Single(row => row[4] == file);
            Assert.Equal(new[] { "notes.txt", today, "File" }, fileRow.Take(3));
            // Column 3 holds the file's modified date followed by a time. The file was written
            // just now, so the date is today's.
            Assert.StartsWith(today + " ", fileRow[3]);
            // The expected sizes match whole bytes divided by 1000 and rounded down: 2500 gives "2
            // KB" here, and 1999 gives "1 KB" in the ThumbNailList_2 test.
            Assert.Equal("2 KB", fileRow[5]);
            string[] folderRow = rows.Single(row => row[4] == folder);
            Assert.Equal(new[] { Path.GetFileName(folder), today, "Folder" }, folderRow.Take(3));
            Assert.Equal("", folderRow[5]);
            // A web address is its own name and path, and its modified and size cells are empty.
            Assert.Equal(new[] { "https://example.org", today, "WebPage", "", "https://example.org", "" }, rows.Single(row => row[4] == "https://example.org"));
        }

        [Fact]
        public void Unidentified_text_is_refused_with_a_message()
        {
            Ui.Run(() => Find<TextBox>(browser, "textBox_address").Text = "no such thing");
            // Posting lets the test thread go on while the refusal message box is open modally on
            // the UI thread.
            Ui.Post(() => Find<Button>(browser, "button_add").PerformClick());

            // The window is matched by the name of its type, which the test does not reference
            // directly.
            Ui.WaitFor(() => Application.OpenForms.Cast<Form>().Any(form => form.GetType().Name == "MessageBoxForm"), "the message");
            Ui.Run(() => Application.OpenForms.Cast<Form>().First(form => form.GetType().Name == "MessageBoxForm").Close());
            Assert.Empty(Rows());
        }

        [Fact]
        public void Saved_page_size_caps_the_list_and_closing_writes_it_back()
        {
            // The browser made by the constructor already read the settings, so it is closed and a
            // new one is made after the config is written.
            Ui.Run(() => browser.Close());
            Directory.CreateDirectory(Path.GetDirectoryName(configPath));
            File.WriteAllText(configPath, "<?xml version=\"1.0\" encoding=\"utf-8\"?><Client ItemsPerPage=\"2\" />");
            browser = Ui.Run(() => { Form_browser form = new Form_browser(); form.Show(); return form; });

            Add("https://example.org/1");
            Add("https://example.org/2");
            Add("https://example.org/3");
            // Three items were added but only two are listed, because the page size from the file
            // is 2.
            Assert.Equal(2, Rows().Length);

            // The file is deleted before closing, so finding it afterwards shows that closing
            // wrote it.
            File.Delete(configPath);
            Ui.Run(() => browser.Close());
            Assert.Contains("ItemsPerPage=\"2\"", File.ReadAllText(configPath));
        }

        [Fact]
        public void Twenty_rows_sort_on_size_and_modified_both_ways()
        {
            string folder = Ui.NewFolder();
            for (int i = 0; i < 10; i++)
            {
                // Sizes cycle through 0, 1000, 2000 and 3000 bytes. Each file is followed by a web
                // address whose size and modified cells are empty, which makes 20 rows.
                File.WriteAllBytes(Path.Combine(folder, i + ".bin"), new byte[(i % 4) * 1000]);
                Add(Path.Combine(folder, i + ".bin"));
                Add("https://example.org/" + i);
            }
            // Empty cells map to -1, so the expected ascending order puts web rows before every
            // file.
            Func<string, double> size = text => text == "" ? -1 : double.Parse(text.Replace(" KB", ""));
            Func<string, double> modified = text => text == "" ? -1 : DateTime.Parse(text).Ticks;

            foreach (var column in new[] { Tuple.Create(5, size), Tuple.Create(3, modified) })
            {
                // The first click on a column is expected to sort ascending and the second to
                // reverse it.
                ClickColumn(column.Item1);
                double[] ascending = Rows().Select(row => column.Item2(row[column.Item1])).ToArray();
                Assert.Equal(20, ascending.Length);
                Assert.Equal(ascending.OrderBy(key => key), ascending);
                ClickColumn(column.Item1);
                double[] descending = Rows().Select(row => column.Item2(row[column.Item1])).ToArray();
                Assert.Equal(descending.OrderByDescending(key => key), descending);
            }
        }

        [Fact]
        public void Column_sorter_compares_dates_sizes_and_text_each_by_its_kind()
        {
            Func<int, string, ListViewItem> item = (column, text) =>
            {
                // Only the cell under test is filled, so the sorter cannot be comparing some other
                // column.
                string[] cells = { "", "", "", "", "", "" };
                cells[column] = text;
                return new ListViewItem(cells);
            };
            ListViewColumnSorter sorter = new ListViewColumnSorter();
            // A new sorter, before any order is set, is expected to put "apple" after "Banana".
            Assert.True(sorter.Compare(item(0, "apple"), item(0, "Banana")) > 0);
            sorter.Order = SortOrder.Ascending;

            string early = new DateTime(2026, 1, 2).ToShortDateString(), late = new DateTime(2026, 1, 10).ToShortDateString();
            sorter.SortColumn = 1;
            // As text, a date on the 10th could sort before one on the 2nd. A result below zero
            // means the cells were compared as dates.
            Assert.True(sorter.Compare(item(1, early), item(1, late)) < 0);
            // An empty date sorts before any date, and two empty dates are equal.
            Assert.True(sorter.Compare(item(1, ""), item(1, early)) < 0);
            Assert.True(sorter.Compare(item(1, early), item(1, "")) > 0);
            Assert.Equal(0, sorter.Compare(item(1, ""), item(1, "")));
            sorter.SortColumn = 5;
            // As text "9" would follow "1". Comparing the numbers puts 9 KB first, and the unit's
            // case is ignored.
            Assert.True(sorter.Compare(item(5, "9 KB"), item(5, "10 KB")) < 0);
            Assert.Equal(0, sorter.Compare(item(5, "3 KB"), item(5, "3 kb")));
            Assert.Equal(0, sorter.Compare(item(5, ""), item(5, "")));
            sorter.SortColumn = 4;
            // Path cells are compared as text without regard to case, so "/b/10" comes before
            // "/b/9".
            Assert.True(sorter.Compare(item(4, "/b/10"), item(4, "/b/9")) < 0);
            Assert.Equal(0, sorter.Compare(item(4, "ABC"), item(4, "abc")));
            sorter.Order = SortOrder.None;
            // With no sort order every pair compares equal.
            Assert.Equal(0, sorter.Compare(item(4, "a"), item(4, "b")));
        }

        [Fact]
        public void ThumbNailList_Add_keys_by_path_and_reads_what_the_path_holds()
        {
            string folder = Ui.NewFolder();
            string file = Path.Combine(folder, "a.bin");
            File.WriteAllBytes(file, new byte[1999]);
            ThumbNailList_2 list = new ThumbNailList_2();

            // Add returns true only for a key that is new to the list.
            Assert.True(list.Add(file));
            Assert.Equal("1 KB", list.Items[file].fileSize);
            File.WriteAllBytes(file, new byte[3000]);
            // Adding the same path again returns false but reads the file again, so the size
            // changes from 1 KB to 3 KB.
            Assert.False(list.Add(file));
            Assert.Equal("3 KB", list.Items[file].fileSize);

            Assert.True(list.Add("https://example.org"));
            ThumbNail_2 first = list.Items["https://example.org"];
            Assert.False(list.Add("https://example.org"));
            // For a web address the existing entry is kept as the very same object.
            Assert.Same(first, list.Items["https://example.org"]);

            // A missing path is still added. With an extension it is expected as a file with no
            // RecentTime, and without one as a folder.
            Assert.True(list.Add(Path.Combine(folder, "gone.txt")));
            Assert.Equal(ThumbNailTypes.file, list.Items[Path.Combine(folder, "gone.txt")].type);
            Assert.Null(list.Items[Path.Combine(folder, "gone.txt")].RecentTime);
            Assert.True(list.Add(Path.Combine(folder, "gone")));
            Assert.Equal(ThumbNailTypes.folder, list.Items[Path.Combine(folder, "gone")].type);

            Assert.False(list.Add(""));
            Assert.False(list.Add("relative/path"));
            // The file, the web address and the two missing paths make four entries. The empty and
            // relative texts were refused.
            Assert.Equal(4, list.Items.Count);
        }

        [Fact]
        public void ObjectIdentifier2_checks_rooted_paths_before_web_addresses()
        {
            // The one-string overload is picked explicitly so that object's GetType is not found
            // instead. It is static, so it is invoked with no target.
            MethodInfo getType = typeof(Form_browser).Assembly.GetType("ObroNix.ObjectIdentifier2").GetMethod("GetType", new[] { typeof(string) });
            Func<string, object> identify = text => getType.Invoke(null, new object[] { text });

            Assert.Equal("Unidentified", identify(""));
            Assert.Equal("File", identify("/srv/a.b"));
            // A rooted path is a folder even though it contains "http", so rooted paths are
            // checked first.
            Assert.Equal("Folder", identify("/srv/http"));
            Assert.Equal("WebPage", identify("https://example.org"));
            Assert.Equal("WebPage", identify("ftp://example.org/file"));
            Assert.Equal("Unidentified", identify("no such thing"));
        }

        [Fact]
        public void UserSetting_keeps_the_page_size_when_the_file_has_none()
        {
            Directory.CreateDirectory(Path.GetDirectoryName(configPath));
            // The Client element here has no ItemsPerPage attribute.
            File.WriteAllText(configPath, "<?xml version=\"1.0\" encoding=\"utf-8\"?><Client />");
            UserSetting.ContextsPerPageView = "7";

            new UserSetting();

            // Loading a file without the setting leaves the static value as it was.
            Assert.Equal("7", UserSetting.ContextsPerPageView);
        }

        [Fact]
        public void Licence_reminder_shows_its_message_until_stopped()
        {
            Form_4 reminder = Ui.Run(() => new Form_4());
            Func<string> message = () => Ui.Run(() => ObroNixTests.Find<RichTextBox>(reminder, "richTextBox1").Text);

            Ui.Run(() => reminder.startNagging("Your licence ends soon"));
            // A second call while the first reminder is showing changes nothing.
            Ui.Run(() => reminder.startNagging("ignored while nagging"));
            Assert.True(Ui.Run(() => reminder.Visible));
            Assert.Equal("Your licence ends soon", message());

            Ui.Run(() => reminder.setNaggingTime(1));
            // Closing with a time set is expected to minimise the form rather than close it, and
            // it is expected to return to Normal within Ui.WaitFor's 15 seconds.
            Ui.Run(() => reminder.Close());
            Assert.Equal(FormWindowState.Minimized, Ui.Run(() => reminder.WindowState));
            Ui.WaitFor(() => reminder.WindowState == FormWindowState.Normal, "the reminder to come back");

            Ui.Run(() => reminder.stopNagging());
            Assert.False(Ui.Run(() => reminder.Visible));
            // The form was never really closed, so it is disposed here.
            Ui.Run(() => reminder.Dispose());
        }
    }
}
