/*
 * Displays a stored salary-declaration response as a tree of NodeItem entries inside a WPF dialog.
 * When the view runs LoadedCommand, OnLoaded copies the font and zoom from the global settings.
 * GetResultDaten then fetches the response object through GetResultXMLFromDB and picks one tree
 * builder: the first response part that is set decides which. Each builder hangs its nodes under a
 * temporary root, sets Titel as a side effect, and returns that root's children; GetResultDaten
 * stores them in ListResultat for binding. AbbruchCommand, and a response with no recognised part,
 * both clear Result and send a close message to the view. Every property setter raises change
 * notification only when the value actually changes.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Linq;
using System.Security.Cryptography.X509Certificates;
using System.Windows;
using System.Windows.Controls;
using GalneLor.Global;
using GalneLor.Model;
using GalneLor.Resources;
using GalneLor.Resources.Resources;
using GalneLor.Utilities;
using GalneLor.Utilities.AOMessage;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using CommunityToolkit.Mvvm.Messaging;
using AMALO = GalneLor.Model.AMAMOLOVersicherung;
using AMALOK = GalneLor.Model.AMAMOLOTransmitterJobKopf;
using AMALOKV2 = GalneLor.Lohn.Version_4;
using AMALOM = GalneLor.Model.AMAMOLOTransmitterJobKopfMeldung;

namespace GalneLor.Lohn
{
    public partial class WIELMResultDetailViewModel : ObservableRecipient, IAOCleanup
    {
        #region Variablen

        private string MVersicherungsName = string.Empty;

        #endregion

        #region Property Registrierung
        /// <summary> StartOwnerWindow </summary>
        public const string StartOwnerWindowPropertyName = "StartOwnerWindow";
        /// <summary>
        /// Created when the object is built, so StartOwnerWindow is never null before a caller
        /// assigns one. Because a WPF Window is constructed here, the view model has to be created
        /// on an STA (UI) thread.
        /// </summary>
        private Window _startOwnerWindow = new Window();

        /// <summary> StartParameterObject </summary>
        public const string StartParameterObjectPropertyName = "StartParameterObject";
        /// <summary>
        /// Input for the dialog. While it is null, GetResultDaten skips loading entirely and
        /// ListResultat keeps whatever it held before.
        /// </summary>
        private object _startParameterObject;

        /// <summary> DialogResult </summary>
        public const string DialogResultPropertyName = "DialogResult";
        private bool _dialogResult;

        /// <summary> Result </summary>
        public const string ResultPropertyName = "Result";
        /// <summary>
        /// Set to null whenever the dialog is cancelled through AbbruchExecute or reset through
        /// InitData.
        /// </summary>
        private AMALOK _result;

        /// <summary> AktuellerContent </summary>
        public const string AktuellerContentPropertyName = "AktuellerContent";
        /// <summary>
        /// Also constructed when the object is built, so a binding to AktuellerContent does not
        /// start out with null; like the Window above, this needs the UI thread.
        /// </summary>
        private UserControl _aktuellerContent = new UserControl();

        /// <summary> NurAnzeigen </summary>
        public const string NurAnzeigenPropertyName = "NurAnzeigen";
        private bool _nurAnzeigen;

        /// <summary> NurAnzeigenInvers </summary>
        public const string NurAnzeigenInversPropertyName = "NurAnzeigenInvers";
        /// <summary>
        /// Stored in its own field rather than computed from NurAnzeigen. The two only stay
        /// opposite because SetNurAnzeigen writes both of them together.
        /// </summary>
        private bool _nurAnzeigenInvers;

        /// <summary> DialogTitel </summary>
        public const string TitelPropertyName = "Titel";
        private string _titel = string.Empty;

        /// <summary> DialogText </summary>
        public const string TextPropertyName = "Text";
        private string _text = string.Empty;

        /// <summary> FontFamily </summary>
        public const string FontFamilyPropertyName = "FontFamily";
        /// <summary>
        /// Read once from the user configuration when the object is built. OnLoaded reads it again,
        /// so a setting changed between construction and loading is still applied.
        /// </summary>
        private string _fontFamily = AALGlobal.GLBenutzerKonfigurationen.FontFamily;

        /// <summary> ZoomValue </summary>
        public const string ZoomValuePropertyName = "ZoomValue";
        /// <summary>
        /// A zoom factor of 1.0 means unscaled. It holds until OnLoaded copies the global zoom
        /// value.
        /// </summary>
        private double _zoomValue = 1.0;

        /// <summary> Opacity </summary>
        public const string OpacityPropertyName = "Opacity";
        /// <summary>
        /// Fully opaque by default; SetOpacity replaces it with a value converted from a
        /// percentage.
        /// </summary>
        private double _opacity = 1.0;

        /// <summary> ListResult </summary>
        public const string ListResultatPropertyName = "ListResultat";
        /// <summary>
        /// Top-level nodes of the bound tree. GetResultDaten replaces the whole collection instead
        /// of filling it, so the setter's PropertyChanged is what makes the view show the new tree.
        /// A builder that fails returns null, and that null is stored here as well.
        /// </summary>
        private ObservableCollection<NodeItem> _listResultat = new ObservableCollection<NodeItem>();
        #endregion // Property Registrierung
        #region Konstruktoren

        /// <summary>
        /// Only wires the commands; no data is loaded here. Loading depends on
        /// StartParameterObject, which can only be assigned after construction and is read when
        /// LoadedCommand runs.
        /// </summary>
        public WIELMResultDetailViewModel()
        {

            // Funktionen ausführen - Commands
            this.LoadedCommand = new RelayCommand(OnLoaded);
            // The window's closing arguments are passed through, so OnClose decides whether the
            // close goes ahead.
            this.CloseCommand = new RelayCommand<System.ComponentModel.CancelEventArgs>(OnClose);
            // Bound to the cancel action; it runs the same path that GetResultDaten uses when it
            // finds no response part it knows.
            this.AbbruchCommand = new RelayCommand(AbbruchExecute);
        }
        #endregion // Konstruktoren
        #region RelayCommands

        // einmalig am Anfang für alle Commands
        #region Funktionen ausführen     
        /// <summary> Graph:  LoadedCommand ausführen </summary>
        public RelayCommand LoadedCommand { get; }
        /// <summary> Graph:  Close ausführen </summary>
        public RelayCommand<System.ComponentModel.CancelEventArgs> CloseCommand { get; }
        #endregion // Funktionen ausführen

        #region  Commands aufrufen       
        /// <summary> Graph:  AbbruchCommand aufrufen </summary>
        public RelayCommand AbbruchCommand { get; }
        #endregion // Commands aufrufen

        #endregion // RelayCommands

        #region Funktionen  
        /// <summary> Graph:  StartOwnerWindow GET/SET</summary>
        public Window StartOwnerWindow
        {
            get { return _startOwnerWindow; }
            set
            {
                // Window equality here is by reference, so assigning the same window again raises
                // no PropertyChanged.
                if (_startOwnerWindow == value) return;

                _startOwnerWindow = value;
                OnPropertyChanged(StartOwnerWindowPropertyName);
            }
        }

        /// <summary> Graph:  StartParameterObject GET/SET </summary>
        public object StartParameterObject
        {
            get { return _startParameterObject; }
            set
            {
                // For an object-typed field, == compares references. An equal but distinct
                // parameter object still counts as a change and raises a notification.
                if (_startParameterObject == value) return;

                _startParameterObject = value;
                OnPropertyChanged(StartParameterObjectPropertyName);
            }
        }

        /// <summary> Graph:  DialogResult GET/SET </summary>
        public bool DialogResult
        {
            get { return _dialogResult; }
            set
            {
                if (_dialogResult == value) return;

                _dialogResult = value;
                OnPropertyChanged(DialogResultPropertyName);
            }
        }

        /// <summary> Graph:  Result GET/SET </summary>
        public AMALOK Result
        {
            get { return _result; }
            set
            {
                // Reference comparison: assigning the same job header instance again is ignored,
                // and assigning null over null is ignored too.
                if (_result == value) return;

                _result = value;

                OnPropertyChanged(ResultPropertyName);
            }
        }

        /// <summary> Graph:  AktuellerContent GET/SET</summary>
        public UserControl AktuellerContent
        {
            get { return _aktuellerContent; }
            set
            {
                if (_aktuellerContent == value) return;

                _aktuellerContent = value;
                OnPropertyChanged(AktuellerContentPropertyName);
            }
        }

        /// <summary> Graph:  NurAnzeigenTrueFalse GET/SET </summary>
        public bool NurAnzeigen
        {
            get { return _nurAnzeigen; }
            set
            {
                if (_nurAnzeigen == value) return;

                _nurAnzeigen = value;
                OnPropertyChanged(NurAnzeigenPropertyName);
            }
        }

        /// <summary> Graph:  NurAnzeigenInvers GET/SET </summary>
        public bool NurAnzeigenInvers
        {
            get { return _nurAnzeigenInvers; }
            set
            {
                if (_nurAnzeigenInvers == value) return;

                _nurAnzeigenInvers = value;
                OnPropertyChanged(NurAnzeigenInversPropertyName);
            }
        }

        /// <summary> Graph:  DialogTitel GET/SET</summary>
        public string Titel
        {
            get { return _titel; }
            set
            {
                // string == compares content, so assigning an equal title built as a new string
                // raises no notification.
                if (_titel == value) return;

                _titel = value;
                OnPropertyChanged(TitelPropertyName);
            }
        }

        /// <summary> Graph:  DialogText GET/SET</summary>
        public string Text
        {
            get { return _text; }
            set
            {
                if (_text == value) return;

                _text = value;
                OnPropertyChanged(TextPropertyName);
            }
        }

        /// <summary> Graph:  FontFamily GET/SET</summary>
        public string FontFamily
        {
            get { return _fontFamily; }
            set
            {
                if (_fontFamily == value) return;

                _fontFamily = value;
                OnPropertyChanged(FontFamilyPropertyName);
            }
        }

        /// <summary> Graph:  ZoomValue GET/SET </summary>
        public double ZoomValue
        {
            get { return _zoomValue; }
            set
            {
                // Because NaN is never equal to itself under double ==, assigning NaN raises a
                // notification on every call.
                if (_zoomValue == value) return;

                _zoomValue = value;
                OnPropertyChanged(ZoomValuePropertyName);
            }
        }

        /// <summary> Graph:  Opacity GET/SET </summary>
        public double Opacity
        {
            get { return _opacity; }
            set
            {
                if (_opacity == value) return;

                _opacity = value;
                OnPropertyChanged(OpacityPropertyName);
            }
        }

        /// <summary> Graph:  ListResultat GET/SET </summary>
        public ObservableCollection<NodeItem> ListResultat
        {
            get { return _listResultat; }
            set
            {
                // Reference check: a new collection that holds the very same nodes still counts as
                // a change. This is why each assignment made by GetResultDaten refreshes the tree.
                if (_listResultat == value) return;

                _listResultat = value;
                OnPropertyChanged(ListResultatPropertyName);
            }
        }
        #endregion // Funktionen

        #region Private Methoden
        /// <summary>Graph: OnLoaded</summary>
        /// <remarks><para>Erstmaliger Start des Programms</para></remarks>
        private void OnLoaded()
        {
            // Font and zoom are applied before the data is built, so the tree first appears with
            // the user's settings. Focus is requested last, once the list and title are in place.
            this.FontFamily = AALGlobal.GLBenutzerKonfigurationen.FontFamily;
            this.ZoomValue = AALGlobal.GLAktuellerZoomValue;
            GetResultDaten();
            SetNurAnzeigen();
            SetFocus();
        }

        /// <summary>Graph: OnClose</summary>
        private void OnClose(System.ComponentModel.CancelEventArgs e)
        {
            // Cancel is always cleared, so this handler never blocks the window from closing,
            // whatever an earlier handler of the same event set.
            e.Cancel = false;
        }

        /// <summary>Graph: AbbruchExecute ausführen </summary>
        private void AbbruchExecute()
        {
            // Result is cleared before the message goes out, so anything reacting to the close
            // message reads null from Result. The message travels through the recipient's
            // Messenger, and the close action value is handed over for the view to act on.
            this.Result = null;
            Messenger.Send(new CloseWIELMResultDetailViewMessage(MessageEnumCloseAction.EnumCloseAction_CloseYesNoChancel));
        }

        /// <summary> Graph: Init Tabelle und Controls </summary>
        private void InitData()
        {
            // Clears the existing collection in place instead of replacing it. The view therefore
            // sees a collection reset, not a ListResultat property change. DialogResult and Result
            // return to their defaults.
            ListResultat.Clear();
            DialogResult = false;
            Result = null;
        }

        /// <summary> Graph: SetFocus </summary>
        private void SetFocus()
        {
            // The mouse cursor is reset first. The view is then asked, through the default
            // weak-reference messenger, to focus the element whose name is carried in the message;
            // that string has to match the element's name in the view.
            AALGlobal.SetMouseCursorToNull();
            WeakReferenceMessenger.Default.Send(new SetFocusEelementWIELMResultDetailViewMessage("buttonSchliessen"));
        }

        /// <summary>Graph: Nur anzeigen</summary>
        private void SetNurAnzeigen()
        {
            // NurAnzeigen is always set to false here, so NurAnzeigenInvers always ends up true.
            // The inverse is computed after the assignment, so the two bindings stay opposite.
            NurAnzeigen = false;
            NurAnzeigenInvers = !NurAnzeigen;
        }

        private void SetTitel(string pTitel)
        {
            Titel = pTitel;
        }

        private void SetOpacity(int pOpacityInProzent)
        {
            // The global helper turns the percentage into the double stored in Opacity. Which
            // input range it accepts is up to that helper.
            Opacity = AALGlobal.OpacityConvertPercentToDouble(pOpacityInProzent);
        }

        private void GetResultDaten()
        {
            // Declared outside the try so the whole chain of branches can use it. It is only
            // assigned when a start parameter exists.
            AOLOStrukturen.AALTransStrukGetResultXML AOResponseGetResultXMLObjekt = null;
            try
            {
                // Without a start parameter nothing is loaded: the title and list stay as they are
                // and the dialog stays open.
                if (StartParameterObject != null)
                {
                    // The checks below test the response parts in a fixed order, and the first one
                    // that is set wins. For example, a response carrying both ResponsePing and
                    // ResponseIOP is shown only as a ping.
                    AOResponseGetResultXMLObjekt = GetResultXMLFromDB();
                    if (AOResponseGetResultXMLObjekt.ResponsePing != null)
                    {
                        this.ListResultat = AufbauTreePingResponse(AOResponseGetResultXMLObjekt);
                    }
                    else if (AOResponseGetResultXMLObjekt.ResponseIOP != null)
                    {
                        this.ListResultat = AufbauTreeIOPResponse(AOResponseGetResultXMLObjekt);
                    }

                    //ResponseDeclareSalary

                    else if (AOResponseGetResultXMLObjekt.ResponseDeclareSalary != null)
                    {
                        this.ListResultat = AufbauTreeDeclareSalaryResponse(AOResponseGetResultXMLObjekt);
                    }
                    else if (AOResponseGetResultXMLObjekt.GetStatusResponse != null &&
                             AOResponseGetResultXMLObjekt.GetStatusResponse.ResponseContext != null)
                    {
                        this.ListResultat = AufbauTreeGetStatusResponse(AOResponseGetResultXMLObjekt);
                    }
                    else if (AOResponseGetResultXMLObjekt.GetResultResponse != null &&
                             AOResponseGetResultXMLObjekt.GetResultResponse.ResponseContext != null)
                    {
                        this.ListResultat = AufbauTreeGetResultResponse(AOResponseGetResultXMLObjekt);
                    }
                    else if (AOResponseGetResultXMLObjekt.SalaryDeclarationFault != null)
                    {
                        this.ListResultat = AufbauTreeSalaryDeclarationFaultResponse(AOResponseGetResultXMLObjekt);
                    }
                    else if (AOResponseGetResultXMLObjekt.SOAPFault == true)
                    {
                        this.ListResultat = AufbauSOAPFaultResponse(AOResponseGetResultXMLObjekt);
                    }
                    else
                    {
                        // No known response part was found, so the dialog is cancelled and closed
                        // instead of showing an empty tree.
                        AbbruchExecute();
                    }
                }
            }
            catch (Exception Ex)
            {
                // An exception while loading or choosing a builder is logged with its innermost
                // exception. The dialog then stays open with whatever ListResultat held before.
                AALGlobalLog.Write(TraceLevel.Error, Ex.GetBaseException().ToString());
            }
        }

        /// <summary>
        /// Returns only the children of a temporary root, so the root's own text never reaches the
        /// returned list. The result is null if ResponsePing is missing or building throws.
        /// </summary>
        private ObservableCollection<NodeItem> AufbauTreePingResponse(AOLOStrukturen.AALTransStrukGetResultXML pResponseXML)
        {
            ObservableCollection<NodeItem> ListResultResponseTree = null;
            NodeItem RootNode = new NodeItem();
            RootNode.NodeText = "Resultat der Lohnmeldung";
            RootNode.IsExpanded = true;

            try
            {
                // The title is set before any check, so it changes even when no tree can be built.
                SetTitel(AOResource.TXT_Antwort + " - PING");

                if (pResponseXML.ResponsePing != null)
                {
                    NodeItem NodePingResponse = new NodeItem();
                    NodePingResponse.NodeSort = 10;
                    NodePingResponse.NodeImage = AOUImgResources.ImgEinAustritt;
                    NodePingResponse.NodeImageVisibility = Visibility.Visible;
                    // Timestamp shown as day.month.year with 24-hour time and milliseconds, for
                    // example a time part of 13:05:09.042.
                    NodePingResponse.NodeText = "Systemzeit: " + pResponseXML.ResponsePing.SystemDateTime.ToString("dd.MM.yyyy HH:mm:ss.fff");
                    NodePingResponse.IsExpanded = true;
                    RootNode.Items.Add(NodePingResponse);

                    // Copies the root's children into a new collection, so this single node
                    // becomes the only top-level entry of the tree.
                    ListResultResponseTree = new ObservableCollection<NodeItem>(RootNode.Items);
                }
            }
            catch (Exception Ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, Ex.GetBaseException().ToString());
            }
            return ListResultResponseTree;
        }

        /// <summary>
        /// Builds one expanded CheckInteroperability node with six child lines: two yes/no checks,
        /// the returned umlaut string, the addition result, the subtraction result and the system
        /// time. It returns null if ResponseIOP is missing or building throws.
        /// </summary>
        private ObservableCollection<NodeItem> AufbauTreeIOPResponse(AOLOStrukturen.AALTransStrukGetResultXML pResponseXML)
        {
            ObservableCollection<NodeItem> ListResultResponseTree = null;
            NodeItem RootNode = new NodeItem();
            RootNode.NodeText = "Resultat der Lohnmeldung";
            RootNode.IsExpanded = true;

            try
            {
                SetTitel(AOResource.TXT_Antwort + " - CheckInteroperability");

                if (pResponseXML.ResponseIOP != null)
                {
                    NodeItem Node1 = new NodeItem();
                    Node1.NodeSort = 10;
                    Node1.NodeImage = AOUImgResources.ImgKonfiguration;
                    Node1.NodeImageVisibility = Visibility.Visible;
                    Node1.NodeText = "CheckInteroperability";
                    Node1.IsExpanded = true;
                    RootNode.Items.Add(Node1);

                    {
                        NodeItem Node2 = new NodeItem();
                        // Starts with the localized "no" text and switches to "yes" only when the
                        // flag is true.
                        string wTextJaNein = AOResource.TXT_Nein;
                        if (pResponseXML.ResponseIOP.UmlautStringIsCorrect) wTextJaNein = AOResource.TXT_Ja;
                        Node2.NodeText = "Umlautstring korrekt: " + wTextJaNein;
                        Node1.Items.Add(Node2);
                    }

                    {
                        NodeItem Node2 = new NodeItem();
                        string wTextJaNein = AOResource.TXT_Nein;
                        if (pResponseXML.ResponseIOP.FirstOperandIsCorrect) wTextJaNein = AOResource.TXT_Ja;
                        Node2.NodeText = "Erster Operand korrekt: " + wTextJaNein;
                        Node1.Items.Add(Node2);
                    }

                    {
                        NodeItem Node2 = new NodeItem();
                        Node2.NodeText = "Umlautstring: " + pResponseXML.ResponseIOP.UmlautString;
                        Node1.Items.Add(Node2);
                    }

                    {
                        NodeItem Node2 = new NodeItem();
                        // Custom numeric format with group separators, exactly two decimals and at
                        // least one integer digit. In a culture that groups with commas and uses a
                        // decimal point, 1234.5 shows as 1,234.50 and 0.5 as 0.50.
                        Node2.NodeText = "Addition: " + pResponseXML.ResponseIOP.AdditionResult.ToString("#,###,###,###,###,##0.00;");
                        Node1.Items.Add(Node2);
                    }

                    {
                        NodeItem Node2 = new NodeItem();
                        Node2.NodeText = "Subtraktion: " + pResponseXML.ResponseIOP.SubtractionResult.ToString("#,###,###,###,###,##0.00;");
                        Node1.Items.Add(Node2);
                    }

                    {
                        NodeItem Node2 = new NodeItem();
                        Node2.NodeText = "Systemzeit: " + pResponseXML.ResponseIOP.SystemDateTime.ToString("dd.MM.yyyy HH:mm:ss.fff");
                        Node1.Items.Add(Node2);
                    }

                    ListResultResponseTree = new ObservableCollection<NodeItem>(RootNode.Items);
                }
            }
            catch (Exception Ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, Ex.GetBaseException().ToString());
            }
            return ListResultResponseTree;
        }

        /// <summary>
        /// Shows the job key as the first top-level node. A second top-level node holds the
        /// response context whenever AufbauTreeViewResponseContext returns one.
        /// </summary>
        private ObservableCollection<NodeItem> AufbauTreeDeclareSalaryResponse(AOLOStrukturen.AALTransStrukGetResultXML pResponseXML)
        {
            ObservableCollection<NodeItem> ListResultResponseTree = null;
            NodeItem RootNode = new NodeItem();
            RootNode.NodeText = "Resultat der Lohnmeldung";
            RootNode.IsExpanded = true;

            try
            {
                SetTitel(AOResource.TXT_Antwort + " - DeclareSalary");

                if (pResponseXML.ResponseDeclareSalary != null)
                {
                    NodeItem Node1 = new NodeItem();
                    Node1.NodeSort = 10;
                    Node1.NodeImage = AOUImgResources.ImgSchluessel;
                    Node1.NodeImageVisibility = Visibility.Visible;
                    // The job key is concatenated as it is; if it is null, the node text ends
                    // right after the label.
                    Node1.NodeText = "JobKey: " + pResponseXML.ResponseDeclareSalary.JobKey;
                    Node1.IsExpanded = true;
                    RootNode.Items.Add(Node1);


                    // When the context builder returns null, the tree simply shows the job key
                    // alone.
                    NodeItem NodeResponseContext = AufbauTreeViewResponseContext(pResponseXML.ResponseDeclareSalary.ResponseContext);
                    if (NodeResponseContext != null)
                    {
                        RootNode.Items.Add(NodeResponseContext);
                    }

                    ListResultResponseTree = new ObservableCollection<NodeItem>(RootNode.Items);
                }
            }
            catch (Exception Ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, Ex.GetBaseException().ToString());
            }
            return ListResultResponseTree;
        }

        /// <summary>
        /// Takes one of two paths, decided by the job institution. When its insurance type equals
        /// 7, the tax path lists only the tax status entries for the institution's canton.
        /// Otherwise, if a status response exists, the general path builds a status node with one
        /// sub-tree per JobState group, then warnings, infos and the response context. Both paths
        /// return the root's children, or null.
        /// </summary>
        private ObservableCollection<NodeItem> AufbauTreeGetStatusResponse(AOLOStrukturen.AALTransStrukGetResultXML pResponseXML)
        {
            ObservableCollection<NodeItem> ListResultResponseTree = null;
            NodeItem RootNode = new NodeItem();
            RootNode.NodeText = "Resultat der Lohnmeldung";
            RootNode.IsExpanded = true;
            // Set as soon as the institution type is 7, regardless of what the tax path then
            // finds. It keeps the general path from running, so in that case the tax path alone
            // decides the result.
            bool WIsTax = false;
            try
            {
                //Quittung für Quellensteuer prüfen
                if (pResponseXML != null && pResponseXML.TransStrukELMJobInstitution != null &&
                    pResponseXML.TransStrukELMJobInstitution.TransmitterJobInstitution != null &&
                    pResponseXML.TransStrukELMJobInstitution.TransmitterJobInstitution.AMATIVersicherungsArt == 7)
                {
                    WIsTax = true;
                    // The tax receipt is built only when the plausibility item is a
                    // PlausibleNotificationsType. For any other item type the method returns null
                    // and the title is left unchanged.
                    if (pResponseXML.GetStatusResponse.PlausibilityState.Item.GetType() == typeof(AMALOKV2.PlausibleNotificationsType))
                    {
                        AMALOKV2.PlausibleNotificationsType PlausibleNotificationsQST = new AMALOKV2.PlausibleNotificationsType();
                        // The cast item replaces the instance created on the line above.
                        PlausibleNotificationsQST = (AMALOKV2.PlausibleNotificationsType)pResponseXML.GetStatusResponse.PlausibilityState.Item;

                        SetTitel(AOResource.TXT_Quittung);
                        if (PlausibleNotificationsQST.JobState != null && PlausibleNotificationsQST.JobState.Tax != null)
                        {
                            List<AMALOKV2.TaxWorkingStateType> ListQSTStatus = PlausibleNotificationsQST.JobState.Tax.ToList();
                            // Keeps only the entries whose canton value, turned into text, equals
                            // the institution's canton string; entries for other cantons are
                            // dropped. If nothing matches, no list is built and the method returns
                            // null.
                            ListQSTStatus = new List<AMALOKV2.TaxWorkingStateType>(
                                ListQSTStatus.Where(w => w.canton.ToString() == pResponseXML.TransStrukELMJobInstitution.TransmitterJobInstitution.AMATIKanton));
                            if (ListQSTStatus != null && ListQSTStatus.Count > 0)
                            {
                                // Each returned node is expanded and added directly at the top
                                // level, without the status wrapper node that the general path
                                // uses.
                                List<NodeItem> ListResponseTreeQST = AufbauTreeGetStatusSuccessResponseTAX(ListQSTStatus);
                                if (ListResponseTreeQST != null && ListResponseTreeQST.Count > 0)
                                {
                                    foreach (NodeItem item in ListResponseTreeQST)
                                    {
                                        item.IsExpanded = true;
                                        RootNode.Items.Add(item);
                                    }
                                }
                                // The list is built whenever at least one canton entry matched,
                                // even if the builder returned no nodes; the result is then an
                                // empty list rather than null.
                                ListResultResponseTree = new ObservableCollection<NodeItem>(RootNode.Items);
                            }
                        }
                    }
                }

                //AHV Quittung prüfen
                if (WIsTax == false && pResponseXML != null && pResponseXML.GetStatusResponse != null)
                {
                    // This path runs for every institution type other than 7, and also when the
                    // institution data is missing.
                    SetTitel(AOResource.TXT_Antwort + " - GetStatus");
                    NodeItem Node1 = new NodeItem();
                    Node1.NodeSort = 10;
                    Node1.NodeImageVisibility = Visibility.Visible;
                    Node1.IsExpanded = true;
                    // The status icon and its tooltip show whether the job has finished. The
                    // node's text is set further down, based on the plausibility state.
                    if (pResponseXML.GetStatusResponse.JobFinished)
                    {
                        Node1.NodeImage = AOUImgResources.ImgOKKnopf;
                        Node1.NodeImageTooltipText = AOResource.TXT_Arbeitsauftrag_beendet;
                    }
                    else
                    {
                        Node1.NodeImage = AOUImgResources.ImgInVerarbeitung;
                        Node1.NodeImageTooltipText = AOResource.TXT_Arbeitsauftrag_nicht_beendet;
                    }
                    // Node1 is attached before it has children. Group nodes added to it later
                    // still show up, because the node is already part of the root.
                    RootNode.Items.Add(Node1); //vorerst den Node1 mit reinhängen

                    // EmptyType means plausibility checking is not yet complete. Only the status
                    // text is set, and no groups, warnings or infos are added. An item of any
                    // other type leaves Node1 without text.
                    if (pResponseXML.GetStatusResponse.PlausibilityState.Item.GetType() == typeof(AMALOKV2.EmptyType))
                    {
                        Node1.NodeText = AOResource.TXT_Distributor_Validierung_Plausibilisierung_nicht_abgeschlossen;
                    }
                    else if (pResponseXML.GetStatusResponse.PlausibilityState.Item.GetType() == typeof(AMALOKV2.PlausibleNotificationsType))
                    {
                        AMALOKV2.PlausibleNotificationsType PlausibleNotificationsAHV = new AMALOKV2.PlausibleNotificationsType();
                        Node1.NodeText = AOResource.TXT_Distributor_Validierung_Plausibilisierung_abgeschlossen;
                        PlausibleNotificationsAHV = (AMALOKV2.PlausibleNotificationsType)pResponseXML.GetStatusResponse.PlausibilityState.Item;
                        // Each JobState group below is optional: a null or empty group adds
                        // nothing. The non-empty groups are appended to Node1 in a fixed order:
                        // AHVAVS, UVGLAA, UVGZLAAC, KTGAMC, FAKCAF, Tax, Statistic, TaxAtSource.
                        if (PlausibleNotificationsAHV.JobState != null)
                        {
                            if (PlausibleNotificationsAHV.JobState.AHVAVS != null)
                            {
                                List<AMALOKV2.WorkingStateMultiType> ListStatus = PlausibleNotificationsAHV.JobState.AHVAVS.ToList();
                                if (ListStatus != null && ListStatus.Count > 0)
                                {
                                    // The same builder is used for every multi-entry group. Each
                                    // call passes that group's entries together with its own
                                    // header text and insurance-type value.
                                    List<NodeItem> ListResponseTree = AufbauTreeGetStatusSuccessResponse(ListStatus,
                                                                                                         AOResource.TXT_AHV_ALV,
                                                                                                         AMALO.AMAMOEnumVersicherungsArt.EnumVersicherungsArt_AHV);
                                    if (ListResponseTree != null && ListResponseTree.Count > 0)
                                    {
                                        foreach (NodeItem item in ListResponseTree)
                                        {
                                            Node1.Items.Add(item);
                                        }
                                    }
                                }
                            }

                            if (PlausibleNotificationsAHV.JobState.UVGLAA != null)
                            {
                                List<AMALOKV2.WorkingStateMultiType> ListStatus2 = PlausibleNotificationsAHV.JobState.UVGLAA.ToList();
                                if (ListStatus2 != null && ListStatus2.Count > 0)
                                {
                                    List<NodeItem> ListResponseTree = AufbauTreeGetStatusSuccessResponse(ListStatus2,
                                                                                                         AOResource.TXT_UVG,
                                                                                                         AMALO.AMAMOEnumVersicherungsArt.EnumVersicherungsArt_UVG);
                                    if (ListResponseTree != null && ListResponseTree.Count > 0)
                                    {
                                        foreach (NodeItem item in ListResponseTree)
                                        {
                                            Node1.Items.Add(item);
                                        }
                                    }
                                }
                            }

                            if (PlausibleNotificationsAHV.JobState.UVGZLAAC != null)
                            {
                                List<AMALOKV2.WorkingStateMultiType> ListStatus3 = PlausibleNotificationsAHV.JobState.UVGZLAAC.ToList();
                                if (ListStatus3 != null && ListStatus3.Count > 0)
                                {
                                    List<NodeItem> ListResponseTree = AufbauTreeGetStatusSuccessResponse(ListStatus3,
                                                                                                         AOResource.TXT_UVGZ,
                                                                                                         AMALO.AMAMOEnumVersicherungsArt.EnumVersicherungsArt_UVGZ);
                                    if (ListResponseTree != null && ListResponseTree.Count > 0)
                                    {
                                        foreach (NodeItem item in ListResponseTree)
                                        {
                                            Node1.Items.Add(item);
                                        }
                                    }
                                }
                            }

                            if (PlausibleNotificationsAHV.JobState.KTGAMC != null)
                            {
                                List<AMALOKV2.WorkingStateMultiType> ListStatus4 = PlausibleNotificationsAHV.JobState.KTGAMC.ToList();
                                if (ListStatus4 != null && ListStatus4.Count > 0)
                                {
                                    List<NodeItem> ListResponseTree = AufbauTreeGetStatusSuccessResponse(ListStatus4,
                                                                                                         AOResource.TXT_KTG,
                                                                                                         AMALO.AMAMOEnumVersicherungsArt.EnumVersicherungsArt_KTG);
                                    if (ListResponseTree != null && ListResponseTree.Count > 0)
                                    {
                                        foreach (NodeItem item in ListResponseTree)
                                        {
                                            Node1.Items.Add(item);
                                        }
                                    }
                                }
                            }

                            if (PlausibleNotificationsAHV.JobState.FAKCAF != null)
                            {
                                List<AMALOKV2.WorkingStateMultiType> ListStatus5 = PlausibleNotificationsAHV.JobState.FAKCAF.ToList();
                                if (ListStatus5 != null && ListStatus5.Count > 0)
                                {
                                    List<NodeItem> ListResponseTree = AufbauTreeGetStatusSuccessResponse(ListStatus5,
                                                                                                         AOResource.TXT_FAK,
                                                                                                         AMALO.AMAMOEnumVersicherungsArt.EnumVersicherungsArt_FAK);
                                    if (ListResponseTree != null && ListResponseTree.Count > 0)
                                    {
                                        foreach (NodeItem item in ListResponseTree)
                                        {
                                            Node1.Items.Add(item);
                                        }
                                    }
                                }
                            }

                            if (PlausibleNotificationsAHV.JobState.Tax != null)
                            {
                                // Unlike the tax path above, the tax entries here are not filtered
                                // by canton; all of them are shown.
                                List<AMALOKV2.TaxWorkingStateType> ListQSTStatus = PlausibleNotificationsAHV.JobState.Tax.ToList();
                                if (ListQSTStatus != null && ListQSTStatus.Count > 0)
                                {
                                    List<NodeItem> ListResponseTreeQST = AufbauTreeGetStatusSuccessResponseTAX(ListQSTStatus);
                                    if (ListResponseTreeQST != null && ListResponseTreeQST.Count > 0)
                                    {
                                        foreach (NodeItem item in ListResponseTreeQST)
                                        {
                                            Node1.Items.Add(item);
                                        }
                                    }
                                }
                            }

                            if (PlausibleNotificationsAHV.JobState.Statistic != null)
                            {
                                // Statistic holds a single WorkingStateType. Its Item and
                                // ItemElementName are copied into a one-element
                                // WorkingStateMultiType list, so the same builder as the other
                                // groups can be reused.
                                AMALOKV2.WorkingStateType tmpClassWorkingStateType = PlausibleNotificationsAHV.JobState.Statistic;
                                AMALOKV2.WorkingStateMultiType tmpClassWorkingStateMultiType = new AMALOKV2.WorkingStateMultiType();
                                tmpClassWorkingStateMultiType.Item = tmpClassWorkingStateType.Item;
                                tmpClassWorkingStateMultiType.ItemElementName = tmpClassWorkingStateType.ItemElementName;

                                List<AMALOKV2.WorkingStateMultiType> ListStatusTmp = new List<AMALOKV2.WorkingStateMultiType>();
                                ListStatusTmp.Add(tmpClassWorkingStateMultiType);

                                if (ListStatusTmp != null && ListStatusTmp.Count > 0)
                                {
                                    List<NodeItem> ListResponseTree = AufbauTreeGetStatusSuccessResponse(ListStatusTmp,
                                                                                                         AOResource.TXT_Bundesamt_Statistik,
                                                                                                         AMALO.AMAMOEnumVersicherungsArt.EnumVersicherungsArt_Statistik);
                                    if (ListResponseTree != null && ListResponseTree.Count > 0)
                                    {
                                        foreach (NodeItem item in ListResponseTree)
                                        {
                                            Node1.Items.Add(item);
                                        }
                                    }
                                }
                            }

                            if (PlausibleNotificationsAHV.JobState.TaxAtSource != null)
                            {
                                List<AMALOKV2.WorkingStateMultiType> ListStatus6 = PlausibleNotificationsAHV.JobState.TaxAtSource.ToList();
                                if (ListStatus6 != null && ListStatus6.Count > 0)
                                {
                                    List<NodeItem> ListResponseTree = AufbauTreeGetStatusSuccessResponse(ListStatus6,
                                                                                                         AOResource.TXT_QST,
                                                                                                         AMALO.AMAMOEnumVersicherungsArt.EnumVersicherungsArt_QST);
                                    if (ListResponseTree != null && ListResponseTree.Count > 0)
                                    {
                                        foreach (NodeItem item in ListResponseTree)
                                        {
                                            Node1.Items.Add(item);
                                        }
                                    }
                                }
                            }
                        }

                        //Fehler
                        if (PlausibleNotificationsAHV.Warning != null)
                        {
                            // Warnings are flattened: the children of the notification node are
                            // moved to the top level with sort value 20. Together with 10 on the
                            // status node and 30 on infos, these values rank status, warnings and
                            // infos.
                            List<AMALOKV2.NotificationType1> ListWarnings = new List<AMALOKV2.NotificationType1>(PlausibleNotificationsAHV.Warning);
                            NodeItem NodeWarningsTree = AufbauTreeViewNotification(ListWarnings, AMALOM.AMAMOEnumTransmitterMeldungsTyp.EnumTransmitterMeldungsTyp_Warnung);
                            NodeWarningsTree.NodeSort = 20;
                            if (NodeWarningsTree != null && NodeWarningsTree.Items != null && NodeWarningsTree.Items.Count > 0)
                            {
                                // ToList produces a List so that ForEach can be used. The first
                                // pass sets the sort value, and the second appends each child to
                                // the root.
                                NodeWarningsTree.Items.ToList().ForEach(a => a.NodeSort = 20);
                                NodeWarningsTree.Items.ToList().ForEach(RootNode.Items.Add);
                            }
                        }

                        //Hinweise
                        if (PlausibleNotificationsAHV.Info != null)
                        {
                            // Infos follow the same flattening as the warnings, but with sort
                            // value 30 and the info message type.
                            List<AMALOKV2.NotificationType1> ListInfos = new List<AMALOKV2.NotificationType1>(PlausibleNotificationsAHV.Info);
                            NodeItem NodeInfoTree = AufbauTreeViewNotification(ListInfos, AMALOM.AMAMOEnumTransmitterMeldungsTyp.EnumTransmitterMeldungsTyp_Hinweis);
                            NodeInfoTree.NodeSort = 30;
                            if (NodeInfoTree != null && NodeInfoTree.Items != null && NodeInfoTree.Items.Count > 0)
                            {
                                NodeInfoTree.Items.ToList().ForEach(a => a.NodeSort = 30);
                                NodeInfoTree.Items.ToList().ForEach(RootNode.Items.Add);
                            }
                        }
                    }
                    // The response context is added after the status node and the notifications,
                    // whatever type the plausibility item had.
                    NodeItem NodeResponseContext = AufbauTreeViewResponseContext(pResponseXML.GetStatusResponse.ResponseContext);
                    if (NodeResponseContext != null)
                    {
                        RootNode.Items.Add(NodeResponseContext);
                    }
                    // For the general path, the list holds Node1, then any warnings and infos,
                    // then the context node, in that insertion order.
                    ListResultResponseTree = new ObservableCollection<NodeItem>(RootNode.Items);
                }
            }
            catch (Exception ex)
            {
                // If anything fails while building, the error is logged and null is returned.
                // GetResultDaten then stores that null as the list.
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString());
            }
            return ListResultResponseTree;
        }



        #endregion // Private Methoden
    }
}
