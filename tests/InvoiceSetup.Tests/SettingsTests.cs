/*
 * Tests SettingManager.LoadSettingData and SettingRawData's JSON round trip against a temporary
 * settings file. LoadSettingData returns a (succeeded, exception, data) tuple. On success, only
 * the invoice drivers of the requested language remain, and relative paths are resolved against
 * InvoiceSetup.Core.dll's folder. On an unparseable or incomplete file it returns false, an
 * exception and no data.
 */
using System;
using System.IO;
using System.Linq;
using InvoiceSetup.Core.Settings;
using Xunit;

namespace InvoiceSetup.Tests
{
    /// <summary>
    /// Points SettingManager at a file of its own for each test, and puts the path back after, so
    /// the settings file shipped beside InvoiceSetup.Core.dll is neither raced nor overwritten.
    /// </summary>
    [Collection(SettingFileCollection.Name)]
    public class SettingsTests : IDisposable
    {
        /// <summary>
        /// Field initialisers run before the constructor body, so this captures the shipped path
        /// before the test path replaces it.
        /// </summary>
        readonly string originalPath = SettingManager.Instance.settingFilePath;
        /// <summary>
        /// Each test instance gets a random name, so no test sees another's file.
        /// </summary>
        readonly string testPath = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".json");

        /// <summary>
        /// The singleton is shared by the whole process, so every test here relies on this swap and
        /// on Dispose's restore.
        /// </summary>
        public SettingsTests() => SettingManager.Instance.settingFilePath = testPath;

        public void Dispose()
        {
            SettingManager.Instance.settingFilePath = originalPath;
            File.Delete(testPath);
        }

        static string AssemblyDir => Path.GetDirectoryName(typeof(SettingManager).Assembly.Location);

        [Fact]
        public void LoadSettingData_KeepsInvoiceDriversOfTheLanguage_AndResolvesPathsAgainstTheAssembly()
        {
            // Checks the default location of the settings file, captured before the swap.
            Assert.Equal(Path.Combine(AssemblyDir, "InvoiceSetup.json"), originalPath);
            File.WriteAllText(testPath, @"{
  ""SupportWebsiteURL"": ""https://support.example/invoice"",
  ""StandardDriversData"": { ""StandardDriverDataList"": [ { ""DriverName"": ""Standard Driver"", ""DeviceName"": ""Model A"" } ] },
  ""InvoiceDriversData"": { ""InvoiceDriverDataList"": [
    { ""LCID"": ""0411"", ""PrimaryLCID"": ""0011"", ""DriverPackagePath"": ""Drivers/A4.msi"", ""DriverName"": ""Invoice A4"", ""PaperSizeName"": ""A4"", ""QueueNameFormat"": ""{0} A4"", ""PaperImagePath"": ""Images/A4.png"", ""PaperThumbnailPath"": ""Images/A4_s.png"" },
    { ""LCID"": ""0409"", ""PrimaryLCID"": ""0009"", ""DriverPackagePath"": ""Drivers/Letter.msi"", ""DriverName"": ""Invoice Letter"", ""PaperSizeName"": ""Letter"", ""QueueNameFormat"": ""{0} Letter"", ""PaperImagePath"": ""Images/L.png"", ""PaperThumbnailPath"": ""Images/L_s.png"" },
    { ""LCID"": ""0c11"", ""PrimaryLCID"": ""0011"", ""DriverPackagePath"": ""C:/Drivers/B5.msi"", ""DriverName"": ""Invoice B5"", ""PaperSizeName"": ""B5"", ""QueueNameFormat"": ""{0} B5"", ""PaperImagePath"": ""Images/B5.png"", ""PaperThumbnailPath"": ""Images/B5_s.png"" }
  ] }
}");

            var (succeeded, exception, data) = SettingManager.Instance.LoadSettingData("0411", "0011");

            Assert.True(succeeded);
            Assert.Null(exception);
            Assert.Equal("https://support.example/invoice", data.SupportWebsiteURL);
            Assert.Equal("Model A", data.StandardDriversData.Single().DeviceName);
            // A4 (LCID 0411) and B5 (LCID 0c11) both carry primary LCID 0011 and stay, in file
            // order; Letter, with 0409 and 0009, is dropped. B5 shows that a matching primary LCID
            // is enough even when the LCID differs from 0411.
            Assert.Equal(new[] { "Invoice A4", "Invoice B5" }, data.InvoiceDriversData.Select(e => e.DriverName));
            var a4 = data.InvoiceDriversData.First();
            // Relative paths come back combined with the assembly folder: Drivers/A4.msi becomes
            // Path.Combine(AssemblyDir, "Drivers/A4.msi"), and the thumbnail path is resolved the
            // same way.
            Assert.Equal(Path.Combine(AssemblyDir, "Drivers/A4.msi"), a4.DriverPackagePath);
            Assert.Equal(Path.Combine(AssemblyDir, "Images/A4_s.png"), a4.PaperThumbnailPath);
        }

