/*
 * Shows a fixed, always-on-top toolbox window that launches optional helper programs from a tools
 * folder under Program Files and opens help pages through the shell. Each tool path is built from
 * toolFolder or the ProgramFiles folder and passed through get_program_location, which retries
 * under the x86 Program Files folder and returns an empty string when nothing is found.
 * iconDisplay hides the icon of each tool that is not found. It runs on construction and again
 * each time the form becomes visible, since Done only hides the form. Launch buttons start the
 * tool when it is found and otherwise offer to open a purchase page; launch failures are
 * swallowed.
 */
namespace ObroNix
{
	using System;
	using System.Drawing;
	using System.ComponentModel;
	using System.Windows.Forms;
	using System.IO;
	using System.Security;
	using System.Diagnostics;
	using System.Threading;
	using System.Data.SqlClient;
	using Ralvavan;
	using zaltario.Properties;
	using RalvavanRemoteInterface;

	public class Form_ToolBox : System.Windows.Forms.Form
	{
		#region Delegate 
		public delegate void WindowsImportEventDelegate();

		/// <summary>
		/// Raised by button_import_online_Click; the constructor adds an empty handler to it, so
		/// the invocation list is not empty when it is raised from here.
		/// </summary>
		public event WindowsImportEventDelegate windowImportEvent;


		#endregion

		private System.Windows.Forms.Button button_done;
		private System.Windows.Forms.Button button_help_tools;
		private System.Windows.Forms.Button button_help_GUI;
		private System.Windows.Forms.GroupBox groupBox3;
		private System.Windows.Forms.Button button_accounts;
		private System.Windows.Forms.Button button_import_local;
		private System.Windows.Forms.Button button_quickstart;
		private System.Windows.Forms.GroupBox group_localserver;
		private System.Windows.Forms.Button databaseBackup;
		private System.Windows.Forms.Button button1;
		private System.Windows.Forms.PictureBox pictureBox_databaseImport;
		private System.Windows.Forms.PictureBox pictureBox5;
		private System.Windows.Forms.PictureBox pictureBox_WindowsImport;
		private System.Windows.Forms.PictureBox pictureBox_backup;
		private System.Windows.Forms.PictureBox pictureBox_ManageAccounts;
		private System.Windows.Forms.PictureBox pictureBox_windowSync;

		private System.Windows.Forms.Button button_windowsSync_filewatch;


		/// <summary>
		/// Disposed in Dispose when not null; InitializeComponent never assigns it, so here it
		/// stays null.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public Form_ToolBox()
		{
			InitializeComponent();



			// The group is enabled whatever tools are installed; whether a tool is available is
			// shown only through the icons.
			group_localserver.Enabled = true;
			
			// With this empty handler attached, windowImportEvent() has at least one subscriber
			// when invoked, instead of being a null delegate.
			windowImportEvent += new WindowsImportEventDelegate(  Form_ToolBox_windowImportEvent); 


			iconDisplay();
			// Done hides the form rather than closing it, so this handler reruns the icon check on
			// each reshow and picks up tools installed or removed in between.
			this.VisibleChanged += new EventHandler(Form_ToolBox_VisibleChanged);
		}

		private void Form_ToolBox_VisibleChanged(object sender, EventArgs e)
		{
			if (this.Visible == true) {
				iconDisplay();
			}
		}

			
		private void Form_ToolBox_windowImportEvent()
		{
			
		}

		/// <summary>
		/// Checks five tool executables in a fixed order. Each matching icon becomes visible only
		/// when get_program_location returns a non-empty path; the launch buttons stay visible and
		/// enabled either way.
		/// </summary>
		private void iconDisplay ()
		{
			/* enable Account and Import Tools */
			string progf = toolFolder()+"Manage Users\\PSUmgr.exe";
			progf = get_program_location(progf);
			// A non-empty result also counts when only a directory exists at that path, because
			// get_program_location accepts directories as well as files.
			if (!String.IsNullOrEmpty(progf)){
				pictureBox_ManageAccounts.Visible=true;
			} else {
				pictureBox_ManageAccounts.Visible=false;
			}


			progf = toolFolder()+"Pro Users Tool\\Ralvavan File Sync.exe";
			progf = get_program_location(progf);
			if (!String.IsNullOrEmpty(progf)){
				pictureBox_windowSync.Visible=true;
			} else {
				pictureBox_windowSync.Visible=false;
			}
			


			progf = toolFolder()+"MS Folder Import\\Ralvavan Folder Scanner_local.exe";
			progf = get_program_location(progf);
			if (!String.IsNullOrEmpty(progf)){
				pictureBox_WindowsImport.Visible=true;
			} else {
				pictureBox_WindowsImport.Visible=false;
			}
			

			progf = toolFolder()+"SQL Backup Import Export\\PSBGui.exe";
			progf = get_program_location(progf);
			if (!String.IsNullOrEmpty(progf)){
				pictureBox_backup.Visible=true;
			} else {
				pictureBox_backup.Visible=false;
			}
			
			progf = toolFolder()+"SQL Backup Import Export\\PSImport.exe";
			progf = get_program_location(progf);
			if (!String.IsNullOrEmpty(progf)){
					pictureBox_databaseImport.Visible=true;
			} else {
					pictureBox_databaseImport.Visible=false;
			}

		}

