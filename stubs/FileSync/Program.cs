// Stand-in for the outside "Ralvavan File Sync.exe" (the Pro Users Tool), which is not part of
// this product. It only serves FileSyncInterface where FileSyncRemotable.Client_showUI() looks
// for it: showUI(true) shows its window, showUI(false) hides it, and closing the window ends it.
using System;
using System.Windows.Forms;
using RalvavanRemoteInterface;

namespace FileSyncStandIn
{
    public class FileSyncServer : MarshalByRefObject, FileSyncInterface
    {
        private Form window;

        public FileSyncServer(Form window)
        {
            this.window = window;
        }

        public void showUI(bool show)
        {
            window.Invoke(new MethodInvoker(delegate () { window.Visible = show; }));
        }

        public override object InitializeLifetimeService()
        {
            return null;
        }
    }

    static class Program
    {
        [STAThread]
        static void Main()
        {
            Form window = new Form();
            window.Text = "Ralvavan File Sync (stand-in)";
            window.FormClosed += delegate { Application.ExitThread(); };
            // The handle lets showUI post to this thread before the window is first shown.
            IntPtr handle = window.Handle;
            RemoteChannel.Serve(new FileSyncServer(window), FileSyncRemotable.portName, FileSyncRemotable.objectUri);
            Application.Run();
        }
    }
}
