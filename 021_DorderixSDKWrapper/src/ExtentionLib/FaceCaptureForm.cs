/*
 * Runs one face enrolment against the core connector while the dialog is open. The form subscribes
 * to connector messages once it loads and drops them when it closes. Each message is handed to the
 * UI thread, where the session's progress decides which buttons are live. Capture only asks the
 * core to begin; the outcome comes back later as a message, which pack turns into the new held
 * value while its picture is shown beside it. GetFaceData hands back whatever value and picture
 * the form holds at that moment.
 */
using System;
using System.Drawing;
using System.IO;
using System.Text;
using System.Windows.Forms;
using System.Xml.Linq;
using ITV.Misc;
using PersonExtentions;
using QuadeDor;

namespace ExtentionLib
{
    /// <summary>
    /// Face capture on a terminal through the driver's session: once the session is accepted, Capture reacts
    /// START_CAPTURE_FACE and the terminal's SESSION_FACE_DATA (face_t1/t2 Base64 templates, face_q1/q2, face_pic Base64
    /// picture, capture_date_time, face_cd_* device) becomes the "dorderix_face" value: Base64 (the machine's code page)
    /// of HikvisionFaceBiometric with template1/template2 elements (quality attribute) and CaptureDevice. Remove gives "".
    /// </summary>
    internal class FaceCaptureForm : Form
    {
        private readonly ExtentionData _data;
        /// <summary>
        /// Starts as the value passed in and changes only on a captured face or on Remove, so
        /// GetFaceData returns the original text when neither happened.
        /// </summary>
        private string _face;
        /// <summary>
        /// The constructor takes no picture, so this stays null unless one arrives during this
        /// dialog.
        /// </summary>
        private Image _photo;
        private Label infoLabel;
        private PictureBox photoBox;
        private Button captureButton, removeButton, okButton, cancelButton;

        internal FaceCaptureForm(ExtentionData extentionData, string storedFace)
        {
            _data = extentionData;
            _face = storedFace;
            InitializeComponent();
            // OK stays disabled until a capture or a removal changes the value.
            removeButton.Enabled = !String.IsNullOrEmpty(storedFace);
        }

        internal string GetFaceData(out Image photo)
        {
            photo = _photo;
            return _face;
        }

        private void onCoreMessage(object sender, CoreMessageArgs e)
        {
            Msg m = e.Event;
            // Messages may be raised off the UI thread, so the switch runs through BeginInvoke;
            // actions not listed here are ignored.
            BeginInvoke(new Action(() =>
            {
                switch (m.Action)
                {
                    case DorderixExtConsts.SESSION_ACCEPTED:
                        infoLabel.Text = Properties.Resources.ReadyToBiometricData;
                        captureButton.Enabled = true;
                        break;
                    // A rejected session leaves Capture disabled, so no capture can start in this
                    // dialog.
                    case DorderixExtConsts.SESSION_REJECTED:
                        infoLabel.Text = $"Session rejected ({m.GetParam(DorderixExtConsts.REJECT_REASON)})";
                        break;
                    case DorderixExtConsts.SESSION_MESSAGE:
                        infoLabel.Text = m.GetParam(DorderixParams.SESSION_INFO);
                        break;
                    // A failed attempt re-enables Capture so the user can try again.
                    case DorderixExtConsts.SESSION_BIO_FAILED:
                        infoLabel.Text = m.GetParam(DorderixParams.SESSION_INFO);
                        captureButton.Enabled = true;
                        break;
                    case DorderixExtConsts.SESSION_FACE_DATA:
                        // The held value is replaced before the picture is looked at; a message
                        // without a picture keeps the previous one on screen and in _photo.
                        _face = pack(m);
                        if (m.ContainsParam(DorderixParams.SESSION_FACE_PIC))
                            photoBox.Image = _photo = Image.FromStream(new MemoryStream(Convert.FromBase64String(m.GetParam(DorderixParams.SESSION_FACE_PIC))));
                        infoLabel.Text = Properties.Resources.ReadyToBiometricData;
                        // A finished capture makes the new value both confirmable and removable.
                        captureButton.Enabled = removeButton.Enabled = okButton.Enabled = true;
                        break;
                }
            }));
        }

