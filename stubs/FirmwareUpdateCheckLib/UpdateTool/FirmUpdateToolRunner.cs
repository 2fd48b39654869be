// Stands in for the vendor's FirmwareUpdateCheckLib (see README.md): runs the downloaded update
// tool for the device's queue.
using System.Diagnostics;
using System.IO;
using System.IO.Compression;
using System.Linq;

namespace FirmwareUpdateCheckLib.UpdateTool
{
    public class FirmUpdateToolRunner
    {
        public FirmUpdateToolRunner(FirmBaseInformation baseInformation, FirmUpdateInformation updateInformation)
        {
        }

        /// <summary>
        /// Extracts the downloaded zip into a new temp folder and starts the .exe it holds with
        /// the queue name as its argument. Throws when the file is missing, is no zip or holds no
        /// .exe.
        /// </summary>
        public void Run(string toolPath, FirmBaseInformation baseInformation, FirmUpdateInformation updateInformation)
        {
            if (File.Exists(toolPath) == false) throw new FileNotFoundException("The update tool was not found.", toolPath);

            var extractDir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            ZipFile.ExtractToDirectory(toolPath, extractDir);

            var exePath = Directory.GetFiles(extractDir, "*.exe", SearchOption.AllDirectories).FirstOrDefault();
            if (exePath == null) throw new FileNotFoundException("The update tool holds no .exe.", toolPath);

            Process.Start(new ProcessStartInfo(exePath, "\"" + baseInformation?.QueueName + "\"") { UseShellExecute = false });
        }
    }
}
