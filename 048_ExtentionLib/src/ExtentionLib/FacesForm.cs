/*
 * Lets the user capture, remove and accept a person's face data in two variants, plain and pro,
 * plus an optional photo, all through the core connector in the shared ExtentionData. On load the
 * form subscribes to core messages and may ask for stored faces; on close it unsubscribes.
 * Incoming events update the private fields and then the enabled state of the controls. The
 * capture button toggles between starting and stopping a capture. After OK the caller reads the
 * outcome through GetPersonFacesData.
 */
using PersonExtentions;
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using ExtentionLib.Properties;

namespace ExtentionLib
{
    /// <summary>
    /// FacesForm - custom form for set person faces.
    /// </summary>
    public partial class FacesForm : CustomExtDialogForm
    {
        // input
        private readonly bool       _needToRequestFacesData;
        // output
        private          bool       _dataChangedFlag       ;
        /// <summary>
        /// True from a CAPTURE_FACE request until a FACE_CAPTURED event carrying data arrives or
        /// the user presses stop; FACE_CAPTURED events that arrive while it is false are ignored.
        /// </summary>
        private          bool       _captureInProgress     ;
        // internal
        private readonly ExtentionData _extentionData      ;
        private          string     _personFacesData       ;
        private          string     _personFacesProData    ;
        private          Image      _personPhoto           ;
        /// <summary>
        /// Stays null until the core sends SESSION_ACCEPTED or SESSION_REJECT; capture is enabled
        /// only while it is true.
        /// </summary>
        private          bool?      _sessionAccepted = null;


        /// <summary>
        /// Initializes a new instance of the <see cref="FacesForm"/> class.
        /// </summary>
        public FacesForm( ExtentionData extentionData, string storedFingersData, string storedFingersProData )
            : base()
        {
            _dataChangedFlag        = false;
            _personFacesData        = storedFingersData;
            _personFacesProData     = storedFingersProData;
            _personPhoto            = null;
            _captureInProgress      = false;
            // The request is made only when there is a person id and both stored strings are null,
            // so passing an empty string skips it: id "7" with null and null sends a request,
            // while id "7" with "" and null does not.
            _needToRequestFacesData =     ! String.IsNullOrWhiteSpace( extentionData.PersonId ) &&
                                      null == storedFingersData                                 &&
                                      null == storedFingersProData;
            _extentionData = extentionData;
            InitializeComponent();
        }


        /// <summary>
        /// Returns the plain data and hands back the pro data and photo through out parameters; any
        /// of them may be null, and a removed variant comes back as an empty string.
        /// </summary>
        internal String GetPersonFacesData( out String facesProData, out Image personPhoto )
        {
            personPhoto   = _personPhoto;
            facesProData  = _personFacesProData;
            return _personFacesData;
        }

        public override Object GetResult()
        {
            // not supported
            throw new NotImplementedException();
        }


        /// <summary>
        /// The remove buttons follow whether their variant holds non-blank data, capture follows
        /// session acceptance, and OK is enabled only after something has changed.
        /// </summary>
        private void updateControlsState()
        {
            Utils.InvokeSetControlEnabled( removeFacesButton,    ! String.IsNullOrWhiteSpace( _personFacesData    ));
            Utils.InvokeSetControlEnabled( removeFacesProButton, ! String.IsNullOrWhiteSpace( _personFacesProData ));

            Utils.InvokeSetControlEnabled( setFacesButton, _sessionAccepted.HasValue && _sessionAccepted.Value );
            Utils.InvokeSetControlEnabled( okButton, _dataChangedFlag );
        }


        private void logSessionInfo( String info )
        {
            // Invoke runs the label update on the thread that owns the form.
            Invoke( new Action( () => sessionNotificationLabel.Text = info ));
        }

