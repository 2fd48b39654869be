/*
 * Writes a desktop Internet shortcut (a .url file) that points at the support website URL from the
 * settings, encoded as Shift_JIS. An existing shortcut counts as success and is left untouched.
 * Any error while writing yields false.
 */
using System;
using System.IO;
using System.Text;
using InvoiceSetup.Core.Settings;
using InvoiceSetup.Core.SupportSite;

namespace InvoiceSetup.Core.Shortcut
{
	public class CreateShortcutService
	{
		public SettingData SettingData { get; }

		public CreateShortcutService(SettingData settingData)
		{
			this.SettingData = settingData ?? throw new ArgumentNullException("settingData must not be null");
		}

		public bool CreateDesktopShortcut(string shortcutName)
		{
			string desktop = Environment.GetFolderPath(Environment.SpecialFolder.Desktop);
			string shortcutFilePath = Path.Combine(desktop, shortcutName + ".url");

			// Only the file's presence is checked; an existing file's target is not compared.
			if (File.Exists(shortcutFilePath)) return true;
		
			bool result = false;
			try
			{
				var service = new SupportWebSiteService(SettingData);
				var encoding = Encoding.GetEncoding("shift_jis");
				using (var writer = new StreamWriter(shortcutFilePath, false, encoding))
				{
					writer.WriteLine("[InternetShortcut]");
					// A null or empty URL still produces a file with an empty "URL=" line.
					writer.WriteLine("URL=" + service.SupportWebsiteUrl);
				}
				result = true;
			}
			catch(Exception)
			{
			}
		
			return result;
		}
	}
}
