/*
 * Captures four fingers of one hand on a MorphoKit acquisition device and enrolls each image into
 * a template through a coder, returning them in an ApiResult. During a read, device finger and
 * quality events update a shared status object whose text goes into a bounded channel, and a
 * background loop drains that channel and forwards each message through the messenger.
 * ReadTemplate creates the channel, starts the loop, and in its finally completes the writer and
 * awaits the loop. Exceptions during capture call Cancel and become a failed result.
 */
using System.Runtime.ExceptionServices;
using System.Threading.Channels;
using unifiedcr.module.drivers.extensions;
using unifiedcr.module.drivers.morpho.api.interfaces;
using unifiedcr.module.drivers.morpho.extensions;
using unifiedcr.module.drivers.morpho.models;

namespace unifiedcr.module.drivers.morpho.api;

using dralaria.primitives.dto.meta;
using Microsoft.Extensions.Localization;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Options;
using Sagem.MorphoKit;

internal sealed class MorphoMsoApi : IMorphoApi, IDisposable
{
	/// <summary>
	/// Replaced at the start of each read, and the event handlers write to whichever channel is
	/// current; once all 50 slots are full, their TryWrite calls drop the message.
	/// </summary>
	private Channel<string> _channel = Channel.CreateBounded<string>(50);
	private readonly ILogger _logger;
	private readonly IStringLocalizer _localizer;
	private readonly IOptions<MorphoMsoOptions> _options;
	private readonly IMessenger _messenger;
	private readonly string _serialNumber;
	private AcquisitionDevice _device = new();
	private Coder _coder = new();
	/// <summary>
	/// Shared by ReadTemplate and both event handlers; its ToString text is the only thing sent
	/// through the channel.
	/// </summary>
	private AcquisitionStatus _acquisitionStatus;
	private bool _disposed;

	internal MorphoMsoApi(ILogger logger, IStringLocalizer localizer, IOptions<MorphoMsoOptions> options, IMessenger messenger, string serialNumber)
	{
		_logger = logger;
		_localizer = localizer;
		_options = options;
		_messenger = messenger;
		_serialNumber = serialNumber;
		_device.FingerEvent += onFingerEvent;
		_device.QualityEvent += onQualityEvent;
	}

	public void Dispose()
	{
		if (_disposed)
		{
			return;
		}

		_disposed = true;
		_logger.LogDebug("MorphoMsoApi: disposing");
		_device.FingerEvent -= onFingerEvent;
		_device.QualityEvent -= onQualityEvent;
		_device.Dispose();
		_coder.Dispose();
	}

