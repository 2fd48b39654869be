/*
 * Carries setup state as plain settable properties with no logic: setting data, drivers to
 * install, print queue and firmware details.
 */
using FirmwareUpdateCheckLib;
using InvoiceSetup.Core.PrinterDriver;
using InvoiceSetup.Core.Settings;
using System.Collections.Generic;

namespace InvoiceSetup.UI
{
  public class SetupInformationContainer
  {
    public SettingData SettingData { get; set; }

    /// <summary>
    /// Starts as an empty list rather than null, so callers can add drivers directly.
    /// </summary>
    public List<SettingData.InvoiceDriverData> InstallTargetDrivers { get; set; } = new List<SettingData.InvoiceDriverData>();

    public PrintQueueExpand SelectedPrintQueue { get; set; }

    public string FirmUpdateToolPath { get; set; }

    public FirmBaseInformation BaseInformation { get; set; }

    public FirmUpdateInformation UpdateInformation { get; set; }
  }
}
