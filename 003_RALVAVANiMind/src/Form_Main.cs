using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using RALVAVAN.Message;
using RalvavanRemoteInterface;

namespace CherryTomato_Server
{
    /// <summary>
    /// The tray instance's host form: it hides as soon as it is shown, puts up the tray icon and
    /// serves the iMind remoting object.
    /// </summary>
    public class Form_Main : Form
    {
        public const string mutexName = "RALVAVAN iMind CherryTomato_Server";

        private NotifyIcon notifyIcon = new NotifyIcon();
        private ContextMenuStrip contextMenu = new ContextMenuStrip();

        public Form_Main()
        {
            ShowInTaskbar = false;

            // Made on this form's thread, which then runs the message loop: the greeting shows and
            // the shared flash form gets its handle here, before any notice is posted to it.
            new iMindMessages();

            // A second instance fails here, on the port the first one serves, and puts up no icon.
            iMindRemotable.Server_Start(new iMindRemoteObject());

            contextMenu.Items.Add("Exit", null, new EventHandler(menuItem_Exit_Click));
            notifyIcon.Icon = SystemIcons.Application;
            notifyIcon.Text = "RALVAVAN iMind";
            notifyIcon.ContextMenuStrip = contextMenu;
            notifyIcon.Visible = true;
        }

        /// <summary>
        /// Application.Run shows the form; it hides at once. A form kept from ever showing would
        /// leave Mono's message loop spinning without firing timers, so notices would never hide.
        /// </summary>
        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            Hide();
        }

        private void menuItem_Exit_Click(object sender, EventArgs e)
        {
            notifyIcon.Visible = false;
            notifyIcon.Dispose();
            Application.Exit();
        }
    }

    /// <summary>
    /// The object that Form_Main serves to a second start of iMind.
    /// </summary>
    public class iMindRemoteObject : MarshalByRefObject, iMindInterface
    {
        /// <summary>
        /// A .izip holds its reminder as plain text.
        /// </summary>
        public void ImportReminderFromFile(string path)
        {
            iMindMessages.showFlashMessage(File.ReadAllText(path), 5000, 100);
        }

        public void browserInquiry(string path)
        {
            iMindMessages.showFlashMessage(path, 5000, 100);
        }

        /// <summary>
        /// Served for as long as the tray instance runs.
        /// </summary>
        public override object InitializeLifetimeService()
        {
            return null;
        }
    }
}
