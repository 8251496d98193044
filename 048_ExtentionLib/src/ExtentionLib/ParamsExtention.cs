/*
 * Supplies the property-grid text and the editor dialog for the single parameter
 * "jalrofen_user_prms". CreateShortStringValue and GetExtentionDialogForm each run
 * InitSingleton.Init and then act only on that name.
 */
using System;
using System.Collections.Generic;
using PersonExtentions;
using ExtentionLib.Properties;

namespace ExtentionLib {
    public class ParamsExtention : IDialogParamExtention, IParamExtention {
        public string ExtentionName {
            get {
                return "JalrofenParamExt";
            }
        }

        public HashSet<string> SuiatableParamNames {
            get {
                return new HashSet<string> { "jalrofen_user_prms" };
            }
        }

        public string CreateShortStringValue(string paramName, object paramCurrentValue) {
            InitSingleton.Init();
            if (paramName == "jalrofen_user_prms") {
                // A string with visible characters shows the browse label. Null, non-string, empty
                // or whitespace values show the unconfigured label.
                if (paramCurrentValue != null && paramCurrentValue is string && !String.IsNullOrWhiteSpace(paramCurrentValue as string)) {
                    return Resources.PropGridBrowse;
                } else {
                    return Resources.PropGridUnconfigured;
                }
            } else return String.Empty;
        }

        public CustomExtDialogForm GetExtentionDialogForm(string paramName, object paramCurrentValue, ICoreConnector coreConnector) {
            InitSingleton.Init();
            if (paramName == "jalrofen_user_prms") {
                // Null or non-string current values reach the dialog as an empty string. Any other
                // parameter name gets no dialog (null).
                return new ExtDialogForm(coreConnector, paramCurrentValue != null && paramCurrentValue is string ? (String)paramCurrentValue : String.Empty);
            } else return null;
        }
    }
}
