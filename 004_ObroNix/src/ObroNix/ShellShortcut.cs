using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Text;
using System.IO;
using System.Linq;
using System.Drawing;
using System.Windows.Forms;

namespace ObroNix
{
    /// <summary>
    /// A shortcut to any object, linked or unlinked
    /// </summary>
    /// <remarks>This class can be used for .lnk files and for URL shortcuts (as long as you only use the IPersistFile properties derived from IUniformResourceLocator).<br/>
    /// <br/>
    /// It is quite straightforward to derive a composite class from ShellShortcut which gives more convenient access to the IShellLink properties.</remarks>
    public class ShellShortcut : IDisposable
	{
		private IShellLinkW m_Link;
		private string m_sPath;

		/// <summary>
		/// These are buffer sizes in characters for the getters. Longer values come back truncated
		/// to the buffer.
		/// </summary>
		private const int INFOTIPSIZE = 1024;
		private const int MAX_PATH = 260;
		
		private const int SW_SHOWNORMAL = 1;
		private const int SW_SHOWMINIMIZED = 2;
		private const int SW_SHOWMAXIMIZED = 3;
		private const int SW_SHOWMINNOACTIVE = 7;

		/// <summary>
		/// Creates a new (unlinked) shortcut
		/// </summary>
		public ShellShortcut()
		{
			m_Link  = (IShellLinkW)new ShellLink();
		}

		/// <summary>
		/// Creates a shortcut that wraps an existing link file (.lnk), or create a new one given a valid path.
		/// </summary>
		/// <param name="linkPath">Path to the .lnk file, or the path to what the shortcut should point to.</param>
		/// <remarks>
		/// This can also be used with URL shortcuts, but you should only use the IPersistFile methods (as strongly-typed properties for these are not yet implemented in this class).
		/// </remarks>
		public ShellShortcut(string linkPath)
		{
			m_sPath = linkPath;
			m_Link  = (IShellLinkW)new ShellLink();

			// An existing .lnk is loaded. Otherwise the link starts empty, and Save writes it to
			// linkPath.
			if (File.Exists(linkPath))
			{
				IPersistFile file = (IPersistFile)m_Link;
				file.Load(linkPath, 0);
			}
		}
        /// <summary>
        /// Returns the computed shortcut location, or "" when its folder could not be created. A path
        /// that names no existing file or folder comes back as it is, and no link is written.
        /// </summary>
        public string RalvavanShortcut(string path)
        {

          String shcutpath=  RalvavanShortcutPath(path);
          if (shcutpath == "") return "";

          if (File.Exists(shcutpath))
          {
              IPersistFile file = (IPersistFile)m_Link;
              file.Load(shcutpath, 0);
              // An existing shortcut is retargeted only while its target still exists. Otherwise
              // it is left as loaded.
              if (File.Exists(path) || Directory.Exists(path))
              {
                  Path = path;
                  Description = path;
                  Save();
              }
          }
          else if (shcutpath != path && Directory.Exists(System.IO.Path.GetPathRoot(shcutpath)))
          {
              m_sPath = shcutpath;
              Path = path;
              Description = path;
              Save();
          }
           return shcutpath;
        }

		/// <summary>
		/// Called on destruct of the ShellShortcut
		/// </summary>
		public void Dispose()
		{
			if (m_Link != null)
			{
				// Releasing the COM object and nulling the field makes a second Dispose a no-op.
				Marshal.ReleaseComObject(m_Link);
				m_Link = null;
			}
		}

		#region Properties
        /// <summary>
        /// Gets or sets the optional parameters of the shortcut
        /// </summary>
		public string Arguments
		{
			get 
			{	
				StringBuilder sb = new StringBuilder(INFOTIPSIZE);
				m_Link.GetArguments(sb, sb.Capacity);
				return sb.ToString();
			}
			set{	m_Link.SetArguments(value);	}
		}
        /// <summary>
        /// gets or sets the description of the shortcut
        /// </summary>
		public string Description
		{
			get 	
			{
				StringBuilder sb = new StringBuilder(INFOTIPSIZE);
				m_Link.GetDescription(sb, sb.Capacity);
				return sb.ToString();
			}
			set { m_Link.SetDescription(value); }
		}
        /// <summary>
        /// gets or sets the working directory of the shortcut
        /// </summary>
		public string WorkingDirectory
		{
			get 
			{
				StringBuilder sb = new StringBuilder(MAX_PATH);
				m_Link.GetWorkingDirectory(sb, sb.Capacity);
				return sb.ToString();
			}
			set { m_Link.SetWorkingDirectory(value); }
		}

