/*
 * Gathers, in one internal static class with no state, the fixed text keys that other code in this
 * assembly uses for names. Blank lines group them into related sets: tree results and folders,
 * window layout, columns, card printing and reading, camera, search filters and scanning. Every
 * member is a const, so its value is compiled into each place that uses it. Changing a value
 * therefore changes the key text everywhere it is used once the assembly is rebuilt. Renaming a
 * constant leaves that text unchanged.
 */
namespace QuadeDor
{
	internal static class AmXmlConsts
	{
		/// <summary>
		/// TYPE and FILTER_TYPE hold the same text, "type", but they are separate constants.
		/// Editing one leaves the other as it was, so any code that relies on the two matching must
		/// have both updated together.
		/// </summary>
		internal const string TYPE = "type";
		internal const string ID = "id";
		internal const string NAME = "name";
		/// <summary>
		/// VALUE and FILTER_VALUE both hold "value" and, like the TYPE pair, must be changed
		/// together if they are meant to stay equal.
		/// </summary>
		internal const string VALUE = "value";
		internal const string GUID = "guid";
		internal const string SLAVE_ID = "slave_id";

		/// <summary>
		/// Capitalized values such as these sit beside lower-case, underscore-separated ones such
		/// as "slave_id". Under ordinary ordinal comparison "Child" and "child" are different
		/// strings, so case and underscores must be kept exactly as written.
		/// </summary>
		internal const string CHILD = "Child";
		internal const string PARAM = "Param";

		internal const string TREE_RESULT = "TreeResult";
		internal const string REQUESTED_TYPE = "requestedType";
		internal const string SUCCESS = "success";
		internal const string FOLDERS_DATA = "FoldersData";

		/// <summary>
		/// Code that uses these constants gets the value, not the constant's name: AL_FOLDER yields
		/// "Folder".
		/// </summary>
		internal const string AL_FOLDER = "Folder";
		internal const string TZ_FOLDER = "TimezoneFolder";

		internal const string ATLG_DATA_ROOT = "AccessToLevelsGuidDataRoot";
		internal const string LEVEL = "Level";

		internal const string ATTG_DATA_ROOT = "AccessToTimezoneGuidDataRoot";
		internal const string TIME_ZONE = "TimeZone";

		internal const string GUI_SETTINGS_REG_NAME = "GUISettings";

		internal const string MAIN_FORM_SETTINGS = "MainFormGUISettings";
		internal const string CARDS_SETTINGS = "CardsSettings";
		internal const string PIN_CODE_SETTINGS = "PINCodeSettings";

		internal const string REPEAT_VALIDATION = "RepeatValidation";
		internal const string MIRROR_VALIDATION = "MirrorValidation";
		internal const string INCREMENT_VALIDATION = "IncrementValidation";
		internal const string BLACKLIST_VALIDATION = "BlacklistValidation";
		internal const string PIN_GENERATOR = "PinGenerator";

		/// <summary>
		/// These window layout keys are all lower case, unlike the capitalized MAIN_FORM_SETTINGS
		/// and GUI_CONTROL values near them.
		/// </summary>
		internal const string WIDTH = "width";
		internal const string HEIGHT = "height";
		internal const string LEFT = "left";
		internal const string TOP = "top";
		internal const string MONITOR = "monitor";
		internal const string SELECTED_TAB = "selected_tab";

		internal const string GUI_CONTROL = "GUIControl";

		internal const string VIEW_GUI_SETTINGS = "ViewGUISettings";
		internal const string VIEW_TYPE_ATTR = "view_type";
		internal const string VIEW = "view";

		internal const string SPLITTERS = "Splitters";
		internal const string DISTANCE = "distance";
		internal const string VISIBLE = "visible";

		internal const string COLUMNS = "Columns";
		internal const string COLUMN = "column";

		internal const string DB_NAME = "db_name";

		internal const string APPLY_ON_ENTER = "ApplyOnEnter";
		internal const string CARD_PRINTER = "CardPrinter";
		internal const string PRINT_TEMPLATE = "PrintTemplate";
		internal const string PRINT_BACK_TEMPLATE = "PrintBackTemplate";
		internal const string PRINT_ROTATE_ANGLE = "RotateAngle";
		internal const string CROP_FRAME = "CropFrame";
		internal const string DRIVER_SPECIFIC = "DriverSpecific";
		internal const string EXTENSION_BUTTONS = "ExtensionButtons";
		internal const string PRINT_FORCED_DUPLEX = "ForcedDuplex";
		internal const string CARD_READER = "CardReader";
		internal const string CARD_MANAGER = "CardManager";
		internal const string CAM_PHOTO = "CamPhoto";

		internal const string CAM_ADDRESS = "cam_address";
		internal const string CAM_COMPRESSION = "cam_compression";
		internal const string CAM_STREAM = "cam_stream";
		internal const string CAM_CORE_ID = "cam_core_id";

		internal const string DEP_TYPE_COLUMNS_REG_NAME = "DepartmentTypeColumns";

		internal const string SEARCH_LIMIT = "search_limit";
		internal const string PERSON_VIEW_GUID = "person_view_guid";

		internal const string FILTER_EXP_REG_NAME = "SearchData";
		internal const string FILTER_TAB_REG_NAME = "ExpressionTab";
		internal const string FILTER_RAW_REG_NAME = "ExpressionRaw";
		internal const string FILTER_REG_NAME = "SearchFilter";
		internal const string FILTER_ACTIVE = "active";
		/// <summary>
		/// Same text as TYPE; see the note there.
		/// </summary>
		internal const string FILTER_TYPE = "type";
		internal const string FILTER_INVERT = "invert";
		internal const string FILTER_COMPARE = "compare";
		internal const string FILTER_OBJ_GUID = "obj_guid";
		internal const string FILTER_BIT_ACTIVE = "bit_active";
		internal const string FILTER_CARD_CODE = "card_code";
		internal const string FILTER_FACILITY = "facility";
		internal const string FILTER_WOUT_CARD = "without_card";
		internal const string FILTER_CC_COMPARE = "cc_compare";
		internal const string FILTER_FC_COMPARE = "fc_compare";
		internal const string FILTER_CHECK_FAC = "check_facility";
		internal const string FILTER_CARDS_LIST = "cards_list";

		internal const string FILTER_FIELD = "field";
		internal const string FILTER_DT_BEGIN = "dt_begin";
		internal const string FILTER_DT_END = "dt_end";
		internal const string FILTER_BEGIN = "begin";
		internal const string FILTER_END = "end";
		internal const string FILTER_MODE = "mode";
		/// <summary>
		/// Same text as VALUE; see the note there.
		/// </summary>
		internal const string FILTER_VALUE = "value";

		internal const string FILTER_LOGIC = "logic";
		internal const string FILTER_TEXT = "text";
		internal const string FILTER_CHECK_CASE = "check_case";
		internal const string FILTER_INDEX = "index";
		internal const string FILTER_IGNORE_ALWAYS = "ignore_always";
		internal const string FILTER_OBJ_TYPE = "obj_type";

		/// <summary>
		/// Like every other member, these two are consts. Changing their text changes the key
		/// itself for every place that uses them after a rebuild.
		/// </summary>
		internal const string RECOG_SCANNER = "RecogScanner";
		internal const string SCANIFY_SCHEME = "ScanifyScheme";
	}
}