        private static string pack(Msg m)
        {
            CaptureDeviceInfo info;
            DateTime captured;
            // The returned flag is not checked; the device element is added below only when info
            // is not null, and captured is used as the method leaves it.
            CaptureDeviceInfo.TryParseFromMessage(m, out info, out captured);
            // The presence flags are written as "true" or "false", and the time in the XML
            // date-time form LINQ to XML uses for DateTime.
            XElement root = new XElement(Consts.HIKVISION_FACE_ROOT,
                new XAttribute(Consts.TEMPLATE1_PRESENT, m.ContainsParam(DorderixParams.SESSION_FACE_T1)),
                new XAttribute(Consts.TEMPLATE2_PRESENT, m.ContainsParam(DorderixParams.SESSION_FACE_T2)),
                new XAttribute(Consts.CAPTURE_DATETIME, captured));
            // A template whose quality param is missing gets quality "0"; the same holds for the
            // second template.
            if (m.ContainsParam(DorderixParams.SESSION_FACE_T1))
                root.Add(new XElement(Consts.TEMPLATE1, m.GetParam(DorderixParams.SESSION_FACE_T1), new XAttribute(Consts.QUALITY, m.GetParam(DorderixParams.SESSION_FACE_Q1) ?? "0")));
            if (m.ContainsParam(DorderixParams.SESSION_FACE_T2))
                root.Add(new XElement(Consts.TEMPLATE2, m.GetParam(DorderixParams.SESSION_FACE_T2), new XAttribute(Consts.QUALITY, m.GetParam(DorderixParams.SESSION_FACE_Q2) ?? "0")));
            info?.InjectToXml(root);
            // Uses the same code page as the fingerprints value, so both stored params are encoded
            // alike.
            return Convert.ToBase64String(Encoding.Default.GetBytes(root.ToString()));
        }

        private void onCapture(object sender, EventArgs e)
        {
            // Capture stays disabled until the core answers with face data or a biometric failure,
            // so the button cannot send a second request while one is pending.
            captureButton.Enabled = false;
            infoLabel.Text = "...";
            _data.CoreConnector.DoReact(DorderixExtConsts.START_CAPTURE_FACE);
        }

        private void onRemove(object sender, EventArgs e)
        {
            _face = String.Empty;
            photoBox.Image = _photo = null;
            removeButton.Enabled = false;
            // OK is enabled so the cleared value can be confirmed; the picture box is emptied
            // together with the held picture.
            okButton.Enabled = true;
        }

        protected override void OnLoad(EventArgs e)
        {
            // After the handle exists: the handler marshals to it.
            _data.CoreConnector.OnCoreMessage += onCoreMessage;
            base.OnLoad(e);
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            // Without unsubscribing, later messages would call BeginInvoke on a closed form.
            _data.CoreConnector.OnCoreMessage -= onCoreMessage;
            base.OnFormClosed(e);
        }

        /// <summary>
        /// OK and Cancel close the modal dialog through their DialogResult; Capture starts disabled
        /// until the session is accepted.
        /// </summary>
        private void InitializeComponent()
        {
            infoLabel = new Label { Name = "infoLabel", Text = Properties.Resources.SessionInitialization, Location = new Point(8, 8), Size = new Size(330, 20) };
            photoBox = new PictureBox { Name = "photoBox", Location = new Point(8, 32), Size = new Size(200, 240), SizeMode = PictureBoxSizeMode.Zoom, BorderStyle = BorderStyle.FixedSingle };
            captureButton = new Button { Name = "captureButton", Text = Properties.Resources.Capture, Location = new Point(216, 32), Size = new Size(122, 24), Enabled = false };
            captureButton.Click += onCapture;
            removeButton = new Button { Name = "removeButton", Text = Properties.Resources.Remove, Location = new Point(216, 62), Size = new Size(122, 24) };
            removeButton.Click += onRemove;
            okButton = new Button { Name = "okButton", Text = "OK", Location = new Point(216, 218), Size = new Size(122, 24), Enabled = false, DialogResult = DialogResult.OK };
            cancelButton = new Button { Name = "cancelButton", Text = "Cancel", Location = new Point(216, 248), Size = new Size(122, 24), DialogResult = DialogResult.Cancel };
            Controls.AddRange(new Control[] { infoLabel, photoBox, captureButton, removeButton, okButton, cancelButton });
            ClientSize = new Size(346, 280);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = Properties.Resources.HikvisionFace;
        }
    }
}
