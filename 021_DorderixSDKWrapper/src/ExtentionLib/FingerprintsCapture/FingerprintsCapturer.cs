/*
 * Fetches a person's stored fingerprint options and captures new ones through one of two back
 * ends, which Create picks from a static flag set by CheckQuadeDorRequired. The base class
 * subscribes to core messages in its constructor and resolves a single TaskCompletionSource for
 * the stored options, either at once from the passed-in string or later from a GET_PERSON_FINGERS
 * reply. DirectDeviceCapturer drives the local fingerprint module on a pool thread and relays its
 * static enroll events as images and notifications. QuadeDorCapturer sends core commands and
 * completes its session and capture tasks from incoming core messages. Dispose detaches the
 * handlers and cancels any pending load.
 */
using ExtentionLib.Properties;
using ITV.Misc;
using PersonExtentions;
using QuadeDor;
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;


namespace ExtentionLib.FingerprintsCapture
{
  abstract class FingerprintCapturer : IFingerprintCapturer, IDisposable
  {
    /// <summary>
    /// Shared by all instances and read by Create, so whichever reader type was checked last
    /// decides the next capturer.
    /// </summary>
    static bool _isQuadeDorRequired;
    TaskCompletionSource<Dictionary<byte, FingerprintOption>> _dataLoad;
    protected bool IsDisposed { get; private set; }
    protected ICoreConnector CoreConnector { get; private set; }

    /// <summary>
    /// Stores the result as well as returning it, so the call both answers the question and changes
    /// what Create builds; any reader type other than the one literal yields true.
    /// </summary>
    internal static bool CheckQuadeDorRequired( string readerType )
    { return _isQuadeDorRequired = readerType != "DORDERIX_CR_K1F820_F"; }
    internal static IFingerprintCapturer Create( ExtentionData extensionData, Dictionary<string, Object> extensionParams )
    {
      string storedOptions = null;
      if ( extensionParams.ContainsKey( "dorderix_fingers" ) )
        storedOptions = extensionParams[ "dorderix_fingers" ] as string;

      // If CheckQuadeDorRequired was never called, the flag stays false and the direct device
      // path is used.
      if ( _isQuadeDorRequired )
        return new QuadeDorCapturer( extensionData, storedOptions );
      else
        return new DirectDeviceCapturer( extensionData, storedOptions );
    }
    protected FingerprintCapturer( ExtentionData extentionData, string storedFingersData )
    {
      if ( extentionData == null )
        throw new ArgumentNullException( nameof( extentionData ) );

      // The handler is attached before GET_PERSON_FINGERS is sent below, so a reply that arrives
      // at once still reaches _dataLoad.
      CoreConnector = extentionData.CoreConnector;
      CoreConnector.OnCoreMessage += coreConnector_OnCoreMessage;
      _dataLoad = new TaskCompletionSource<Dictionary<byte, FingerprintOption>>();
      // Without a person id the load task is faulted, so every later GetCurrentOptionsAsync call
      // throws.
      if ( String.IsNullOrWhiteSpace( extentionData.PersonId ) )
        _dataLoad.TrySetException( new Exception( "No user data available" ) );
      else
      {
        Dictionary<byte, FingerprintOption> existing;
        if ( FingerprintOption.TryParseOptions( storedFingersData, out existing ) )
          _dataLoad.TrySetResult( existing );
        else
          CoreConnector.NotifyEvent( "GET_PERSON_FINGERS", "person_id", extentionData.PersonId );
      }
    }

    public virtual Task InitializeAsync( CancellationToken token )
    {
      // Users of a direct device connection are considered approved by default
      return Task.FromResult( true );
    }

    public async Task<Dictionary<byte, FingerprintOption>> GetCurrentOptionsAsync( CancellationToken token )
    {
      // Reading Result on a completed task rethrows a fault or cancellation wrapped in
      // AggregateException, unlike the await below, which throws the inner exception.
      if ( _dataLoad.Task.IsCompleted )
        return _dataLoad.Task.Result;

      // Cancelling the token cancels the shared load task itself, so later calls also find it
      // completed as canceled rather than waiting again.
      using ( token.Register( () => _dataLoad.TrySetCanceled() ) )
        return await _dataLoad.Task;
    }
    public abstract Task<FingerprintOption> CaptureAsync( int fingerNumber, CancellationToken token );

    void coreConnector_OnCoreMessage( object sender, CoreMessageArgs e )
    {
      // Only this action is handled here; every other message goes to the subclass hook.
      if ( e.Event.Action == "GET_PERSON_FINGERS" )
      {
        string storedFingersData = e.Event.GetParam( "dorderix_fingers" );
        Dictionary<byte, FingerprintOption> options;
        // failed to locate or even parse data equals to the "no existing options"
        if ( storedFingersData == null || !FingerprintOption.TryParseOptions( storedFingersData, out options ) )  
          options = new Dictionary<byte, FingerprintOption>();

        _dataLoad.TrySetResult( options );
      }
      else
        OnCoreMessage( e );
    }
    protected virtual void OnCoreMessage( CoreMessageArgs e )
    { }

