/*
 * Manages local Windows print queues and printer drivers through System.Printing, the winspool
 * spooler API and two vendor native libraries. Queues are listed with LocalPrintServer and checked
 * by name. A queue is deleted by handing a formatted command line to a native UI routine, then
 * polling the queue list until the name disappears. Queues can also be deleted in bulk by driver
 * name. Driver removal and per-queue string values (read and written through printer handles) are
 * handled separately, and each of these operations reports failure as false or an empty string
 * rather than throwing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Printing;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading.Tasks;

namespace InvoiceSetup.PrinterDriverControl
{
    public class PrintDriverService
    {
        /// <summary>
        /// Format template for the native UI command; {0} is replaced by the queue name, which ends
        /// up inside double quotes.
        /// </summary>
        private const string PRINT_UI_ENTRY_COMMAND_DELETE_QUEUE = @"/dl /n ""{0}""";
        /// <summary>
        /// With the delay below, polling gives up after 20 checks spaced 500 ms apart, roughly 10
        /// seconds in all.
        /// </summary>
        private const int RETRY_LOOP_COUNT = 20;
        private const int DELAY_TIME_MILLISECONDS = 500;

        /// <summary>
        /// Lists local queues only. A null result from the server is replaced by an empty list, and
        /// callers dispose of the returned queues.
        /// </summary>
        public static IEnumerable<PrintQueue> GetPrintQueues()
        {
            var enumerationFlags = new[] { EnumeratedPrintQueueTypes.Local };
            using (var printServer = new LocalPrintServer())
            {
                var queues = printServer.GetPrintQueues(enumerationFlags);
                if (queues != null)
                    return queues;

                return new List<PrintQueue>();
            }
        }

        public static bool PrintQueueExists(string queueName)
        {
            var queues = PrintDriverService.GetPrintQueues();
            if (queues == null)
                return false;

            // Queue names are compared without regard to case. The queues are disposed after the
            // check, since deletion polls this repeatedly.
            var exists = queues.Any(c => string.Equals(c.Name, queueName, StringComparison.OrdinalIgnoreCase));
            foreach (var queue in queues)
                queue.Dispose();

            return exists;
        }

        /// <summary>
        /// Returns true at once if the queue is already absent. The native command can return
        /// before the spooler drops the queue, so success means the name stopped appearing during
        /// polling. The result is false if the command reports failure or the queue is still listed
        /// after every retry.
        /// </summary>
        public static async Task<bool> DeletePrintQueue(string queueName)
        {
            var succeed = false;

            if (!PrintDriverService.PrintQueueExists(queueName))
                return true;

            var result = NativeMethods.BrmfPrintUI(string.Format(PrintDriverService.PRINT_UI_ENTRY_COMMAND_DELETE_QUEUE, queueName));
            if (result)
            {
                for (int retryCount = RETRY_LOOP_COUNT; retryCount > 0; retryCount--)
                {
                    if (PrintDriverService.PrintQueueExists(queueName) == false)
                    {
                        succeed = true;
                        break;
                    }

                    await Task.Delay(PrintDriverService.DELAY_TIME_MILLISECONDS);
                }
            }

            return succeed;
        }

        /// <summary>
        /// Matches the driver name without regard to case and deletes each matching queue in turn.
        /// It keeps going after a failure, returns false if any deletion failed, and returns true
        /// when nothing matches.
        /// </summary>
        public static async Task<bool> DeletePrintQueueOfDriverName(string driverName)
        {
            var queues = PrintDriverService.GetPrintQueues().Where(c => string.Equals(c.QueueDriver.Name, driverName, StringComparison.OrdinalIgnoreCase));
            if (queues == null || queues.Count() == 0)
                return true;

            var prevSucceed = true;
            foreach (var queue in queues)
            {
                if (!await DeletePrintQueue(queue.Name))
                    prevSucceed = false;
            }

            return prevSucceed;
        }

        /// <summary>
        /// Runs the native driver removal on the thread pool. Only a return of ERROR_SUCCESS gives
        /// true, and any exception is swallowed and gives false.
        /// </summary>
        public static async Task<bool> DeleteDriver(string driverName)
        {
            var succeed = false;
            try
            {
                succeed = await Task.Run(() =>
                {
                    return NativeMethods.DeletePrinterServerProperty(driverName) == NativeMethods.ERROR_SUCCESS;
                });
            }
            catch { }
            return succeed;
        }

        /// <summary>
        /// Opens the queue with administer access and writes the value as REG_SZ. Returns false if
        /// the open fails, if the write returns nonzero or if anything throws.
        /// </summary>
        public static Boolean SetPrinterData(string queueName, string valueName, string value)
        {
            Boolean retVal = false;

            NativeMethods.PRINTER_DEFAULTS defaults = new NativeMethods.PRINTER_DEFAULTS() { DesiredAccess = NativeMethods.PRINTER_ACCESS_ADMINISTER };
            IntPtr printerHandle;
            if (NativeMethods.OpenPrinter(queueName, out printerHandle, ref defaults))
            {
                try
                {
                    // The size is the string's bytes in UTF-16 with its terminating null.
                    uint dataSize = (uint)((value.Length + 1) * sizeof(char));
                    // For example, the value "abc" gives (3 + 1) * 2 = 8 bytes.
                    retVal = NativeMethods.SetPrinterData(printerHandle, valueName, NativeMethods.REG_SZ, value, dataSize) == NativeMethods.ERROR_SUCCESS;
                }
                catch { }
                finally
                {
                    // Runs whether or not the write succeeded, so the handle opened above is
                    // always released.
                    NativeMethods.ClosePrinter(printerHandle);
                }
            }

            return retVal;
        }

        /// <summary>
        /// Returns an empty string if the queue cannot be opened, if the read fails or if anything
        /// throws.
        /// </summary>
        public static string GetPrinterData(string queueName, string valueName)
        {
            var retVal = string.Empty;
            IntPtr printerHandle;
            if (NativeMethods.OpenPrinter(queueName, out printerHandle, IntPtr.Zero))
            {
                try
                {
                    UInt32 type, needed;
                    // Sizing call with no buffer and zero size; its return code is ignored, and
                    // only the size written to needed is used to allocate the buffer below.
                    NativeMethods.GetPrinterData(printerHandle, valueName, out type, null, 0, out needed);

                    StringBuilder output = new StringBuilder((Int32)needed);
                    if (NativeMethods.GetPrinterData(printerHandle, valueName, out type, output, needed, out needed) == NativeMethods.ERROR_SUCCESS)
                    {
                        retVal = output.ToString();
                    }
                }
                catch { }
                finally
                {
                    NativeMethods.ClosePrinter(printerHandle);
                }
            }

            return retVal;
        }

        /// <summary>
        /// Platform invoke declarations; the string arguments are marshalled as UTF-16 because of
        /// CharSet.Unicode.
        /// </summary>
        internal static class NativeMethods
        {
            [DllImport("winspool.drv", CharSet = CharSet.Unicode, SetLastError = true)]
            public static extern bool OpenPrinter(string pPrinterName, out IntPtr hPrinter, IntPtr pDefault);

            /// <summary>
            /// Passes defaults by reference so that an access level can be requested; the overload
            /// above passes IntPtr.Zero to request none.
            /// </summary>
            [DllImport("winspool.drv", CharSet = CharSet.Unicode, SetLastError = true)]
            public static extern bool OpenPrinter(string pPrinterName, out IntPtr hPrinter, ref PRINTER_DEFAULTS pDefault);

            [DllImport("winspool.drv", CharSet = CharSet.Unicode, SetLastError = true)]
            public static extern int ClosePrinter(IntPtr hPrinter);

            [DllImport("winspool.drv", CharSet = CharSet.Unicode, SetLastError = true)]
            public static extern UInt32 GetPrinterData(IntPtr hPrinter, string pValueName, out UInt32 pType, StringBuilder pData, UInt32 nSize, out UInt32 pcbNeeded);

            [DllImport("winspool.drv", CharSet = CharSet.Unicode, SetLastError = true)]
            public static extern UInt32 SetPrinterData(IntPtr hPrinter, String pValueName, uint Type, String pData, uint cbData);

            [DllImport("BrmfPrint.dll", CharSet = CharSet.Unicode, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
            public static extern bool BrmfPrintUI(string commandLine);

            [DllImport("BrRemPnP.dll", CharSet = CharSet.Unicode, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
            public static extern UInt32 DeletePrinterServerProperty(string driverName);

            public static readonly Int32 ERROR_SUCCESS = 0;
            public static readonly UInt32 REG_SZ = 1;
            public static readonly UInt32 PRINTER_ACCESS_ADMINISTER = 0x00000004;

            /// <summary>
            /// Field order mirrors the Win32 structure. Only DesiredAccess is set by this class,
            /// and the two pointers are left zero.
            /// </summary>
            public struct PRINTER_DEFAULTS
            {
                public IntPtr pDatatype;
                public IntPtr pDevMode;
                public UInt32 DesiredAccess;
            }
        }
    }
}
