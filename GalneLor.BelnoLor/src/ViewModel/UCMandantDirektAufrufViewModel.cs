/*
 * Backs a client-ID input that looks the client up in the application database whenever the WPF
 * binding asks, through IDataErrorInfo, for the error on MandantID. The indexer calls
 * ValidationMandantDetail, which fills MandantAngaben with a formatted description or a not-found
 * message. The indexer then stores the per-property result in ValidProperties and recomputes
 * AllPropertiesValid. MandantID and AllPropertiesValid copy each real change into static
 * properties, so the values last set by any instance can be read without a reference to it.
 * LoadedCommand resets the ID and picks a column width from the configured theme, and a
 * user-settings message reloads the label text.
 */
using GalneLor.Datenbank;
using GalneLor.Global;
using GalneLor.Model;
using GalneLor.Resources.Resources;
using GalneLor.Utilities.AOMessage;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using CommunityToolkit.Mvvm.Messaging;
using DevExpress.Xpf.Core;
using System.Collections.Generic;
using System.ComponentModel;
namespace GalneLor.BelnoLor.ViewModel
{
    public class UCMandantDirektAufrufViewModel : ObservableRecipient, IDataErrorInfo
    {
        #region Properties

        #region Member Variablen
        
        /// <summary>
        /// Maps a property name to whether its last validation returned no error. The indexer adds
        /// an entry for every name it is queried with, and ValidateProperties reads all entries.
        /// </summary>
        private Dictionary<string, bool> ValidProperties;
        
        #endregion //Member Variablen

        #region Property Definitions
        public const string dummyTextEditPropertyName = "dummyTextEdit";
        private string _dummyTextEdit = string.Empty;

        public const string LabelMandantIDPropertyName = "LabelMandantID";
        private string _labelMandantID = AOResource.ACE_MandantDirektAufruf_Label_MandantID;

        public const string MandantIDPropertyName = "MandantID";
        private int _mandantID = 0;

        public const string MandantAngabenPropertyName = "MandantAngaben";
        private string _mandantAngaben = "";

        public const string ColumnWidthPropertyName = "ColumnWidth";
        private double _columnWidth;
#endregion //Property Definitions

        #region Property Deklaration
        /// <summary>
        /// Static copy shared by all instances, so the instance that changed its ID last determines
        /// the value.
        /// </summary>
        public static int MMandantID { get; set; }

        /// <summary>
        /// Static copy shared by all instances, overwritten by whichever instance's flag changed
        /// last.
        /// </summary>
        public static bool MAllPropertiesValid { get; set; }
        #endregion //Property Deklaration

        #region Commands

        public RelayCommand LoadedCommand { get; private set; }
        #endregion //Commands
        #endregion //Properties

        #region constructor

        ///<summary>
        /// Konstructor
        ///</summary>
        public UCMandantDirektAufrufViewModel()
        {
            #region register Commands message
            // The weak registration does not keep this instance alive. On the message only the
            // label is read from resources again, so it reflects the changed user settings.
            WeakReferenceMessenger.Default.Register<OnChangedUCBenutzerEinstellungenViewModelMessage>(this, (r, m) =>
            {
                OnChangedBenutzerEinstellung();
            });
            #endregion // register Commands message

            #region register Commands execute
            LoadedCommand = new RelayCommand(OnLoaded);
            #endregion // register Commands execute

            // Starts empty, so AllPropertiesValid stays false until the binding first queries the
            // indexer.
            ValidProperties = new Dictionary<string, bool>();

        }
        #endregion // constructor

        #region Property Events

        #region dummyTextEdit
        public string dummyTextEdit
        {
            get
            {
                return _dummyTextEdit;
            }
            set
            {
                if (_dummyTextEdit == value)
                {
                    return;
                }

                _dummyTextEdit = value;
                OnPropertyChanged(dummyTextEditPropertyName);
            }
        }
        #endregion // dummyTextEdit

        #region LabelMandantID
        public string LabelMandantID
        {
            get
            {
                return _labelMandantID;
            }
            set
            {
                if (_labelMandantID == value)
                {
                    return;
                }

                _labelMandantID = value;
                OnPropertyChanged(LabelMandantIDPropertyName);
            }
        }
        #endregion // LabelMandantID

        #region MandantID
        public int MandantID
        {
            get
            {
                return _mandantID;
            }
            set
            {
                if (_mandantID == value)
                {
                    return;
                }

                _mandantID = value;
                OnPropertyChanged(MandantIDPropertyName);
                // Runs only after a real change, because an equal value returns early and leaves
                // the static copy untouched.
                MMandantID = _mandantID;
            }
        }
        #endregion // MandantID

        #region MandantAngaben
        public string MandantAngaben
        {
            get
            {
                return _mandantAngaben;
            }
            set
            {
                if (_mandantAngaben == value)
                {
                    return;
                }

                _mandantAngaben = value;
                OnPropertyChanged(MandantAngabenPropertyName);
            }
        }
        #endregion //MandantAngaben

        #region ColumnWidth
        public double ColumnWidth
        {
            get
            {
                return _columnWidth;
            }
            set
            {
                if (_columnWidth == value)
                {
                    return;
                }

                _columnWidth = value;
                OnPropertyChanged(ColumnWidthPropertyName);
            }
        }
        #endregion //ColumnWidth

