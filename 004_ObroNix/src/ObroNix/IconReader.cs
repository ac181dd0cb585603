namespace ObroNix
{
	using System.Drawing;
	using System.Windows.Forms;
	using System.IO;
	using System.Security;
	using System.Resources;
	using System.Runtime.InteropServices;

	public class IconReader
	{
		public enum FolderType
		{
			Open,
			Closed
		}

		public enum IconSize
		{
			Large,
			Small
		}


		public static Icon GetFileIcon(string name, IconSize size, bool linkOverlay)
		{
			try {
				// The associated icon is the large one without an overlay; other asks go to the shell.
				if (File.Exists(name) && size == IconSize.Large && !linkOverlay){
					return Icon.ExtractAssociatedIcon(name);
				}


				Shell32.SHFILEINFO shfi = new Shell32.SHFILEINFO();

				uint flags = Shell32.SHGFI_ICON | Shell32.SHGFI_USEFILEATTRIBUTES;
				if (linkOverlay) flags += Shell32.SHGFI_LINKOVERLAY;

				/* Check the size specified for return. */
				if (IconReader.IconSize.Small == size)
					flags += Shell32.SHGFI_SMALLICON;
				else
					flags += Shell32.SHGFI_LARGEICON;

				Shell32.SHGetFileInfo(name, Shell32.FILE_ATTRIBUTE_NORMAL, ref shfi, (uint)Marshal.SizeOf(shfi), flags);

				// Copy (clone) the returned icon to a new object, thus allowing us to clean-up properly
				Icon icon = (Icon)Icon.FromHandle(shfi.hIcon).Clone();
				User32.DestroyIcon(shfi.hIcon);		// Cleanup
				return icon;
			} catch {
				return null;
			}
		}


		public static Icon GetFolderIcon(IconSize size, FolderType folderType)
		{
			uint flags = Shell32.SHGFI_ICON | Shell32.SHGFI_USEFILEATTRIBUTES;

			if (FolderType.Open == folderType)
				flags += Shell32.SHGFI_OPENICON;

			if (IconReader.IconSize.Small == size)
				flags += Shell32.SHGFI_SMALLICON;
			else
				flags += Shell32.SHGFI_LARGEICON;

			// Get the folder icon
			Shell32.SHFILEINFO shfi = new Shell32.SHFILEINFO();
			Shell32.SHGetFileInfo(null, Shell32.FILE_ATTRIBUTE_DIRECTORY, ref shfi, (uint)Marshal.SizeOf(shfi), flags);

			// Copy (clone) the returned icon to a new object, thus allowing us to clean-up properly
			Icon icon = (Icon)Icon.FromHandle(shfi.hIcon).Clone();
			User32.DestroyIcon(shfi.hIcon);		// Cleanup
			return icon;
		}
	}// IconReader
}
