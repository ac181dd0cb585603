using System;
using System.IO;
using System.Windows.Forms;

namespace ObroNix
{
	internal class ObjectIdentifier2
	{

		public ObjectIdentifier2()
		{
		}

		/// <summary>
		/// Order matters: rooted paths are tested before the "http" prefix, so "C:\http" counts as
		/// a file or folder. A rooted path with any extension is "File", even a folder named "a.b".
		/// </summary>
		public static String GetType(string url)
		{
			string StrRetVal="";
			if (url == null || url == "")
			{
				return "Unidentified";
			}

			try
			{
				// check if local file or folder (URI)
				if (System.IO.Path.IsPathRooted(url)) 
				{
					if(System.IO.Path.GetExtension(url) != "")
						return "File";
			        	else 
						return "Folder";
				}
				else
				{
					//look for URI publication and not "workspace publication"
					if (url.ToLower().StartsWith("http"))
						return "WebPage";
					else
					{
						//will trow an exception only when URI is wrong
						Uri uri = new Uri(url);
						// Any string that Uri accepts as absolute lands here, including "mailto:"
						// or "ftp:" forms.
						return "WebPage" ;
				      	
					}
				}

			}
			catch 
			{
				// Path or Uri parse failures end up here.
				StrRetVal="Unidentified";
			}
			return StrRetVal;
		}

   

		#region changeAccount
		public void changeAccount()
		{
		}
		#endregion


	}
}