        /// <summary>
        /// gets or sets the path and filename of the shortcut
        /// </summary>
		public string Path
		{
			get 
			{
				WIN32_FIND_DATAW wfd = new WIN32_FIND_DATAW();
				StringBuilder sb = new StringBuilder(MAX_PATH);
				// SLGP_UNCPRIORITY asks for the UNC form of the target where one exists.
				m_Link.GetPath(sb, sb.Capacity, out wfd, SLGP_FLAGS.SLGP_UNCPRIORITY);
				return sb.ToString();
			}
			set {  m_Link.SetPath(value);	}
		}

        /// <summary>
        /// Gets or sets the icon location for the shortcut.<br/>
        /// This is combined with IconIndex to set the IShellLink.SetIconLocation properties.
        /// </summary>
        /// <remarks>
        /// Icon files (.ico), program and library files (.exe, .dll, etc.) and any other file type that contain icon resources can be used.<br/>
        /// If the file contains multiple icons, the IconIndex property can be used to specify which one to use from the file.
        /// </remarks>
		public string IconPath
		{
            get
            {
				StringBuilder sb = new StringBuilder(MAX_PATH);
                int idx;
				m_Link.GetIconLocation(sb, sb.Capacity, out idx);
				return sb.ToString();
            }
            // Each icon setter rereads the other half of the icon location, so setting IconPath
            // and IconIndex in either order keeps both.
            set { m_Link.SetIconLocation(value, IconIndex); }
		}

        /// <summary>
        /// gets or sets the icon index (within IconPath) for the shortcut.
        /// </summary>
		public int IconIndex
		{
			get
			{
				StringBuilder sb = new StringBuilder(MAX_PATH);
				int idx;
				m_Link.GetIconLocation(sb, sb.Capacity, out idx);
				return idx;
			}
			set { m_Link.SetIconLocation(IconPath, value); }
		}

        /// <summary>
        /// gets the icon for the file referened to by the shortcut
        /// </summary>
        /// <returns>null if an icon cannot be found.</returns>
		public System.Drawing.Icon Icon
		{
			get
			{
				StringBuilder sb = new StringBuilder(MAX_PATH);
				int idx;
				m_Link.GetIconLocation(sb, sb.Capacity, out idx);

                IntPtr handle;

				// ExtractIcon needs the module instance handle. A zero handle means no icon was
				// found.
				IntPtr hInst = Marshal.GetHINSTANCE(GetType().Module);
                handle = Native.ExtractIcon(hInst, sb.ToString(), idx);

				if(handle == IntPtr.Zero) 
				{
					return null;
				}
					
				// Icon.FromHandle does not own the handle. The clone is a managed copy, so the
				// native handle can be destroyed here.
				Icon icon = Icon.FromHandle(handle);
				Icon ret  = (Icon)icon.Clone();
				icon.Dispose();

				Native.DestroyIcon(handle);

				return ret;
			}
		}
		
        /// <summary>
        /// display or window style for the shortcut target.  Gets or sets normal, minimize or maximize.
        /// </summary>
		public System.Diagnostics.ProcessWindowStyle WindowStyle
		{
			get 
			{
				int cmd;
				m_Link.GetShowCmd(out cmd);
				switch(cmd)
				{
					case SW_SHOWMINIMIZED:
						return System.Diagnostics.ProcessWindowStyle.Minimized;
					case SW_SHOWMAXIMIZED:
						return System.Diagnostics.ProcessWindowStyle.Maximized;
					case SW_SHOWMINNOACTIVE:
						return System.Diagnostics.ProcessWindowStyle.Minimized;
					default:
						return System.Diagnostics.ProcessWindowStyle.Normal;
				}
			}
			set 
			{
				int cmd;
				switch(value)
				{
					case System.Diagnostics.ProcessWindowStyle.Normal:
						cmd = SW_SHOWNORMAL;
						break;
					case System.Diagnostics.ProcessWindowStyle.Minimized:
						// Minimized is stored as SW_SHOWMINNOACTIVE (7), so the target opens
						// minimized without taking focus. The getter maps both 2 and 7 back to
						// Minimized.
						cmd = SW_SHOWMINNOACTIVE;
						break;
					case System.Diagnostics.ProcessWindowStyle.Maximized:
						cmd = SW_SHOWMAXIMIZED;
						break;
					default:
						throw new ArgumentException("Unsupported ProcessWindowStyle value.");
				}
				m_Link.SetShowCmd(cmd);
			}
		}