	/// <summary>
	/// Builds the tools base path under ProgramFiles ending in a backslash, so callers can append a
	/// subfolder and executable name directly, as in toolFolder()+"Manage Users\\PSUmgr.exe".
	/// </summary>
	private string toolFolder ()
	{
		string ProgDir = Environment.GetFolderPath( Environment.SpecialFolder.ProgramFiles );
		string toolF = ProgDir+"\\Ralvavan\\One Album Server\\Tools\\";
		return toolF;


	}
		

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Form_ToolBox));
			this.button_done = new System.Windows.Forms.Button();
			this.button_help_tools = new System.Windows.Forms.Button();
			this.button_help_GUI = new System.Windows.Forms.Button();
			this.button_quickstart = new System.Windows.Forms.Button();
			this.groupBox3 = new System.Windows.Forms.GroupBox();
			this.pictureBox5 = new System.Windows.Forms.PictureBox();
			this.button_accounts = new System.Windows.Forms.Button();
			this.button_import_local = new System.Windows.Forms.Button();
			this.group_localserver = new System.Windows.Forms.GroupBox();
			this.button_windowsSync_filewatch = new System.Windows.Forms.Button();
			this.pictureBox_windowSync = new System.Windows.Forms.PictureBox();
			this.pictureBox_databaseImport = new System.Windows.Forms.PictureBox();
			this.button1 = new System.Windows.Forms.Button();
			this.databaseBackup = new System.Windows.Forms.Button();
			this.pictureBox_WindowsImport = new System.Windows.Forms.PictureBox();
			this.pictureBox_backup = new System.Windows.Forms.PictureBox();
			this.pictureBox_ManageAccounts = new System.Windows.Forms.PictureBox();
			this.groupBox3.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox5)).BeginInit();
			this.group_localserver.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox_windowSync)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox_databaseImport)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox_WindowsImport)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox_backup)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox_ManageAccounts)).BeginInit();
			this.SuspendLayout();
			// 
			// button_done
			// 
			this.button_done.BackColor = System.Drawing.Color.YellowGreen;
			this.button_done.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.button_done.ForeColor = System.Drawing.Color.Black;
			this.button_done.Location = new System.Drawing.Point(80, 386);
			this.button_done.Name = "button_done";
			this.button_done.Size = new System.Drawing.Size(60, 24);
			this.button_done.TabIndex = 15;
			this.button_done.Text = "Done";
			this.button_done.UseVisualStyleBackColor = false;
			this.button_done.Click += new System.EventHandler(this.button_done_Click);
			// 
			// button_help_tools
			// 
			this.button_help_tools.BackColor = System.Drawing.Color.LightSteelBlue;
			this.button_help_tools.ForeColor = System.Drawing.Color.Black;
			this.button_help_tools.Location = new System.Drawing.Point(56, 24);
			this.button_help_tools.Name = "button_help_tools";
			this.button_help_tools.Size = new System.Drawing.Size(98, 24);
			this.button_help_tools.TabIndex = 19;
			this.button_help_tools.Text = "Tools";
			this.button_help_tools.UseVisualStyleBackColor = false;
			this.button_help_tools.Click += new System.EventHandler(this.button_help_Click);
			// 
			// button_help_GUI
			// 
			this.button_help_GUI.BackColor = System.Drawing.Color.LightSteelBlue;
			this.button_help_GUI.ForeColor = System.Drawing.Color.Black;
			this.button_help_GUI.Location = new System.Drawing.Point(56, 56);
			this.button_help_GUI.Name = "button_help_GUI";
			this.button_help_GUI.Size = new System.Drawing.Size(98, 24);
			this.button_help_GUI.TabIndex = 25;
			this.button_help_GUI.Text = "User Interface";
			this.button_help_GUI.UseVisualStyleBackColor = false;
			this.button_help_GUI.Click += new System.EventHandler(this.button_help_GUI_Click);
			// 
			// button_quickstart
			// 
			this.button_quickstart.BackColor = System.Drawing.Color.LightSteelBlue;
			this.button_quickstart.ForeColor = System.Drawing.Color.Black;
			this.button_quickstart.Location = new System.Drawing.Point(56, 88);
			this.button_quickstart.Name = "button_quickstart";
			this.button_quickstart.Size = new System.Drawing.Size(98, 24);
			this.button_quickstart.TabIndex = 26;
			this.button_quickstart.Text = "Quick Start";
			this.button_quickstart.UseVisualStyleBackColor = false;
			this.button_quickstart.Click += new System.EventHandler(this.button_quickstart_Click);
			// 
			// groupBox3
			// 
			this.groupBox3.BackColor = System.Drawing.Color.Transparent;
			this.groupBox3.Controls.Add(this.button_help_tools);
			this.groupBox3.Controls.Add(this.button_help_GUI);
			this.groupBox3.Controls.Add(this.button_quickstart);
			this.groupBox3.Controls.Add(this.pictureBox5);
			this.groupBox3.ForeColor = System.Drawing.Color.Black;
			this.groupBox3.Location = new System.Drawing.Point(12, 254);
			this.groupBox3.Name = "groupBox3";
			this.groupBox3.Size = new System.Drawing.Size(200, 126);
			this.groupBox3.TabIndex = 27;
			this.groupBox3.TabStop = false;
			this.groupBox3.Text = "Help";
			this.groupBox3.Enter += new System.EventHandler(this.groupBox3_Enter);
			// 
			// pictureBox5
			// 
			this.pictureBox5.BackColor = System.Drawing.Color.Transparent;
			this.pictureBox5.ForeColor = System.Drawing.Color.Transparent;
			this.pictureBox5.Image = global::zaltario.Properties.Resources._blue;
			this.pictureBox5.Location = new System.Drawing.Point(6, 19);
			this.pictureBox5.Name = "pictureBox5";
			this.pictureBox5.Size = new System.Drawing.Size(40, 40);
			this.pictureBox5.TabIndex = 31;
			this.pictureBox5.TabStop = false;
			// 
			// button_accounts
			// 
			this.button_accounts.BackColor = System.Drawing.Color.Wheat;
			this.button_accounts.ForeColor = System.Drawing.Color.Black;
			this.button_accounts.Location = new System.Drawing.Point(55, 111);
			this.button_accounts.Name = "button_accounts";
			this.button_accounts.Size = new System.Drawing.Size(145, 24);
			this.button_accounts.TabIndex = 20;
			this.button_accounts.Text = "Accounts Utility";
			this.button_accounts.UseVisualStyleBackColor = false;
			this.button_accounts.Click += new System.EventHandler(this.button_accounts_Click);
			// 
			// button_import_local
			// 
			this.button_import_local.BackColor = System.Drawing.Color.Wheat;
			this.button_import_local.ForeColor = System.Drawing.Color.Black;
			this.button_import_local.Location = new System.Drawing.Point(55, 72);
			this.button_import_local.Name = "button_import_local";
			this.button_import_local.Size = new System.Drawing.Size(145, 24);
			this.button_import_local.TabIndex = 23;
			this.button_import_local.Text = "Windows Import Utility";
			this.button_import_local.UseVisualStyleBackColor = false;
			this.button_import_local.Click += new System.EventHandler(this.button_import_local_Click);
			// 
			// group_localserver
			// 
			this.group_localserver.BackColor = System.Drawing.Color.Transparent;
			this.group_localserver.Controls.Add(this.button_windowsSync_filewatch);
			this.group_localserver.Controls.Add(this.pictureBox_windowSync);
			this.group_localserver.Controls.Add(this.pictureBox_databaseImport);
			this.group_localserver.Controls.Add(this.button1);
			this.group_localserver.Controls.Add(this.databaseBackup);
			this.group_localserver.Controls.Add(this.pictureBox_WindowsImport);
			this.group_localserver.Controls.Add(this.button_accounts);
			this.group_localserver.Controls.Add(this.pictureBox_backup);
			this.group_localserver.Controls.Add(this.button_import_local);
			this.group_localserver.Controls.Add(this.pictureBox_ManageAccounts);
			this.group_localserver.ForeColor = System.Drawing.Color.Black;
			this.group_localserver.Location = new System.Drawing.Point(12, 12);
			this.group_localserver.Name = "group_localserver";
			this.group_localserver.Size = new System.Drawing.Size(207, 236);
			this.group_localserver.TabIndex = 23;
			this.group_localserver.TabStop = false;
			this.group_localserver.Text = "Utilities Tools";
			this.group_localserver.Enter += new System.EventHandler(this.group_localserver_Enter);
			// 
			// button_windowsSync_filewatch
			// 
			this.button_windowsSync_filewatch.BackColor = System.Drawing.Color.Wheat;
			this.button_windowsSync_filewatch.ForeColor = System.Drawing.Color.Black;
			this.button_windowsSync_filewatch.Location = new System.Drawing.Point(55, 33);
			this.button_windowsSync_filewatch.Name = "button_windowsSync_filewatch";
			this.button_windowsSync_filewatch.Size = new System.Drawing.Size(145, 24);
			this.button_windowsSync_filewatch.TabIndex = 38;
			this.button_windowsSync_filewatch.Text = "Pro User Utility";
			this.button_windowsSync_filewatch.UseVisualStyleBackColor = false;
			this.button_windowsSync_filewatch.Click += new System.EventHandler(this.button_windowsSync_filewatch_Click);
			// 
			// pictureBox_windowSync
			// 
			this.pictureBox_windowSync.BackColor = System.Drawing.Color.Transparent;
			this.pictureBox_windowSync.ErrorImage = global::zaltario.Properties.Resources.Update;
			this.pictureBox_windowSync.Image = global::zaltario.Properties.Resources.Update;
			this.pictureBox_windowSync.Location = new System.Drawing.Point(9, 30);
			this.pictureBox_windowSync.Name = "pictureBox_windowSync";
			this.pictureBox_windowSync.Size = new System.Drawing.Size(32, 32);
			this.pictureBox_windowSync.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
			this.pictureBox_windowSync.TabIndex = 37;
			this.pictureBox_windowSync.TabStop = false;
			// 
			// pictureBox_databaseImport
			// 
			this.pictureBox_databaseImport.BackColor = System.Drawing.Color.Transparent;
			this.pictureBox_databaseImport.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox_databaseImport.Image")));
			this.pictureBox_databaseImport.Location = new System.Drawing.Point(9, 188);
			this.pictureBox_databaseImport.Name = "pictureBox_databaseImport";
			this.pictureBox_databaseImport.Size = new System.Drawing.Size(32, 32);
			this.pictureBox_databaseImport.TabIndex = 36;
			this.pictureBox_databaseImport.TabStop = false;
			// 
			// button1
			// 
			this.button1.BackColor = System.Drawing.Color.Wheat;
			this.button1.Location = new System.Drawing.Point(56, 193);
			this.button1.Name = "button1";
			this.button1.Size = new System.Drawing.Size(144, 23);
			this.button1.TabIndex = 26;
			this.button1.Text = "Data Import Utility";
			this.button1.UseVisualStyleBackColor = false;
			this.button1.Click += new System.EventHandler(this.button1_Click);
			// 
			// databaseBackup
			// 
			this.databaseBackup.BackColor = System.Drawing.Color.Wheat;
			this.databaseBackup.Location = new System.Drawing.Point(55, 149);
			this.databaseBackup.Name = "databaseBackup";
			this.databaseBackup.Size = new System.Drawing.Size(145, 23);
			this.databaseBackup.TabIndex = 25;
			this.databaseBackup.Text = "Data Backup Utility";
			this.databaseBackup.UseVisualStyleBackColor = false;
			this.databaseBackup.Click += new System.EventHandler(this.databaseBackup_Click);
			// 
			// pictureBox_WindowsImport
			// 
			this.pictureBox_WindowsImport.BackColor = System.Drawing.Color.Transparent;
			this.pictureBox_WindowsImport.ErrorImage = global::zaltario.Properties.Resources.download;
			this.pictureBox_WindowsImport.Image = global::zaltario.Properties.Resources.download;
			this.pictureBox_WindowsImport.Location = new System.Drawing.Point(9, 68);
			this.pictureBox_WindowsImport.Name = "pictureBox_WindowsImport";
			this.pictureBox_WindowsImport.Size = new System.Drawing.Size(40, 32);
			this.pictureBox_WindowsImport.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
			this.pictureBox_WindowsImport.TabIndex = 30;
			this.pictureBox_WindowsImport.TabStop = false;
			// 
			// pictureBox_backup
			// 
			this.pictureBox_backup.BackColor = System.Drawing.Color.Transparent;
			this.pictureBox_backup.Image = global::zaltario.Properties.Resources.toolbox_3;
			this.pictureBox_backup.Location = new System.Drawing.Point(9, 144);
			this.pictureBox_backup.Name = "pictureBox_backup";
			this.pictureBox_backup.Size = new System.Drawing.Size(32, 32);
			this.pictureBox_backup.TabIndex = 35;
			this.pictureBox_backup.TabStop = false;
			// 
			// pictureBox_ManageAccounts
			// 
			this.pictureBox_ManageAccounts.BackColor = System.Drawing.Color.Transparent;
			this.pictureBox_ManageAccounts.ErrorImage = global::zaltario.Properties.Resources.usersiconred;
			this.pictureBox_ManageAccounts.ForeColor = System.Drawing.Color.Transparent;
			this.pictureBox_ManageAccounts.Image = global::zaltario.Properties.Resources.usersiconred;
			this.pictureBox_ManageAccounts.Location = new System.Drawing.Point(9, 106);
			this.pictureBox_ManageAccounts.Name = "pictureBox_ManageAccounts";
			this.pictureBox_ManageAccounts.Size = new System.Drawing.Size(32, 32);
			this.pictureBox_ManageAccounts.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
			this.pictureBox_ManageAccounts.TabIndex = 32;
			this.pictureBox_ManageAccounts.TabStop = false;
			// 
			// Form_ToolBox
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.BackColor = System.Drawing.Color.White;
			this.ClientSize = new System.Drawing.Size(231, 415);
			this.ControlBox = false;
			this.Controls.Add(this.groupBox3);
			this.Controls.Add(this.group_localserver);
			this.Controls.Add(this.button_done);
			this.ForeColor = System.Drawing.Color.Black;
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "Form_ToolBox";
			this.Opacity = 0.9;
			this.ShowInTaskbar = false;
			this.Text = "TOOLBOX";
			this.TopMost = true;
			this.groupBox3.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.pictureBox5)).EndInit();
			this.group_localserver.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.pictureBox_windowSync)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox_databaseImport)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox_WindowsImport)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox_backup)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox_ManageAccounts)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Looks in the client folder under ProgramFiles rather than the tools folder, and does
		/// nothing at all when the program is missing.
		/// </summary>
		private void button_notebook_Click(object sender, System.EventArgs e)
		{
			String ProgDir = System.Environment.GetFolderPath( Environment.SpecialFolder.ProgramFiles );
			String progf = ProgDir + "\\Ralvavan\\Album Client\\RalvavanNote.exe";
			progf = get_program_location(progf);
			// File.Exists on the empty string that marks a missing program returns false, so a
			// missing program is skipped without a message.
			if(File.Exists(progf))
			{
				try
				{
					System.Diagnostics.Process.Start(progf);
				}
				catch
				{;}
			}
		}

		private void button_portfolio_Click(object sender, System.EventArgs e)
		{
			String ProgDir = System.Environment.GetFolderPath( Environment.SpecialFolder.ProgramFiles );
			String progf = ProgDir + "\\Ralvavan\\Album Client\\Portfolio.exe";
			progf = get_program_location(progf);
			if(File.Exists(progf))
			{
				try
				{
					System.Diagnostics.Process.Start(progf);
				}
				catch
				{;}				
			}
		}

		/// <summary>
		/// Any exception thrown by a subscriber to windowImportEvent is caught and ignored here.
		/// </summary>
		private void button_import_online_Click(object sender, System.EventArgs e)
		{
			try
			{
				windowImportEvent();
			}
			catch
			{;}
		}

		private void button_help_Click(object sender, System.EventArgs e)
		{
			try
			{
				// Process.Start with a URL hands it to the shell's default handler; any failure to
				// open it is ignored.
				System.Diagnostics.Process.Start("http://www.toolvendor.example/site/tools.shtml");
			}
			catch
			{;}
		}

		private void groupBox3_Enter(object sender, System.EventArgs e)	{

		}

	/// <summary>
	/// When get_program_location returns "", File.Exists is false and the user is offered the
	/// purchase page instead of a launch.
	/// </summary>
	private void button_accounts_Click(object sender, System.EventArgs e)
	{
		string progf = toolFolder()+"Manage Users\\PSUmgr.exe";
		progf = get_program_location(progf);
		if ( File.Exists (progf ) ) {
			try {
				System.Diagnostics.Process.Start( progf );
			} catch  {
			}
		}else {
			
			DialogResult result =MessageBox.Show("Cannot find the file PSUmgr.exe. Do you want to purchase this option?",
				"Option is not installed", MessageBoxButtons.YesNo);
			if (result == DialogResult.Yes)
			{  
				// Run a different application, passing the URL
				Process process = new Process();
				// The page is opened by passing the URL to Explorer.exe as an argument. Disposing
				// the Process right after Start releases only the local handle and leaves the
				// started process running.
				process.StartInfo.FileName="Explorer.exe";
				process.StartInfo.Arguments="http://www.toolvendor.example/site_en/buy.htm";
				process.Start();
				process.Dispose();
			}

		}
	}

	/// <summary>
	/// Reads from the etc subfolder of the tools folder and shows nothing when the program is
	/// missing.
	/// </summary>
	private void button_activation_Click(object sender, System.EventArgs e)
	{
		string progf = toolFolder()+"etc\\Activate One Album Server.exe";
		progf = get_program_location(progf);   
		if ( File.Exists( progf ) ) {
			try {
				System.Diagnostics.Process.Start( progf );
			} catch  {
				;
			}
		}
	}


	private void button_import_local_Click(object sender, System.EventArgs e)
	{
		String ProgDir = System.Environment.GetFolderPath( Environment.SpecialFolder.ProgramFiles );
		// Spells out the same base path that toolFolder returns, followed by the folder-scanner
		// subpath.
		String progf = ProgDir + "\\Ralvavan\\One Album Server\\Tools\\MS Folder Import\\Ralvavan Folder Scanner_local.exe";
		progf = get_program_location(progf);

		// Tests for an empty result, as iconDisplay does, rather than using File.Exists like the
		// other tool buttons, so this button and its icon agree on whether the scanner is
		// installed.
		if(!String.IsNullOrEmpty(progf))
		{
			try
			{
				System.Diagnostics.Process.Start(progf);
			}
			catch
			{;}
		}
		else
		{
			DialogResult result = MessageBox.Show("Cannot find the file Ralvavan Folder Scanner_local.exe. Do you want to purchase this option?",
				"Option is not installed", MessageBoxButtons.YesNo);
			if(result == DialogResult.Yes)
			{  // Run a different application, passing the URL
				Process process = new Process();
				process.StartInfo.FileName = "Explorer.exe";
				process.StartInfo.Arguments = "http://www.toolvendor.example/site_en/buy.htm";
				process.Start();
				process.Dispose();
			}

		}
	}

	private void button_help_GUI_Click(object sender, System.EventArgs e)
	{
		try
		{
			System.Diagnostics.Process.Start("http://www.toolvendor.example/site/Client%20GUI.shtml");
		}
		catch
		{;}

	}

	private void button_quickstart_Click(object sender, System.EventArgs e)
	{
		try
		{
			System.Diagnostics.Process.Start("http://www.toolvendor.example/site/follow%20me.shtml");
		}
		catch
		{;}
	}

	/// <summary>
	/// Hiding keeps this instance alive for reuse; showing it again raises VisibleChanged.
	/// </summary>
	private void button_done_Click(object sender, System.EventArgs e)
	{
		this.Visible = false;
	}

	private void button_troubleshoot_Click(object sender, System.EventArgs e)
	{
		try
		{
			System.Diagnostics.Process.Start("http://www2.toolvendor.example/QnA.shtml");
		}
		catch
		{;}
	}

	private void group_localserver_Enter(object sender, System.EventArgs e)	{
	}

	private void databaseBackup_Click(object sender, System.EventArgs e)
	{
		string progf = toolFolder()+"SQL Backup Import Export\\PSBGui.exe";
		progf = get_program_location(progf);


		if ( File.Exists( progf ) ) {
			try {
				System.Diagnostics.Process.Start( progf );
			} catch  {
				;
			}

		}else if(!File.Exists(progf) ) {
			DialogResult result =MessageBox.Show("Cannot find the file PSBGui.exe. Do you want to purchase this option?",
				"Option is not installed", MessageBoxButtons.YesNo);


			if (result == DialogResult.Yes)
			{  
				// Run a different application, passing the URL
				Process process = new Process();
				process.StartInfo.FileName="Explorer.exe";
				process.StartInfo.Arguments="http://www.toolvendor.example/site_en/buy.htm";
				process.Start();
				process.Dispose();
			}

		}
	}

	private void button1_Click(object sender, System.EventArgs e)
	{
		string progf = toolFolder()+"SQL Backup Import Export\\PSImport.exe";
		progf = get_program_location(progf);

		if ( File.Exists(progf) ) {
			try {
				System.Diagnostics.Process.Start( progf );
			} catch  {
				;
			}
		}else {
		DialogResult result =MessageBox.Show("Cannot find the file PSImport.exe. Do you want to purchase this option?",
			"Option is not installed", MessageBoxButtons.YesNo);
		if (result == DialogResult.Yes)
		{  
			// Run a different application, passing the URL
			Process process = new Process();
			process.StartInfo.FileName="Explorer.exe";
			process.StartInfo.Arguments="http://www.toolvendor.example/site_en/buy.htm";
			process.Start();
			process.Dispose();
		}

	}
}
	private void button2_Click (object sender, System.EventArgs e)
	{
	}
	/// <summary>
	/// Starts the sync tool and then reaches it through its remoting interface to bring its window
	/// to the front.
	/// </summary>
	public void button_windowsSync_filewatch_Click (object sender, System.EventArgs e)
	{
		string progf = toolFolder () + "Pro Users Tool\\Ralvavan File Sync.exe";  //prog files on server
		progf = get_program_location(progf); 
		// When the tool is missing, the purchase offer is shown and the method returns before any
		// launch or remote call.
		if(!File.Exists(progf))
		{
			DialogResult result = MessageBox.Show("Cannot find the file Ralvavan File Sync.exe. Do you want to purchase this option?",
				"Option is not installed", MessageBoxButtons.YesNo);
			if(result == DialogResult.Yes)
			{  // Run a different application, passing the URL
				Process process = new Process();
				process.StartInfo.FileName = "Explorer.exe";
				process.StartInfo.Arguments = "http://www.toolvendor.example/site_en/buy.htm";
				process.Start();
				process.Dispose();
			}
			return;
		}
		try
		{
			System.Diagnostics.Process.Start(progf);
			// Waits one second after starting the process before asking for its remote interface.
			// A null result skips showUI, and any exception from the start, the wait or the remote
			// call is swallowed.
			System.Threading.Thread.Sleep(1000);
			FileSyncInterface syncF = FileSyncRemotable.Client_showUI();
			if(syncF != null)
			{
				syncF.showUI(true);
			}
		}
		catch
		{;}
	}

	/// <summary>
	/// Returns the path unchanged if the file exists there. Otherwise it swaps the ProgramFiles
	/// folder for the ProgramFiles(x86) folder, so "C:\Program Files\Ralvavan\..." is retried as
	/// "C:\Program Files (x86)\Ralvavan\...". It returns "" if the result is not rooted, if neither
	/// a file nor a directory exists there, or if the check throws. Callers treat "" as "not
	/// installed".
	/// </summary>
	public static string get_program_location(string progf)
	{
		// A file that exists at the given path is returned at once, so the x86 retry runs only for
		// paths not found as given.
		if(!File.Exists(progf))
		{
			string x86ProgramDir = Environment.GetEnvironmentVariable("ProgramFiles(x86)");
			string ProgDir = Environment.GetEnvironmentVariable("ProgramFiles");
			// Replaces every occurrence of the ProgramFiles value with the x86 value; a path that
			// does not contain it comes back unchanged and is simply checked again.
			progf = progf.Replace(Convert.ToString(ProgDir), Convert.ToString(x86ProgramDir));
			// A relative result is rejected before the file system is touched.
			if(!Path.IsPathRooted(progf))
			{
				return "";
			}
			try
			{
				// At the swapped path, a directory is accepted as well as a file.
				if(!File.Exists(progf) && !Directory.Exists(progf))
				{

					return "";
				}
			}
			catch
			{
				return "";
			}


		}

		return progf;
	}
}
}
