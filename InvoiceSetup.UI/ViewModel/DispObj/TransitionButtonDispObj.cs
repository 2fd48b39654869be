/*
 * Display state for one of the three wizard navigation buttons: its kind, the localized label
 * derived from that kind, its visibility and its enabled state. Sub views create one object per
 * button position and change ButtonType or IsEnabled as their work goes on, and the view follows
 * these changes through property notifications.
 */
using GalaSoft.MvvmLight;
using Res = InvoiceSetup.UI.Properties.Resources;


namespace InvoiceSetup.UI.ViewModel.DispObj
{
    public class TransitionButtonDispObj : ObservableObject
    {
        public enum TransitionButtonType { Undefined, Back, Next, Close, Cancel, Complete }

        private TransitionButtonType buttonType;

        public TransitionButtonType ButtonType
        {
            get => buttonType;
            set
            {
                if (buttonType != value)
                {
                    buttonType = value;
                    RaisePropertyChanged(() => ButtonType);
                    // ButtonName has no field of its own, so a type change must also announce it,
                    // or the view would keep showing the old label.
                    RaisePropertyChanged(() => ButtonName);
                }
            }
        }

        public string ButtonName
        {
            get
            {
                switch (ButtonType)
                {
                    case TransitionButtonType.Back:
                        return Res.BACK_FUNCTION;

                    case TransitionButtonType.Next:
                        return Res.NEXT_FUNCTION;

                    case TransitionButtonType.Cancel:
                        return Res.CANCEL_FUNCTION;

                    case TransitionButtonType.Complete:
                        return Res.COMPLETE_FUNCTION;

                    case TransitionButtonType.Close:
                        return Res.CLOSE_FUNCTION;
                }

                // Undefined has no label and yields null.
                return null;
            }
        }

        /// <summary>
        /// Set once at construction and never announced, so visibility cannot change later.
        /// </summary>
        public bool IsVisible { get; }

        private bool isEnabled;
        public bool IsEnabled
        {
            get => isEnabled;
            set
            {
                if (isEnabled != value)
                {
                    isEnabled = value;
                    RaisePropertyChanged(() => IsEnabled);
                }
            }
        }

        /// <summary>
        /// Both flags default to false, so a button built with only a type stays hidden and
        /// disabled.
        /// </summary>
        public TransitionButtonDispObj(TransitionButtonType type, bool isVisible = false, bool isEnabled = false)
        {
            ButtonType = type;
            IsVisible = isVisible;
            IsEnabled = isEnabled;
        }
    }
}
