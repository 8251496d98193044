namespace QuadeDor.torbenia_run.Properties {
    /// <summary>
    ///   Класс ресурса со строгой типизацией для поиска локализованных строк и т.д.
    /// </summary>
    // Этот класс был автоматически создан при помощи StronglyTypedResourceBuilder
    // класс через средство, например ResGen или Visual Studio.
    // Чтобы добавить или удалить член, измените файл .ResX и снова запустите ResGen
    // с параметром /str или перестройте свой проект VS.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;

        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resources() {
        }

        /// <summary>
        ///   Возвращает кэшированный экземпляр ResourceManager, использованный этим классом.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("QuadeDor.torbenia_run.Properties.Resources", typeof(Resources).Assembly);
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
        ///   Ищет локализованную строку, похожую на Дискр. вх.:{device} Доступ выше порогового значения
        ///
        /// {param0}.
        /// </summary>
        internal static string ControlRangeInc {
            get {
                return ResourceManager.GetString("ControlRangeInc", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Идет проверка заслонок
        ///
        /// {param0}.
        /// </summary>
        internal static string DamperTest {
            get {
                return ResourceManager.GetString("DamperTest", resourceCulture);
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
        ///   Ищет локализованную строку, похожую на Превышение расхода воздуха
        ///
        /// {param0}.
        /// </summary>
        internal static string ExcessUtil {
            get {
                return ResourceManager.GetString("ExcessUtil", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Во время выполнения новой версии интеллекта torbenia_run произошло непредвиденное исключение
        ///ст: {0}
        ///Произошло в методе: {1}.
        /// </summary>
        internal static string GlobalExceptionErrorText {
            get {
                return ResourceManager.GetString("GlobalExceptionErrorText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Ошибка логгера.
        /// </summary>
        internal static string LoggerCaption {
            get {
                return ResourceManager.GetString("LoggerCaption", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Не удалось проинициализировать логгер.
        ///Варианты решения проблемы:
        ///1. Проверить запускаемый файл torbenia_run.run, идеальный сосед - torbenia_run.config.
        ///2. Открыть запускаемый файл в нотепаде, парказитные кавычки перекосят файл.
        /// </summary>
        internal static string LogInitFailText {
            get {
                return ResourceManager.GetString("LogInitFailText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Для нормальной работы скрипта горящую кнопку необходимо отжать.
        ///
        ///Как это сделать - правый клик по кнопке - отмена запуска программы/прерываниеканала.
        ///Комментарий пишем обязательно.
        /// </summary>
        internal static string ManualAdditionWarning {
            get {
                return ResourceManager.GetString("ManualAdditionWarning", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Приложение не может быть запущено без следующих аргументов: имя_устройства_в_интеллекте(param0)
        ///
        ///Введите аргументы в меню: Запуск программы/прерывание канала - настроить.
        ///Параметры вводятся без запятых, если необходимо, то в одинарных кавычках.
        /// </summary>
        internal static string NeedArgsWindowErrorText {
            get {
                return ResourceManager.GetString("NeedArgsWindowErrorText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Новое значение clientId: {client_id} не прошло проверку по допустимому диапазону.
        /// </summary>
        internal static string NewValueIsOutOfRange {
            get {
                return ResourceManager.GetString("NewValueIsOutOfRange", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Неизвестный тип входящего действия
        ///{action}
        ///для устройства {client_id}.
        /// </summary>
        internal static string NewValueUnknownType {
            get {
                return ResourceManager.GetString("NewValueUnknownType", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованный объект типа System.Drawing.Icon.
        /// </summary>
        internal static System.Drawing.Icon NotifyIcon {
            get {
                object obj = ResourceManager.GetObject("NotifyIcon", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Перегруз работает выше порогового значения
        ///
        /// {param0}.
        /// </summary>
        internal static string Overload {
            get {
                return ResourceManager.GetString("Overload", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Дискр. вх.:{device} Доступ открыт
        ///
        /// {param0}.
        /// </summary>
        internal static string Security {
            get {
                return ResourceManager.GetString("Security", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Сработка аналогового охранного датчика
        ///
        /// {param0}.
        /// </summary>
        internal static string SmokeDetector {
            get {
                return ResourceManager.GetString("SmokeDetector", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Работает суперконденсатор
        ///
        /// {param0}.
        /// </summary>
        internal static string Supercap {
            get {
                return ResourceManager.GetString("Supercap", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Температура перегрева работает выше порогового значения
        ///
        /// {param0}.
        /// </summary>
        internal static string Temperature {
            get {
                return ResourceManager.GetString("Temperature", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Во время выполнения arrd2827_run произошло непредвиденное исключение
        ///
        ///{0}.
        /// </summary>
        internal static string UnhandledException {
            get {
                return ResourceManager.GetString("UnhandledException", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Incorrect linkParam:{0}, {1}. Please configure. For example: linkParam = 192.168.0.15:47808/192.168.004:47808/3/100/0x1.
        /// </summary>
        internal static string UnknownBacnetClient {
            get {
                return ResourceManager.GetString("UnknownBacnetClient", resourceCulture);
            }
        }
    }
}
