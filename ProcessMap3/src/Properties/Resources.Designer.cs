namespace ProcessMap3.Properties {
    
    
    /// <summary>
    ///   A strongly-typed resource class for the editor's images (Properties/Resources.resx).
    ///   An image missing from the resources is returned as null.
    /// </summary>
    internal class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    resourceMan = new global::System.Resources.ResourceManager("ProcessMap3.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }
        
        internal static global::System.Drawing.Bitmap alttext_48 {
            get {
                return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("alttext_48", null)));
            }
        }
        
        internal static global::System.Drawing.Bitmap bring_to_front {
            get {
                return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("bring_to_front", null)));
            }
        }
        
        internal static global::System.Drawing.Bitmap send_to_back {
            get {
                return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("send_to_back", null)));
            }
        }
    }
}
