/*
 * Lists local print queues and drops those on WSD ports, on LPTn: and COMn: style ports, and on
 * FILE:. It then keeps the queues whose driver name matches a configured standard or invoice
 * driver, ignoring case. Standard queues take their device name from the settings. Invoice queues
 * read theirs from the queue's "DeviceName" printer data value, which SetDeviceName writes. A
 * queue that matches both lists appears twice, the standard entry first.
 */
using InvoiceSetup.Core.Settings;
using InvoiceSetup.PrinterDriverControl;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Printing;

namespace InvoiceSetup.Core.PrinterDriver
{
	public class PrintQueueManager
	{
		const string VALUENAME_DEVICENAME = "DeviceName";

		public static IEnumerable<PrintQueueExpand> GetSupportedPrintQueues(IEnumerable<SettingData.StandardDriverData> standardDriversData, IEnumerable<SettingData.InvoiceDriverData> invoiceDriversData)
		{
			var printQueues = PrintDriverService.GetPrintQueues().Where(e => e.QueuePort.Name.StartsWith("WSD", StringComparison.OrdinalIgnoreCase) == false);
			// A port is dropped only when it both starts with LPT and ends with a colon. For
			// example, "LPT1:" is removed but "LPT_custom" stays; COM ports are treated the same
			// way.
			printQueues = printQueues.Where(e => e.QueuePort.Name.StartsWith("LPT", StringComparison.OrdinalIgnoreCase) == false || e.QueuePort.Name.EndsWith(":") == false);
			printQueues = printQueues.Where(e => e.QueuePort.Name.StartsWith("COM", StringComparison.OrdinalIgnoreCase) == false || e.QueuePort.Name.EndsWith(":") == false);
			printQueues = printQueues.Where(e => string.Equals(e.QueuePort.Name, "FILE:", StringComparison.OrdinalIgnoreCase) == false);

			// Materializing the list runs the lazy filters and the printer-data reads once, so
			// callers get a fixed snapshot.
			return new List<PrintQueueExpand>(
				SelectStandardPrintQueues(printQueues, standardDriversData)
				.Concat(SelectInvoicePrintQueues(printQueues, invoiceDriversData)));
		}

		public static bool SetDeviceName(string queueName, string deviceName)
		{
			return PrintDriverService.SetPrinterData(queueName, VALUENAME_DEVICENAME, deviceName);
		}

		static IEnumerable<PrintQueueExpand> SelectStandardPrintQueues(IEnumerable<PrintQueue> printQueues, IEnumerable<SettingData.StandardDriverData> standardDriversData)
		{
			foreach (var queue in printQueues)
			{
				// When several entries share a driver name, the first one supplies the device
				// name.
				var standardDriverData = standardDriversData.FirstOrDefault(e => string.Equals(e.DriverName, queue.QueueDriver.Name, StringComparison.OrdinalIgnoreCase));

				if (standardDriverData != null)
				{
					yield return new PrintQueueExpand(queue, standardDriverData.DeviceName);
				}
			}
		}

		static IEnumerable<PrintQueueExpand> SelectInvoicePrintQueues(IEnumerable<PrintQueue> printQueues, IEnumerable<SettingData.InvoiceDriverData> invoiceDriversData)
		{
			foreach (var queue in printQueues)
			{
				var invoiceDriverData = invoiceDriversData.FirstOrDefault(e => string.Equals(e.DriverName, queue.QueueDriver.Name, StringComparison.OrdinalIgnoreCase));

				if (invoiceDriverData != null)
				{
					yield return new PrintQueueExpand(queue, PrintDriverService.GetPrinterData(queue.Name, VALUENAME_DEVICENAME));
				}
			}
		}
	}
}