	public async ValueTask<ApiResult<Template[]>> ReadTemplate(Param[] props, CancellationToken token)
	{
		// Returns control to the caller before any device or coder call runs.
		await Task.Yield();
		_logger.LogDebug("MorphoMsoApi: read template");
		// Each read streams its events through a channel of its own, completed when the read ends.
		_channel = Channel.CreateBounded<string>(50);
		// Started before any device call so that events raised during capture are already being
		// drained.
		var getEventsTask = getEvents(token);
		var timeout = props.GetIntById("time_out_seconds", 60);
		var templateFormat = (TemplateFormat)props.GetIntById("template_format", (int)TemplateFormat.ISO);
		var handType = (HandType)props.GetIntById("hand_type", (int)HandType.Left);
		_logger.LogDebug("MorphoMsoApi: Timeout: {0}", timeout);
		_logger.LogDebug("MorphoMsoApi: TemplateFormat: {0:G}", templateFormat);
		_logger.LogDebug("MorphoMsoApi: HandType: {0:G}", handType);
		// The cast accepts any integer, so an undefined format is caught here, after it has been
		// logged.
		if (!Enum.IsDefined(typeof(TemplateFormat), templateFormat))
		{
			return new([], false, "Template format is not valid");
		}

		// Only the index to little fingers are captured, in that order, and thumbs are never
		// requested; the array index becomes the status step.
		MorphoFingerNumber[] fingerNumbersOrder = handType switch
		{
			HandType.Right => [MorphoFingerNumber.RightIndex, MorphoFingerNumber.RightMiddle,
				MorphoFingerNumber.RightRing, MorphoFingerNumber.RightLittle],
			HandType.Left => [MorphoFingerNumber.LeftIndex, MorphoFingerNumber.LeftMiddle, MorphoFingerNumber.LeftRing,
				MorphoFingerNumber.LeftLittle],
			_ => throw new InvalidOperationException("Unknown hand type"),
		};

		try
		{
			try
			{
				_device.TimeOut = timeout;
				_device.AcquisitionMode = AcquisitionMode.Intelligent;
				_coder.TemplateFormat = templateFormat;
				// A fresh status for each read, so the step, finger and quality from an earlier
				// read do not carry over.
				_acquisitionStatus = new();
				var templates = new List<Template>();
				for (var i = 0; i < fingerNumbersOrder.Length; i++)
				{
					var fingerNumber = fingerNumbersOrder[i];
					// Zero-based: the ring finger, third in the order, reports step 2.
					_acquisitionStatus.Step = i;
					var finger = fingerNumber switch
					{
						MorphoFingerNumber.RightIndex => "right index",
						MorphoFingerNumber.RightMiddle => "right middle",
						MorphoFingerNumber.RightRing => "right ring",
						MorphoFingerNumber.RightLittle => "right little",
						MorphoFingerNumber.LeftIndex => "left index",
						MorphoFingerNumber.LeftMiddle => "left middle",
						MorphoFingerNumber.LeftRing => "left ring",
						MorphoFingerNumber.LeftLittle => "left little",
						_ => throw new InvalidOperationException("Invalid finger position"),
					};
					_acquisitionStatus.Finger = finger;
					_logger.LogDebug("MorphoMsoApi: acquisition. SerialNumber: {0}", _serialNumber);
					// Finger and quality events from the device are handled by onFingerEvent and
					// onQualityEvent, which push status text into the channel.
					var acqResult = _device.Acquire(_serialNumber);
					// Only OKLv1 counts as success. Any other status ends the whole read with no
					// templates, discarding fingers already enrolled, and does not call Cancel.
					if (acqResult.Status != AcquisitionError.OKLv1)
					{
						_logger.LogError("MorphoMsoApi: acquire result: Status: {0}", acqResult.Status);
						var acqError = _localizer.GetLocalizedMorphoKitAcqError(acqResult.Status);
						return new([], false, acqError);
					}

					var status = acqResult.Status;
					var width = acqResult.Width;
					var height = acqResult.Height;
					_logger.LogDebug("MorphoMsoApi: acquire result. Status: {0}. Width: {1}. Height: {2}", status, width,
						height);
					var data = acqResult.ImageBuffer;
					// The coder receives the MorphoKit finger number as a byte; conversion to the
					// driver's numbering happens only for the returned template.
					var coderResult = _coder.Enroll(data, width, height, (byte)fingerNumber);
					var resultTemplateFormat = templateFormat.ToDriverTemplateFormat();
					const byte resultStatus = 0x01;
					var resultFingerNumber = fingerNumber.ToDriverFingerNumber();

					_logger.LogDebug("MorphoMsoApi: enroll result. FingerNumber: {0}. Quality: {1}", 
						fingerNumber, coderResult.Quality);
					_logger.LogDebug("MorphoMsoApi: template. Position: {0:G}. TemplateFormat: {1:G}. Status: {2:G}",
						fingerNumber, templateFormat, resultStatus);
					_logger.LogDebug("MorphoMsoApi: converted template. Position: {0}. TemplateFormat: {1}. Status: {2}",
						resultFingerNumber, resultTemplateFormat, resultStatus);

					var template = new Template(coderResult.Template, resultFingerNumber, true, resultStatus, resultTemplateFormat);
					templates.Add(template);
				}


				if (templates.Count < 4)
				{
					return new([], false, "Less than 4 templates");
				}
				
				// The final message carries step 4, one past the last finger index.
				_acquisitionStatus.Step++;
				// WriteAsync waits for channel space instead of dropping the message as TryWrite
				// does, so this last message reaches the loop unless the token is cancelled.
				await _channel.Writer.WriteAsync(_acquisitionStatus.ToString(), token);
				// Only the first four templates are returned, with a true success flag and an
				// empty message.
				return new(templates.Take(4).ToArray(), true, "");
			}
			catch (MorphoKitException e)
			{
				_logger.LogError(e, "MorphoKit error");
				// The cancel result is ignored. The returned error is the localized text for the
				// caught exception's code.
				var morphoKitCancelError = await Cancel(token);
				var cancelError = _localizer.GetLocalizedMorphoKitError(e.ErrorCode);
				return new([], false, cancelError);
			}
			catch (Exception e)
			{
				_logger.LogError(e, "MorphoMsoApi error");
				var morphoKitCancelError = await Cancel(token);
				return new([], false, e.Message);
			}
		}
		finally
		{
			// Completing the writer ends getEvents, so the await cannot hang. This covers every
			// path, including early returns; the next ReadTemplate makes a new channel.
			_channel.Writer.Complete();
			// Awaiting here forwards every queued message before ReadTemplate returns.
			await getEventsTask;
		}
	}

