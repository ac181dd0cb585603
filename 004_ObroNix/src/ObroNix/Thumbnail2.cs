using System;
using System.IO;
using System.Collections.Generic;
using System.Drawing.Imaging;
using System.Windows.Forms;
using Ralvavan.Windows.Thumbnail;

namespace ObroNix
{
   public enum ThumbNailTypes : int
    {
        folder = 0,
        file = 1,
        web = 2
    }
   /// <summary>
   /// Items is keyed by the path string exactly as passed, with the default case-sensitive
   /// comparer.
   /// </summary>
   public class ThumbNailList_2
   {
       
       public Dictionary<string, ThumbNail_2> Items = new Dictionary<string, ThumbNail_2>();

       public ThumbNailList_2()
       {
       }

       /// <summary>
       /// Returns true only when a new key was added. It returns false for null or empty input, for
       /// unsupported paths, and for paths already present.
       /// </summary>
       public bool Add(string path_)
       {
           if (path_ == "" || path_ == null)
           {
               return false;
           }
           string path="";
           if (path_.ToLower().StartsWith("http"))
           {
               path = path_;
           }
           else
           {
                path = path_;
           }
           

           ThumbNail_2 tn = new ThumbNail_2();
           
          
           // A local entry needs a drive-style ":\" and a rooted path. Anything else is accepted
           // only if it starts with "http".
           if (path.IndexOf(":\\")>-1 && Path.IsPathRooted(path))
           {
               tn.name=Path.GetFileName(path_);
               tn.path=path_;
               if (File.Exists(path) == true)
               {
                   try
                   {
                       tn.RecentTime = File.GetLastAccessTime(path).ToShortDateString();
                       tn.ModifiedTime = File.GetLastWriteTime(path).ToShortDateString() + " " + File.GetLastWriteTime(path).ToShortTimeString();
                       tn.type = ThumbNailTypes.file;
                       FileInfo f = new FileInfo(path);
                       // Size is the byte count divided by 1000, truncated, so 1,999 bytes gives
                       // "1 KB". The column sorter parses this "N KB" text back.
                       tn.fileSize = (f.Length/1000).ToString() + " KB";
                   }
                   catch
                   {
                       tn.RecentTime = DateTime.Today.ToShortDateString();
                       tn.ModifiedTime = DateTime.Today.ToShortDateString() + " " + File.GetLastWriteTime(path).ToShortTimeString();
                       tn.type = ThumbNailTypes.file;
                       tn.fileSize = "0 KB";
                   }
               }
               else if (Directory.Exists(path) == true)
               {
                   tn.RecentTime = Directory.GetLastAccessTime(path).ToShortDateString();
                   tn.ModifiedTime = Directory.GetLastWriteTime(path).ToShortDateString() + " " + File.GetLastWriteTime(path).ToShortTimeString();
                   tn.type = ThumbNailTypes.folder;
               }
               else
               {
                   // For a path that does not exist, the type is guessed from the extension, and
                   // no dates or size are set.
                   tn.name = Path.GetFileName(path_);
                   if (Path.HasExtension(path) == true)
                   {
                       tn.type = ThumbNailTypes.file;
                   }
                   else { tn.type = ThumbNailTypes.folder; }
               }

               try
               {
                   // An existing local entry is replaced, yet false is returned. False therefore
                   // does not mean nothing changed.
                   if (this.Items.ContainsKey(path) == true)
                   {
                       this.Items[path] = tn;
                       return false;
                   }
                   else
                   {
                       this.Items.Add(path, tn);
                       return true;
                   }
               }
               catch
               {
                   return false;
               }
           }
           else
           {
               // A web entry gets only today's date. A duplicate keeps the first entry.
               if (path.ToLower().StartsWith("http"))
               {
                   tn.name = path;
                   tn.path = path;
                   tn.RecentTime = DateTime.Now.ToShortDateString();
                   tn.type = ThumbNailTypes.web;
               
               if (this.Items.ContainsKey(path) == false)
               {
                   this.Items.Add(path, tn);
                   return true;
               }
               else
               { return false; }
               }
               else
               { return false; }
           }
       }

       public bool Add(ThumbNail_2 thumb)
       {
           
           try
           {
               // A null thumb.path makes ContainsKey throw, which the catch turns into false.
               if (this.Items.ContainsKey(thumb.path) == false)
               {
                   this.Items.Add(thumb.path, thumb);
                   return true;
               }
               else
               {
                   this.Items[thumb.path]=thumb;
                   return false;
               }
           }
           catch
           {
               return false;
           }
       }

       public bool Contains(string path)
       {
           return this.Items.ContainsKey(path);
       }

       public bool Contains(ThumbNail_2 thumb)
       {
           string path= thumb.path;
           return Contains(path);
       }

      
   }
}
