/*
 * Builds runtime settings from deserialized raw data. Standard driver entries are copied as they
 * are. Invoice driver entries are kept only when they match the given or current locale, and their
 * relative paths are resolved against the executing assembly's directory. CreateDefaultSettingData
 * uses the private constructor to give empty driver lists and a null support URL.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Globalization;
using System.IO;

namespace InvoiceSetup.Core.Settings
{
	public class SettingData
	{
		public IEnumerable<StandardDriverData> StandardDriversData { get; private set; }
		public IEnumerable<InvoiceDriverData> InvoiceDriversData { get; private set; }

		public string SupportWebsiteURL { get; internal set; }

		private SettingData()
		{
		}

		public SettingData(SettingRawData settingRawData, string lcID = null, string primaryLCID = null)
			:this()
		{
			if(settingRawData == null)
				throw new ArgumentNullException("settingRawData must not be null.");

			StandardDriversData = new List<StandardDriverData>( settingRawData.StandardDriversData.StandardDriverDataList.Select(e => new StandardDriverData(e.DriverName, e.DeviceName)));

			if (string.IsNullOrEmpty(lcID))
			{
				// Four lowercase hex digits; for example, LCID 1033 becomes "0409".
				lcID = CultureInfo.CurrentCulture.LCID.ToString("x4");
			}
			if (string.IsNullOrEmpty(primaryLCID))
			{
				// Masking with 0x3FF keeps the primary language bits: 0x0409 & 0x3FF = 0x09,
				// giving "0009".
				primaryLCID = (CultureInfo.CurrentCulture.LCID & 0x3FF).ToString("x4");
			}

			InvoiceDriversData = LoadInvoiceDriversData(settingRawData.InvoiceDriversData, lcID, primaryLCID);

			SupportWebsiteURL = settingRawData.SupportWebsiteURL;
		}

		public static SettingData CreateDefaultSettingData()
		{
			return new SettingData() { StandardDriversData = new List<StandardDriverData>(), InvoiceDriversData = new List<InvoiceDriverData>() };
		}

		static IEnumerable<InvoiceDriverData> LoadInvoiceDriversData(SettingRawData.InvoiceDriversSettingRawData settingFileData, string lcID, string primaryLCID)
		{
			var invoiceDriversData = new List<InvoiceDriverData>();

			foreach (var e in settingFileData.InvoiceDriverDataList)
			{
				// An entry qualifies when either its full LCID or its primary LCID matches,
				// ignoring case. Order and duplicates from the file are kept. Both keys here are
				// always non-empty, so entries with null keys never match.
				if (string.Equals(lcID, e.LCID, StringComparison.OrdinalIgnoreCase) || 
					string.Equals(primaryLCID, e.PrimaryLCID, StringComparison.OrdinalIgnoreCase))
				{
					invoiceDriversData.Add(new InvoiceDriverData(e.DriverPackagePath, e.DriverName, e.PaperSizeName, e.QueueNameFormat, e.PaperImagePath, e.PaperThumbnailPath));
				}
			}

			return invoiceDriversData;
		}


		public class StandardDriverData
		{
			public string DriverName { get; }
			public string DeviceName { get; }

			public StandardDriverData(string driverName, string deviceName)
			{
				this.DriverName = driverName;
				this.DeviceName = deviceName;
			}
		}

		/// <summary>
		/// DriverPackagePath, PaperImagePath and PaperThumbnailPath hold resolved paths rather than
		/// the raw values from the file.
		/// </summary>
		public class InvoiceDriverData
		{
			public string DriverPackagePath { get; }
			public string DriverName { get; }
			public string PaperSizeName { get; set; }
			public string QueueNameFormat { get; set; }
			public string PaperImagePath { get; set; }
			public string PaperThumbnailPath { get; set; }


			public InvoiceDriverData(string driverPackagePath, string driverName, string paperSizeName, string queueNameFormat, string paperImagePath, string paperThumbnailPath)
			{
				// Path.Combine returns a rooted second argument unchanged, so absolute paths in
				// the settings are kept as given.
				var root = Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location);

				this.DriverPackagePath = Path.Combine(root, driverPackagePath);
				this.DriverName = driverName;

				this.PaperSizeName = paperSizeName;
				this.QueueNameFormat = queueNameFormat;
				this.PaperImagePath = Path.Combine(root, paperImagePath);
				this.PaperThumbnailPath = Path.Combine(root, paperThumbnailPath);
			}
		}
	}
}
