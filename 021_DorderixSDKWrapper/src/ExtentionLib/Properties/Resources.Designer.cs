// Strongly-typed access to Resources.resx (the project had no designer file for it).
using System.Drawing;
using System.Globalization;
using System.Resources;

namespace ExtentionLib.Properties
{
    internal class Resources
    {
        private static ResourceManager resourceMan;

        internal static ResourceManager ResourceManager
        {
            get { return resourceMan ?? (resourceMan = new ResourceManager("ExtentionLib.Properties.Resources", typeof(Resources).Assembly)); }
        }

        internal static CultureInfo Culture { get; set; }

        private static string S(string name) { return ResourceManager.GetString(name, Culture); }
        private static Bitmap B(string name) { return (Bitmap)ResourceManager.GetObject(name, Culture); }

        internal static string Capture { get { return S("Capture"); } }
        internal static string Remove { get { return S("Remove"); } }
        internal static string PressFinger { get { return S("PressFinger"); } }
        internal static string RemoveFinger { get { return S("RemoveFinger"); } }
        internal static string SessionInitialization { get { return S("SessionInitialization"); } }
        internal static string ReadyToBiometricData { get { return S("ReadyToBiometricData"); } }
        internal static string SelectFingerInvitation { get { return S("SelectFingerInvitation"); } }
        internal static string ErrorSuccess { get { return S("ErrorSuccess"); } }
        internal static string ErrorConnection { get { return S("ErrorConnection"); } }
        internal static string ErrorTimeout { get { return S("ErrorTimeout"); } }
        internal static string ErrorTryAgain { get { return S("ErrorTryAgain"); } }
        internal static string ErrorSystemFail { get { return S("ErrorSystemFail"); } }
        internal static string PropGridBrowse { get { return S("PropGridBrowse"); } }
        internal static string PropGridUnconfigured { get { return S("PropGridUnconfigured"); } }
        internal static string HikvisionFace { get { return S("HikvisionFace"); } }
        internal static string HikvisionFingerprints { get { return S("HikvisionFingerprints"); } }
        internal static string CardGenUIExtName { get { return S("CardGenUIExtName"); } }
        internal static string CardGenUIErrorCaption { get { return S("CardGenUIErrorCaption"); } }
        internal static string CardGenUISysError { get { return S("CardGenUISysError"); } }
        internal static string CardGenUIFormat { get { return S("CardGenUIFormat"); } }
        internal static string CardGenUILimit { get { return S("CardGenUILimit"); } }
        internal static string CardGenUIRights { get { return S("CardGenUIRights"); } }
        internal static string CardGenUITryLimit { get { return S("CardGenUITryLimit"); } }
        internal static Bitmap ext_img_face { get { return B("ext_img_face"); } }
        internal static Bitmap ext_img_finger { get { return B("ext_img_finger"); } }
        internal static Bitmap Root { get { return B("Root"); } }
    }
}
