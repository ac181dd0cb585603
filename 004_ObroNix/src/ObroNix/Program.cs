/*
 * Opens the browser window only when this process holds a fixed-name mutex, so a second running
 * copy opens no window.
 */
using System;

using System.Windows.Forms;
using System.Threading;
namespace ObroNix
{
   static class Program
   {
       [STAThread]
       static void Main(string[] args)
       {
           Application.EnableVisualStyles();
           string u = Ralvavan.Config.Registry2.clientLocation;

           string mutexName = "EB355EE4-11C0-4e2e-B33F-CFB171D13AFE";
           bool createdNew;
           var mutex = new Mutex(true, mutexName, out createdNew);

           try
           {
               // If another process holds the mutex, the one-second wait times out and Main
               // returns without a window.
               if (mutex.WaitOne(1000, false))
               {
                   Application.Run(new Form_browser());
               }
           }
           catch (Exception ex)
           {
               MessageBox.Show(ex.Message);
           }
           finally
           {
               mutex.Close();
           }
       }
   }
}
