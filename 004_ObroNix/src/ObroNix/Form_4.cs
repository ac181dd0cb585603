/*
 * Shows a licence message in a window that keeps coming back. startNagging puts the message in the
 * read-only text box, shows the window and starts a timer (60 minutes by default, or what
 * setNaggingTime sets). Each tick restores, shows and activates the window again until stopNagging
 * stops the timer and hides it. A close by the user is cancelled and turned into minimizing, so
 * the timer keeps running.
 */
using System;
using System.Windows.Forms;
using Ralvavan.Config;

using RALVAVAN;
using System.Xml.XPath;

namespace ObroNix
{
    /// <summary>
    /// Licence reminder window.
    /// </summary>
    public partial class Form_4 : System.Windows.Forms.Form
    {
        private System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer();
        public Form_4()
        {
            InitializeComponent();

            FormClosing += new FormClosingEventHandler(Form_4_FormClosing);

            timer.Interval = (1000 * 60 * 60); //60 minute;
            timer.Tick += new EventHandler(timer_Tick);
            timer.Enabled = false;
        }
        private void timer_Tick(object sender, EventArgs e)
        {
            WindowState = FormWindowState.Normal;
            timer.Enabled = true;
            Visible = true;
            Activate();
        }
        public void startNagging(string message)
        {
            // While the timer runs, further calls are ignored and the first message stays.
            if (timer.Enabled == false)
            {
                richTextBox1.Text = message;
                timer.Enabled = true;
                Visible = true;
                Activate();
            }
        }
        public void setNaggingTime(int seconds)
        {
            // Example: 90 seconds gives an interval of 90000 ms; Timer.Interval rejects values of
            // 0 or less.
            timer.Interval = (1000 * seconds);
        }
        public void stopNagging()
        {
            timer.Enabled = false;
            Visible = false;
        }
        private void Form_4_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (e.CloseReason == CloseReason.UserClosing)
            {
                // Cancelling keeps the form alive for later ticks; other close reasons, such as
                // application exit, go ahead.
                e.Cancel = true;
                WindowState = FormWindowState.Minimized;
            }
        }
    }
}
