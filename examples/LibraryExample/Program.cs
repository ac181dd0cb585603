using System;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using Ralvavan.Config;
using Ralvavan.SQL;
using RALVAVAN.Message;

namespace LibraryExample
{
    /// <summary>
    /// Usage: LibraryExample.exe FOLDER [NOTICE]. FOLDER holds a copy of RalvaVanConfig.xml.
    /// </summary>
    static class Program
    {
        static void Main(string[] args)
        {
            // The flash form belongs to the thread that creates iMindMessages and runs its loop; it
            // comes first, as the libraries post their notices (n21 on an empty server list) to it.
            ManualResetEvent ready = new ManualResetEvent(false);
            Thread ui = new Thread(delegate ()
            {
                new iMindMessages();
                ready.Set();
                Application.Run();
            });
            ui.SetApartmentState(ApartmentState.STA);
            ui.IsBackground = true;
            ui.Start();
            ready.WaitOne();

            Registry.clientLocation = Path.GetFullPath(args[0]).TrimEnd('/', '\\') + "/";
            Registry.noteLocation = "/tmp/Notes";
            Registry2.currentServerType = sqlTypes.sql2005;
            Registry2.serverLocation = "http://localhost/RalvavanServer/";
            Registry2.ConnectionString = ConnectionString.getSring(sqlTypes.sql2005);
            Console.WriteLine("ClientLocation: " + Registry.clientLocation);
            Console.WriteLine("NoteLocation: " + Registry.noteLocation);
            Console.WriteLine("CurrentServerType: " + Registry2.currentServerType);
            Console.WriteLine("ServerLocation (sql2005, root): " + Registry2.serverLocation + ", " + Registry.serverLocation);
            Console.WriteLine("ConnectionString (sql2005): " + Registry2.ConnectionString);
            Console.WriteLine("XML webList/engine: " + XML.GetValue("webList", "engine"));
            foreach (sqlTypes type in Names.InstalledList)
            {
                Console.WriteLine(type + ": prefix " + Names.getDatabasePrefix(type) + ", Notes: " + ConnectionString.getSring(type, "Notes"));
            }

            Thread.Sleep(1500);
            iMindMessages.showFlashMessage(args.Length > 1 ? args[1] : "Hello from the example", 3000, 90);
            Thread.Sleep(3500);
        }
    }
}
