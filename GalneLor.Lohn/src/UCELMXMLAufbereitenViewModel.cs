/*
 * Collects the output options and, on command, builds the declaration from the state of the parent
 * wizard's other pages. DatenAufbereiten first drops any earlier result, then calls ErstelleXML
 * with one timestamp. On failure it shows the generator's messages. On success it parses the XML
 * again, saves it into a MemoryStream rewound to the start, and publishes the timestamp and the
 * stream. ErstelleXML takes the type and period either from the job header of the declaration
 * being replaced or from the type page. It then snapshots the recipient, AHV and QST lists, loads
 * the employees with payroll data for the year, and picks the generator from the configured ELM
 * version. Changing the test flag or going back clears the result, so Next waits for a new build.
 */
using GalneLor.Datenbank;
using GalneLor.Global;
using GalneLor.Model;
using GalneLor.Resources.Resources;
using GalneLor.Utilities;
using CommunityToolkit.Mvvm.Input;
using DevExpress.Xpf.WindowsUI;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows;
using System.Xml;

namespace GalneLor.Lohn
{
    /// <summary>
    /// Wizard page that builds the declaration XML from the choices of the earlier pages (type,
    /// period, recipients, AHV and QST monthly entries) with AOLOViewgen.CreateXML_Version_4 or _5.
    /// Next is possible once XMLStream holds the built XML; the finishing step sends that stream.
    /// </summary>
    public class UCELMXMLAufbereitenViewModel : WizardSeiteBase1
    {
        private string _interneBezeichnung = string.Empty;
        private bool _testmeldung;
        private bool _testmeldungAHQSTMeldungenKennzeichnen;
        /// <summary>
        /// Holds the same timestamp that was passed to the generator, and is cleared together with
        /// the stream.
        /// </summary>
        private DateTime? _uebertragungsStartDatum;
        private MemoryStream _xmlStream;

        /// <summary>
        /// Next stays off until a build has stored a stream.
        /// </summary>
        public UCELMXMLAufbereitenViewModel()
        {
            LoadedCommand = new RelayCommand(OnLoaded);
            DatenaufbereitungStartenCommand = new RelayCommand(DatenAufbereiten);
            CanNext = false;
        }

        public WIElektronischeMeldungErstellenViewModel ParentViewModel { get; set; }

        public override string Description
        {
            get { return AOResource.TXT_Wizard_ELMErstellen_Datenaufbereitung; }
        }

        public RelayCommand LoadedCommand { get; private set; }
        public RelayCommand DatenaufbereitungStartenCommand { get; private set; }

        public string InterneBezeichnung
        {
            get { return _interneBezeichnung; }
            set
            {
                if (_interneBezeichnung == value) return;
                // A null value is stored as an empty string, so the property never returns null.
                _interneBezeichnung = value ?? string.Empty;
                OnPropertyChanged(nameof(InterneBezeichnung));
            }
        }

        public bool Testmeldung
        {
            get { return _testmeldung; }
            set
            {
                if (_testmeldung == value) return;
                _testmeldung = value;
                OnPropertyChanged(nameof(Testmeldung));
                // The test flag goes into the XML, so a built XML no longer fits.
                InitDatenaufbereitungsDaten();
            }
        }

        /// <summary>
        /// ErstelleXML does not pass this flag to the generator, so unlike Testmeldung, changing it
        /// keeps the built XML.
        /// </summary>
        public bool TestmeldungAHQSTMeldungenKennzeichnen
        {
            get { return _testmeldungAHQSTMeldungenKennzeichnen; }
            set
            {
                if (_testmeldungAHQSTMeldungenKennzeichnen == value) return;
                _testmeldungAHQSTMeldungenKennzeichnen = value;
                OnPropertyChanged(nameof(TestmeldungAHQSTMeldungenKennzeichnen));
            }
        }

        public DateTime? UebertragungsStartDatum
        {
            get { return _uebertragungsStartDatum; }
            set
            {
                if (_uebertragungsStartDatum == value) return;
                _uebertragungsStartDatum = value;
                OnPropertyChanged(nameof(UebertragungsStartDatum));
            }
        }

        public MemoryStream XMLStream
        {
            get { return _xmlStream; }
            set
            {
                if (_xmlStream == value) return;
                _xmlStream = value;
                OnPropertyChanged(nameof(XMLStream));
                // Next is tied directly to whether a stream is present.
                CanNext = _xmlStream != null;
            }
        }

        private void OnLoaded()
        {
            try
            {
                Header = SetHeader();
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true);
            }
        }

        /// <summary>
        /// Called when the wizard shows this page.
        /// </summary>
        public void Weiter()
        {
            Header = SetHeader();
            // CanNext is checked again on entry, because the stream may have been cleared while
            // the page was not shown.
            CanNext = XMLStream != null;
        }

