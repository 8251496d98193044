/*
 * Adds a fingerprint-enrolment step to a person record for server readers. Any stored fingerprint
 * string is passed into a modal FingerprintsForm. The form's result replaces it only when the
 * dialog closes with OK.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using PersonExtentions;
using System.Windows.Forms;
using ExtentionLib.Properties;

namespace ExtentionLib {
    public class FingerprintsExtention : IPersonExtention {
        public bool OnlyForExistedUsers {
            get {
                return false;
            }
        }

        public string VisibleName {
            get {
                return "Jalrofen Fingerprints";
            }
        }

        public HashSet<string> SuiatableReaders {
            get {
                return new HashSet<string> { "JALROFEN_SERVER" };
            }
        }

        public Image ExtentionImage {
            get {
                return Resources.ext_img_finger;
            }
        }

        /// <summary>
        /// Returns false for every reader type, unlike the faces extension.
        /// </summary>
        public bool IsNotifySessionStatus(string readerType) {
            return false;
        }

        public bool ProcessExtention(ExtentionData extentionData, ref Dictionary<string, object> extentionParams) {
            InitSingleton.Init();
            String cfinger = null;
            // A missing key or a value that is not a string both leave cfinger null, so the form
            // opens with no prior data.
            if (extentionParams.ContainsKey("jalrofen_fingerprints")) {
                cfinger = extentionParams["jalrofen_fingerprints"] as String;
            }
            FingerprintsForm form = new FingerprintsForm(extentionData, cfinger);
            if (form.ShowDialog() == DialogResult.OK) {
                // Cancelling returns false and leaves the dictionary as it was.
                extentionParams["jalrofen_fingerprints"] = form.GetResult();
                return true;
            } else return false;
        }
    }
}
