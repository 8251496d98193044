/*
 * Routes load, save and exit requests for nine settings editors to the shared
 * SharpUtils.MsgWrapperExtensionControl helpers; each entry takes a string parameter and returns
 * an int. Each editor has its own static field. Every Load, Save and Exit entry for that editor
 * passes the same field by reference, so whatever the helper stores there persists between calls
 * and is what later Save and Exit calls receive. Load entries first run the UI localizer over the
 * project's resources and then hand the parameter on. Save and Exit entries ignore their
 * parameter. Because the state is static, there is one slot per editor for the whole process.
 */
using System;

namespace PropWrapper
{
	static class AmPropWrapper
	{
		/// <summary>
		/// Each field starts as null and is only passed by ref into the helper methods, so those
		/// helpers are the only place it can be assigned. Every Load/Save/Exit triple uses its own
		/// field; a field shared by two editors' entries would mix their state.
		/// </summary>
		static LevelsTreeControl					_levelsTreeControl = null;
		static TimeZonesTreeControl					_timeZonesTreeControl = null;
		static CardsSettingsControl					_cardsSettingsControl = null;
		static PINCodeSettingsControl				_pinCodeSettingsControl = null;
		static ExtraSettingsControl					_extraSettingsControl = null;
		static CamsSettingsControl					_camsSettingsControl = null;
		static ReadersSettingsControl				_readersSettingsControl = null;
		/// <summary>
		/// Both person-field editors use the same control type but separate fields, so the first
		/// and second sets keep independent instances. Swapping the fields in any one of the six
		/// First/Second methods would make that call act on the other set's control.
		/// </summary>
		static PersonFieldsControl					_personFieldsFirstControl = null;
		static PersonFieldsControl					_personFieldsSecondControl = null;
		
		[STAThread]
		internal static int LoadLevelsTree(string param)			
		{	
			// Localization runs on every Load call, before the helper receives the parameter, so
			// the resource strings are localized by the time the helper uses them; Save and Exit
			// skip this step.
			ITV.LocalizationForm.UILocalizer.Get().LocalizeResource(typeof(Properties.Resources));
			// The raw param string is passed straight through, and the helper's int result is
			// returned unchanged to the caller.
			return SharpUtils.MsgWrapperExtensionControl.LoadMsgSettings<LevelsTreeControl>(ref _levelsTreeControl, param);
		}

		[STAThread]
		internal static int SaveLevelsTree(string param)
		{
			// The param argument is unused here; only the cached field reaches the helper.
			return SharpUtils.MsgWrapperExtensionControl.Save<LevelsTreeControl>(ref _levelsTreeControl);
		}

		[STAThread]
		internal static int ExitLevelsTree(string param)
		{
			return SharpUtils.MsgWrapperExtensionControl.Exit<LevelsTreeControl>(ref _levelsTreeControl);
		}

		[STAThread]
		internal static int LoadTimeZonesTree(string param)			
		{
			ITV.LocalizationForm.UILocalizer.Get().LocalizeResource(typeof(Properties.Resources));
			return SharpUtils.MsgWrapperExtensionControl.LoadMsgSettings<TimeZonesTreeControl>(ref _timeZonesTreeControl, param);
		}

		[STAThread]
		internal static int SaveTimeZonesTree(string param)
		{
			return SharpUtils.MsgWrapperExtensionControl.Save<TimeZonesTreeControl>(ref _timeZonesTreeControl);
		}

		[STAThread]
		internal static int ExitTimeZonesTree(string param)
		{
			return SharpUtils.MsgWrapperExtensionControl.Exit<TimeZonesTreeControl>(ref _timeZonesTreeControl);
		}

		[STAThread]
		internal static int LoadCardsSettings(string param)			
		{	
			ITV.LocalizationForm.UILocalizer.Get().LocalizeResource(typeof(Properties.Resources));
			return SharpUtils.MsgWrapperExtensionControl.LoadMsgSettings<CardsSettingsControl>(ref _cardsSettingsControl, param);
		}

		[STAThread]
		internal static int SaveCardsSettings(string param)
		{
			return SharpUtils.MsgWrapperExtensionControl.Save<CardsSettingsControl>(ref _cardsSettingsControl);
		}

		[STAThread]
		internal static int ExitCardsSettings(string param)
		{
			return SharpUtils.MsgWrapperExtensionControl.Exit<CardsSettingsControl>(ref _cardsSettingsControl);
		}

		[STAThread]
		internal static int LoadPINCodeSettings(string param)			
		{	
			ITV.LocalizationForm.UILocalizer.Get().LocalizeResource(typeof(Properties.Resources));
			return SharpUtils.MsgWrapperExtensionControl.LoadMsgSettings<PINCodeSettingsControl>(ref _pinCodeSettingsControl, param);
		}

