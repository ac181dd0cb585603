using System;
using System.Drawing;
using System.Windows.Forms;

namespace RALVAVAN.FlashMessage
{
    /// <summary>
    /// The one notice form that iMindMessages shares. Show must run on the thread that owns the
    /// form; iMindMessages.showFlashMessage posts it there with BeginInvoke.
    /// </summary>
    public class FlashMessage : Form
    {
        private Label label_message = new Label();
        private Timer timer_hide = new Timer();

        public FlashMessage()
        {
            FormBorderStyle = FormBorderStyle.None;
            TopMost = true;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterScreen;
            BackColor = Color.LightYellow;
            ClientSize = new Size(320, 80);

            label_message.Dock = DockStyle.Fill;
            label_message.TextAlign = ContentAlignment.MiddleCenter;
            Controls.Add(label_message);

            timer_hide.Tick += new EventHandler(timer_hide_Tick);
        }

        /// <summary>
        /// Shows the message at the given opacity (0 to 1) and hides the form after time
        /// milliseconds.
        /// </summary>
        public void Show(string message, int time, double opacity)
        {
            label_message.Text = message;
            Opacity = opacity;
            timer_hide.Stop();
            timer_hide.Interval = time;
            Show();
            timer_hide.Start();
        }

        private void timer_hide_Tick(object sender, EventArgs e)
        {
            timer_hide.Stop();
            Hide();
        }
    }
}
