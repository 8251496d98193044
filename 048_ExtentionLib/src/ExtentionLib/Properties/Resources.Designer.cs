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

        internal static string PropGridBrowse { get { return S("PropGridBrowse"); } }
        internal static string PropGridUnconfigured { get { return S("PropGridUnconfigured"); } }
        internal static string ERROR_FORMAT { get { return S("ERROR_FORMAT"); } }
        internal static string GUI_OK { get { return S("GUI_OK"); } }
        internal static string GUI_CANCEL { get { return S("GUI_CANCEL"); } }
        internal static string GUI_MEF_CAPTION { get { return S("GUI_MEF_CAPTION"); } }
        internal static string GUI_MEF_ADD_FINGER { get { return S("GUI_MEF_ADD_FINGER"); } }
        internal static string GUI_MEF_REMOVE_FINGERS { get { return S("GUI_MEF_REMOVE_FINGERS"); } }
        internal static string GUI_FACE_CAPTURE_START { get { return S("GUI_FACE_CAPTURE_START"); } }
        internal static string GUI_FACE_CAPTURE_STOP { get { return S("GUI_FACE_CAPTURE_STOP"); } }
        internal static string GUI_FACE_PICTURE_AS_PHOTO { get { return S("GUI_FACE_PICTURE_AS_PHOTO"); } }
        internal static string GUI_FACE_REMOVE { get { return S("GUI_FACE_REMOVE"); } }
        internal static string GUI_FACE_PRO_REMOVE { get { return S("GUI_FACE_PRO_REMOVE"); } }
        internal static string SESSION_ACCEPTED { get { return S("SESSION_ACCEPTED"); } }
        internal static string SESSION_INITIALIZATION { get { return S("SESSION_INITIALIZATION"); } }
        internal static string SESSION_REJECTED_FMT { get { return S("SESSION_REJECTED_FMT"); } }
        internal static string SC_GUI_CAPTION { get { return S("SC_GUI_CAPTION"); } }
        internal static string SC_GUI_READER { get { return S("SC_GUI_READER"); } }
        internal static string SC_GUI_INTERPRETATION { get { return S("SC_GUI_INTERPRETATION"); } }
        internal static string SC_GUI_BEGIN_READ { get { return S("SC_GUI_BEGIN_READ"); } }
        internal static string SC_GUI_CLOSE_ON_SUCCESS { get { return S("SC_GUI_CLOSE_ON_SUCCESS"); } }
        internal static string SC_GUI_READ_LABEL { get { return S("SC_GUI_READ_LABEL"); } }
        internal static string SC_GUI_FULL_CODE_LABEL { get { return S("SC_GUI_FULL_CODE_LABEL"); } }
        internal static string SC_GUI_RESULT_LABEL { get { return S("SC_GUI_RESULT_LABEL"); } }
        internal static string SC_INFO_BRING { get { return S("SC_INFO_BRING"); } }
        internal static string SC_INFO_SUCCESS { get { return S("SC_INFO_SUCCESS"); } }
        internal static string SC_UI_3_BYTES { get { return S("SC_UI_3_BYTES"); } }
        internal static string SC_UI_4_BYTES { get { return S("SC_UI_4_BYTES"); } }
        internal static string SC_UI_5_BYTES { get { return S("SC_UI_5_BYTES"); } }
        internal static string SC_UI_6_BYTES { get { return S("SC_UI_6_BYTES"); } }
        internal static string SC_UI_7_BYTES { get { return S("SC_UI_7_BYTES"); } }
        internal static string SC_UI_SDEC_W26 { get { return S("SC_UI_SDEC_W26"); } }
        internal static string SC_UI_SDEC_W32 { get { return S("SC_UI_SDEC_W32"); } }
        internal static string SC_UI_W26 { get { return S("SC_UI_W26"); } }
        internal static string SC_UI_W32 { get { return S("SC_UI_W32"); } }
        internal static string SC_UI_NO_READERS { get { return S("SC_UI_NO_READERS"); } }
        internal static string EXT_CAPTION { get { return S("EXT_CAPTION"); } }
        internal static string EXT_CUSTOMIZE { get { return S("EXT_CUSTOMIZE"); } }
        internal static string EXT_IDENTIFY { get { return S("EXT_IDENTIFY"); } }
        internal static string EXT_IDENTIFY_FACE { get { return S("EXT_IDENTIFY_FACE"); } }
        internal static string EXT_IS_ADMIN { get { return S("EXT_IS_ADMIN"); } }
        internal static string EXT_BLACKLIST { get { return S("EXT_BLACKLIST"); } }
        internal static string EXT_SKIP_FLAG { get { return S("EXT_SKIP_FLAG"); } }
        internal static string EXT_SECURITY_LEVEL { get { return S("EXT_SECURITY_LEVEL"); } }
        internal static string EXT_AUTH_MODE { get { return S("EXT_AUTH_MODE"); } }
        internal static Bitmap ext_img_finger { get { return B("ext_img_finger"); } }
        internal static Bitmap ext_img_face { get { return B("ext_img_face"); } }
        internal static Bitmap add_picture { get { return B("add_picture"); } }
        internal static Bitmap remove_picture { get { return B("remove_picture"); } }
        internal static Bitmap remove_picture_small { get { return B("remove_picture_small"); } }
        internal static Bitmap remove_picture_small_pro { get { return B("remove_picture_small_pro"); } }
        internal static Bitmap face_image { get { return B("face_image"); } }
        internal static Bitmap stop { get { return B("stop"); } }
        internal static Bitmap card_image { get { return B("card_image"); } }
        internal static Bitmap FOH02_gif { get { return B("FOH02_gif"); } }
        internal static Icon finger_icon { get { return (Icon)ResourceManager.GetObject("finger_icon", Culture); } }
    }
}