		[STAThread]
		internal static int SavePINCodeSettings(string param)
		{
			return SharpUtils.MsgWrapperExtensionControl.Save<PINCodeSettingsControl>(ref _pinCodeSettingsControl);
		}

		[STAThread]
		internal static int ExitPINCodeSettings(string param)
		{
			return SharpUtils.MsgWrapperExtensionControl.Exit<PINCodeSettingsControl>(ref _pinCodeSettingsControl);
		}

		[STAThread]
		internal static int LoadExtraSettings(string param)			
		{	
			ITV.LocalizationForm.UILocalizer.Get().LocalizeResource(typeof(Properties.Resources));
			return SharpUtils.MsgWrapperExtensionControl.LoadMsgSettings<ExtraSettingsControl>(ref _extraSettingsControl, param);
		}

		[STAThread]
		internal static int SaveExtraSettings(string param)
		{
			return SharpUtils.MsgWrapperExtensionControl.Save<ExtraSettingsControl>(ref _extraSettingsControl);
		}

		[STAThread]
		internal static int ExitExtraSettings(string param)
		{
			return SharpUtils.MsgWrapperExtensionControl.Exit<ExtraSettingsControl>(ref _extraSettingsControl);
		}

		[STAThread]
		internal static int LoadCamsSettings(string param)			
		{	
			ITV.LocalizationForm.UILocalizer.Get().LocalizeResource(typeof(Properties.Resources));
			return SharpUtils.MsgWrapperExtensionControl.LoadMsgSettings<CamsSettingsControl>(ref _camsSettingsControl, param);
		}

		[STAThread]
		internal static int SaveCamsSettings(string param)
		{
			return SharpUtils.MsgWrapperExtensionControl.Save<CamsSettingsControl>(ref _camsSettingsControl);
		}

		[STAThread]
		internal static int ExitCamsSettings(string param)
		{
			return SharpUtils.MsgWrapperExtensionControl.Exit<CamsSettingsControl>(ref _camsSettingsControl);
		}

		[STAThread]
		internal static int LoadReadersSettings(string param)			
		{	
			ITV.LocalizationForm.UILocalizer.Get().LocalizeResource(typeof(Properties.Resources));
			return SharpUtils.MsgWrapperExtensionControl.LoadMsgSettings<ReadersSettingsControl>(ref _readersSettingsControl, param);
		}

		[STAThread]
		internal static int SaveReadersSettings(string param)
		{
			return SharpUtils.MsgWrapperExtensionControl.Save<ReadersSettingsControl>(ref _readersSettingsControl);
		}

		[STAThread]
		internal static int ExitReadersSettings(string param)
		{
			return SharpUtils.MsgWrapperExtensionControl.Exit<ReadersSettingsControl>(ref _readersSettingsControl);
		}
				
		[STAThread]
		internal static int LoadFieldsFirstSettings(string param)			
		{	
			ITV.LocalizationForm.UILocalizer.Get().LocalizeResource(typeof(Properties.Resources));
			return SharpUtils.MsgWrapperExtensionControl.LoadMsgSettings<PersonFieldsControl>(ref _personFieldsFirstControl, param);
		}

		[STAThread]
		internal static int SaveFieldsFirstSettings(string param)
		{
			return SharpUtils.MsgWrapperExtensionControl.Save<PersonFieldsControl>(ref _personFieldsFirstControl);
		}

		[STAThread]
		internal static int ExitFieldsFirstSettings(string param)
		{
			return SharpUtils.MsgWrapperExtensionControl.Exit<PersonFieldsControl>(ref _personFieldsFirstControl);
		}

		[STAThread]
		internal static int LoadFieldsSecondSettings(string param)			
		{	
			ITV.LocalizationForm.UILocalizer.Get().LocalizeResource(typeof(Properties.Resources));
			// Bound to _personFieldsSecondControl rather than the first field, so the second set
			// loads into its own slot.
			return SharpUtils.MsgWrapperExtensionControl.LoadMsgSettings<PersonFieldsControl>(ref _personFieldsSecondControl, param);
		}

		[STAThread]
		internal static int SaveFieldsSecondSettings(string param)
		{
			return SharpUtils.MsgWrapperExtensionControl.Save<PersonFieldsControl>(ref _personFieldsSecondControl);
		}

		[STAThread]
		internal static int ExitFieldsSecondSettings(string param)
		{
			// Exit for the second person-fields set; like every Exit entry, it passes only the
			// field and returns the helper's result.
			return SharpUtils.MsgWrapperExtensionControl.Exit<PersonFieldsControl>(ref _personFieldsSecondControl);
		}
	}
}
