/*
 * Tests the desktop shortcut writer and the support-site services, each built from SettingData
 * that holds just a support URL. They check the shortcut file's exact bytes and its no-overwrite
 * rule, that Open refuses without a URL, and the escaping in ZALBEFENWebSiteService's URL.
 */
using System;
using System.IO;
using System.Text;
using InvoiceSetup.Core.Settings;
using InvoiceSetup.Core.Shortcut;
using InvoiceSetup.Core.SupportSite;
using Xunit;

namespace InvoiceSetup.Tests
{
    public class DesktopAndWebSiteTests
    {
        /// <summary>
        /// Only the support URL is set on the raw data.
        /// </summary>
        static SettingData SettingDataWithUrl(string url)
        {
            var raw = new SettingRawData { SupportWebsiteURL = url };
            return new SettingData(raw, "0411", "0011");
        }

        [Fact]
        public void CreateDesktopShortcut_WritesUrlFileInShiftJis_AndLeavesAnExistingOne()
        {
            var desktop = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(desktop);
            var oldDesktop = Environment.GetEnvironmentVariable("XDG_DESKTOP_DIR");
            // On Unix, .NET takes the desktop folder from XDG_DESKTOP_DIR, so the shortcut is
            // written to the temp folder; the finally block puts the old value back.
            Environment.SetEnvironmentVariable("XDG_DESKTOP_DIR", desktop);
            try
            {
                // Stops the test if the variable was ignored, before anything can reach the real
                // desktop.
                Assert.Equal(desktop, Environment.GetFolderPath(Environment.SpecialFolder.Desktop));
                var url = "https://support.example/ja/サポート";

                Assert.True(new CreateShortcutService(SettingDataWithUrl(url)).CreateDesktopShortcut("請求書サポート"));

                var path = Path.Combine(desktop, "請求書サポート.url");
                // These are the exact Shift-JIS bytes of both lines, each ending in the platform
                // newline, so the Japanese characters in the URL are compared byte for byte.
                var expected = Encoding.GetEncoding("shift_jis").GetBytes("[InternetShortcut]" + Environment.NewLine + "URL=" + url + Environment.NewLine);
                Assert.Equal(expected, File.ReadAllBytes(path));

                // The call still returns true with another URL, but the existing file must keep
                // the first URL's bytes.
                Assert.True(new CreateShortcutService(SettingDataWithUrl("https://other.example/")).CreateDesktopShortcut("請求書サポート"));
                Assert.Equal(expected, File.ReadAllBytes(path));
            }
            finally
            {
                Environment.SetEnvironmentVariable("XDG_DESKTOP_DIR", oldDesktop);
                Directory.Delete(desktop, true);
            }
        }

        [Fact]
        public void SupportWebSiteService_WithoutUrl_DoesNotOpen()
        {
            Assert.False(new SupportWebSiteService(SettingData.CreateDefaultSettingData()).Open());
            Assert.False(new SupportWebSiteService(SettingDataWithUrl("")).Open());
        }

        [Fact]
        public void VendorRedirectUrl_CarriesTypeEscapedDeviceAndAlias()
        {
            // The space in the queue name must be escaped as %20.
            Assert.Equal("http://update.vendor.example/device/redirect.aspx?redirecttype=6&device=Invoice%20Printer%2001&alias=c6d4",
                ZALBEFENWebSiteService.CreateUrl("Invoice Printer 01"));
        }
    }
}