	/// <summary>
	/// Returns an empty, successful ApiResult when CancelAcquisition yields 0, a failure carrying
	/// the code otherwise, and a localized error if MorphoKit throws.
	/// </summary>
	public ValueTask<ApiResult> Cancel(CancellationToken token)
	{
		try
		{
			var result = _device.CancelAcquisition();
			if (result == 0)
			{
				_logger.LogDebug("MorphoMsoApi: cancel. Code: {0}", result);
				return ValueTask.FromResult(new ApiResult());
			}

			_logger.LogWarning("MorphoMsoApi: cancel. Code: {0}", result);
			return ValueTask.FromResult(new ApiResult(false, $"Cancel error. Status code {result}"));
		}
		catch (MorphoKitException e)
		{
			_logger.LogError(e, "MorphoKit error");
			var error = _localizer.GetLocalizedMorphoKitError(e.ErrorCode);
			return ValueTask.FromResult(new ApiResult(false, error));
		}
	}

	/// <summary>
	/// Runs until the channel's writer is completed and drained. A cancelled token ends it with an
	/// OperationCanceledException, which surfaces at the await in ReadTemplate.
	/// </summary>
	private async Task getEvents(CancellationToken token)
	{
		_logger.LogDebug("MorphoMsoApi: getting events");
		await foreach (var data in _channel.Reader.ReadAllAsync(token))
		{
			// Send failures are logged one message at a time, so a failed send does not stop the
			// rest from being forwarded.
			try
			{
				_logger.LogTrace(data);
				await _messenger.SendData(data, token);
			}
			catch (Exception e)
			{
				_logger.LogError(e, "MorphoMsoApi error");
			}
		}
	}

	/// <summary>
	/// Stores the latest quality on the shared status and queues its text. TryWrite never waits, so
	/// the device callback returns at once.
	/// </summary>
	private void onQualityEvent(byte quality)
	{
		_logger.LogTrace("MorphoMsoApi: {0}. Quality: {1}", nameof(onQualityEvent), quality);
		_acquisitionStatus.Quality = quality;
		_channel.Writer.TryWrite(_acquisitionStatus.ToString());
	}

	private void onFingerEvent(int status)
	{
		_logger.LogTrace("MorphoMsoApi: {0}. Status: {1}", nameof(onFingerEvent), status);
		// Codes outside FingerEventStatus are ignored and nothing is sent for them.
		if (!Enum.IsDefined(typeof(FingerEventStatus), status))
		{
			return;
		}

		var fingerEventStatus = (FingerEventStatus)status;
		// Defined statuses not listed here are shown as a dash.
		var localized = fingerEventStatus switch
		{
			FingerEventStatus.SkMove_Up => (string)_localizer["move_finger_up"],
			FingerEventStatus.SkMove_Down => (string)_localizer["move_finger_down"],
			FingerEventStatus.SkMove_All_Left => (string)_localizer["move_finger_left"],
			FingerEventStatus.SkMove_All_Right => (string)_localizer["move_finger_right"],
			FingerEventStatus.SkPress_Harder => (string)_localizer["press_finger_harder"],
			FingerEventStatus.SkLatent_Detection => (string)_localizer["latent"],
			FingerEventStatus.SkRemove_Finger => (string)_localizer["remove_finger"],
			FingerEventStatus.SkFinger_OK => (string)_localizer["finger_accepted"],
			FingerEventStatus.SkDetect_Finger => (string)_localizer["finger_detected"],
			FingerEventStatus.SkInvalid_Placement => (string)_localizer["finger_misplaced"],
			FingerEventStatus.SkKeep_Finger => (string)_localizer["dont_remove_finger"],
			FingerEventStatus.SkNoFinger => (string)_localizer["no_finger"],
			_ => "-",
		};
		_acquisitionStatus.Status = localized;
		var json = _acquisitionStatus.ToString();
		_channel.Writer.TryWrite(json);
	}
}
