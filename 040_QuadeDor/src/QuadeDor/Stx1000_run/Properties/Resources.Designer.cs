namespace QuadeDor.Stx1000_run.Properties {
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "17.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resources() {
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("QuadeDor.Stx1000_run.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        internal static string BadAddressFmt {
            get {
                return ResourceManager.GetString("BadAddressFmt", resourceCulture);
            }
        }
        
        internal static string BadNumberFmt {
            get {
                return ResourceManager.GetString("BadNumberFmt", resourceCulture);
            }
        }
        
        internal static string ChannelFailedFmt {
            get {
                return ResourceManager.GetString("ChannelFailedFmt", resourceCulture);
            }
        }
        
        internal static string ChannelOpened {
            get {
                return ResourceManager.GetString("ChannelOpened", resourceCulture);
            }
        }
        
        internal static string DeviceAdded {
            get {
                return ResourceManager.GetString("DeviceAdded", resourceCulture);
            }
        }
        
        internal static string ErrorCaption {
            get {
                return ResourceManager.GetString("ErrorCaption", resourceCulture);
            }
        }
        
        internal static string ErrorDisconnectReact {
            get {
                return ResourceManager.GetString("ErrorDisconnectReact", resourceCulture);
            }
        }
        
        internal static string ErrorSendReact {
            get {
                return ResourceManager.GetString("ErrorSendReact", resourceCulture);
            }
        }
        
        internal static string LoggerCaption {
            get {
                return ResourceManager.GetString("LoggerCaption", resourceCulture);
            }
        }
        
        internal static string NoParametersError {
            get {
                return ResourceManager.GetString("NoParametersError", resourceCulture);
            }
        }
        
        internal static string NotConnected {
            get {
                return ResourceManager.GetString("NotConnected", resourceCulture);
            }
        }
        
        internal static System.Drawing.Icon notifyIcon_Icon {
            get {
                object obj = ResourceManager.GetObject("notifyIcon_Icon", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        internal static string SearchResult {
            get {
                return ResourceManager.GetString("SearchResult", resourceCulture);
            }
        }
        
        internal static string SendError {
            get {
                return ResourceManager.GetString("SendError", resourceCulture);
            }
        }
        
        internal static string SendReactFmt {
            get {
                return ResourceManager.GetString("SendReactFmt", resourceCulture);
            }
        }
        
        internal static string StartSearch {
            get {
                return ResourceManager.GetString("StartSearch", resourceCulture);
            }
        }
        
        internal static string UnkownCard {
            get {
                return ResourceManager.GetString("UnkownCard", resourceCulture);
            }
        }
        
        internal static string WrongOutputTimeFmt {
            get {
                return ResourceManager.GetString("WrongOutputTimeFmt", resourceCulture);
            }
        }
    }
}
