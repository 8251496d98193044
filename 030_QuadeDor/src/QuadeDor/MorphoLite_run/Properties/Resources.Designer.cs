namespace QuadeDor.MorphoLite_run.Properties {
    /// <summary>
    ///   Класс ресурсов со строгой типизацией для поиска локализованных строк и др.
    /// </summary>
    // Этот класс создан автоматически классом StronglyTypedResourceBuilder
    // с помощью такого средства, как ResGen или Visual Studio.
    // Чтобы добавить или удалить член, измените файл.ResX, а затем перезапустите ResGen
    // с параметром /str или перестройте свой проект VS.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "17.0.0.0")]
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
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("QuadeDor.MorphoLite_run.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Переопределяет свойство CurrentUICulture текущего потока для всех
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
        ///   Ищет локализованную строку, похожую на cmd.exe /C &quot;python &quot; + sprPath + &quot; \&quot;Далее идет тревога\&quot;&quot;.
        /// </summary>
        internal static string AlarmProc {
            get {
                return ResourceManager.GetString("AlarmProc", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Конфигурация считана.
        /// </summary>
        internal static string CfgGetCmplt {
            get {
                return ResourceManager.GetString("CfgGetCmplt", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Возникла ошибка при считывании конфигурации.
        /// </summary>
        internal static string CfgGetError {
            get {
                return ResourceManager.GetString("CfgGetError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Конфигурация записана.
        /// </summary>
        internal static string CfgSetCmplt {
            get {
                return ResourceManager.GetString("CfgSetCmplt", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Возникла ошибка при записи конфигурации.
        /// </summary>
        internal static string CfgSetError {
            get {
                return ResourceManager.GetString("CfgSetError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Дверь закрыта.
        /// </summary>
        internal static string DoorClosed {
            get {
                return ResourceManager.GetString("DoorClosed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Дверь открыта.
        /// </summary>
        internal static string DoorOpen {
            get {
                return ResourceManager.GetString("DoorOpen", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Дверь открыта успешно.
        /// </summary>
        internal static string DoorOpenCmpl {
            get {
                return ResourceManager.GetString("DoorOpenCmpl", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Ошибка при открывания двери. Код ошибки - {{0}}.
        /// </summary>
        internal static string DoorOpenError {
            get {
                return ResourceManager.GetString("DoorOpenError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Запущен процесс считывания отпечатка пальца.
        /// </summary>
        internal static string EnrollStart {
            get {
                return ResourceManager.GetString("EnrollStart", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Ошибка.
        /// </summary>
        internal static string ErrorCaption {
            get {
                return ResourceManager.GetString("ErrorCaption", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Ошибка при считывании биометрии.
        /// </summary>
        internal static string ErrorlReadingOfBiometrics {
            get {
                return ResourceManager.GetString("ErrorlReadingOfBiometrics", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Считывания окончено, найдено {{0}} пользователей.
        /// </summary>
        internal static string GetUsersEnd {
            get {
                return ResourceManager.GetString("GetUsersEnd", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Ошибка при считывании пользователей. Код ошибки - {{0}}.
        /// </summary>
        internal static string GetUsersError {
            get {
                return ResourceManager.GetString("GetUsersError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Считывания пользователей.
        /// </summary>
        internal static string GetUsersStart {
            get {
                return ResourceManager.GetString("GetUsersStart", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Подключен.
        /// </summary>
        internal static string LinkCon {
            get {
                return ResourceManager.GetString("LinkCon", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Отключен.
        /// </summary>
        internal static string LinkDisc {
            get {
                return ResourceManager.GetString("LinkDisc", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Планировщик доступа.
        /// </summary>
        internal static string LoggerCaption {
            get {
                return ResourceManager.GetString("LoggerCaption", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Переданы не все параметры командной строки.
        /// </summary>
        internal static string NoParametersError {
            get {
                return ResourceManager.GetString("NoParametersError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Не достаточно памяти для проигрывания звука.
        /// </summary>
        internal static string NotEnoughSpace {
            get {
                return ResourceManager.GetString("NotEnoughSpace", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Возвращает локализованный значок, аналогичный (Значок).
        /// </summary>
        internal static System.Drawing.Icon notifyIcon {
            get {
                object obj = ResourceManager.GetObject("notifyIcon", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Ошибка при отправке данных.
        /// </summary>
        internal static string SendError {
            get {
                return ResourceManager.GetString("SendError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Загрузка параметров контроллера завершена.
        /// </summary>
        internal static string SprCmplt {
            get {
                return ResourceManager.GetString("SprCmplt", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Параметры контроллера обновляются.
        /// </summary>
        internal static string SprNew {
            get {
                return ResourceManager.GetString("SprNew", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Ошибка при загрузке параметров контроллера.
        /// </summary>
        internal static string SprSendError {
            get {
                return ResourceManager.GetString("SprSendError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Считывание биометрического образца прошло успешно.
        /// </summary>
        internal static string SuccessfulReadingOfBiometrics {
            get {
                return ResourceManager.GetString("SuccessfulReadingOfBiometrics", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Время успешно синхронизированно.
        /// </summary>
        internal static string TimeCmplt {
            get {
                return ResourceManager.GetString("TimeCmplt", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Ошибка при синхронизации времени.
        /// </summary>
        internal static string TimeError {
            get {
                return ResourceManager.GetString("TimeError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Ошибка при внесении данных в базу пользователя {{0}} c индефикатором {{1}}.
        /// </summary>
        internal static string Wrtusrerr {
            get {
                return ResourceManager.GetString("Wrtusrerr", resourceCulture);
            }
        }
    }
}
