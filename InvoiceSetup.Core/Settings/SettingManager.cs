/*
 * A lazily created singleton that reads InvoiceSetup.json from the executing assembly's directory
 * and turns it into SettingData. Failures come back as tuple members, not as thrown exceptions.
 */
using System;
using System.IO;
using System.Reflection;

namespace InvoiceSetup.Core.Settings
{
	public class SettingManager
	{
		const string settingFileName = "InvoiceSetup.json";

		internal string settingFilePath = null;
		static SettingManager instance = null;
		public static SettingManager Instance => instance = instance ?? new SettingManager();

		private SettingManager() 
		{
			var currentDir = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
			this.settingFilePath = Path.Combine(currentDir, SettingManager.settingFileName);
		}

		/// <summary>
		/// A read or parse error is passed through from LoadSettingFileData. An exception from the
		/// SettingData constructor is reported as false with that exception and null data.
		/// </summary>
		public (bool succeeded, Exception exception, SettingData data) LoadSettingData(string lcID = null, string primaryLCID = null)
		{
			var  (bResult, ex, setting) = LoadSettingFileData();

			if (bResult)
			{
				try
				{
					return (bResult, ex, new SettingData(setting, lcID, primaryLCID));
				}
				catch (Exception ex2)
				{
					return (false, ex2, null);
				}
			}
			else
			{
				return (bResult, ex, null);
			}
		}

		/// <summary>
		/// On success the exception is null; on failure the raw data is null.
		/// </summary>
		internal (bool succeeded, Exception exception, SettingRawData settingRawData) LoadSettingFileData()
		{
			SettingRawData settingFileData = null;
			Exception exRet = null;
			bool bResult = false;

			try
			{
				settingFileData = SettingRawData.Deserialize(settingFilePath);
				bResult = true;
			}
			catch (Exception ex)
			{
				exRet = ex;
			}

			return (bResult, exRet, settingFileData);
		}

	}
}
