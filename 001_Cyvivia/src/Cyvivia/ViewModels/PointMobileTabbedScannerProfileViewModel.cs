using Symbology_Shared.PointMobile;
using System;
using System.Windows.Input;

namespace Cyvivia.ViewModels {

	/// <summary>
	/// Represent a combined virtual profile for both Zebra and Honeywell. 
	/// </summary>
	internal class PointMobileTabbedScannerProfileViewModel : ViewModelBase
	{

		#region private/protected variable
		// Reference to Tabbed scanner settings 
		private PointMobileScannerSettingsAll _setting;


		// Zebra Settings
		private PointMobileScannerProfileViewModel_Zebra _zebra;

		// Honeywell Settings
		private PointMobileScannerProfileViewModel_Honeywell _honeywell;
		#endregion

		#region Constructor/destructor
		/// <summary>
		/// Require a reference of Tabbed scanner settings.
		/// </summary>
		/// <param name="setting">a shared instance of all Zebra and Honeywell settings</param>
		public PointMobileTabbedScannerProfileViewModel(PointMobileScannerSettingsAll setting) {
			// Both vendor view models are built from this shared instance, so a null instance is
			// rejected before any of them exists.
			if (setting == null) {
				throw new ArgumentNullException();
			}
			_setting = setting;
			Zebra = new PointMobileScannerProfileViewModel_Zebra(setting.PointMobileScannerSettings_Zebra);
			Honeywell = new PointMobileScannerProfileViewModel_Honeywell(setting.PointMobileScannerSettings_Honeywell);
			// Reads the _zebra field directly, so it must come after the Zebra assignment above or
			// the command lookup would hit null.
			DisableAllBarcodeCommand_Zebra = _zebra.DisableAllBarcodeCommand;
			DisableAllBarcodeCommand_Honeywell = Honeywell.DisableAllBarcodeCommand;
		}
		#endregion

		#region public members
		/// <summary>
		/// Contain all Zebra Decoders allowed.
		/// </summary>
		public PointMobileScannerProfileViewModel_Zebra Zebra
		{
			get
			{
				return _zebra;
			}
			set
			{
				_zebra = value;
			}
		}
		public PointMobileScannerProfileViewModel_Honeywell Honeywell
		{
			get
			{
				return _honeywell;
			}
			set
			{
				_honeywell = value;
			}
		}

		/// <summary>
		/// These are captured once in the constructor; assigning a new Zebra or Honeywell view
		/// model later does not update them.
		/// </summary>
		public ICommand DisableAllBarcodeCommand_Zebra { get; set; }
		public ICommand DisableAllBarcodeCommand_Honeywell { get; set; }
		#endregion

	}
}
