/*
 * Program entry point that either runs the tray application or acts as a short-lived client of an
 * already running instance. With arguments it does one job and returns: "quit" kills every process
 * named ObroNix, a single rooted path to an existing .izip file is passed to a remote import call,
 * and any other rooted first argument is passed to a remote browser inquiry. Without arguments it
 * takes a named mutex and only then runs Form_Main. Exceptions in every path are swallowed.
 */
using System;
using System.Windows.Forms;
using System.Threading;
using CherryTomato_Server;
using RalvavanRemoteInterface;
using System.IO;
using System.Diagnostics;
namespace RALVAVAN.iMind
{
    static class Program
    {
         
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            if (args.Length > 0)
            {
        
                // ToLower makes the match case-insensitive, so "QUIT" also quits.
                if (args[0].ToLower() == "quit")
                {
                  
                    foreach (Process p1 in Process.GetProcessesByName("ObroNix"))
                    {
                        p1.Kill();
                    }
                   return;
                }
                else if ((args.Length == 1) && System.IO.Path.IsPathRooted(args[0]) && System.IO.File.Exists(args[0]) && (new FileInfo(args[0])).Extension.ToLower() == ".izip")
                {
                    // This branch needs exactly one argument naming an existing file by absolute
                    // path; the extension check ignores case, so "C:\x\a.IZIP" qualifies.
                    try
                    {
                        if (System.IO.Path.IsPathRooted(args[0]))
                        {
                            // When the returned proxy is null, nothing is sent and the file is
                            // ignored.
                            RalvavanRemoteInterface.iMindInterface iM = RalvavanRemoteInterface.iMindRemotable.Client_ImportReminderFromFile();
                            if (iM != null)
                            {
                                iM.ImportReminderFromFile(args[0]);
                            }

                        }



                    }
                    catch (Exception exc)
                    {
                      
                    }


                

                }
                else
                {
                    // Every other case lands here, including several arguments or a missing .izip
                    // file; only args[0] is forwarded, and only if rooted.
                    try
                    {
                        
                        if (System.IO.Path.IsPathRooted(args[0]))
                        {
                            RalvavanRemoteInterface.iMindInterface iM = RalvavanRemoteInterface.iMindRemotable.Client_browserInquiry();
                            if (iM != null)
                            {
                                 iM.browserInquiry(args[0]);
                            }
                        
                        }
                    }
                    catch (Exception exc)
                    {
                     

                    }


                }


                return;
            }

            bool bNew; // Indicates whether this is the first application instance
            // Asks for initial ownership; if the named mutex already exists, this thread does not
            // get it here.
            Mutex mutex = new Mutex(true, Form_Main.mutexName, out bNew);
            try
            {
                // An owning thread passes at once; otherwise this waits up to 3000 ms for the
                // other holder to release it.
                if (mutex.WaitOne(3000, false))
                {
                    Form_Main hostFormConfigObj = new Form_Main();
                    Application.EnableVisualStyles();
                    Application.Run(hostFormConfigObj);
                }
                else
                {
                    // Reached only when the wait times out, meaning another instance still holds
                    // the mutex.
                    MessageBox.Show("\"RALVAVAN iMind\" has been launched in the System Tray. Look for the \"Red Tomato\" icon at the Taskbar (System Tray). Right click it to see menu.");
                    

                  

                }
            }
            catch (Exception exc)
            {
            }
            finally
            {
                // Runs after the form closes or after the timeout message.
                mutex.Close();
            }



        }
    }
}
