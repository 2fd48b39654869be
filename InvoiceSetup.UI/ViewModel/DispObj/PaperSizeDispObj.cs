/*
 * Display wrapper for one paper size choice. The name, thumbnail path and full image path are read
 * through from the driver data, and a selection flag notifies the view when it changes.
 */
using GalaSoft.MvvmLight;
using static InvoiceSetup.Core.Settings.SettingData;

namespace InvoiceSetup.UI.ViewModel.DispObj
{
    public class PaperSizeDispObj : ObservableObject
    {
        public InvoiceDriverData InvoiceDriverData { get; }

        public string Name => InvoiceDriverData.PaperSizeName;

        public string ThumbnailPath => InvoiceDriverData.PaperThumbnailPath;

        public string ImagePath => InvoiceDriverData.PaperImagePath;

        private bool isSelected = false;
        /// <summary>
        /// Raises the notification only on a real change, so setting the same value again stays
        /// silent.
        /// </summary>
        public bool IsSelected
        {
            get => isSelected;
            set
            {
                if (isSelected != value)
                {
                    isSelected = value;
                    RaisePropertyChanged(() => IsSelected);
                }
            }
        }

        public PaperSizeDispObj(InvoiceDriverData data)
        {
            InvoiceDriverData = data;
        }
    }
}
