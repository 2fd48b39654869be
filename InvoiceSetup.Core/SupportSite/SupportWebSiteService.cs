/*
 * Opens the support website URL from the settings with Process.Start. Returns false when the URL
 * is null or empty, or when launching throws.
 */
using System;
using System.Diagnostics;
using InvoiceSetup.Core.Settings;

namespace InvoiceSetup.Core.SupportSite
{
	public class SupportWebSiteService
	{
		SettingData SettingData { get; }

		public string SupportWebsiteUrl => this.SettingData.SupportWebsiteURL;

		public SupportWebSiteService(SettingData settingData) 
		{
			this.SettingData = settingData ?? throw new ArgumentNullException("settingData must not be null");
		}

		public bool Open()
		{
			bool result = false;
			try
			{
				if (!string.IsNullOrEmpty(SupportWebsiteUrl))
				{
					Process.Start(SupportWebsiteUrl);
					result = true;
				}
			}
			catch { }

			return result;
		}
	}
}
