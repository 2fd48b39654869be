/*
 * Installs a printer driver package through Windows Installer, removes installed products that
 * share the package's upgrade code, and deletes a print queue that matches a driver and port. The
 * package path must exist when the manager is built, and the SettingData given then supplies the
 * driver lists for every queue lookup through PrintQueueManager. InstallDriverMsi takes a snapshot
 * of the supported queues, runs the install on a worker thread, and then polls for a queue that is
 * new and uses the requested driver.
 */
using InvoiceSetup.Core.Settings;
using InvoiceSetup.ExtLib.Installer;
using InvoiceSetup.PrinterDriverControl;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;

namespace InvoiceSetup.Core.PrinterDriver
{
	public class InvoiceDriverManager
	{
		internal static class NativeMethods
		{
			public const Int32 ERROR_SUCCESS = 0;
		}
		
		/// <summary>
		/// Arguments fill the placeholders in order: driverName, queueName, nodeName, ipAddress,
		/// usbPort, isDefaultPrinter, deviceName. The bool is formatted as "True" or "False".
		/// </summary>
		const string DRIVER_MSI_ARGUMENTS = "DRIVERNAME=\"{0}\" PRINTERNAME=\"{1}\" PORTNAME=\"{2}\" IPADDRESS=\"{3}\" USBPORT=\"{4}\" ISDEFAULTPRINTER=\"{5}\" DEVICENAME=\"{6}\"";
		/// <summary>
		/// The delay runs after each failed poll, including the last, so a queue that never appears
		/// costs 20 × 500 ms = 10 seconds before InstallDriverMsi gives up.
		/// </summary>
		const int RETRY_LOOP_COUNT = 20;
		const int DELAY_TIME_MILLISECONDS = 500;

		string msiFilePath;
		SettingData settingData;

		public InvoiceDriverManager(string msiFilePath, SettingData settingData)
		{
			if(File.Exists(msiFilePath) == false) throw new ArgumentException("msiFile not exists.");
			if(settingData == null) throw new ArgumentNullException("settingData must not be null.");

			this.msiFilePath = msiFilePath;
			this.settingData = settingData;
		}

		/// <summary>
		/// Picks the first supported queue whose driver name matches and whose port entity equals
		/// the argument for its port type: ipAddress for IP ports, nodeName for node-name ports,
		/// usbPort for USB ports. Returns true when nothing matches, because there is nothing to
		/// delete.
		/// </summary>
		public async Task<bool> DeletePrintQueueWithMatchingConditions(string driverName, string nodeName, string ipAddress, string usbPort)
		{
			var deleteQueue = PrintQueueManager.GetSupportedPrintQueues(settingData.StandardDriversData, settingData.InvoiceDriversData).FirstOrDefault(e =>
			{
				if (string.Equals(e.PrintQueue.QueueDriver.Name, driverName, StringComparison.OrdinalIgnoreCase) == false) return false;

				switch (e.PortType)
				{
					case PrintQueueExpand.PortTypes.IPAddress:
						return string.Equals(e.PortEntity, ipAddress, StringComparison.OrdinalIgnoreCase);
					case PrintQueueExpand.PortTypes.NodeName:
						return string.Equals(e.PortEntity, nodeName, StringComparison.OrdinalIgnoreCase);
					case PrintQueueExpand.PortTypes.USB:
						return string.Equals(e.PortEntity, usbPort, StringComparison.OrdinalIgnoreCase);
				}

				// Undefined port types never match.
				return false;
			});

			if (deleteQueue != null)
			{
				return await PrintDriverService.DeletePrintQueue(deleteQueue.PrintQueue.Name);
			}

			return true;
		}

		public async Task<bool> UninstallRelatedMsiIfInstalled()
		{
			// Null when the package file is missing; a null or empty code skips the uninstall and
			// reports success.
			var upgradeCode = GetMsiFileUpgradeCode(msiFilePath);
			if (string.IsNullOrEmpty(upgradeCode) == false)
			{
				var productCodes = GetRelatedProducts(upgradeCode);
				if (productCodes == null) return true;

				// The uninstalls block, so they run on a worker thread with no installer UI.
				return await Task.Run(() =>
				{
					bool bResult = true;
					foreach(var productCode in productCodes)
					{
						// Every product is uninstalled even after a failure; the result is false
						// if any one of them failed.
						bResult = WindowsInstaller.Uninstall(productCode, WindowsInstaller.INSTALLUILEVEL.INSTALLUILEVEL_NONE) == NativeMethods.ERROR_SUCCESS && bResult;
					}

					return bResult;
				});
			}

			return true;
		}

		public async Task<(bool result, PrintQueueExpand queue)> InstallDriverMsi(string driverName, string queueName, string nodeName, string ipAddress, string usbPort, string deviceName, bool isDefaultPrinter = false)
		{
			// GetSupportedPrintQueues returns a filled list, so this snapshot keeps the queues
			// that existed before the install, even while the loop below queries again.
			var beforeQueues = PrintQueueManager.GetSupportedPrintQueues(settingData.StandardDriversData, settingData.InvoiceDriversData);

			// The installer shows only a basic progress UI with no cancel button; the queue search
			// runs only if it returns ERROR_SUCCESS.
			var ret = await Task.Run(() => WindowsInstaller.Install(msiFilePath, string.Format(DRIVER_MSI_ARGUMENTS, driverName, queueName, nodeName, ipAddress, usbPort, isDefaultPrinter, deviceName), WindowsInstaller.INSTALLUILEVEL.INSTALLUILEVEL_BASIC | WindowsInstaller.INSTALLUILEVEL.INSTALLUILEVEL_HIDECANCEL | WindowsInstaller.INSTALLUILEVEL.INSTALLUILEVEL_PROGRESSONLY));

			PrintQueueExpand addedQueue = null;
			if (ret == NativeMethods.ERROR_SUCCESS)
			{
				for (var count = RETRY_LOOP_COUNT; count > 0; --count)
				{
					// Queues present before the install are excluded by queue name, so only a queue
					// the package added counts.
					var addedMyDriverQueue = PrintQueueManager.GetSupportedPrintQueues(settingData.StandardDriversData, settingData.InvoiceDriversData)
						.Where(e => beforeQueues.Any(b => string.Equals(b.PrintQueue.Name, e.PrintQueue.Name, StringComparison.OrdinalIgnoreCase)) == false)
						.FirstOrDefault(e => string.Equals(e.PrintQueue.QueueDriver.Name, driverName, StringComparison.OrdinalIgnoreCase));
					if (addedMyDriverQueue != null)
					{
						addedQueue = addedMyDriverQueue;

						break;
					}

					await Task.Delay(DELAY_TIME_MILLISECONDS);
				}

			}
			// False when the install failed or no new queue with this driver appeared within the
			// polling window.
			return (addedQueue != null, addedQueue);
		}
	
		internal static string GetMsiFileUpgradeCode(string filePath)
		{
			if (File.Exists(filePath) == false) return null;
			return WindowsInstaller.GetPackageInfo(filePath, "UpgradeCode");
		}

		/// <summary>
		/// An empty code yields an empty list rather than calling the installer.
		/// </summary>
		internal static IEnumerable<string> GetRelatedProducts(string upgradeCode)
		{
			if (string.IsNullOrEmpty(upgradeCode)) return new List<string>();
			return WindowsInstaller.EnumRelatedProducts(upgradeCode);
		}
	}
}
