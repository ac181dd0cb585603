/*
 * Builds and keeps a path-keyed collection of ThumbNail_2 entries for local files, folders and web
 * addresses. Add(string) sorts a path by whether it is rooted, whether it exists on disk, or
 * whether it starts with "http". It fills in name, path, type, dates and size, then stores the
 * entry under that path. Add(ThumbNail_2) stores a ready-made entry under its own path, and both
 * overloads return true only when a new key was added.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.IO;
using System.Runtime.Remoting.Lifetime;
namespace ObroNix
{
    public class ThumbNailList_2
    {
        /// <summary>
        /// Keyed by the exact path string with the default comparer, so the same location spelled
        /// with different letter case becomes a separate entry.
        /// </summary>
        public Dictionary<string, ThumbNail_2> Items = new Dictionary<string, ThumbNail_2>();

        public bool Add(String path_)
        {
            // Empty or null input adds nothing and returns false.
            if (path_ == "" || path_ == null)
                return false;
            string path = path_;
            ThumbNail_2 thumb = new ThumbNail_2();
            if (Path.IsPathRooted(path) )
            {
                thumb.name = Path.GetFileName(path_);
                thumb.path = path_;
                if (File.Exists(path))
                {
                    try
                    {
                        thumb.RecentTime = File.GetLastAccessTime(path).ToShortDateString();
                        thumb.ModifiedTime = File.GetLastWriteTime(path).ToShortDateString()+ " " + File.GetLastWriteTime(path).ToShortTimeString();
                        thumb.type = ThumbNailTypes.file;

                        System.IO.FileInfo f = new System.IO.FileInfo(path);
                        // Integer division by 1000, so 2500 bytes becomes "2 KB" and any file
                        // under 1000 bytes shows "0 KB".
                        thumb.fileSize = (f.Length/1000) + " KB";
                    }
                    catch
                    {
                        // If reading the file's times or size fails, the entry is still added as a
                        // file dated today with size "0 KB".
                        thumb.RecentTime = DateTime.Today.ToShortDateString();
                        thumb.ModifiedTime = DateTime.Today.ToShortDateString() + " " + File.GetLastWriteTime(path).ToShortTimeString();
                        thumb.type = ThumbNailTypes.file;
                        thumb.fileSize = "0 KB";
                    }
                }
                else if (Directory.Exists(path))
                {
                    thumb.RecentTime = Directory.GetLastAccessTime(path).ToShortDateString();
                     thumb.ModifiedTime = Directory.GetLastWriteTime(path).ToShortDateString()+ " " + File.GetLastWriteTime(path).ToShortTimeString();
                    thumb.type = ThumbNailTypes.folder;
                }
                else
                {
                  // A rooted path that is neither an existing file nor an existing folder is still
                  // added, with its type guessed from the name alone: "C:\a\notes.txt" becomes a
                  // file and "C:\a\notes" a folder, and no dates or size are set.
                  thumb.name = Path.GetFileName(path_);
                  if (Path.HasExtension(path))
                  {
                      thumb.type = ThumbNailTypes.file;
                     
                  }
                  else
                  {
                      thumb.type = ThumbNailTypes.folder;
                  }
                }
                try
                {
                    // An existing key is overwritten with the fresh entry, but false tells the
                    // caller that nothing new was added.
                    if (Items.ContainsKey(path))
                    {
                        Items[path] = thumb;
                        return false;
                    }
                    else
                    {
                        Items.Add(path, thumb);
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
                // Non-rooted input is kept only if it starts with "http" in any letter case, which
                // also covers "https"; anything else is dropped with false.
                if (path.ToLower().StartsWith("http"))
                {
                    thumb.name = path;
                    thumb.path = path;
                    thumb.RecentTime = DateTime.Now.ToShortDateString();
                    thumb.type = ThumbNailTypes.web;
                    // Unlike local paths, a web entry already present is left untouched, keeping
                    // its original RecentTime.
                    if (!Items.ContainsKey(path))
                    {
                        Items.Add(path, thumb);
                        return true;
                    }
                    return false;
                }
                else return false;
            }
            
        }
        /// <summary>
        /// Stores the entry under thumb.path and replaces any entry with that key; a null path
        /// makes ContainsKey throw, and the catch turns that into false.
        /// </summary>
        public bool Add(ThumbNail_2 thumb)
        {
            
            try
            {
                if (!Items.ContainsKey(thumb.path))
                {
                    Items.Add(thumb.path, thumb);
                    return true;
                }
                else
                {
                    Items[thumb.path] = thumb;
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
            return Items.ContainsKey(path);
        }
        /// <summary>
        /// Matches by path only, so a different ThumbNail_2 object with the same path counts as
        /// contained.
        /// </summary>
        public bool Contains(ThumbNail_2 thumb)
        {
            string path = thumb.path;
            return Contains(path);
        }
    }
}