        [Fact]
        public void LoadSettingData_BrokenOrMissingFile_ReturnsFailureWithException()
        {
            // The JSON is cut off after the first key, so it cannot be parsed.
            File.WriteAllText(testPath, "{ \"SupportWebsiteURL\": ");
            var broken = SettingManager.Instance.LoadSettingData("0411", "0011");
            // Failure gives false and null data, with the cause carried in the exception.
            Assert.Equal((false, null), (broken.succeeded, broken.data));
            Assert.NotNull(broken.exception);

            // A file without the driver sections parses, but building SettingData fails.
            File.WriteAllText(testPath, "{ \"StandardDriversData\": null }");
            var incomplete = SettingManager.Instance.LoadSettingData("0411", "0011");
            Assert.Equal((false, null), (incomplete.succeeded, incomplete.data));
            Assert.NotNull(incomplete.exception);
        }

        [Fact]
        public void SerializeThenDeserialize_GivesTheSameData()
        {
            // The Japanese characters check that non-ASCII text survives writing and reading.
            var raw = new SettingRawData { SupportWebsiteURL = "https://support.example/ja/サポート" };
            raw.StandardDriversData.StandardDriverDataList.Add(new SettingRawData.StandardDriversSettingRawData.StandardDriverSettingRawData { DriverName = "Standard Driver", DeviceName = "Model A" });
            raw.InvoiceDriversData.InvoiceDriverDataList.Add(new SettingRawData.InvoiceDriversSettingRawData.InvoiceDriverSettingRawData { LCID = "0411", PrimaryLCID = "0011", DriverName = "Invoice A4", DriverPackagePath = "Drivers/A4.msi", PaperSizeName = "A4", QueueNameFormat = "{0} A4", PaperImagePath = "a.png", PaperThumbnailPath = "b.png" });

            // Serialize writes to the test path, so the shipped file is left untouched.
            raw.Serialize(testPath);
            var read = SettingRawData.Deserialize(testPath);

            Assert.Equal(raw.SupportWebsiteURL, read.SupportWebsiteURL);
            var standard = read.StandardDriversData.StandardDriverDataList.Single();
            Assert.Equal(("Standard Driver", "Model A"), (standard.DriverName, standard.DeviceName));
            var invoice = read.InvoiceDriversData.InvoiceDriverDataList.Single();
            // Every invoice field is compared, so a property lost in either direction shows up.
            Assert.Equal(("0411", "0011", "Invoice A4", "Drivers/A4.msi", "A4", "{0} A4", "a.png", "b.png"),
                (invoice.LCID, invoice.PrimaryLCID, invoice.DriverName, invoice.DriverPackagePath, invoice.PaperSizeName, invoice.QueueNameFormat, invoice.PaperImagePath, invoice.PaperThumbnailPath));
        }
    }

    /// <summary>
    /// Tests in one xUnit collection never run in parallel. SettingsTests and WizardTests share
    /// this collection because one swaps the singleton's path while the other reads the shipped
    /// file through it.
    /// </summary>
    [CollectionDefinition(Name)]
    public class SettingFileCollection
    {
        /// <summary>
        /// The name only identifies the collection; both classes must use this same constant.
        /// </summary>
        public const string Name = "Settings file beside InvoiceSetup.Core.dll";
    }
}