    public event NotificationHandler Notification;
    protected virtual void OnNotification( string message )
    {
      var h = Notification;
      h?.Invoke( this, new NotificationEventArgs( message ) );
    }
    public event ImageCapturedHandler ImageCaptured;
    protected virtual void OnImageCaptured( System.Drawing.Image image )
    {
      var h = ImageCaptured;
      h?.Invoke( this, new ImageEventArgs( image ) );
    }

    /// <summary>
    /// Cancelling _dataLoad releases anyone awaiting GetCurrentOptionsAsync; the flag is set even
    /// on the finalizer path, where nothing is detached.
    /// </summary>
    protected virtual void Dispose( bool disposing )
    {
      if ( !IsDisposed && disposing )
      {
        if ( CoreConnector != null )
          CoreConnector.OnCoreMessage -= coreConnector_OnCoreMessage;

        _dataLoad?.TrySetCanceled();
      }
      IsDisposed = true;
    }
    public void Dispose()
    {
      Dispose( true );
      GC.SuppressFinalize( this );
    }


    sealed class DirectDeviceCapturer : FingerprintCapturer
    {
      /// <summary>
      /// FPWrapper.EnrollEvent is static, so this handler keeps the instance reachable until
      /// Dispose removes it.
      /// </summary>
      internal DirectDeviceCapturer( ExtentionData extensionData, string storedFingersData ) : base( extensionData, storedFingersData )
      { FPWrapper.EnrollEvent += onFPEvent; }

      /// <summary>
      /// Passing the token to Task.Run means an already-canceled token skips the work; once capture
      /// is running, cancellation is seen only at its two checks.
      /// </summary>
      public override Task<FingerprintOption> CaptureAsync( int fingerNumber, CancellationToken token )
      { return Task.Run( () => capture( fingerNumber, token ), token ); }

      FingerprintOption capture( int fingerNumber, CancellationToken token )
      {
        // If opening fails, the method throws before the try, so CloseDevice is not called for a
        // device that never opened.
        FPWrapper.Errors error = FPWrapper.FPModule_OpenDevice();
        if ( error != FPWrapper.Errors.SUCCESS )
          throw new Exception( _errorMsgs[ error ] );

        try
        {
          token.ThrowIfCancellationRequested();
          string sdk, device;
          byte q;
          byte[] t;
          // The calls run in order and stop at the first failure, leaving that call's code in
          // error for the message lookup.
          if (
            !FPWrapper.TryGetSDKVersion( out sdk, out error ) ||
            !FPWrapper.TryGetDeviceInfo( out device, out error ) ||
            !FPWrapper.TryEnroll( out q, out t, out error ) )
          {
            throw new Exception( _errorMsgs[ error ] );
          }

          token.ThrowIfCancellationRequested();
          // The template length is taken from the byte count, e.g. a 512-byte template gives 512;
          // the third and fourth device fields are String.Empty and Guid.Empty.
          return new FingerprintOption(
            t,
            q,
            Convert.ToUInt32( t.Length ),
            (byte)fingerNumber,
            DateTime.Now,
            new CaptureDeviceInfo(
              CoreConnector.ReaderCoreType,
              CoreConnector.ReaderCoreId,
              String.Empty,
              Guid.Empty,
              device,
              sdk ) );
        }
        finally
        { FPWrapper.FPModule_CloseDevice(); }
      }

      /// <summary>
      /// Runs on whichever thread the wrapper raises the event on and forwards it through the base
      /// class events; other message types are ignored.
      /// </summary>
      void onFPEvent( object source, EnrollEventArgs args )
      {
        switch ( args.MsgType )
        {
          // For fingerprint device SDK, six received images may be from one captured 
          // image and need calculate image quality, find best image quality, and display it
          case FPWrapper.Messages.CAPTURED_IMAGE:
            FPImage capturedImage = args.Parameter as FPImage;
            OnImageCaptured( Utils.CreateFingerBitmap( capturedImage.ImageBytes, capturedImage.Width, capturedImage.Height ) );
            break;
          case FPWrapper.Messages.ENROLL_TIME:
            OnNotification( "EnrollCount" );
            break;
          case FPWrapper.Messages.PRESS_FINGER:
            OnNotification( Resources.PressFinger );
            break;
          case FPWrapper.Messages.RISE_FINGER:
            OnNotification( Resources.RemoveFinger );
            break;
        }
      }

      /// <summary>
      /// The finalizer passes false, so the static event is not touched and only IsDisposed is set.
      /// </summary>
      ~DirectDeviceCapturer()
      { Dispose( false ); }
      protected override void Dispose( bool disposing )
      {
        if ( disposing )
          FPWrapper.EnrollEvent -= onFPEvent;
        base.Dispose( disposing );
      }

