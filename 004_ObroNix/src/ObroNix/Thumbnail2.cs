using System;
using System.IO;
using System.Collections.Generic;
using System.Drawing.Imaging;
using System.Windows.Forms;

namespace ObroNix
{
   public enum ThumbNailTypes : int
    {
        folder = 0,
        file = 1,
        web = 2
    }
   /// <summary>
   /// One item of ThumbNailList_2. Dates and size stay null where ThumbNailList_2.Add sets none.
   /// </summary>
   public class ThumbNail_2
   {
       public string name;
       public string path;
       public string RecentTime;
       public string ModifiedTime;
       public string fileSize;
       public ThumbNailTypes type;
   }
}
