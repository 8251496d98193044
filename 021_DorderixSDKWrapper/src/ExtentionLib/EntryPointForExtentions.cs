/*
 * Exposes the plug-in entry points a host calls for a parameter editor, face and fingerprint
 * enrollment, card-number generation and card reading. Each entry point first runs the one-time
 * InitSingleton setup, then opens a dialog or drives a card manager. The person extensions read
 * and write named entries in the shared extentionParams dictionary, and change it only when the
 * user confirms. The fingerprint and card-reader paths point the process working directory at a
 * subfolder beside this assembly and restore it in a finally block.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Reflection;
using System.IO;
using System.Security.Cryptography;
using ITV;
using System.Drawing;
using ExtentionLib.CardReaders;
using ExtentionLib.FingerprintsCapture;
using PersonExtentions;
using System.Windows.Forms;

namespace ExtentionLib
{
	/// <summary>
	/// Process-wide one-time setup that localizes the resource strings and turns on dump
	/// collection; every public entry point below calls Init before its own work.
	/// </summary>
	internal static class InitSingleton
	{
		internal static void Init()
		{
			if (!_inited)
			{
				ITV.LocalizationForm.UILocalizer.Get().LocalizeResource(typeof(Properties.Resources));
				DebugForm.Utility.EnableDumpCollector();
				// The flag is set only after both calls return, so if either one throws, the next
				// call retries the whole setup.
				_inited = true;
			}
		}

		private static bool _inited = false;
	}

	/// <summary>
	/// Supplies the property-grid text and the editing dialog for the single parameter named
	/// dorderix_ext.
	/// </summary>
	public class ParamExtentionMain : IDialogParamExtention, IParamExtention
	{
		public string ExtentionName
		{
			get { return "HikvisionParamExt"; }
		}

		public HashSet<string> SuiatableParamNames
		{
			get { return new HashSet<string>(new string[] { "dorderix_ext" }); }
		}

		public string CreateShortStringValue(string paramName, object paramCurrentValue)
		{
			InitSingleton.Init();

			if (paramName == "dorderix_ext")
			{
				// Any non-blank string counts as configured, while null, a non-string value or
				// whitespace shows the unconfigured label; for example "  " gives
				// PropGridUnconfigured.
				if (paramCurrentValue != null && paramCurrentValue is string && !String.IsNullOrWhiteSpace(paramCurrentValue as string))
				{
					return Properties.Resources.PropGridBrowse;
				}
				else
				{
					return Properties.Resources.PropGridUnconfigured;
				}
			}
			else
				return string.Empty;
		}

		public CustomExtDialogForm GetExtentionDialogForm(string paramName, object paramCurrentValue, ICoreConnector coreConnector)
		{
			InitSingleton.Init();

			if (paramName == "dorderix_ext")
			{
				// A null or non-string current value reaches the dialog as an empty string; any
				// other parameter name yields null, which means no dialog.
				return new ParamExtDialogForm(coreConnector, paramCurrentValue == null || !(paramCurrentValue is string) ? String.Empty : (string)paramCurrentValue);
			}
			else
				return null;
		}
	}

	public class FaceExtentionMain : IPersonExtention
	{
		public bool OnlyForExistedUsers
		{
			get { return false; }
		}

		public string VisibleName
		{
			get { return Properties.Resources.HikvisionFace; }
		}

		public HashSet<string> SuiatableReaders
		{
			get
			{
				return new HashSet<string>(new string[]{
					"HIKVISION_K1T605XF_DOOR",
					"HIKVISION_K1T606X_DOOR",
					"HIKVISION_K5603X_DOOR",
					"HIKVISION_K1T671X_DOOR",
					"HIKVISION_TERMINAL_DOOR"
				});
			}
		}

		public Image ExtentionImage
		{
			get { return Properties.Resources.ext_img_face; }
		}

		/// <summary>
		/// Session-status notification is requested for every reader type.
		/// </summary>
		public bool IsNotifySessionStatus(string readerType)
		{
			return true;
		}

		/// <summary>
		/// Returns true only when the dialog closes with OK; on any other result extentionParams is
		/// left untouched.
		/// </summary>
		public bool ProcessExtention(ExtentionData extentionData, ref Dictionary<string, object> extentionParams)
		{
			InitSingleton.Init();

			string val = null;
			// An absent or non-string dorderix_face entry reaches the form as null.
			if (extentionParams.ContainsKey("dorderix_face"))
			{
				val = extentionParams["dorderix_face"] as string;
			}

			var frm = new FaceCaptureForm(extentionData, val);
			if (frm.ShowDialog() == DialogResult.OK)
			{
				Image phot;
				// The returned face data replaces any previous dorderix_face entry.
				extentionParams["dorderix_face"] = frm.GetFaceData(out phot);
				// service_photo is written only when a photo came back, so an earlier photo
				// already in the dictionary survives otherwise.
				if (phot != null)
				{
					extentionParams["service_photo"] = phot;
				}

				return true;
			}

			return false;
		}
	}

	public class FingersExtentionMain : IPersonExtention
	{
		public bool OnlyForExistedUsers
		{
			get { return false; }
		}

		public string VisibleName
		{
			get { return Properties.Resources.HikvisionFingerprints; }
		}

		public HashSet<string> SuiatableReaders
		{
			get
			{
				return new HashSet<string>(new string[]{
					"HIKVISION_K1T605XF_DOOR",
					"HIKVISION_TERMINAL_DOOR",
					"HIKVISION_K1T606X_DOOR",
					"HIKVISION_K1T671X_DOOR",
					"DORDERIX_CR_K1F820_F"
				});
			}
		}

		public Image ExtentionImage
		{
			get { return Properties.Resources.ext_img_finger; }
		}

		public bool IsNotifySessionStatus(string readerType)
		{
			// Unlike the face extension, the answer depends on the reader type and comes from the
			// capturer.
			return FingerprintCapturer.CheckQuadeDorRequired(readerType);
		}

		public bool ProcessExtention(ExtentionData extentionData, ref Dictionary<string, object> extentionParams)
		{
			InitSingleton.Init();

			// The working directory is saved so that the finally block can restore it after any
			// return or exception.
			string pathCache = System.Environment.CurrentDirectory;
			try
			{
				// Capture runs with the working directory set to the subfolder next to this
				// assembly's file.
				System.Environment.CurrentDirectory = Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), "HikvisionACS");
				// The form is disposed before the capturer, and both are disposed before the
				// directory is restored.
				using (var capturer = FingerprintCapturer.Create(extentionData, extentionParams))
				{
					using (var frm = new FingerprintsCaptureForm())
					{
						// The dispatcher is bound to this form before the presenter is built
						// around it.
						GUIDispatcher.Initialize(frm);

						FPCPresenter presenter = new FPCPresenter(frm, capturer);

						// Fingerprint data is stored only when Run reports success; otherwise
						// control falls through to return false.
						if (presenter.Run())
						{
							extentionParams["dorderix_fingers"] = presenter.FingersData;
							return true;
						}
					}
				}
			}
			finally
			{
				System.Environment.CurrentDirectory = pathCache;
			}

            return false;
		}
	}

	public class CardGeneratorExtension : ICardManagerExtension
	{
		public string VisibleName
		{
			get { return Properties.Resources.CardGenUIExtName; }
		}

		public Image ExtentionImage
		{
			get { return Properties.Resources.Root; }
		}

		public HashSet<string> SuiatableReaders
		{
			get { return new HashSet<string>(new string[] { "HIKVISION_CARD_GEN" }); }
		}

		public bool RestrictNativeCardManagement
		{
			get { return false; }
		}

		/// <summary>
		/// Draws random 16-bit values and rejects 0 and 65535, so the result lies in 1..65534; for
		/// example, bytes 0x34,0x12 give 0x1234 = 4660 on a little-endian machine.
		/// </summary>
		private static ushort NextCodeSite(RandomNumberGenerator rnd)
		{
			byte[] buffer = new byte[2];
			ushort value;
			do
			{
				rnd.GetBytes(buffer);
				value = BitConverter.ToUInt16(buffer, 0);
			}
			while (value == 0 || value == 0xFFFF);
			return value;
		}

		public bool ProcessCardsManagementExtension(ExtentionData extensionData, ICardManager manager)
		{
			InitSingleton.Init();

			using (var rnd = RandomNumberGenerator.Create())
			{
				const int maxAttemptsCount = 100;

				// Tries up to 100 random codes, all with the fixed prefix "H", and stops at the
				// first success.
				for (int attempt = 0; attempt < maxAttemptsCount; ++attempt)
				{
					ushort codeSite = NextCodeSite(rnd);
					CardOperationResult ret = manager.AddCard("H", codeSite.ToString());

					if (ret.IsSuccess)
					{
						return true;
					}
					else
					{
						// Each listed error ends the run at once with its own message; any other
						// error reaches default, and the loop tries a new code.
						switch (ret.Error)
						{
							case CardOperationErrors.AccessDenied:
							case CardOperationErrors.ConnectionError:
							case CardOperationErrors.UnknownError:
								MessageBox.Show(Properties.Resources.CardGenUISysError, Properties.Resources.CardGenUIErrorCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
								return false;
							case CardOperationErrors.BadInputData:
								MessageBox.Show(Properties.Resources.CardGenUIFormat, Properties.Resources.CardGenUIErrorCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
								return false;
							case CardOperationErrors.CardLimitExceeded:
								MessageBox.Show(Properties.Resources.CardGenUILimit, Properties.Resources.CardGenUIErrorCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
								return false;
							case CardOperationErrors.NoRights:
								MessageBox.Show(Properties.Resources.CardGenUIRights, Properties.Resources.CardGenUIErrorCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
								return false;
							default:
								break;
						}
					}
				}
			}

			// Reached only after all 100 attempts failed with errors that are not listed in the
			// switch.
			MessageBox.Show(Properties.Resources.CardGenUITryLimit, Properties.Resources.CardGenUIErrorCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
			return false;
		}
	}

	public class CardReaderExtensionMain : ICardReaderExtention
	{
		const string CR_K1F100_D8E = "DORDERIX_CR_K1F100_D8E";

		public HashSet<string> SuiatableReaders
		{
			get { return new HashSet<string>(new string[] { CR_K1F100_D8E }); }
		}

		public bool IsCardWriter
		{
			get { return false; }
		}

		/// <summary>
		/// Returns the card data when the dialog ends with OK and null otherwise, with the working
		/// directory swapped and restored as in the fingerprint extension.
		/// </summary>
		public ReadCardData ProcessExtention(PersonExtentions.ExtentionData extentionData)
		{
			InitSingleton.Init();

			string pathCache = System.Environment.CurrentDirectory;
			try
			{
				System.Environment.CurrentDirectory = Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), "HikvisionACS");

				using (CardReaderDialog frm = new CardReaderDialog())
				{
					bool isOk = frm.ShowDialog(extentionData.CoreConnector) == DialogResult.OK;
					return isOk ? frm.CardData : null;
				}
			}
			finally
			{
				System.Environment.CurrentDirectory = pathCache;
			}
		}
	}
}
