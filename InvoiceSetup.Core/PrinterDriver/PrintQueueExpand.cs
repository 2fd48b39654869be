/*
 * Wraps a PrintQueue with its driver name, a device name supplied by the caller, and a classified
 * port. A port whose name starts with "USB" is kept as is. Any other port is looked up among the
 * WMI TCP/IP printer ports to get its host address, which is classed as an IP address when it is
 * four dotted decimal parts that each parse as a byte, and otherwise as a node name.
 */
using System.Management;
using System.Printing;
using System;
using System.Linq;
using System.Text.RegularExpressions;

namespace InvoiceSetup.Core.PrinterDriver
{
	public class PrintQueueExpand
	{
		public PrintQueue PrintQueue { get; }
		public string DriverName { get; }
		public string DeviceName { get; }
		public string PortEntity { get; }
		public PortTypes PortType { get; }

		public PrintQueueExpand(PrintQueue printQueue, string deviceName)
		{
			this.PrintQueue = printQueue;
			this.DeviceName = deviceName;
			this.DriverName = printQueue.QueueDriver.Name;

			var portName = printQueue.QueuePort.Name;
			if (IsUSBPort(portName))
			{
				this.PortEntity = portName;
				this.PortType = PortTypes.USB;
			}
			else
			{
				// If the port is not a TCP/IP port or the WMI query fails, PortEntity is null and
				// the type falls to NodeName.
				this.PortEntity = GetHostAddressFromPortName(portName);
				if (IsIPAddressString(this.PortEntity)) this.PortType = PortTypes.IPAddress;
				else this.PortType = PortTypes.NodeName;
			}
		}

		internal static bool IsUSBPort(string portName)
		{
			return portName?.StartsWith("USB", StringComparison.OrdinalIgnoreCase) ?? false;
		}

		internal static string GetHostAddressFromPortName(string portName)
		{
			try
			{
				using (var objPrintSearch = new ManagementObjectSearcher("SELECT * FROM Win32_TCPIPPrinterPort"))
				using (var queues = objPrintSearch.Get())
				foreach (ManagementObject queue in queues)
				{
					// Ports are matched by name, ignoring case; the first match supplies the host
					// address.
					if (string.Equals(queue["Name"].ToString(), portName, StringComparison.OrdinalIgnoreCase))
					{
						return queue["HostAddress"].ToString();
					}
				}
			}
			catch { }

			return null;
		}

		internal static bool IsIPAddressString(string str)
		{
			if (string.IsNullOrEmpty(str) || str.Length < 7 || str.Length > 15)
			{
				return false;
			}

			var result = false;

			try
			{
				var match = Regex.Match(str, @"^(\d+)\.(\d+)\.(\d+)\.(\d+)$");
				if (match.Success)
				{
					result = match.Groups.Cast<Group>().Where(e => !string.Equals(e.Value, str)).All(e => IsInByteRange(e.Value));
				}
			}
			catch { }

			return result;
		}

		internal static bool IsInByteRange(string block)
		{
			return byte.TryParse(block, out byte _);
		}

		public enum PortTypes
		{
			Undefined,
			NodeName,
			IPAddress,
			USB
		}

	}
}