        private void onCoreMessage( Object sender, CoreMessageArgs e)
        {
            switch( e.Event.Action )
            {
                case "GET_PERSON_FACES":
                    // Stored values replace both variants without setting _dataChangedFlag, so OK
                    // stays disabled until the user changes something.
                    _personFacesData    = e.Event.GetParam( "jalrofen_faces" );
                    _personFacesProData = e.Event.GetParam( "jalrofen_faces_pro" );
                    updateControlsState();
                    break;

                case "SESSION_ACCEPTED":
                    _sessionAccepted = true;
                    logSessionInfo( Resources.SESSION_ACCEPTED );
                    updateControlsState();
                    break;
                
                case "SESSION_REJECT":
                    _sessionAccepted = false;
                    // The core's info text is inserted into the localized rejection message.
                    logSessionInfo( String.Format( Resources.SESSION_REJECTED_FMT, e.Event.GetParam( "info" )));
                    break;

                case "SESSION_INFO":
                    logSessionInfo( e.Event.GetParam( "info" ));
                    break;

                case "FACE_CAPTURED":
                    if ( _captureInProgress )
                    {
                        // Pro data takes precedence, so an event that carries both parameters
                        // stores only the pro data; an event with neither leaves the capture
                        // running and changes nothing.
                        if ( e.Event.ContainsParam( "jalrofen_faces_pro" ))
                        {
                            _personFacesProData = e.Event.GetParam( "jalrofen_faces_pro" );
                        }
                        else if ( e.Event.ContainsParam( "jalrofen_faces" ))
                        {
                            _personFacesData = e.Event.GetParam( "jalrofen_faces" );
                        }
                        else
                        {
                            break;
                        }
                        
                        _dataChangedFlag    = true;
                        _captureInProgress  = false;
                        // A successful capture puts the button back into its start state and
                        // enables OK, because _dataChangedFlag is now true.
                        Invoke( new Action( () => {
                                updateControlsState();
                                setFacesButton.Image = Resources.face_image;
                                setFacesButton.Text  = Resources.GUI_FACE_CAPTURE_START; 
                        }));
                    }
                    break;

                case "PHOTO_CAPTURED":
                    // The photo arrives base64-encoded, is decoded into an Image that the form
                    // keeps, and is shown zoomed; the checkbox starts checked, so OK keeps the
                    // photo by default.
                    _personPhoto = Image.FromStream( new MemoryStream( System.Convert.FromBase64String( e.Event.GetParam( "jalrofen_photo" ))));
                    Invoke( new Action( () =>
                    {
                        personPhoto.BackgroundImage = _personPhoto;
                        setAsPictureCheck.Checked = true;
                        setAsPictureCheck.Enabled = true;
                    }));
                    break;
            }
        }


        private void onOkButton(Object sender, EventArgs e)
        {
            // With the box unchecked, the photo is disposed and nulled, so GetPersonFacesData then
            // returns null for it.
            if ( ! setAsPictureCheck.Checked && null != _personPhoto )
            {
                _personPhoto.Dispose();
                _personPhoto = null;
                GC.Collect();
            }
            DialogResult = DialogResult.OK;
        }


        private void onCancelButton(Object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
        }


        private void onSetFacesButton(Object sender, EventArgs e)
        {
            // The same button both starts and stops a capture; the flag is flipped after the
            // matching request has been sent.
            if ( _captureInProgress )
            {
                setFacesButton.Image  = Resources.face_image;
                setFacesButton.Text   = Resources.GUI_FACE_CAPTURE_START;
                _extentionData.CoreConnector.DoReact( "STOP_CAPTURE" );
            }
            else
            {
                setFacesButton.Image  = Resources.stop;
                setFacesButton.Text   = Resources.GUI_FACE_CAPTURE_STOP;
                _extentionData.CoreConnector.DoReact( "CAPTURE_FACE" );
            }
            _captureInProgress = ! _captureInProgress;
        }


        private void removeData( Boolean isPro )
        {
            // Removing either variant also discards any captured photo and disables its checkbox.
            if ( null != _personPhoto )
            {
                personPhoto.BackgroundImage = null;
                _personPhoto.Dispose();
                _personPhoto = null;
                GC.Collect();
            }
            setAsPictureCheck.Checked = false;
            setAsPictureCheck.Enabled = false;
            // An empty string rather than null marks the variant as removed, which disables its
            // remove button through updateControlsState.
            if ( isPro )
            {
                _personFacesProData = String.Empty;
            }
            else
            {
                _personFacesData    = String.Empty;
            }
            _dataChangedFlag    = true;
            updateControlsState();
        }

        private void onRemoveFacesButton(Object sender, EventArgs e)
        {
            removeData( false );
        }
        private void onRemoveFacesProButton(Object sender, EventArgs e)
        {
            removeData( true );
        }

        protected override void OnClosed( EventArgs e )
        {
            // Unsubscribing stops the connector from calling the handler of a closed form, whose
            // Invoke calls depend on the form.
            _extentionData.CoreConnector.OnCoreMessage -= onCoreMessage;
            base.OnClosed( e );
        }

        private void onMainExtentionFormLoad(object sender, EventArgs e)
        {
            // The form subscribes before sending the request, so that the GET_PERSON_FACES reply
            // reaches onCoreMessage.
            _extentionData.CoreConnector.OnCoreMessage += onCoreMessage;
            if ( _needToRequestFacesData )
            {
                _extentionData.CoreConnector.NotifyEvent( "GET_PERSON_FACES", "person_id", _extentionData.PersonId );
            }
        }
    }
}
