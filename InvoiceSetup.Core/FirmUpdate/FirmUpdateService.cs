/*
 * Checks for a firmware update for a queue name, downloads the update tool of the first entry
 * flagged as having an update, and runs a downloaded tool. Both methods catch exceptions and
 * return them in the result tuple instead of throwing, so callers must inspect that element. The
 * info and path from DownloadFirmUpdateTool are the inputs RunFirmUpdateTool expects, and no state
 * is kept between calls.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using FirmwareUpdateCheckLib;
using FirmwareUpdateCheckLib.UpdateTool.Download;

namespace InvoiceSetup.Core.FirmUpdate
{
    public class FirmUpdateService
    {
        public FirmUpdateService()
        {

        }

        /// <summary>
        /// The flag is true only when an update entry was found and its download left an existing
        /// file; otherwise the other outputs are null and the exception, if any, tells why.
        /// </summary>
        public async Task<(bool isExistFirmUpdateTool, FirmBaseInformation firmBaseInfo, FirmUpdateInformation firmUpdateInfo, string zipFilePath, Exception exception)> DownloadFirmUpdateTool(string queueName, CancellationToken? cancellationToken = null)
        {
            FirmUpdateCheckResult checkResult = null;
            Exception exception = null;
            try
            {
                checkResult = await new FirmwareUpdateCheck().CheckFirmUpdateAsync(queueName: queueName, cancellationToken: cancellationToken);
            }
            catch (Exception e)
            {
                exception = e;
            }

            // A failed check leaves checkResult null, so this yields null and control falls
            // through to the false result carrying the check's exception.
            var firmUpdatedInfo = checkResult?.FirmUpdatedInfoList?.FirstOrDefault(e => e.IsExistUpdate);
            if (firmUpdatedInfo != null)
            {
                string zipFilePath = null;
                var firmUpdateToolDownLoader = new UpdateToolDownloader();
                try
                {
                    zipFilePath = await firmUpdateToolDownLoader.DownloadAsync(firmUpdatedInfo.DownloaderURL, (d) => { }, cancellationToken:cancellationToken).ConfigureAwait(false);
                }
                catch (Exception e)
                {
                    exception = e;
                }

                // File.Exists returns false for a null path, so a failed download also ends in the
                // false result with the download's exception.
                if (File.Exists(zipFilePath))
                {
                    return (true, checkResult.FirmBaseInfo, firmUpdatedInfo, zipFilePath, exception);
                }
                else
                {
                    zipFilePath = null;
                }
            }
            return (false, null, null, null, exception);
        }

        /// <summary>
        /// isSuccess becomes true only when Run returns without throwing; any exception from
        /// building or running the runner is returned instead.
        /// </summary>
        public (bool isSuccess, Exception exception) RunFirmUpdateTool(string firmUpdateToolPath, FirmBaseInformation baseInformation, FirmUpdateInformation updateInformation)
        {
            bool isSuccess = false;
            Exception exception = null;
            try
            {
                var firmUpdateRunner = new FirmwareUpdateCheckLib.UpdateTool.FirmUpdateToolRunner(baseInformation, updateInformation);
                firmUpdateRunner.Run(firmUpdateToolPath, baseInformation, updateInformation);
                isSuccess = true;
            }
            catch (Exception ex)
            {
                exception = ex;
            }

            return (isSuccess, exception);
        }
    }
}
