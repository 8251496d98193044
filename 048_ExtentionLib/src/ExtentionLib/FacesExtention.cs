/*
 * Adds a face-enrolment step to a person record for terminal readers. ProcessExtention takes any
 * faces data and properties already kept in the parameter dictionary and shows them in a modal
 * FacesForm. On OK it writes the edited results back into that same dictionary. Every call runs
 * InitSingleton.Init first.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using PersonExtentions;
using System.Windows.Forms;
using ExtentionLib.Properties;

namespace ExtentionLib {
    public class FacesExtention : IPersonExtention {
        public bool OnlyForExistedUsers {
            get {
                return false;
            }
        }

        public string VisibleName {
            get {
                return "Jalrofen Faces";
            }
        }

        public HashSet<string> SuiatableReaders {
            get {
                return new HashSet<string> { "JALROFEN_TERMINAL" };
            }
        }

        public Image ExtentionImage {
            get {
                return Resources.ext_img_face;
            }
        }

        /// <summary>
        /// Returns true whatever reader type is passed.
        /// </summary>
        public bool IsNotifySessionStatus(string readerType) {
            return true;
        }

        /// <summary>
        /// Returns true and updates extentionParams only when the dialog closes with OK. Any other
        /// result leaves the dictionary untouched and returns false.
        /// </summary>
        public bool ProcessExtention(ExtentionData extentionData, ref Dictionary<string, object> extentionParams) {
            InitSingleton.Init();
            String cfaces = null;
            String cfacesPro = null;
            // The properties string is read only when the faces entry exists. Either value becomes
            // null if it is not a string.
            if (extentionParams.ContainsKey("jalrofen_faces")) {
                cfaces = extentionParams["jalrofen_faces"] as String;
                object pro;
                extentionParams.TryGetValue("jalrofen_faces_pro", out pro);
                cfacesPro = pro as String;
            }
            FacesForm form = new FacesForm(extentionData, cfaces, cfacesPro);
            if (form.ShowDialog() == DialogResult.OK) {
                Image faceImg;
                String personProps;
                // Overwrites both faces keys on OK, even when they were absent before.
                extentionParams["jalrofen_faces"] = form.GetPersonFacesData(out personProps, out faceImg);
                extentionParams["jalrofen_faces_pro"] = personProps;
                // A photo is stored only when the form returns one, so an older "service_photo"
                // stays when no image comes back.
                if (faceImg != null) {
                    extentionParams["service_photo"] = faceImg;
                }
                return true;
            } else return false;
        }
    }
}
