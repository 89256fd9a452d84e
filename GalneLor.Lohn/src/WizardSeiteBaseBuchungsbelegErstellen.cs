/*
 * Abstract base for wizard pages that exposes bindable state: whether the Next, Back, Cancel and
 * Finish buttons are enabled and shown, the page header and description, a validity flag and a
 * placeholder text. Each property setter compares against its backing field and calls
 * OnPropertyChanged with a matching name constant only when the value actually changes. The
 * constructor enables and shows Next, Back and Cancel and leaves Finish hidden and disabled.
 */
using CommunityToolkit.Mvvm.ComponentModel;

namespace GalneLor.Lohn
{
    public abstract class WizardSeiteBaseBuchungsbelegErstellen : ObservableRecipient
    {
        /// <summary>
        /// Plain public fields rather than properties, so changing them raises no PropertyChanged;
        /// both start true and are left to derived pages to read and reset.
        /// </summary>
        public bool MErstesMalLaden = true;
        public bool MDatenNeuLesen = true;

        public WizardSeiteBaseBuchungsbelegErstellen()
        {
            // The chained assignment runs right to left, giving all six properties the value true.
            // Their fields start false (CanNext by default), so each setter passes its equality
            // check and raises PropertyChanged once during construction.
            bool x = CanNext = CanBack = CanCancel = ShowBack = ShowCancel = ShowNext = true;

            // Both backing fields already default to false, so these setters return early and no
            // notification is raised for them.
            CanFinish = ShowFinish = false;
        }

        #region CanNext

        /// <summary>
        /// The constants let callers and derived pages pass property names to OnPropertyChanged or
        /// compare them in PropertyChanged handlers without repeating string literals.
        /// </summary>
        public const string CanNextPropertyName = "CanNext";

        private bool _canNext;
        public bool CanNext
        {
            get => _canNext;
            set
            {
                // Skipping equal values keeps bindings from refreshing when a page sets the same
                // state again, for example CanNext = true on every validation pass.
                if (_canNext == value) return;

                _canNext = value;
                OnPropertyChanged(CanNextPropertyName);
            }
        }

        #endregion
        #region CanBack

        public const string CanBackPropertyName = "CanBack";

        private bool _canBack = false;
        public bool CanBack
        {
            get => _canBack;
            set
            {
                if (_canBack == value) return;

                _canBack = value;
                OnPropertyChanged(CanBackPropertyName);
            }
        }

        #endregion
        #region CanCancel

        public const string CanCancelPropertyName = "CanCancel";

        private bool _canCancel = false;
        public bool CanCancel
        {
            get => _canCancel;
            set
            {
                if (_canCancel == value) return;

                _canCancel = value;
                OnPropertyChanged(CanCancelPropertyName);
            }
        }

        #endregion
        #region CanFinish

        public const string CanFinishPropertyName = "CanFinish";

        private bool _canFinish = false;
        public bool CanFinish
        {
            get => _canFinish;
            set
            {
                if (_canFinish == value) return;

                _canFinish = value;
                OnPropertyChanged(CanFinishPropertyName);
            }
        }

        #endregion
        #region ShowBack

        public const string ShowBackPropertyName = "ShowBack";

        private bool _showBack = false;
        public bool ShowBack
        {
            get => _showBack;
            set
            {
                if (_showBack == value) return;

                _showBack = value;
                OnPropertyChanged(ShowBackPropertyName);
            }
        }

        #endregion
        #region ShowCancel

        public const string ShowCancelPropertyName = "ShowCancel";

        private bool _showCancel = false;
        public bool ShowCancel
        {
            get => _showCancel;
            set
            {
                if (_showCancel == value) return;

                _showCancel = value;
                OnPropertyChanged(ShowCancelPropertyName);
            }
        }

        #endregion
        #region ShowFinish

        public const string ShowFinishPropertyName = "ShowFinish";

        private bool _showFinish = false;
        public bool ShowFinish
        {
            get => _showFinish;
            set
            {
                if (_showFinish == value) return;

                _showFinish = value;
                OnPropertyChanged(ShowFinishPropertyName);
            }
        }

        #endregion
        #region ShowNext

        public const string ShowNextPropertyName = "ShowNext";

        private bool _showNext = false;
        public bool ShowNext
        {
            get => _showNext;
            set
            {
                if (_showNext == value) return;

                _showNext = value;
                OnPropertyChanged(ShowNextPropertyName);
            }
        }

        #endregion

        /// <summary>
        /// Unlike the other members, this is an auto-property that raises no change notification;
        /// it is virtual so derived pages can override how the target page is supplied.
        /// </summary>
        public virtual object? GoToPage { get; set; }

        #region Description

        public const string DescriptionPropertyName = "Description";

        private string _description = string.Empty;
        public string Description
        {
            get => _description;
            set
            {
                // String == compares content ordinally, so assigning an equal text from another
                // instance does not raise a notification.
                if (_description == value) return;

                _description = value;
                OnPropertyChanged(DescriptionPropertyName);
            }
        }

        #endregion

        #region Header

        public const string HeaderPropertyName = "Header";

        private string _header = string.Empty;
        public string Header
        {
            get => _header;
            set
            {
                if (_header == value) return;

                _header = value;
                OnPropertyChanged(HeaderPropertyName);
            }
        }

        #endregion
        #region AllPropertiesValid

        public const string AllPropertiesValidPropertyName = "AllPropertiesValid";

        /// <summary>
        /// No initializer, so a page starts as not valid (false) until a derived page sets this.
        /// </summary>
        private bool _allPropertiesValid;
        public bool AllPropertiesValid
        {
            get => _allPropertiesValid;
            set
            {
                if (_allPropertiesValid == value) return;

                _allPropertiesValid = value;

                OnPropertyChanged(AllPropertiesValidPropertyName);
            }
        }

        #endregion
        #region NullText

        public const string NullTextPropertyName = "NullText";

        /// <summary>
        /// The default placeholder comes from the resource TXT_Pflichtfeld and is read when each
        /// page instance is created, so it follows the resource culture active at that moment.
        /// </summary>
        private string _nullText = Resources.Resources.AOResource.TXT_Pflichtfeld;
        public string NullText
        {
            get => _nullText;
            set
            {
                if (_nullText == value) return;

                _nullText = value;
                OnPropertyChanged(NullTextPropertyName);
            }
        }

        #endregion
    }
}
