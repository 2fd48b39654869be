// Stands in for the vendor's FirmwareUpdateCheckLib (see README.md): the device and the vendor's
// update server are replaced by the catalogue file FirmUpdateCatalog.txt beside this assembly.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace FirmwareUpdateCheckLib
{
    public class FirmwareUpdateCheck
    {
        const string CATALOG_FILE_NAME = "FirmUpdateCatalog.txt";

        /// <summary>
        /// One line per queue, "queue name&lt;TAB&gt;download URL". A line for the queue gives one
        /// entry with an update; no file or no line gives an empty list.
        /// </summary>
        public Task<FirmUpdateCheckResult> CheckFirmUpdateAsync(string queueName, CancellationToken? cancellationToken = null)
        {
            return Task.Run(() =>
            {
                var result = new FirmUpdateCheckResult(new FirmBaseInformation(queueName));
                var catalogPath = Path.Combine(Path.GetDirectoryName(typeof(FirmwareUpdateCheck).Assembly.Location), CATALOG_FILE_NAME);
                if (File.Exists(catalogPath))
                {
                    var url = File.ReadAllLines(catalogPath)
                        .Select(line => line.Split('\t'))
                        .Where(fields => fields.Length == 2 && string.Equals(fields[0], queueName, StringComparison.OrdinalIgnoreCase))
                        .Select(fields => fields[1].Trim())
                        .FirstOrDefault();
                    if (url != null)
                    {
                        result.FirmUpdatedInfoList.Add(new FirmUpdateInformation(true, url));
                    }
                }

                return result;
            }, cancellationToken ?? CancellationToken.None);
        }
    }

    public class FirmUpdateCheckResult
    {
        public FirmBaseInformation FirmBaseInfo { get; }

        public List<FirmUpdateInformation> FirmUpdatedInfoList { get; } = new List<FirmUpdateInformation>();

        public FirmUpdateCheckResult(FirmBaseInformation firmBaseInfo)
        {
            FirmBaseInfo = firmBaseInfo;
        }
    }

    public class FirmBaseInformation
    {
        public string QueueName { get; }

        public FirmBaseInformation(string queueName)
        {
            QueueName = queueName;
        }
    }

    public class FirmUpdateInformation
    {
        public bool IsExistUpdate { get; }

        public string DownloaderURL { get; }

        public FirmUpdateInformation(bool isExistUpdate, string downloaderURL)
        {
            IsExistUpdate = isExistUpdate;
            DownloaderURL = downloaderURL;
        }
    }
}
