namespace BrileDex.run.Properties {
    /// <summary>
    ///   Класс ресурса со строгой типизацией для поиска локализованных строк и пр.
    /// </summary>
    // Этот класс создан автоматически классом StronglyTypedResourceBuilder
    // с помощью такого средства, как ResGen или Visual Studio.
    // Для добавления или удаления члена измените файл .ResX, а затем перезапустите ResGen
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
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("BrileDex.run.Properties.Resources", typeof(Resources).Assembly);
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
        
        /// <summary>
        ///   Поиск локализованного ресурса типа System.Drawing.Icon, подобного (Value).
        /// </summary>
        internal static System.Drawing.Icon AppIcon {
            get {
                object obj = ResourceManager.GetObject("AppIcon", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        /// <summary>
        ///   Поиск локализованной строки, похожей на Уведомление.
        /// </summary>
        internal static string CaptionNotice {
            get {
                return ResourceManager.GetString("CaptionNotice", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Поиск локализованной строки, похожей на Ошибка.
        /// </summary>
        internal static string ErrorCaption {
            get {
                return ResourceManager.GetString("ErrorCaption", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Поиск локализованной строки, похожей на Параметры &quot;{0}&quot; заполнены неверно..
        /// </summary>
        internal static string ErrorInvalidParamsFmt {
            get {
                return ResourceManager.GetString("ErrorInvalidParamsFmt", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Поиск локализованной строки, похожей на Параметры настройки провайдера не указаны!.
        /// </summary>
        internal static string ErrorNoParameters {
            get {
                return ResourceManager.GetString("ErrorNoParameters", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Поиск локализованной строки, похожей на Не указаны параметры: {0}.
        /// </summary>
        internal static string ErrorParamsNotSetFmt {
            get {
                return ResourceManager.GetString("ErrorParamsNotSetFmt", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Поиск локализованной строки, похожей на Подключение к БД прошло успешно!.
        /// </summary>
        internal static string MessageConnectionAndSettingOK {
            get {
                return ResourceManager.GetString("MessageConnectionAndSettingOK", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Поиск локализованной строки, похожей на Настройки изменены!.
        /// </summary>
        internal static string MessageSettingsChanged {
            get {
                return ResourceManager.GetString("MessageSettingsChanged", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Поиск локализованной строки, похожей на Выполнение синхронизации... Проверьте поступление данных на ПА..
        /// </summary>
        internal static string MessageSyncInProgress {
            get {
                return ResourceManager.GetString("MessageSyncInProgress", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Поиск локализованной строки, похожей на Синхронизация запущена.
        /// </summary>
        internal static string MessageSyncStarted {
            get {
                return ResourceManager.GetString("MessageSyncStarted", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Поиск локализованной строки, похожей на Только с номером авто.
        /// </summary>
        internal static string Param_auto_only {
            get {
                return ResourceManager.GetString("Param_auto_only", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Поиск локализованной строки, похожей на База данных/файл.
        /// </summary>
        internal static string Param_db_name {
            get {
                return ResourceManager.GetString("Param_db_name", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Поиск локализованной строки, похожей на Пароль.
        /// </summary>
        internal static string Param_db_pass {
            get {
                return ResourceManager.GetString("Param_db_pass", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Поиск локализованной строки, похожей на Порт.
        /// </summary>
        internal static string Param_db_port {
            get {
                return ResourceManager.GetString("Param_db_port", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Поиск локализованной строки, похожей на Сервер БД.
        /// </summary>
        internal static string Param_db_server {
            get {
                return ResourceManager.GetString("Param_db_server", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Поиск локализованной строки, похожей на Пользователь.
        /// </summary>
        internal static string Param_db_user {
            get {
                return ResourceManager.GetString("Param_db_user", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Поиск локализованной строки, похожей на СУБД.
        /// </summary>
        internal static string Param_dbms {
            get {
                return ResourceManager.GetString("Param_dbms", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Поиск локализованной строки, похожей на Каталог изображений пользователей.
        /// </summary>
        internal static string Param_img_dir {
            get {
                return ResourceManager.GetString("Param_img_dir", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Поиск локализованной строки, похожей на Синхронизировать фотографии пользователей.
        /// </summary>
        internal static string Param_sync_img {
            get {
                return ResourceManager.GetString("Param_sync_img", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Поиск локализованной строки, похожей на Синхронизируемое подразделение.
        /// </summary>
        internal static string Param_target_department {
            get {
                return ResourceManager.GetString("Param_target_department", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Поиск локализованной строки, похожей на Удаление {0:d} (старше {0:d} {1}).
        /// </summary>
        internal static string SyncResultFmt {
            get {
                return ResourceManager.GetString("SyncResultFmt", resourceCulture);
            }
        }
    }
}