        /// <summary>
        /// gets or sets the hotkey for the shortcut
        /// </summary>
        /// <remarks>
        /// When non-zero, hotkeys can have unexpected behavior in Win2K and WinXP.  Setting this property will have no effect until you make a call to ShellShortcut.Save.
        /// <br/>
        /// If you intend to set a specific hotkey combination only if it is not already in use, it is far easier to use the user32.RegisterHotkey api directly.
        /// </remarks>
        public Keys Hotkey
		{
			get 
			{
				short hotkey;
				m_Link.GetHotkey(out hotkey);
				// The shell keeps modifiers in the high byte and Keys keeps them from bit 16 up,
				// so that byte is shifted by 8. For example, shell 0x0241 becomes Keys 0x20041,
				// which is Control+A.
				int p = ((hotkey & 0xFF00) << 8 | (hotkey & 0xFF));
				return (Keys)p;
			}
			set 
			{	
				// A hotkey without Shift, Control or Alt is rejected; Keys.None clears the hotkey.
				if (value != Keys.None && (value & Keys.Modifiers) == 0)
					throw new ArgumentException("Hotkey must include a modifier key.");

				// This is the reverse of the getter: Keys 0x20041 (Control+A) is stored as 0x0241.
				short p = (short)(((int)value & ~0xFFFF) >> 8 | ((int)value & 0xFFFF));
				m_Link.SetHotkey(p);
			}
		}
		#endregion
		
        /// <summary>
        /// Writes link information (including any changes!) to the .lnk file.
        /// </summary>
        public void Save()
		{
			IPersistFile file = (IPersistFile)m_Link;
            // A failed save throws, so callers never take an unwritten link for a saved one.
            file.Save(m_sPath, true);
		}

        /// <summary>
        /// Uses the current target of the loaded link.
        /// </summary>
        public string RalvavanShortcutPath()
        { return RalvavanShortcutPath(Path); }

      /// <summary>
      /// Only "file" and "folder" are accepted. Any other type gives "".
      /// </summary>
      public string RalvavanShortcutPath(String path,String type)
      {
          String filePath = null;
          switch (type.ToLower())
          {
              case "file":
                  String fileName = System.IO.Path.GetFileName(path);
                  break;
              case "folder":
                  int lastIndexfolder = path.LastIndexOf("\\");
                  String folderpath = path.Substring(lastIndexfolder + 1, path.Length - lastIndexfolder - 1);
                  break;

              default:
                  return "";
          }

          int lastIndex = path.LastIndexOfAny(new char[] { '\\', '/' });
          filePath  = path.Substring(0,lastIndex);

          string pathroot = null;
          // A UNC root runs to the backslash after the share name: \\server\share\docs\a.txt gives
          // \\server\share\.
          if (path.StartsWith("\\\\"))
          {
              int iroot = path.IndexOf("\\", 2);
              iroot = path.IndexOf("\\", iroot + 1);
              pathroot = path.Substring(0, iroot + 1);
          }
          else
          { pathroot = System.IO.Path.GetPathRoot(path); }
          
          // The layout is root + "ralvavan shortcuts\" + parent-folder hash + "\" + full-path hash
          // + ".lnk". The names are String.GetHashCode values, which can be negative and depend on
          // the runtime's string hashing.
          string shpath = (pathroot + "ralvavan shortcuts\\" + filePath.GetHashCode() + "\\" + path.GetHashCode() + ".lnk");
 	     return shpath;
      }

         public string RalvavanShortcutPath(String path)
        {
            string shcutFolder=null;
            string shcutPath=null;

            try
            {
                // If the drive is missing or the path is invalid, the input path itself is
                // returned instead of a shortcut location.
                if (Directory.Exists(System.IO.Path.GetPathRoot(path)) == false)
                { return path; }
            }
            catch
            {
                return path;
            }

            if (File.Exists(path)) 
           { shcutPath = RalvavanShortcutPath(path, "file"); } 
           else if (Directory.Exists(path)) 
           { shcutPath = RalvavanShortcutPath(path, "folder"); }
           else  { return path; } 
            

            // create folder structure
            string filename = System.IO.Path.GetFileName(shcutPath);
            // Stripping the file name leaves the hash folder, which is created before the .lnk
            // path is returned.
            shcutFolder= shcutPath.Replace(filename, "");
            try
            {
                if (Directory.Exists(shcutFolder) == false)
                { Directory.CreateDirectory(shcutFolder); }
            }
            catch { return ""; }
          
            return shcutPath;
        }

		/// <summary> The IShellLink form of this object, if you need to interact directly </summary>
		public object ShellLink	{ get { return m_Link; } }

        private class Native
        {
            [DllImport("shell32.dll", CharSet = CharSet.Auto)]
            public static extern IntPtr ExtractIcon(IntPtr hInst, string lpszExeFileName, int nIconIndex);

            [DllImport("user32.dll")]   
            public static extern bool DestroyIcon(IntPtr hIcon);
        }
	}
}
