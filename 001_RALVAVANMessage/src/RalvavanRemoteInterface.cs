using System;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Ipc;

namespace RalvavanRemoteInterface
{
    /// <summary>
    /// What the running RALVAVAN iMind tray instance serves to other processes.
    /// </summary>
    public interface iMindInterface
    {
        void ImportReminderFromFile(string path);
        void browserInquiry(string path);
    }

    /// <summary>
    /// What the outside Ralvavan File Sync tool serves to ObroNix.
    /// </summary>
    public interface FileSyncInterface
    {
        void showUI(bool show);
    }

    /// <summary>
    /// Reaches the running tray instance over an IpcChannel, and serves it from Form_Main.
    /// </summary>
    public class iMindRemotable
    {
        public const string portName = "RALVAVAN_iMind";
        public const string objectUri = "iMind.rem";

        public static iMindInterface Client_ImportReminderFromFile()
        {
            return (iMindInterface)RemoteChannel.Connect(typeof(iMindInterface), portName, objectUri);
        }

        public static iMindInterface Client_browserInquiry()
        {
            return (iMindInterface)RemoteChannel.Connect(typeof(iMindInterface), portName, objectUri);
        }

        /// <summary>
        /// Throws when another process already serves the port.
        /// </summary>
        public static void Server_Start(MarshalByRefObject server)
        {
            RemoteChannel.Serve(server, portName, objectUri);
        }
    }

    /// <summary>
    /// Reaches the outside File Sync tool, which serves FileSyncInterface under these names.
    /// </summary>
    public class FileSyncRemotable
    {
        public const string portName = "Ralvavan_FileSync";
        public const string objectUri = "FileSync.rem";

        public static FileSyncInterface Client_showUI()
        {
            return (FileSyncInterface)RemoteChannel.Connect(typeof(FileSyncInterface), portName, objectUri);
        }
    }

    /// <summary>
    /// The IpcChannel plumbing of both remotables; a File Sync tool serves through Serve too.
    /// </summary>
    public static class RemoteChannel
    {
        private static readonly object channelLock = new object();
        private static bool clientChannelRegistered;

        public static void Serve(MarshalByRefObject server, string portName, string objectUri)
        {
            ChannelServices.RegisterChannel(new IpcChannel(portName), false);
            RemotingServices.Marshal(server, objectUri);
        }

        /// <summary>
        /// Returns null when nothing serves the object: the proxy is asked for its lifetime
        /// service once, which fails at once without a server.
        /// </summary>
        internal static object Connect(Type type, string portName, string objectUri)
        {
            lock (channelLock)
            {
                if (!clientChannelRegistered)
                    ChannelServices.RegisterChannel(new IpcClientChannel(), false);
                clientChannelRegistered = true;
            }
            try
            {
                MarshalByRefObject proxy = (MarshalByRefObject)Activator.GetObject(type, "ipc://" + portName + "/" + objectUri);
                proxy.GetLifetimeService();
                return proxy;
            }
            catch (Exception)
            {
                return null;
            }
        }
    }
}
