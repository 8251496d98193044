using System;

namespace SharpUtils {
    /// <summary>
    /// Опции отображения для видеоканалов
    /// </summary>
    [Flags]
    public enum CamShowFlags : int {
        /// <summary>
        /// Bits 0 and 1 are single options; SetFPS is a four-bit mask (0xF0) whose field value is
        /// read by shifting right by four, e.g. 0x30 gives 3.
        /// </summary>
        ShowVideo = 1,
        UnpackFullSize = 2,
        SetFPS = 0xF0
    }

    /// <summary>
    /// Values are powers of two and are meant to be combined, though the enum has no Flags
    /// attribute.
    /// </summary>
    public enum CamMenuOptions : int {
        MenuEnabled = 1, // Включить отображение меню видеоканалов
        ArmEnabled = 2, // "Вооружить" видеоканалы
        RecEnabled = 4, // Видеозапись
        CamsEnabled = 8, // Команды для видеоканалов
        TitlesEnabled = 16, // "Шапка" видеоканалов
        ProcessingEnabled = 32, // Настройка обработки
        ExportEnabled = 64, // Настройка экспорта

    }

    public enum CamButtonsOptions : int {
        ArchEnabled = 1, // Кнопка доступа к архиву
        TimeEnabled = 2, // Кнопка отображения времени видеокадра
        NameEnabled = 4, // Кнопка отображения имени камеры (не работает)
        MenuEnabled = 8, // Кнопка отображения меню камеры
        RaysEnabled = 16, // Кнопка отображения лучей Cam2Map
        MicsEnabled = 32 // Кнопка отображения радиомикрофонов
    }

    public enum CamCallbackOptions : int {
        /// <summary>
        /// WithoutVideoFrame is zero, so it means no bit is set and cannot be tested with HasFlag.
        /// </summary>
        WithoutVideoFrame = 0,
        WithVideoFrame = 1,
        WithExtendedParams = 2,
        WithInformationLayout = 4,
        WithCompressedData = 8,
        WithoutDecode = 16
    }

} // SharpUtils