      #region Statics
      static readonly IReadOnlyDictionary<FPWrapper.Errors, string> _errorMsgs = new Dictionary<FPWrapper.Errors, string>()
      {
        {FPWrapper.Errors.SUCCESS, Resources.ErrorSuccess},
        {FPWrapper.Errors.CONNECTION_ERR, Resources.ErrorConnection},
        {FPWrapper.Errors.TIMEOUT, Resources.ErrorTimeout},
        {FPWrapper.Errors.ENROLL_FAIL, Resources.ErrorTryAgain},
        {FPWrapper.Errors.PARAM_ERR, Resources.ErrorSystemFail}
      };
      #endregion
    }
    class QuadeDorCapturer : FingerprintCapturer
    {
      /// <summary>
      /// Both fields are overwritten by each CaptureAsync call and read by the message handlers, so
      /// incoming results complete only the most recent request.
      /// </summary>
      int _fingerNumber;
      TaskCompletionSource<FingerprintOption> _capture;
      TaskCompletionSource<bool> _sessionInit;

      internal QuadeDorCapturer( ExtentionData extentionData, string storedFingersData ) : base( extentionData,
        storedFingersData )
      { _sessionInit = new TaskCompletionSource<bool>(); }

      public override async Task InitializeAsync( CancellationToken token )
      {
        // Completes when the core sends SESSION_ACCEPTED, throws on SESSION_REJECTED, and is
        // canceled through the token.
        using ( token.Register( () => _sessionInit.TrySetCanceled() ) )
          await _sessionInit.Task;
      }

      public override async Task<FingerprintOption> CaptureAsync( int fingerNumber, CancellationToken token )
      {
        _fingerNumber = fingerNumber;
        // The new source is set before the command is sent, so a fast reply finds it.
        _capture = new TaskCompletionSource<FingerprintOption>();
        using ( token.Register( () => _capture.TrySetCanceled() ) )
        {
          CoreConnector.DoReact( "START_CAPTURE_FINGER", "finger_number", fingerNumber );
          return await _capture.Task;
        }
      }

      protected override void OnCoreMessage( CoreMessageArgs e )
      {
        switch ( e.Event.Action )
        {
          case "SESSION_ACCEPTED":
            _sessionInit.TrySetResult( true );
            break;
          case "SESSION_REJECTED":
            _sessionInit.TrySetException( new Exception( $"Session rejected ({e.Event.GetParam( "reject_reason" )})" ) );
            break;

          case "SESSION_FINGER_DATA":
            onFingerprintData( e.Event );
            break;
          case "SESSION_FINGER_IMAGE":
            OnImageCaptured( Utils.CreateFingerBitmap(
              Convert.FromBase64String( e.Event.GetParam( "bitmap" ) ),
              e.Event.GetParamAsInt32( "width" ),
              e.Event.GetParamAsInt32( "height" ) ) );
            break;
          case "SESSION_MESSAGE":
            OnNotification( e.Event.GetParam( "info" ) );
            break;
          case "SESSION_BIO_FAILED":
            onError( e.Event.GetParam( "info" ) );
            break;
        }
      }

      void onFingerprintData( Msg data )
      {
        // Data arriving before any CaptureAsync call is dropped.
        if ( _capture == null )
          return;

        byte[] t = null;
        byte q = 0;
        uint tl = 0;
        // Template, quality and length are taken only when all three parameters are present;
        // otherwise the option carries a null template and zeros.
        if ( data.ContainsParam( "finger_t" ) && data.ContainsParam( "finger_q" ) && data.ContainsParam( "finger_tl" ) )
        {
          t = Convert.FromBase64String( data.GetParam( "finger_t" ) );
          q = (byte)data.GetParamAsInt32( "finger_q" );
          tl = (uint)data.GetParamAsInt32( "finger_tl" );
        }
        CaptureDeviceInfo inf;
        DateTime dt;
        // The return value is not checked, so whatever the parse writes into inf and dt is used.
        CaptureDeviceInfo.TryParseFromMessage( data, out inf, out dt );
        _capture.TrySetResult( new FingerprintOption( t, q, tl, (byte)_fingerNumber, dt, inf ) );
      }
      void onError( string message )
      {
        // Before any capture has begun, the null check makes the error a no-op.
        _capture?.TrySetException( new Exception( message ) );
      }
    }
  }

  #region Args
  internal class NotificationEventArgs : EventArgs
  {
    internal string Message { get; private set; }
    internal NotificationEventArgs( string message )
    {
      Message = message;
    }
  }

  internal class ImageEventArgs : EventArgs
  {
    internal System.Drawing.Image Image { get; private set; }
    internal ImageEventArgs( System.Drawing.Image image )
    {
      Image = image;
    }
  }
  #endregion
}
