namespace PropWrapper.vas_prop_wrapper.Properties {
    /// <summary>
    ///   Класс ресурса со строгой типизацией для поиска локализованных строк и пр.
    /// </summary>
    // Этот класс создан автоматически классом StronglyTypedResourceBuilder
    // с помощью такого средства, как ResGen или Visual Studio.
    // Чтобы добавить или удалить член, измените файл .ResX и снова запустите ResGen
    // с параметром /str или перестройте свой проект VS.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "16.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resources() {
        }
        
        /// <summary>
        ///   Возврат кэшированного экземпляра ResourceManager, использованного этим классом.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("PropWrapper.vas_prop_wrapper.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Перезаписывает свойство CurrentUICulture текущего потока для всех
        ///   обращений к ресурсу с помощью этого класса ресурса со строгой типизацией.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        internal static string APB_TIMEOUT_TOOLTIP {
            get {
                return ResourceManager.GetString("APB_TIMEOUT_TOOLTIP", resourceCulture);
            }
        }
        
        internal static string APB_TYPE0 {
            get {
                return ResourceManager.GetString("APB_TYPE0", resourceCulture);
            }
        }
        
        internal static string APB_TYPE0_TOOLTIP {
            get {
                return ResourceManager.GetString("APB_TYPE0_TOOLTIP", resourceCulture);
            }
        }
        
        internal static string APB_TYPE1 {
            get {
                return ResourceManager.GetString("APB_TYPE1", resourceCulture);
            }
        }
        
        internal static string APB_TYPE1_TOOLTIP {
            get {
                return ResourceManager.GetString("APB_TYPE1_TOOLTIP", resourceCulture);
            }
        }
        
        internal static string APB_TYPE2 {
            get {
                return ResourceManager.GetString("APB_TYPE2", resourceCulture);
            }
        }
        
        internal static string APB_TYPE2_TOOLTIP {
            get {
                return ResourceManager.GetString("APB_TYPE2_TOOLTIP", resourceCulture);
            }
        }
        
        internal static string APB_TYPE3 {
            get {
                return ResourceManager.GetString("APB_TYPE3", resourceCulture);
            }
        }
        
        internal static string APB_TYPE3_TOOLTIP {
            get {
                return ResourceManager.GetString("APB_TYPE3_TOOLTIP", resourceCulture);
            }
        }
        
        internal static string DT_CHECK_0 {
            get {
                return ResourceManager.GetString("DT_CHECK_0", resourceCulture);
            }
        }
        
        internal static string DT_CHECK_1 {
            get {
                return ResourceManager.GetString("DT_CHECK_1", resourceCulture);
            }
        }
        
        internal static string DT_CHECK_2 {
            get {
                return ResourceManager.GetString("DT_CHECK_2", resourceCulture);
            }
        }
        
        internal static string GUI_APB_TIMEOUT {
            get {
                return ResourceManager.GetString("GUI_APB_TIMEOUT", resourceCulture);
            }
        }
        
        internal static string GUI_CHECK_APB {
            get {
                return ResourceManager.GetString("GUI_CHECK_APB", resourceCulture);
            }
        }
        
        internal static string GUI_CHECK_BEGIN {
            get {
                return ResourceManager.GetString("GUI_CHECK_BEGIN", resourceCulture);
            }
        }
        
        internal static string GUI_CHECK_EXPIRE {
            get {
                return ResourceManager.GetString("GUI_CHECK_EXPIRE", resourceCulture);
            }
        }
        
        internal static string GUI_CHECK_LIVENESS {
            get {
                return ResourceManager.GetString("GUI_CHECK_LIVENESS", resourceCulture);
            }
        }
        
        internal static string GUI_CHECK_LIVENESS_TOOLTIP {
            get {
                return ResourceManager.GetString("GUI_CHECK_LIVENESS_TOOLTIP", resourceCulture);
            }
        }
        
        internal static string GUI_LOCK_TEMP {
            get {
                return ResourceManager.GetString("GUI_LOCK_TEMP", resourceCulture);
            }
        }
        
        internal static string GUI_MASK_CHECK_1 {
            get {
                return ResourceManager.GetString("GUI_MASK_CHECK_1", resourceCulture);
            }
        }
        
        internal static string GUI_MASK_CHECK_2 {
            get {
                return ResourceManager.GetString("GUI_MASK_CHECK_2", resourceCulture);
            }
        }
        
        internal static string GUI_MASK_CHECK_3 {
            get {
                return ResourceManager.GetString("GUI_MASK_CHECK_3", resourceCulture);
            }
        }
        
        internal static string GUI_MASK_CHECK_4 {
            get {
                return ResourceManager.GetString("GUI_MASK_CHECK_4", resourceCulture);
            }
        }
        
        internal static string GUI_MASK_CHECK_5 {
            get {
                return ResourceManager.GetString("GUI_MASK_CHECK_5", resourceCulture);
            }
        }
        
        internal static string GUI_MASK_CHECK_6 {
            get {
                return ResourceManager.GetString("GUI_MASK_CHECK_6", resourceCulture);
            }
        }
        
        internal static string GUI_MASK_CHECK_7 {
            get {
                return ResourceManager.GetString("GUI_MASK_CHECK_7", resourceCulture);
            }
        }
        
        internal static string GUI_MASK_CHECK_8 {
            get {
                return ResourceManager.GetString("GUI_MASK_CHECK_8", resourceCulture);
            }
        }
        
        internal static string GUI_OP_TIMEOUT {
            get {
                return ResourceManager.GetString("GUI_OP_TIMEOUT", resourceCulture);
            }
        }
        
        internal static string GUI_PAGE_MASK {
            get {
                return ResourceManager.GetString("GUI_PAGE_MASK", resourceCulture);
            }
        }
        
        internal static string GUI_PAGE_RIGHTS {
            get {
                return ResourceManager.GetString("GUI_PAGE_RIGHTS", resourceCulture);
            }
        }
        
        internal static string GUI_PAGE_TEMPERATURE {
            get {
                return ResourceManager.GetString("GUI_PAGE_TEMPERATURE", resourceCulture);
            }
        }
        
        internal static string GUI_RIGHTS_RESTRICT_GROUP {
            get {
                return ResourceManager.GetString("GUI_RIGHTS_RESTRICT_GROUP", resourceCulture);
            }
        }
        
        internal static string GUI_RTYPE {
            get {
                return ResourceManager.GetString("GUI_RTYPE", resourceCulture);
            }
        }
        
        internal static string GUI_TEMP_MAX_TRSH {
            get {
                return ResourceManager.GetString("GUI_TEMP_MAX_TRSH", resourceCulture);
            }
        }
        
        internal static string GUI_TEMP_MIN_TRSH {
            get {
                return ResourceManager.GetString("GUI_TEMP_MIN_TRSH", resourceCulture);
            }
        }
        
        internal static string GUI_TEMP_MODE {
            get {
                return ResourceManager.GetString("GUI_TEMP_MODE", resourceCulture);
            }
        }
        
        internal static string GUI_VTYPE {
            get {
                return ResourceManager.GetString("GUI_VTYPE", resourceCulture);
            }
        }
        
        internal static System.Drawing.Bitmap mask {
            get {
                object obj = ResourceManager.GetObject("mask", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap rights {
            get {
                object obj = ResourceManager.GetObject("rights", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static string RTYPE_0 {
            get {
                return ResourceManager.GetString("RTYPE_0", resourceCulture);
            }
        }
        
        internal static string RTYPE_1 {
            get {
                return ResourceManager.GetString("RTYPE_1", resourceCulture);
            }
        }
        
        internal static string RTYPE_2 {
            get {
                return ResourceManager.GetString("RTYPE_2", resourceCulture);
            }
        }
        
        internal static string RTYPE_3 {
            get {
                return ResourceManager.GetString("RTYPE_3", resourceCulture);
            }
        }
        
        internal static string TEMP_CHECK_0 {
            get {
                return ResourceManager.GetString("TEMP_CHECK_0", resourceCulture);
            }
        }
        
        internal static string TEMP_CHECK_1 {
            get {
                return ResourceManager.GetString("TEMP_CHECK_1", resourceCulture);
            }
        }
        
        internal static string TEMP_CHECK_2 {
            get {
                return ResourceManager.GetString("TEMP_CHECK_2", resourceCulture);
            }
        }
        
        internal static string TEMP_CHECK_RANGE_TOOLTIP {
            get {
                return ResourceManager.GetString("TEMP_CHECK_RANGE_TOOLTIP", resourceCulture);
            }
        }
        
        internal static string TEMP_CHECK_SKIP_TOOLTIP {
            get {
                return ResourceManager.GetString("TEMP_CHECK_SKIP_TOOLTIP", resourceCulture);
            }
        }
        
        internal static string TEMP_CHECK_TRSH_TOOLTIP {
            get {
                return ResourceManager.GetString("TEMP_CHECK_TRSH_TOOLTIP", resourceCulture);
            }
        }
        
        internal static string TEMP_LOCK_TOOLTIP {
            get {
                return ResourceManager.GetString("TEMP_LOCK_TOOLTIP", resourceCulture);
            }
        }

        internal static System.Drawing.Bitmap temperature {
            get {
                object obj = ResourceManager.GetObject("temperature", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static string TIME_BEGIN_TOOLTIP {
            get {
                return ResourceManager.GetString("TIME_BEGIN_TOOLTIP", resourceCulture);
            }
        }
        
        internal static string TIME_EXCLUDE_TOOLTIP {
            get {
                return ResourceManager.GetString("TIME_EXCLUDE_TOOLTIP", resourceCulture);
            }
        }
        
        internal static string TIME_EXPIRE_TOOLTIP {
            get {
                return ResourceManager.GetString("TIME_EXPIRE_TOOLTIP", resourceCulture);
            }
        }
        
        internal static string TIME_INCLUDE_TOOLTIP {
            get {
                return ResourceManager.GetString("TIME_INCLUDE_TOOLTIP", resourceCulture);
            }
        }
        
        internal static string TIME_SKIP_TOOLTIP {
            get {
                return ResourceManager.GetString("TIME_SKIP_TOOLTIP", resourceCulture);
            }
        }
        
        internal static string TIMEOUT_TOOLTIP {
            get {
                return ResourceManager.GetString("TIMEOUT_TOOLTIP", resourceCulture);
            }
        }
        
        internal static string VERIFY_OPERATOR_TOOLTIP {
            get {
                return ResourceManager.GetString("VERIFY_OPERATOR_TOOLTIP", resourceCulture);
            }
        }
        
        internal static string VERIFY_SERVER_TOOLTIP {
            get {
                return ResourceManager.GetString("VERIFY_SERVER_TOOLTIP", resourceCulture);
            }
        }
        
        internal static string VERIFY_TOOLTIP {
            get {
                return ResourceManager.GetString("VERIFY_TOOLTIP", resourceCulture);
            }
        }
        
        internal static string VF_REDIRECT_ALWAYS_TOOLTIP {
            get {
                return ResourceManager.GetString("VF_REDIRECT_ALWAYS_TOOLTIP", resourceCulture);
            }
        }
        
        internal static string VF_REDIRECT_DECLINE_TOOLTIP {
            get {
                return ResourceManager.GetString("VF_REDIRECT_DECLINE_TOOLTIP", resourceCulture);
            }
        }
        
        internal static string VF_REDIRECT_SUCCESS_TOOLTIP {
            get {
                return ResourceManager.GetString("VF_REDIRECT_SUCCESS_TOOLTIP", resourceCulture);
            }
        }
        
        internal static string VF_SERVER_TOOLTIP {
            get {
                return ResourceManager.GetString("VF_SERVER_TOOLTIP", resourceCulture);
            }
        }
        
        internal static string VF_TIMEOUT_TOOLTIP {
            get {
                return ResourceManager.GetString("VF_TIMEOUT_TOOLTIP", resourceCulture);
            }
        }
        
        internal static string VFTYPE_0 {
            get {
                return ResourceManager.GetString("VFTYPE_0", resourceCulture);
            }
        }
        
        internal static string VFTYPE_1 {
            get {
                return ResourceManager.GetString("VFTYPE_1", resourceCulture);
            }
        }
        
        internal static string VFTYPE_2 {
            get {
                return ResourceManager.GetString("VFTYPE_2", resourceCulture);
            }
        }
        
        internal static string VFTYPE_3 {
            get {
                return ResourceManager.GetString("VFTYPE_3", resourceCulture);
            }
        }
        
        internal static string VTYPE_0 {
            get {
                return ResourceManager.GetString("VTYPE_0", resourceCulture);
            }
        }

        internal static string VTYPE_1 {
            get {
                return ResourceManager.GetString("VTYPE_1", resourceCulture);
            }
        }
        
        internal static string WORK_RECOG_ONLY_TOOLTIP {
            get {
                return ResourceManager.GetString("WORK_RECOG_ONLY_TOOLTIP", resourceCulture);
            }
        }
        
        internal static string WORK_RGIHTS_TOOLTIP {
            get {
                return ResourceManager.GetString("WORK_RGIHTS_TOOLTIP", resourceCulture);
            }
        }
        
        internal static string WORK_TEMP_CONTROL_TOOLTIP {
            get {
                return ResourceManager.GetString("WORK_TEMP_CONTROL_TOOLTIP", resourceCulture);
            }
        }
        
        internal static string WORK_TEMP_MON_TOOLTIP {
            get {
                return ResourceManager.GetString("WORK_TEMP_MON_TOOLTIP", resourceCulture);
            }
        }
        
        internal static string WORK_TOOLTIP {
            get {
                return ResourceManager.GetString("WORK_TOOLTIP", resourceCulture);
            }
        }
    }
}
