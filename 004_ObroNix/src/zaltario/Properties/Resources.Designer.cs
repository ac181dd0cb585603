namespace zaltario.Properties {
    
    
    /// <summary>
    /// The images of Resources.resx. The art is missing: each is a blank placeholder.
    /// </summary>
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    resourceMan = new global::System.Resources.ResourceManager("zaltario.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }
        
        private static global::System.Drawing.Bitmap GetBitmap(string name) {
            return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject(name)));
        }
        
        internal static global::System.Drawing.Bitmap _blue {
            get { return GetBitmap("_blue"); }
        }
        
        internal static global::System.Drawing.Bitmap download {
            get { return GetBitmap("download"); }
        }
        
        internal static global::System.Drawing.Bitmap toolbox_3 {
            get { return GetBitmap("toolbox_3"); }
        }
        
        internal static global::System.Drawing.Bitmap Update {
            get { return GetBitmap("Update"); }
        }
        
        internal static global::System.Drawing.Bitmap usersiconred {
            get { return GetBitmap("usersiconred"); }
        }
    }
}
