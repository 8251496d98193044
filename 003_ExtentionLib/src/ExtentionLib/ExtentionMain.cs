using System.Collections.Generic;
using System.Windows.Forms;
using ITV.LocalizationForm;
using PersonExtentions;
using QuadeDor;

namespace ExtentionLib
{
    /// <summary>
    /// Точка входа в библиотеку расширения параметра (должна быть публичной).
    /// </summary>
    public class ExtentionMain : IParamExtention, IDialogParamExtention
    {
        #region Инициализация

        private bool _inited;

        #endregion

        #region IParamExtention members

        /// <summary>
        /// Наименование библиотеки расширений, должно быть единственным в системе
        /// </summary>
        public string ExtentionName
        {
            get { return "Apl2ParamExt"; }
        }

        /// <summary>
        /// Множество имён параметров, на которые распространяет своё действие расширение
        /// </summary>
        public HashSet<string> SuiatableParamNames
        {
            // A new set on each call, so changes made by the caller do not reach the extension.
            get { return new HashSet<string>() {Params.APL2_PERSON_EXT}; }
        }

        /// <summary>
        /// Инициализация библиотеки
        /// </summary>
        private void init()
        {
            if (!_inited)
            {
                // Runs before any resource string is read, so the texts returned below come out
                // localized.
                UILocalizer.Get().LocalizeResource(typeof(Properties.Resources));
                DebugForm.Utility.EnableDumpCollector();
                // Set only after both calls return, so if either throws, the next call tries the
                // setup again.
                _inited = true;
            }
        }

        /// <summary>
        /// Создание текстового представления параметра
        /// </summary>
        /// <param name="paramName">Наименование параметра</param>
        /// <param name="paramCurrentValue">Текущее значение параметра</param>
        /// <returns>Строка, видимая пользователю</returns>
        public string CreateShortStringValue(string paramName, object paramCurrentValue)
        {
            init();

            if (paramName == Params.APL2_PERSON_EXT)
            {
                // A null, non-string or whitespace-only value shows as unconfigured. The stored
                // text is not parsed here.
                if (paramCurrentValue != null && paramCurrentValue is string && !string.IsNullOrWhiteSpace(paramCurrentValue as string))
                    return Properties.Resources.PropGridBrowse;
                else return Properties.Resources.PropGridUnconfigured;
            }
            return string.Empty;
        }

        #endregion

        #region IDialogParamExtension members

        /// <summary>
        /// Получение экземпляра формы диалога, позволяющей пользователю произвести настройку
        /// </summary>
        /// <param name="paramName">Имя параметра(для которого необходимо вернуть форму)</param>
        /// <param name="paramCurrentValue">Текущее значение параметра</param>
        /// <param name="coreConnector">Экземпляр интерфейса для взаимодействия со 'стержнем' расширения</param>
        /// <returns>Экземпляр формы настройки параметров</returns>
        public CustomExtDialogForm GetExtentionDialogForm(string paramName, object paramCurrentValue,
            ICoreConnector coreConnector)
        {
            init();

            if (paramName == Params.APL2_PERSON_EXT)
            {
                // A null or non-string value reaches the dialog as an empty string, never as null.
                return new ExtDialogForm(coreConnector,
                    paramCurrentValue != null && paramCurrentValue is string ? (string) paramCurrentValue : string.Empty);
            }

            // Null tells the caller there is no dialog for any other parameter name.
            return null;
        }

        #endregion
    }
}