        #region AllPropertiesValid
        public const string AllPropertiesValidPropertyName = "AllPropertiesValid";
        private bool _allPropertiesValid = false;

        public bool AllPropertiesValid
        {
            get
            {
                return _allPropertiesValid;
            }
            set
            {
                if (_allPropertiesValid == value)
                {
                    return;
                }

                _allPropertiesValid = value;
                OnPropertyChanged(AllPropertiesValidPropertyName);
                // As with MandantID, the static flag follows only actual changes of the instance
                // value.
                MAllPropertiesValid = _allPropertiesValid;
            }
        }
        #endregion //AllPropertiesValid
        #endregion // Property Events

        #region Methods

        #region OnLoaded()
        private void OnLoaded()
        {
            // InitProperties sets MandantID to 0. If it already is 0, the setter returns early and
            // no change notification or validation is triggered.
            InitProperties();
            SetColumnWidth();
        }
        #endregion //OnLoaded()
        #region SetColumnWidth()
        /// <summary>
        /// The default is 15, LightGray gives 17 and Win11Light gives 22. Any other theme keeps 15,
        /// and for a matching theme the setter raises a change twice.
        /// </summary>
        private void SetColumnWidth()
        {
            ColumnWidth = 15;
            if (AALGlobal.GLBenutzerKonfigurationen.Theme == Theme.LightGray.Name)
            {
                ColumnWidth = 17;
            }
            if (AALGlobal.GLBenutzerKonfigurationen.Theme == Theme.Win11Light.Name)
            {
                ColumnWidth = 22;
            }
        }
        #endregion //SetColumnWidth()

        #region OnChangedBenutzerEinstellung()
        private void OnChangedBenutzerEinstellung()
        {
            LabelMandantID = AOResource.ACE_MandantDirektAufruf_Label_MandantID;
        }
        #endregion //OnChangedBenutzerEinstellung()

        #region InitProperties()
        private void InitProperties()
        {
            MandantID = 0;
        }
        #endregion // InitProperties()
       
        #region InitValidateDictonary()
        /// <summary>
        /// Resets the dictionary to a single false entry for MandantID, so the overall flag stays
        /// false until the ID has been validated without error.
        /// </summary>
        private void InitValidateDictonary()
        {
            ValidProperties.Clear();
            ValidProperties.Add(MandantIDPropertyName, false);
        }
        #endregion //InitValidateDictonary()
        
        #region ValidateProperties()
        /// <summary>
        /// Every stored value must be true. For example, {MandantID: false, dummyTextEdit: true}
        /// gives false, while an empty dictionary gives true.
        /// </summary>
        private void ValidateProperties()
        {
            foreach (bool value in ValidProperties.Values)
            {
                if (value == false)
                {
                    AllPropertiesValid = false;
                    return;
                }
            }
            AllPropertiesValid = true;
        }
        #endregion //ValidateProperties()

        #region ValidationMandantDetail(string name)
        /// <summary>
        /// Only MandantID is checked, and any other name returns null, meaning valid. An ID of 0 is
        /// accepted without a lookup and leaves the description empty. Any other ID is read from
        /// the database: if no row is found, the not-found text becomes both the description and
        /// the error; otherwise the formatted record becomes the description and null is returned.
        /// </summary>
        public string ValidationMandantDetail(string name)
        {
            string lError = null;

            if (name == MandantIDPropertyName)
            {
                // Cleared first so that a description from a previous ID never remains after the
                // ID changes, including a change to 0.
                MandantAngaben = "";
                if (_mandantID != 0)
                {
                    // The using block disposes the context at its end, including on the early
                    // return for a missing client.
                    using (AOApplikationContextCore appContext = new AOApplikationContextCore(AALGlobal.GLDatenbankApplikationConnectionString))
                    {
                        AOApplikationContextCore.CheckDbConnectionOpen(appContext);
                        // The lookup uses a model with only the key set, so the query is by client
                        // ID.
                        AAPMOMandant model = AAPDBMandant.SelectOne(appContext, new AAPMOMandant() { AAPMAMandantID = _mandantID });
                        if (model == null)
                        {
                            MandantAngaben = AOResource.VAL_MandantExistiertNicht;
                            return AOResource.VAL_MandantExistiertNicht;
                        }
                        else
                        {
                            MandantAngaben = Center.AOCECenter.AOCEMemoInhaltAufbereiten(model);
                        }
                    }
                }
            }
            return lError;
        }
        #endregion //ValidationMandantDetail(string name)
        #endregion //Methods

        #region IDataErrorInfo Members

        public string Error
        {
            // No object-level error is reported, only errors per property through the indexer.
            get { return null; }
        }
        public string this[string name]
        {
            get
            {
                string result = null;
                result = ValidationMandantDetail(name);
                // An empty or null result counts as valid. Because other names always return null,
                // each of them is stored as true.
                ValidProperties[name] = string.IsNullOrEmpty(result) ? true : false;
                // The overall flag is recomputed after every query, so it follows the most recent
                // validation of each property.
                ValidateProperties();
                return result;
            }
        }

        #endregion
    }
}
