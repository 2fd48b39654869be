/*
 * Runs FirmUpdateService against the catalogue file that the FirmwareUpdateCheckLib assembly reads
 * from its own folder. Each test writes only the catalogue lines it needs, then checks the tuple
 * that DownloadFirmUpdateTool or RunFirmUpdateTool returns. The cases are a matching queue, a
 * missing catalogue or line, a failed download and a missing tool file. Failures come back inside
 * the tuple rather than as thrown exceptions.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Threading.Tasks;
using InvoiceSetup.Core.FirmUpdate;
using Xunit;

namespace InvoiceSetup.Tests
{
    /// <summary>
    /// Writes the stand-in's catalogue beside FirmwareUpdateCheckLib.dll for each test and removes
    /// it after.
    /// </summary>
    public class FirmUpdateTests : IDisposable
    {
        /// <summary>
        /// This must match the folder and file name that CheckFirmUpdateAsync reads. xUnit builds a
        /// new instance per test and runs one class's tests one after another, so this shared file
        /// is not raced.
        /// </summary>
        readonly string catalogPath = Path.Combine(Path.GetDirectoryName(typeof(FirmwareUpdateCheckLib.FirmwareUpdateCheck).Assembly.Location), "FirmUpdateCatalog.txt");
        readonly string workDir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());

        public FirmUpdateTests() => Directory.CreateDirectory(workDir);

        public void Dispose()
        {
            // File.Delete does not throw when a test wrote no catalogue.
            File.Delete(catalogPath);
            Directory.Delete(workDir, true);
        }

        string WriteToolZip()
        {
            var source = Path.Combine(workDir, "tool");
            Directory.CreateDirectory(source);
            // The .exe holds only text; the download test compares bytes and never runs it.
            File.WriteAllText(Path.Combine(source, "FirmUpdateTool.exe"), "tool");
            var zipPath = Path.Combine(workDir, "FirmUpdateTool.zip");
            ZipFile.CreateFromDirectory(source, zipPath);
            return zipPath;
        }

        [Fact]
        public async Task DownloadFirmUpdateTool_QueueInCatalogue_DownloadsTheTool()
        {
            var zipPath = WriteToolZip();
            // Only the second line names the queue, so the first line's URL is never fetched.
            File.WriteAllLines(catalogPath, new[] { "Other Queue\tfile:///nowhere.zip", "Invoice Queue\t" + new Uri(zipPath).AbsoluteUri });

            var result = await new FirmUpdateService().DownloadFirmUpdateTool("Invoice Queue");

            Assert.True(result.isExistFirmUpdateTool);
            Assert.Null(result.exception);
            Assert.Equal("Invoice Queue", result.firmBaseInfo.QueueName);
            // The tool is copied to a new temp file rather than returned in place, and the test
            // deletes that copy.
            Assert.NotEqual(zipPath, result.zipFilePath);
            Assert.Equal(File.ReadAllBytes(zipPath), File.ReadAllBytes(result.zipFilePath));
            File.Delete(result.zipFilePath);
        }

        [Fact]
        public async Task DownloadFirmUpdateTool_NoUpdate_ReturnsFalseWithoutException()
        {
            var result = await new FirmUpdateService().DownloadFirmUpdateTool("Invoice Queue");
            // With no catalogue file, every element of the tuple is false or null; the same result
            // is expected when the catalogue lacks the queue.
            Assert.Equal((false, null, null, null, null), result);

            File.WriteAllLines(catalogPath, new[] { "Other Queue\tfile:///nowhere.zip" });
            result = await new FirmUpdateService().DownloadFirmUpdateTool("Invoice Queue");
            Assert.Equal((false, null, null, null, null), result);
        }

        [Fact]
        public async Task DownloadFirmUpdateTool_DownloadFails_ReturnsFalseWithTheException()
        {
            File.WriteAllLines(catalogPath, new[] { "Invoice Queue\t" + new Uri(Path.Combine(workDir, "missing.zip")).AbsoluteUri });

            var result = await new FirmUpdateService().DownloadFirmUpdateTool("Invoice Queue");

            Assert.False(result.isExistFirmUpdateTool);
            Assert.Null(result.zipFilePath);
            Assert.NotNull(result.exception);
        }

        [Fact]
        public void RunFirmUpdateTool_MissingFile_ReturnsFalseWithTheException()
        {
            // Nulls are passed for both information objects; the missing file comes back as a
            // returned FileNotFoundException, not a throw.
            var (isSuccess, exception) = new FirmUpdateService().RunFirmUpdateTool(Path.Combine(workDir, "missing.zip"), null, null);

            Assert.False(isSuccess);
            Assert.IsType<FileNotFoundException>(exception);
        }
    }
}