        /// <summary>
        /// Both values are set through their setters, so the bindings are notified and Next is
        /// switched off.
        /// </summary>
        public void InitDatenaufbereitungsDaten()
        {
            XMLStream = null;
            UebertragungsStartDatum = null;
        }

        /// <summary>
        /// Going back from the transmission page drops the built XML, so that going forward again
        /// builds it anew.
        /// </summary>
        public void InitDatenaufbereitungsDatenZurueck()
        {
            InitDatenaufbereitungsDaten();
        }

        private void DatenAufbereiten()
        {
            try
            {
                AALGlobal.SetMouseCursorToWait();
                // Clearing first means a failed or stopped build leaves no earlier stream behind,
                // and Next stays off.
                InitDatenaufbereitungsDaten();
                // One timestamp is used both inside the XML and as UebertragungsStartDatum, so the
                // two match.
                DateTime lDatum = DateTime.Now;
                List<string> lMessages;
                string lXML = ErstelleXML(lDatum, out lMessages);
                // Null or empty means the generator stopped or no parent is attached. Without a
                // parent the message list is empty and the box shows no text. The cursor is reset
                // before the modal box so it does not stay busy while the box is open.
                if (string.IsNullOrEmpty(lXML))
                {
                    AALGlobal.SetMouseCursorToNull();
                    WinUIMessageBox.Show(Application.Current.MainWindow, string.Join(Environment.NewLine, lMessages ?? new List<string>()), AOResource.TXT_Warnung, MessageBoxButton.OK, MessageBoxImage.Warning);
                    return;
                }
                // The serialized XML is parsed again with PreserveWhitespace, so its whitespace is
                // written out unchanged. Malformed XML makes LoadXml throw, which is logged, and
                // XMLStream stays null.
                XmlDocument lXmlDoc = new XmlDocument { PreserveWhitespace = true };
                lXmlDoc.LoadXml(lXML);
                MemoryStream lStream = new MemoryStream();
                lXmlDoc.Save(lStream);
                // Save leaves the position at the end, so the stream is rewound for whoever reads
                // it next.
                lStream.Seek(0, SeekOrigin.Begin);
                // The date is set before the stream, so the date is already there when CanNext
                // turns true.
                UebertragungsStartDatum = lDatum;
                XMLStream = lStream;
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true);
            }
            finally
            {
                // Runs on every path, including the early return that already reset the cursor.
                AALGlobal.SetMouseCursorToNull();
            }
        }

        /// <summary>
        /// Builds the declaration XML with the generator of the configured ELM version (40: V4,
        /// else 5.1). Returns null with the generator's messages when it stopped.
        /// </summary>
        public string ErstelleXML(DateTime pUebertragungsDatum, out List<string> pMessages)
        {
            pMessages = new List<string>();
            if (ParentViewModel == null)
            {
                return null;
            }
            // Same year rule as on the type page: the parent's start year if positive, else the
            // global payroll year.
            int lKalenderjahr = ParentViewModel.StartKalenderjahr > 0 ? ParentViewModel.StartKalenderjahr : AALGlobal.GLLOKalenderJahr;
            bool lMonatsmeldung;
            int? lPeriodeID = null;
            string lUrsprungDeclareID = string.Empty;
            if (ParentViewModel.StartErsatzmeldung)
            {
                AMAMOLOTransmitterJobKopf lJobKopf = ParentViewModel.StartTransmitterJobKopf;
                // For a replacement declaration, type and period come from the replaced job
                // header, not from the type page. Both the monthly and the monthly-replacement
                // process types count as monthly. A null header gives annual, no period and an
                // empty DeclareID.
                lMonatsmeldung = lJobKopf != null && (lJobKopf.AMATKVorgangsTyp == (int)AMAMOLOTransmitterJobKopf.AMAMOEnumELMVorgangsTyp.Monatsmeldung || lJobKopf.AMATKVorgangsTyp == (int)AMAMOLOTransmitterJobKopf.AMAMOEnumELMVorgangsTyp.MonatsmeldungErsatz);
                lPeriodeID = lMonatsmeldung ? lJobKopf.AMATKPeriodeID : null;
                lUrsprungDeclareID = lJobKopf?.AMAMTKDeclareID ?? string.Empty;
            }
            else
            {
                UCELMMeldungsArtViewModel lMeldungsArt = ParentViewModel.MELMMeldungsArtViewModel;
                lMonatsmeldung = lMeldungsArt != null && lMeldungsArt.IsCheckedMonatsmeldung;
                // A monthly choice without a selected period goes on with a null PeriodeID.
                if (lMonatsmeldung && lMeldungsArt.SelectedAbrechnungsPeriode != null)
                {
                    lPeriodeID = lMeldungsArt.SelectedAbrechnungsPeriode.AMAAPPeriodeID;
                }
            }
            // The lists are copied, so the generator works on a snapshot of the other pages. A
            // missing recipient page gives an empty list, whereas the AHV and QST lists are null
            // for an annual declaration or when their page is absent.
            List<AALStrukEmpfaengerInstitution> lInstitutionen = ParentViewModel.MELMAuswahlEmpfaengerViewModel?.ListEmpfaenger != null
                ? new List<AALStrukEmpfaengerInstitution>(ParentViewModel.MELMAuswahlEmpfaengerViewModel.ListEmpfaenger) : new List<AALStrukEmpfaengerInstitution>();
            List<AALStrukTransELMAHV> lAHV = lMonatsmeldung && ParentViewModel.MELMMonatsmeldungEMAAHVViewModel?.ListELMAHV != null
                ? new List<AALStrukTransELMAHV>(ParentViewModel.MELMMonatsmeldungEMAAHVViewModel.ListELMAHV) : null;
            List<AALStrukTransELMQST> lQST = lMonatsmeldung && ParentViewModel.MELMMonatsmeldungEMAQSTViewModel?.ListELMQST != null
                ? new List<AALStrukTransELMQST>(ParentViewModel.MELMMonatsmeldungEMAQSTViewModel.ListELMQST) : null;
            List<AMAMOLOMitarbeiter> lMitarbeiter = GalneLor.Utilities.AOLOTools.GetMitarbeiterMitLohndaten((AOMandantLohnContextCore)null, lKalenderjahr);

            // Only the exact value 40 selects the V4 generator. Any other value, for example 50 or
            // 0, uses V5.1.
            if (AALGlobal.GLELMVersion == 40)
            {
                var lResponse = ELM.V4.AOLOViewgen.CreateXML_Version_4(new ELM.V4.AALStrukCreateBrirelioXML
                {
                    MandantID = AALGlobal.GLAktuelleMandantenID,
                    MeldungsArt = lMonatsmeldung ? ELM.V4.AALStrukCreateBrirelioXML.AALEnumXMLMeldungsArt.Monatsmeldung : ELM.V4.AALStrukCreateBrirelioXML.AALEnumXMLMeldungsArt.Jahresmeldung,
                    Kalenderjahr = lKalenderjahr,
                    PeriodeID = lPeriodeID,
                    UebertragungsDatum = pUebertragungsDatum,
                    TestMeldung = Testmeldung,
                    ErsatzMeldung = ParentViewModel.StartErsatzmeldung,
                    ErsatzUrsprungDeclareID = lUrsprungDeclareID,
                    ListMitarbeiter = lMitarbeiter,
                    ListInstitution = lInstitutionen,
                    ListELMAHV = lAHV,
                    ListELMQST = lQST,
                });
                pMessages = lResponse.Verarbeitung.ListMessages;
                // The output parameter is replaced by the generator's messages. A null Abbruch
                // counts as not stopped, so XML is returned unless Abbruch is true or no request
                // was produced.
                return lResponse.Verarbeitung.Abbruch != true && lResponse.SalaryDeclarationRequest != null ? lResponse.SalaryDeclarationRequest.Serialize() : null;
            }
            else
            {
                var lResponse = ELM.V5_1.AOLOViewgen.CreateXML_Version_5(new ELM.V5_1.AALStrukCreateBrirelioXML
                {
                    MandantID = AALGlobal.GLAktuelleMandantenID,
                    MeldungsArt = lMonatsmeldung ? ELM.V5_1.AALStrukCreateBrirelioXML.AALEnumXMLMeldungsArt.Monatsmeldung : ELM.V5_1.AALStrukCreateBrirelioXML.AALEnumXMLMeldungsArt.Jahresmeldung,
                    Kalenderjahr = lKalenderjahr,
                    PeriodeID = lPeriodeID,
                    UebertragungsDatum = pUebertragungsDatum,
                    TestMeldung = Testmeldung,
                    ErsatzMeldung = ParentViewModel.StartErsatzmeldung,
                    ErsatzUrsprungDeclareID = lUrsprungDeclareID,
                    ListMitarbeiter = lMitarbeiter,
                    ListInstitution = lInstitutionen,
                    ListELMAHV = lAHV,
                    ListELMQST = lQST,
                });
                pMessages = lResponse.Verarbeitung.ListMessages;
                return lResponse.Verarbeitung.Abbruch != true && lResponse.SalaryDeclarationRequest != null ? lResponse.SalaryDeclarationRequest.Serialize() : null;
            }
        }

        /// <summary>
        /// Same header scheme as the type page, with the data preparation text as the suffix.
        /// </summary>
        public string SetHeader()
        {
            string lHeader = ParentViewModel != null ? ParentViewModel.SetHeaderAllgemein() : string.Empty;
            return string.IsNullOrEmpty(lHeader) ? AOResource.TXT_Daten_aufbereiten : lHeader + " - " + AOResource.TXT_Daten_aufbereiten;
        }
    }
}
