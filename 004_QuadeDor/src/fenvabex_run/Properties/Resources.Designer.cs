namespace QuadeDor.fenvabex_run.Properties {
    
    
    /// <summary>
    ///   Класс ресурса со строгой типизацией для поиска локализованных строк и т.д.
    /// </summary>
    // Этот класс создан автоматически классом StronglyTypedResourceBuilder
    // с помощью такого средства, как ResGen или Visual Studio.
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
                if ((resourceMan == null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("QuadeDor.fenvabex_run.Properties.Resources", typeof(Resources).Assembly);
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
        ///   Ищет локализованную строку, похожую на ACK received.
        /// </summary>
        internal static string CommandSuccess {
            get {
                return ResourceManager.GetString("CommandSuccess", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Ошибка!.
        /// </summary>
        internal static string ErrorCaption {
            get {
                return ResourceManager.GetString("ErrorCaption", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Не заполнен обязательный параметр 
        ///&quot;{0}&quot; устройства {1}.
        /// </summary>
        internal static string IncorrectTree {
            get {
                return ResourceManager.GetString("IncorrectTree", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Fenvabex.
        /// </summary>
        internal static string LoggerCaption {
            get {
                return ResourceManager.GetString("LoggerCaption", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Неверные параметры ({0})!.
        /// </summary>
        internal static string NoParametersError {
            get {
                return ResourceManager.GetString("NoParametersError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованный ресурс типа System.Drawing.Icon, похожий на (Значок).
        /// </summary>
        internal static System.Drawing.Icon notifyIcon {
            get {
                object obj = ResourceManager.GetObject("notifyIcon", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Echo operator access confirmation (0x07).
        /// </summary>
        internal static string OpEchoAccess {
            get {
                return ResourceManager.GetString("OpEchoAccess", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Echo control panel buzzer (0x08).
        /// </summary>
        internal static string OpEchoBuzzer {
            get {
                return ResourceManager.GetString("OpEchoBuzzer", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Echo communication command complete (0x06).
        /// </summary>
        internal static string OpEchoCmdDone {
            get {
                return ResourceManager.GetString("OpEchoCmdDone", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Fire buzzer disabled.
        /// </summary>
        internal static string OpEchoFBDis {
            get {
                return ResourceManager.GetString("OpEchoFBDis", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Fire buzzer reporting off.
        /// </summary>
        internal static string OpEchoFBDOff {
            get {
                return ResourceManager.GetString("OpEchoFBDOff", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Fire buzzer reporting on.
        /// </summary>
        internal static string OpEchoFBDOn {
            get {
                return ResourceManager.GetString("OpEchoFBDOn", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Fire buzzer enabled.
        /// </summary>
        internal static string OpEchoFBEn {
            get {
                return ResourceManager.GetString("OpEchoFBEn", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Fire alarm.
        /// </summary>
        internal static string OpEchoFBStart {
            get {
                return ResourceManager.GetString("OpEchoFBStart", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Fire buzzer silence.
        /// </summary>
        internal static string OpEchoFBStop {
            get {
                return ResourceManager.GetString("OpEchoFBStop", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Echo operator reset command (0x05).
        /// </summary>
        internal static string OpEchoReset {
            get {
                return ResourceManager.GetString("OpEchoReset", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Echo operator message: Sensor Disabled.
        /// </summary>
        internal static string OpEchoSensDis {
            get {
                return ResourceManager.GetString("OpEchoSensDis", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Echo operator message: Sensor Enabled.
        /// </summary>
        internal static string OpEchoSensEn {
            get {
                return ResourceManager.GetString("OpEchoSensEn", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Echo operator message: Sounder Disable.
        /// </summary>
        internal static string OpEchoSndDis {
            get {
                return ResourceManager.GetString("OpEchoSndDis", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Echo operator message: Sounder Off.
        /// </summary>
        internal static string OpEchoSndDOff {
            get {
                return ResourceManager.GetString("OpEchoSndDOff", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Echo operator message: Sounder On.
        /// </summary>
        internal static string OpEchoSndDOn {
            get {
                return ResourceManager.GetString("OpEchoSndDOn", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Echo operator message: Sounder Enabled.
        /// </summary>
        internal static string OpEchoSndEn {
            get {
                return ResourceManager.GetString("OpEchoSndEn", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Echo operator message: Sounder OFF.
        /// </summary>
        internal static string OpEchoSndOff {
            get {
                return ResourceManager.GetString("OpEchoSndOff", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Echo operator message: Sounder ON.
        /// </summary>
        internal static string OpEchoSndOn {
            get {
                return ResourceManager.GetString("OpEchoSndOn", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Set status, power mode.
        /// </summary>
        internal static string SetUp00 {
            get {
                return ResourceManager.GetString("SetUp00", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Set status area, power mode.
        /// </summary>
        internal static string SetUp01 {
            get {
                return ResourceManager.GetString("SetUp01", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Set status group redundancy areas, power mode byte1, power mode byte2.
        /// </summary>
        internal static string SetUp02 {
            get {
                return ResourceManager.GetString("SetUp02", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Set systems datum..
        /// </summary>
        internal static string SetUp03 {
            get {
                return ResourceManager.GetString("SetUp03", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Set systems date, year, day, mouth.
        /// </summary>
        internal static string SetUp04 {
            get {
                return ResourceManager.GetString("SetUp04", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Get alarms..
        /// </summary>
        internal static string SetUp05 {
            get {
                return ResourceManager.GetString("SetUp05", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Get alarms area group, low byte, high byte.
        /// </summary>
        internal static string SetUp06 {
            get {
                return ResourceManager.GetString("SetUp06", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Get identity.
        /// </summary>
        internal static string SetUp07 {
            get {
                return ResourceManager.GetString("SetUp07", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Sensor operation (normal mode).
        /// </summary>
        internal static string SetUp08 {
            get {
                return ResourceManager.GetString("SetUp08", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Sensor disable (sensor isolate).
        /// </summary>
        internal static string SetUp09 {
            get {
                return ResourceManager.GetString("SetUp09", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Group sensor disable, low byte, high byte.
        /// </summary>
        internal static string SetUp10 {
            get {
                return ResourceManager.GetString("SetUp10", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Group sensor enable, low byte, high byte.
        /// </summary>
        internal static string SetUp11 {
            get {
                return ResourceManager.GetString("SetUp11", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Read area sens disable, area.
        /// </summary>
        internal static string SetUp12 {
            get {
                return ResourceManager.GetString("SetUp12", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Scan sens disable, sens low byte, sens high byte, sensor type.
        /// </summary>
        internal static string SetUp13 {
            get {
                return ResourceManager.GetString("SetUp13", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Start sensor test first, low byte, high byte.
        /// </summary>
        internal static string SetUp14 {
            get {
                return ResourceManager.GetString("SetUp14", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Start area sensor test first, area, sensor.
        /// </summary>
        internal static string SetUp15 {
            get {
                return ResourceManager.GetString("SetUp15", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Set sounder operator sounder number, sounder on (off).
        /// </summary>
        internal static string SetUp16 {
            get {
                return ResourceManager.GetString("SetUp16", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Set sounder mode operator sounder number, sounder mode.
        /// </summary>
        internal static string SetUp17 {
            get {
                return ResourceManager.GetString("SetUp17", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Start sounder test channel.
        /// </summary>
        internal static string SetUp18 {
            get {
                return ResourceManager.GetString("SetUp18", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Start sounder test channel single.
        /// </summary>
        internal static string SetUp19 {
            get {
                return ResourceManager.GetString("SetUp19", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Start channel sounder test first, last channel.
        /// </summary>
        internal static string SetUp20 {
            get {
                return ResourceManager.GetString("SetUp20", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Set sounder disable (soft-isolate).
        /// </summary>
        internal static string SetUp21 {
            get {
                return ResourceManager.GetString("SetUp21", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Set sounder operation (normal mode).
        /// </summary>
        internal static string SetUp22 {
            get {
                return ResourceManager.GetString("SetUp22", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Start sounder test all sounders.
        /// </summary>
        internal static string SetUp23 {
            get {
                return ResourceManager.GetString("SetUp23", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Group sounder enable, low byte, high byte.
        /// </summary>
        internal static string SetUp24 {
            get {
                return ResourceManager.GetString("SetUp24", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Group sounder disable, low byte, high byte.
        /// </summary>
        internal static string SetUp25 {
            get {
                return ResourceManager.GetString("SetUp25", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Group sounder on, low byte, high byte.
        /// </summary>
        internal static string SetUp26 {
            get {
                return ResourceManager.GetString("SetUp26", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Group sounder off, low byte, high byte.
        /// </summary>
        internal static string SetUp27 {
            get {
                return ResourceManager.GetString("SetUp27", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Scan sounder, number, type.
        /// </summary>
        internal static string SetUp28 {
            get {
                return ResourceManager.GetString("SetUp28", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Zone current only, zone.
        /// </summary>
        internal static string SetUp29 {
            get {
                return ResourceManager.GetString("SetUp29", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Scan status, number, type.
        /// </summary>
        internal static string SetUp30 {
            get {
                return ResourceManager.GetString("SetUp30", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Input25 (mag) chime, type of reset (Не определено), type of reset (Нет).
        /// </summary>
        internal static string SetUp31 {
            get {
                return ResourceManager.GetString("SetUp31", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Input25 (mag) chime...
        /// </summary>
        internal static string SetUp32 {
            get {
                return ResourceManager.GetString("SetUp32", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Input25 (Group mag Off) chime, low byte, high byte.
        /// </summary>
        internal static string SetUp33 {
            get {
                return ResourceManager.GetString("SetUp33", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Input25 (Group mag On) chime, low byte, high byte.
        /// </summary>
        internal static string SetUp34 {
            get {
                return ResourceManager.GetString("SetUp34", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Group remote set, low byte, high byte.
        /// </summary>
        internal static string SetUp35 {
            get {
                return ResourceManager.GetString("SetUp35", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Group remote unset, low byte, high byte.
        /// </summary>
        internal static string SetUp36 {
            get {
                return ResourceManager.GetString("SetUp36", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Read zone status, zone, user setting.
        /// </summary>
        internal static string SetUp37 {
            get {
                return ResourceManager.GetString("SetUp37", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Set inputs mag operator zone, low byte, high byte.
        /// </summary>
        internal static string SetUp38 {
            get {
                return ResourceManager.GetString("SetUp38", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Set inputs mag operator sounder on, sounder off, sounder odd, sounder even, sounder all, input chime, input not chime.
        /// </summary>
        internal static string SetUp39 {
            get {
                return ResourceManager.GetString("SetUp39", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Input tone.
        /// </summary>
        internal static string SetUp40 {
            get {
                return ResourceManager.GetString("SetUp40", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Input tone, Input not chime.
        /// </summary>
        internal static string SetUp41 {
            get {
                return ResourceManager.GetString("SetUp41", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Input tone area input, input low byte, input high byte.
        /// </summary>
        internal static string SetUp42 {
            get {
                return ResourceManager.GetString("SetUp42", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Scan inputs, zone low byte, zone high byte, input type.
        /// </summary>
        internal static string SetUp43 {
            get {
                return ResourceManager.GetString("SetUp43", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Scan inputs isolated and override, zone number low byte, zone number high byte.
        /// </summary>
        internal static string SetUp44 {
            get {
                return ResourceManager.GetString("SetUp44", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Zones all.
        /// </summary>
        internal static string SetUp45 {
            get {
                return ResourceManager.GetString("SetUp45", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Inputs enable.
        /// </summary>
        internal static string SetUp46 {
            get {
                return ResourceManager.GetString("SetUp46", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Inputs disable operator.
        /// </summary>
        internal static string SetUp47 {
            get {
                return ResourceManager.GetString("SetUp47", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Inputs disable maintenance .
        /// </summary>
        internal static string SetUp48 {
            get {
                return ResourceManager.GetString("SetUp48", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Inputs overriding force.
        /// </summary>
        internal static string SetUp49 {
            get {
                return ResourceManager.GetString("SetUp49", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Set output on, len, address.
        /// </summary>
        internal static string SetUp50 {
            get {
                return ResourceManager.GetString("SetUp50", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Output inactive.
        /// </summary>
        internal static string SetUp51 {
            get {
                return ResourceManager.GetString("SetUp51", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Output on, History on, input address.
        /// </summary>
        internal static string SetUp52 {
            get {
                return ResourceManager.GetString("SetUp52", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Output off, History on, input address.
        /// </summary>
        internal static string SetUp53 {
            get {
                return ResourceManager.GetString("SetUp53", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Interactive output sounder Number of operating mode, Buzzer operation, 
        ///Siren operation, delay sounder, 7-segm mode, 7-segm data, buzzing on external controls, sounder operation mode.
        /// </summary>
        internal static string SetUp54 {
            get {
                return ResourceManager.GetString("SetUp54", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Interactive output add delay, O/P on latched, O/P off latched.
        /// </summary>
        internal static string SetUp55 {
            get {
                return ResourceManager.GetString("SetUp55", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Do not deactivate output.
        /// </summary>
        internal static string SetUp56 {
            get {
                return ResourceManager.GetString("SetUp56", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Interactive output flow 01 conditions, 1-st t.w output code, 1-st t.w output mode, 
        ///2-nd t.w output code, 2-nd t.w output mode ,1-st t.w output code, 1-st t.w output mode, 2-nd t.w output code, 
        ///2-nd t.w output mode .
        /// </summary>
        internal static string SetUp57 {
            get {
                return ResourceManager.GetString("SetUp57", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Output - sounder state input, input low byte, input high byte, delay buzzer, state buzzer, delay strobe, state strobe.
        /// </summary>
        internal static string SetUp58 {
            get {
                return ResourceManager.GetString("SetUp58", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Port I/O Number of operating mode, P.I/O On/Off, Mode O/P, I/P address low byte, I/P address high byte, 
        ///mode I/P inactive, mode I/P received, 7 segment conditions, 7 segment user input, user output address low byte, 
        ///user output address high byte, process type, process code, data received, data active, data inactive, normally on, normally off, 
        ///Process, continual/invert P/I/O, delay On, delay off, default On.
        /// </summary>
        internal static string SetUp59 {
            get {
                return ResourceManager.GetString("SetUp59", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Port I/O Add delay, P.I/O On, P.I/O Off.
        /// </summary>
        internal static string SetUp60 {
            get {
                return ResourceManager.GetString("SetUp60", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Port I/O Do not deactivate P/I/O.
        /// </summary>
        internal static string SetUp61 {
            get {
                return ResourceManager.GetString("SetUp61", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Port I/O Flow mode 01 conditions, 1st t.w P.I/O code, 1st t.w P.I/O mode, 
        ///2nd t.w P.I/O code, 2nd t.w P.I/O mode, 1st t.w P.I/O code, 1st t.w P.I/O mode, 
        ///2nd t.w P.I/O code, 2nd t.w P.I/O mode .
        /// </summary>
        internal static string SetUp62 {
            get {
                return ResourceManager.GetString("SetUp62", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Scan outputs loop number, output low byte, output high byte.
        /// </summary>
        internal static string SetUp63 {
            get {
                return ResourceManager.GetString("SetUp63", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Test outputs.
        /// </summary>
        internal static string SetUp64 {
            get {
                return ResourceManager.GetString("SetUp64", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Inputs/Outputs test.
        /// </summary>
        internal static string SetUp65 {
            get {
                return ResourceManager.GetString("SetUp65", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Outputs off.
        /// </summary>
        internal static string SetUp66 {
            get {
                return ResourceManager.GetString("SetUp66", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Outputs on.
        /// </summary>
        internal static string SetUp67 {
            get {
                return ResourceManager.GetString("SetUp67", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Scan outputs LED type.
        /// </summary>
        internal static string SetUp68 {
            get {
                return ResourceManager.GetString("SetUp68", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Set Flags on, low flag, high flag.
        /// </summary>
        internal static string SetUp69 {
            get {
                return ResourceManager.GetString("SetUp69", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Set Flags off, low flag, high flag.
        /// </summary>
        internal static string SetUp70 {
            get {
                return ResourceManager.GetString("SetUp70", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Set Flags inverted.
        /// </summary>
        internal static string SetUp71 {
            get {
                return ResourceManager.GetString("SetUp71", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Set Flags operator on, low flag, high flag.
        /// </summary>
        internal static string SetUp72 {
            get {
                return ResourceManager.GetString("SetUp72", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Set Flags operator, low flag, high flag.
        /// </summary>
        internal static string SetUp73 {
            get {
                return ResourceManager.GetString("SetUp73", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Scan Flags.
        /// </summary>
        internal static string SetUp74 {
            get {
                return ResourceManager.GetString("SetUp74", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Read time (Coordinated) Universal Time.
        /// </summary>
        internal static string SetUp75 {
            get {
                return ResourceManager.GetString("SetUp75", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Set time hours, minutes, seconds.
        /// </summary>
        internal static string SetUp76 {
            get {
                return ResourceManager.GetString("SetUp76", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Request event (EMS) qualifier, tag.
        /// </summary>
        internal static string SetUp77 {
            get {
                return ResourceManager.GetString("SetUp77", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Request class event count.
        /// </summary>
        internal static string SetUp78 {
            get {
                return ResourceManager.GetString("SetUp78", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Channel control enablement advanced control options.
        /// </summary>
        internal static string SetUp79 {
            get {
                return ResourceManager.GetString("SetUp79", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Request status InputDisable, 
        ///InputAlarm, Coincidence, Isolated, Test, Fire, 
        ///Fault, InputNotChime.
        /// </summary>
        internal static string SetUp80 {
            get {
                return ResourceManager.GetString("SetUp80", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Request FormA status Fire, Fault, 
        ///Coincidence, Isolated, Test, Condition, Acknowledge, 
        ///Sounder off, Silenced, Access, Command done.
        /// </summary>
        internal static string SetUp81 {
            get {
                return ResourceManager.GetString("SetUp81", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Request FormB status Channel Off, 
        ///Auto Fire, Pre-Warning, Overload A, Overload B, Open Loop, 
        ///Isolated Panel, Isolated External, Disabled.
        /// </summary>
        internal static string SetUp82 {
            get {
                return ResourceManager.GetString("SetUp82", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Request area current status operating mode, area.
        /// </summary>
        internal static string SetUp83 {
            get {
                return ResourceManager.GetString("SetUp83", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Request zone current status operating mode, status flags, zone.
        /// </summary>
        internal static string SetUp84 {
            get {
                return ResourceManager.GetString("SetUp84", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Request diagnostics.
        /// </summary>
        internal static string SetUp85 {
            get {
                return ResourceManager.GetString("SetUp85", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Restore status.
        /// </summary>
        internal static string SetUp86 {
            get {
                return ResourceManager.GetString("SetUp86", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Set area hardware characteristics.
        /// </summary>
        internal static string SetUp87 {
            get {
                return ResourceManager.GetString("SetUp87", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Set zone physical hardware characteristics.
        /// </summary>
        internal static string SetUp88 {
            get {
                return ResourceManager.GetString("SetUp88", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Set sounder hardware characteristics.
        /// </summary>
        internal static string SetUp89 {
            get {
                return ResourceManager.GetString("SetUp89", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Set input I/O hardware characteristics.
        /// </summary>
        internal static string SetUp90 {
            get {
                return ResourceManager.GetString("SetUp90", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Point test teach complete.
        /// </summary>
        internal static string SetUp91 {
            get {
                return ResourceManager.GetString("SetUp91", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Disable the service access partitioning.
        /// </summary>
        internal static string SetUp92 {
            get {
                return ResourceManager.GetString("SetUp92", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Local mode soft-reset all systems By default - disable.
        /// </summary>
        internal static string SetUp93 {
            get {
                return ResourceManager.GetString("SetUp93", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Local mode , auto-sniffer test enable /disable.
        /// </summary>
        internal static string SetUp94 {
            get {
                return ResourceManager.GetString("SetUp94", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Local mode maximum communication speed.
        /// </summary>
        internal static string SetUp95 {
            get {
                return ResourceManager.GetString("SetUp95", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Local mode enable panel-to-panel, flags and FormB events enable or disable .
        /// </summary>
        internal static string SetUp96 {
            get {
                return ResourceManager.GetString("SetUp96", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Hardware test.
        /// </summary>
        internal static string SetUp97 {
            get {
                return ResourceManager.GetString("SetUp97", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Remote download start.
        /// </summary>
        internal static string SetUp98 {
            get {
                return ResourceManager.GetString("SetUp98", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Remote download end.
        /// </summary>
        internal static string SetUp99 {
            get {
                return ResourceManager.GetString("SetUp99", resourceCulture);
            }
        }
    }
}
