/*
 * Shows short flash notices and builds error texts for the iMind program. The static FlashMessage
 * instance is shared by every caller. showFlashMessage starts a background thread, which passes
 * the display call to that instance's BeginInvoke. A separate helper opens the default mail
 * handler with an error report. The rest of the class holds ready-made message strings, and a few
 * builder methods that splice in a folder, an exception text or a name.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Diagnostics;
using System.Threading;
using System.Windows.Forms;

namespace RALVAVAN.Message
{
    using RALVAVAN.FlashMessage;

    public class iMindMessages 
    {
        /// <summary>
        /// Created once when the class is first used. Every flash message, including the
        /// constructor's greeting, is shown by this one instance.
        /// </summary>
        public static FlashMessage flashmessage = new FlashMessage();

        /// <summary>
        /// Has the same signature as FlashMessage.Show, so BeginInvoke can carry the three
        /// arguments through to Show.
        /// </summary>
        public delegate void ShowFlashMessageDelegate(string message, int time, double opacity);
        
        public iMindMessages()
        {
            // Calls Show directly on whichever thread constructs the object, not through the
            // worker thread and BeginInvoke path.
            flashmessage.Show("Hello, from Your iMind (Memory Assistant)...", 1000, 100);
        }
        
        /// <summary>
        /// Each call hands its own arguments to its thread, so calls made close together, from any
        /// thread, each post their own text, time and opacity.
        /// </summary>
        public static void showFlashMessage(string message_enter, int time_enter, double opacity_enter)
        {
            Thread thread_iMindFlashMessage = new Thread(delegate () { showFlashMessageThread(message_enter, time_enter, opacity_enter); });
            // Marks the thread as background, so a thread that is still pending does not keep the
            // process alive at shutdown.
            thread_iMindFlashMessage.IsBackground = true;
            thread_iMindFlashMessage.Start();
        }

        private static void showFlashMessageThread(string message_, int time_, double opacity_)
        {
            // Opacity is taken as a percentage and scaled, so 80 becomes 0.8. BeginInvoke queues
            // Show and does not wait for it, so this thread ends as soon as the call is posted.
            flashmessage.BeginInvoke(new ShowFlashMessageDelegate(flashmessage.Show), message_, time_, opacity_/100.00);
        }

        public static void sendErrorEmailToRALVAVAN(string subject_, string body_)
        {

            string mail = "support@vendor.example";
            // The prefix is added before escaping. Spaces, ampersands or question marks in the
            // subject are then percent-encoded and cannot split the mailto query.
            string subject = Uri.EscapeDataString("Report iMind Error:" + subject_);
            // A null body becomes an empty body rather than failing in EscapeDataString.
            string body = Uri.EscapeDataString(body_ ?? string.Empty);

            string emailString = string.Format("mailto:{0}?subject={1}&body={2}", mail, subject, body);
            // Starting a mailto URI opens the system's default mail handler. Process.Start returns
            // null when no new process is started, which is why the result is checked before it is
            // disposed.
            Process email = Process.Start(emailString);
            if (email != null)
                email.Dispose();
            
        }
        /// <summary>
        /// The n-numbered members are fixed texts. Some carry their own error numbers, which are
        /// kept exactly as written.
        /// </summary>
        public static string n1 = "Issue: \nRALVAVAN iMind needs to register in Ultidev Cassini Server the first time. But the Cassini Server is not functioning properly. \n\nShould we restart the Cassini Server and try again? Reboot your computer if several attempts have failed. Error #0805310620";
        public static string n2 = "Error: RALVAVAN Web Services is not functioning properly. Error #0805310758.";
        public static string n3 = "Error: A critical prerequisite Ultidev Cassini Server is missing. The program is not installed properly (for a new installation) or has been mistakenly removed. iMind has needs to exit. Please contact RALVAVAN at support@vendor.example.";
        public static string n4 = "Error: A critical prerequisite Ultidev Cassini Server is missing. The program is not installed properly (for a new installation) or has been mistakenly removed. A browser window (http://127.0.0.1:7756) has been launched. Please describe what you see and email it to RALVAVAN at support@vendor.example.";
        public static string n5 = "Issue: A critical prerequisite Ultidev Cassini Server is not responding to RALVAVAN iMind's request. A browser window (http://127.0.0.1:7756) has been launched. Please describe what you see and email it to RALVAVAN at support@vendor.example.";
        public static string n6 = "RALVAVAN iMind needs to exit due to a critical error. We apologize for the inconvenience.";
        /// <summary>
        /// Adds a backslash and web.config after the folder, so a folder given as C:\svc yields
        /// C:\svc\web.config. A folder that already ends in a backslash would get two.
        /// </summary>
        public static string n7(string folder) {return "RALVAVAN iMind web service error: File "+folder+"\\web.config is missing. Please email this error to RALVAVAN. Error# 0907170447";}
        public static string n8(string folder){return "RALVAVAN iMind web service error: Folder "+folder+" is missing. Please email this error to RALVAVAN. Error# 0907170509";}
        public static string n9 = "Error: A critical error occurs while RALVAVAN iMind is registering in Cassini Server. Please email this email to RALVAVAN at support@vendor.example.";
        /// <summary>
        /// No space is added after "Error:", so the folder text follows the colon directly.
        /// </summary>
        public static string n10(string folder){return "Error:" + folder + " folder is missing. Error #0907170618";}
        public static string n11 = "A critical error occurs while RALVAVAN iMind trying to update RALVAVAN Web Services. The application needs to exit. We apologize for the inconvenience."; 
        public static string n12 = "A critical prerequisite Ultidev Cassini Web Services is not Installed.";
        public static string n13 = "A critical prerequisite Ultidev Cassini Server Explorer is not Installed.";
        public static string n14 = "A critical error occurs when updating RALVAVAN iMind Web Services. The application needs to exit. Please email this error to RALVAVAN. Error #09172134";
        public static string n15(string exception) { return "A critical error occurs when configuring RALVAVAN iMind Web Services. The application needs to exit. Error #0907201723. Exception: " + exception; }
        /// <summary>
        /// The exception and application name are inserted as given, with the exception wrapped in
        /// quotes.
        /// </summary>
        public static string n16(string exception, string applicationName) {  return "Critical Error: Exception \"" + exception + "\" occurred while trying to register RALVAVAN iMind application " + applicationName + " in the Cassini server."; }
        public static string n17(string exception) { return "Issue: Encounter an exception trying to read RALVAVAN Web Services. Exception: " + exception; }
        public static string n18 = "Issue: Encounter an exception trying to save RALVAVAN Web Server List. Please Email this error to support@vendor.example";
        public static string n19(string name) { return "Failed to register " + name + " in Ultidev Cassini Server."; }
        public static string n20 = "Failed to restart Ultidev Cassini Server after trying Plan B";
        /// <summary>
        /// A plain text with nothing inserted, for when no server is found on this computer.
        /// </summary>
        public static string n21 = "Did not find any RALVAVAN server on this computer.";
    }
}
