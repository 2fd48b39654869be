/*
 * Wraps a print queue for display as a device name and a connection port, and supplies a comparer
 * that treats two entries as the same device when both of these values match.
 */
using InvoiceSetup.Core.PrinterDriver;
using System.Collections.Generic;

namespace InvoiceSetup.UI.ViewModel.DispObj
{
    public class DeviceInfoDispObj
    {
        public PrintQueueExpand PrintQueueExpand { get; }
        public string DeviceName => PrintQueueExpand?.DeviceName;
        public string ConnectionPort => PrintQueueExpand?.PortEntity;

        public DeviceInfoDispObj(PrintQueueExpand printQueueExpand)
        {
            PrintQueueExpand = printQueueExpand;
        }

        ///	<summary> DeviceInfoDispObj用の比較クラス </summary>
        /// <remarks> ListBox内に同じ情報を持つインスタンスを入れない時に(名前, ポート)の値が同じであれば同一のものとみなせる </remarks>
        public class DeviceInfoComparer : IEqualityComparer<DeviceInfoDispObj>
        {
            public bool Equals(DeviceInfoDispObj x, DeviceInfoDispObj y) => string.Equals(x.DeviceName, y.DeviceName) && string.Equals(x.ConnectionPort, y.ConnectionPort);

            /// <summary>
            /// Returns the comparer's own hash for every item, so all items share one hash and
            /// matching rests on Equals alone.
            /// </summary>
            public int GetHashCode(DeviceInfoDispObj obj) => base.GetHashCode();
        }
    }
}
