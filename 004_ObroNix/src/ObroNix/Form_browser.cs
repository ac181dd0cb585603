/*
 * Checks the typed address with ObjectIdentifier2, adds it to a ThumbNailList_2 and then rebuilds
 * the whole ListView from that list. Header clicks set the column and order of the
 * ListViewColumnSorter that the ListView sorts by. The UserSetting values are loaded before the
 * controls are built and saved when the form closes. The Toolbox window is made on the first click
 * and reused after that.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using RALVAVAN.ColumnSorter.WebBrowser;

namespace ObroNix
{
    /// <summary>
    /// The browser's main window: an address box, the list of added items and the Toolbox button.
    /// The list's columns are in the order that ListViewColumnSorter's column numbers rely on.
    /// </summary>
    public class Form_browser : System.Windows.Forms.Form
    {
        private System.Windows.Forms.TextBox textBox_address;
        private System.Windows.Forms.Button button_add;
        private System.Windows.Forms.Button button_toolbox;
        private System.Windows.Forms.ListView listView_items;

        private ThumbNailList_2 thumbNailList = new ThumbNailList_2();
        private ListViewColumnSorter lvwColumnSorter = new ListViewColumnSorter();
        private Form_ToolBox toolBox;

        public Form_browser()
        {
            // Loads the saved page size when the settings file exists.
            new UserSetting();
            InitializeComponent();
            // The sorter can only be attached here, after InitializeComponent has created
            // listView_items.
            listView_items.ListViewItemSorter = lvwColumnSorter;
            FormClosing += new FormClosingEventHandler(Form_browser_FormClosing);
        }

        private void InitializeComponent()
        {
            this.textBox_address = new System.Windows.Forms.TextBox();
            this.button_add = new System.Windows.Forms.Button();
            this.button_toolbox = new System.Windows.Forms.Button();
            this.listView_items = new System.Windows.Forms.ListView();
            this.SuspendLayout();
            // 
            // textBox_address
            // 
            this.textBox_address.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.textBox_address.Location = new System.Drawing.Point(12, 12);
            this.textBox_address.Name = "textBox_address";
            this.textBox_address.Size = new System.Drawing.Size(526, 20);
            // 
            // button_add
            // 
            this.button_add.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.button_add.Location = new System.Drawing.Point(544, 10);
            this.button_add.Name = "button_add";
            this.button_add.Size = new System.Drawing.Size(60, 24);
            this.button_add.Text = "Add";
            this.button_add.Click += new System.EventHandler(this.button_add_Click);
            // 
            // button_toolbox
            // 
            this.button_toolbox.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.button_toolbox.Location = new System.Drawing.Point(610, 10);
            this.button_toolbox.Name = "button_toolbox";
            this.button_toolbox.Size = new System.Drawing.Size(70, 24);
            this.button_toolbox.Text = "Toolbox";
            this.button_toolbox.Click += new System.EventHandler(this.button_toolbox_Click);
            // 
            // listView_items
            // 
            this.listView_items.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.listView_items.Columns.Add("Name", 140);
            this.listView_items.Columns.Add("Accessed", 80);
            this.listView_items.Columns.Add("Type", 70);
            this.listView_items.Columns.Add("Modified", 110);
            this.listView_items.Columns.Add("Path", 200);
            this.listView_items.Columns.Add("Size", 60);
            this.listView_items.FullRowSelect = true;
            this.listView_items.Location = new System.Drawing.Point(12, 42);
            this.listView_items.Name = "listView_items";
            this.listView_items.Size = new System.Drawing.Size(668, 380);
            this.listView_items.View = System.Windows.Forms.View.Details;
            this.listView_items.ColumnClick += new ColumnClickEventHandler(this.listView_items_ColumnClick);
            // 
            // Form_browser
            // 
            this.AcceptButton = this.button_add;
            this.ClientSize = new System.Drawing.Size(692, 434);
            this.Controls.Add(this.textBox_address);
            this.Controls.Add(this.button_add);
            this.Controls.Add(this.button_toolbox);
            this.Controls.Add(this.listView_items);
            this.Name = "Form_browser";
            this.Text = "ObroNix";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private void button_add_Click(object sender, EventArgs e)
        {
            // The text is checked and then added exactly as typed, with no trimming.
            if (ObjectIdentifier2.GetType(textBox_address.Text) == "Unidentified")
            {
                MessageBox.Show("\"" + textBox_address.Text + "\" is not a file, folder or web address.", "ObroNix");
                return;
            }
            thumbNailList.Add(textBox_address.Text);
            showList();
        }

        /// <summary>
        /// Lists the items in the list's order, at most UserSetting.ContextsPerPageView of them.
        /// </summary>
        private void showList()
        {
            // The cap is read again on each refresh, so a changed page size takes effect at the
            // next Add.
            int itemsPerPage = Convert.ToInt32(UserSetting.ContextsPerPageView);
            listView_items.BeginUpdate();
            // Each refresh clears the list and refills it from the full ThumbNailList_2, so rows
            // are rebuilt rather than appended. BeginUpdate holds back painting until EndUpdate
            // runs.
            listView_items.Items.Clear();
            foreach (ThumbNail_2 thumb in thumbNailList.Items.Values)
            {
                // With a cap of 20 and 25 items, only the first 20 are listed. A cap of 0 or less
                // lists none.
                if (listView_items.Items.Count >= itemsPerPage)
                    break;
                // The six values follow the header order Name, Accessed, Type, Modified, Path,
                // Size. The Type value is worked out from the path again on every refresh.
                listView_items.Items.Add(new ListViewItem(new string[] {
                    thumb.name, thumb.RecentTime, ObjectIdentifier2.GetType(thumb.path),
                    thumb.ModifiedTime, thumb.path, thumb.fileSize }));
            }
            listView_items.EndUpdate();
        }

        /// <summary>
        /// A click on a new column sorts it ascending; a second click on it reverses the order.
        /// </summary>
        private void listView_items_ColumnClick(object sender, ColumnClickEventArgs e)
        {
            // For example, a first click on Size (column 5) sorts it ascending, and a second click
            // on it sorts it descending.
            if (e.Column == lvwColumnSorter.SortColumn)
            {
                lvwColumnSorter.Order = lvwColumnSorter.Order == SortOrder.Ascending ? SortOrder.Descending : SortOrder.Ascending;
            }
            else
            {
                lvwColumnSorter.SortColumn = e.Column;
                lvwColumnSorter.Order = SortOrder.Ascending;
            }
            listView_items.Sort();
        }

        private void button_toolbox_Click(object sender, EventArgs e)
        {
            // The window is kept in toolBox, so later clicks show the same instance.
            if (toolBox == null)
                toolBox = new Form_ToolBox();
            toolBox.Show();
        }

        private void Form_browser_FormClosing(object sender, FormClosingEventArgs e)
        {
            // The settings file is written on every close.
            UserSetting.saveSettingToFile();
        }
    }
}
