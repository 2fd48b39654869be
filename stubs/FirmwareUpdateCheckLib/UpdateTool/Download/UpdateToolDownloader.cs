// Stands in for the vendor's FirmwareUpdateCheckLib (see README.md): downloads the update tool
// from the URL the catalogue gives.
using System;
using System.IO;
using System.Net;
using System.Threading;
using System.Threading.Tasks;

namespace FirmwareUpdateCheckLib.UpdateTool.Download
{
    public class UpdateToolDownloader
    {
        /// <summary>
        /// Downloads the URL (file:// or http://) to a new file in the temp folder, reporting the
        /// percentage done, and returns the file's path.
        /// </summary>
        public async Task<string> DownloadAsync(string url, Action<int> progress, CancellationToken? cancellationToken = null)
        {
            var filePath = Path.GetTempFileName();
            using (var client = new WebClient())
            using ((cancellationToken ?? CancellationToken.None).Register(client.CancelAsync))
            {
                client.DownloadProgressChanged += (sender, e) => progress?.Invoke(e.ProgressPercentage);
                try
                {
                    await client.DownloadFileTaskAsync(new Uri(url), filePath).ConfigureAwait(false);
                }
                catch
                {
                    File.Delete(filePath);
                    throw;
                }
            }

            progress?.Invoke(100);
            return filePath;
        }
    }
}
