/*
 * Backs an employee detail editor with the selection lists and selected items for department,
 * group, language, payslip language, state, canton and workplace, and with the popup help
 * handlers. Each selection setter ignores an unchanged value, raises PropertyChanged under its
 * name constant and sets MDataChanged so the record counts as edited. List setters only notify and
 * leave MDataChanged untouched. Choosing a state or a workplace also drives visibility flags and
 * clears dependent values. Help handlers close the popup through HelpIsOpen, anchor it at the
 * clicked element, fill an AALStrukHelp and reopen it, and log any exception. The change callbacks
 * mark the record edited or forward a leaving date to the employee list through the messenger.
 */
using GalneLor.Datenbank;
using GalneLor.Global;
using GalneLor.Model;
using GalneLor.Report;
using GalneLor.Resources.Resources;
using GalneLor.Utilities;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Messaging;
using DevExpress.Xpf.Grid;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.ChangeTracking;
using MimeKit;
using MimeKit.Text;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Diagnostics;
using System.Security.Cryptography.X509Certificates;
using System.Web;
using System.Windows;
using static GalneLor.Utilities.AOLOTools;
using GalneLor.Utilities.AOMessage;

namespace GalneLor.Lohn
{
    /// <summary>
    /// Hilfsklasse für WIMitarbeiterDetailNeu.xaml
    /// </summary>
    public partial class WIMitarbeiterDetailNeuViewModel : ObservableRecipient, IAOCleanup, IDataErrorInfo
    {
        #region Funktionäre

        /// <summary>
        /// Ausgewählte Abteilung
        /// </summary>
        public AMAMOLOAbteilung SelectedAbteilung
        {
            get { return _selectedAbteilung; }
            set
            {
                // Assigning the value already held returns here, so no notification is raised and
                // MDataChanged is not set when a binding writes back the same item.
                if (_selectedAbteilung == value)
                    return;

                _selectedAbteilung = value;

                // Update bindings, no broadcast
                OnPropertyChanged(SelectedAbteilungPropertyName);

                // Any real change counts as an edit, including clearing the selection to null.
                MDataChanged = true;
            }
        }

        /// <summary>
        /// Liste der Gruppen
        /// </summary>
        public ObservableCollection<AMAMOLOGruppe> ListGruppe
        {
            get { return _listGruppe; }
            set
            {
                // List setters do not touch MDataChanged, so loading or replacing a list does not
                // mark the employee as changed.
                if (_listGruppe == value)
                    return;

                _listGruppe = value;

                // Update bindings, no broadcast
                OnPropertyChanged(ListGruppePropertyName);
            }
        }

        /// <summary>
        /// Ausgewählte Gruppe
        /// </summary>
        public AMAMOLOGruppe SelectedGruppe
        {
            get { return _selectedGruppe; }
            set
            {
                if (_selectedGruppe == value)
                    return;

                _selectedGruppe = value;

                // Update bindings, no broadcast
                OnPropertyChanged(SelectedGruppePropertyName);

                // A changed group, like a changed department, marks the record as edited.
                MDataChanged = true;
            }
        }

        #endregion Funktionäre

        #region Sprache

        /// <summary>
        /// Liste der Sprachen
        /// </summary>
        public ObservableCollection<AMAMOLOSprache> ListSprache
        {
            get { return _listSprache; }
            set
            {
                if (_listSprache == value)
                    return;

                _listSprache = value;

                // Update bindings, no broadcast
                OnPropertyChanged(ListSprachePropertyName);
            }
        }

        /// <summary>
        /// Ausgewählte Sprache
        /// </summary>
        public AMAMOLOSprache SelectedSprache
        {
            get { return _selectedSprache; }
            set
            {
                if (_selectedSprache == value)
                    return;

                _selectedSprache = value;

                // Update bindings, no broadcast
                OnPropertyChanged(SelectedSprachePropertyName);

                // Only a changed selection sets the flag; the early return above covers a repeated
                // assignment of the same language.
                MDataChanged = true;
            }
        }

        /// <summary>
        /// Liste der Sprachen (Lohnausweis)
        /// </summary>
        public List<AOLOSprache> ListLohnausweisSprache
        {
            // The property is a plain List, so adding or removing items does not notify the view;
            // only assigning a new list through this setter raises PropertyChanged.
            get { return _listLohnausweisSprache; }
            set
            {
                if (_listLohnausweisSprache == value)
                    return;

                _listLohnausweisSprache = value;

                // Update bindings, no broadcast
                OnPropertyChanged(ListLohnausweisSprachePropertyName);
            }
        }

        /// <summary>
        /// Ausgewählte Lohnausweis Sprache
        /// </summary>
        public AOLOSprache SelectedLohnausweisSprache
        {
            get { return _selectedLohnausweisSprache; }
            set
            {
                if (_selectedLohnausweisSprache == value)
                    return;

                _selectedLohnausweisSprache = value;

                // Update bindings, no broadcast
                OnPropertyChanged(SelectedLohnausweisSprachePropertyName);

                // The payslip language counts as employee data, so changing it marks the record as
                // edited, just like the regular language.
                MDataChanged = true;
            }
        }
        #endregion Sprache       

        #region Adresse

        /// <summary>
        /// Liste der Staaten
        /// </summary>
        public ObservableCollection<ASYMOStaaten> ListStaaten
        {
            get { return _listStaaten; }
            set
            {
                if (_listStaaten == value)
                    return;

                _listStaaten = value;

                // Update bindings, no broadcast
                OnPropertyChanged(ListStaatenPropertyName);
            }
        }

        /// <summary>
        /// Ausgewählter Staat
        /// </summary>
        public ASYMOStaaten SelectedStaat
        {
            // The setter drives the residence-permit fields from the chosen state's code, after
            // the usual notification and change flag.
            get { return _selectedStaat; }
            set
            {
                if (_selectedStaat == value)
                    return;

                _selectedStaat = value;

                // Update bindings, no broadcast
                OnPropertyChanged(SelectedStaatPropertyName);

                // The change flag is set before the dependent permit fields are adjusted, so it is
                // set even when only visibility changes below.
                MDataChanged = true;
                if (SelectedStaat != null)
                {
                    //Aufenthaltskategorie nur bei Ausländern erfassen
                    if (SelectedStaat.ASYSTStaatCode == "CH")
                    {
                        // For the code "CH" the permit row is hidden and both the category and the
                        // permit end date are cleared, so no permit data stays stored for that
                        // state.
                        VisibilityAufenthaltskategorie = false;
                        AufenthaltsKategorieID = null;
                        AufenthalsbewilligungBis = null;
                    }
                    else
                    {
                        VisibilityAufenthaltskategorie = true;
                        // The category is not changed here, but raising its notification again
                        // makes the now visible control re-read the value, and through
                        // IDataErrorInfo re-read its validation result.
                        OnPropertyChanged(AufenthaltsKategorieIDPropertyName);
                    }
                }
                else
                {
                    // A null state is handled like "CH": the permit row is hidden and both permit
                    // values are cleared.
                    VisibilityAufenthaltskategorie = false;
                    AufenthaltsKategorieID = null;
                    AufenthalsbewilligungBis = null;
                }
            }
        }

        /// <summary>
        /// Liste der Kantone
        /// </summary>
        public ObservableCollection<ASYMOKantone> ListKanton
        {
            get { return _listKanton; }
            set
            {
                if (_listKanton == value)
                    return;

                _listKanton = value;

                // Update bindings, no broadcast
                OnPropertyChanged(ListKantonPropertyName);
            }
        }

        /// <summary>
        /// Liste der Kantone mit EXtra Element
        /// </summary>
        public ObservableCollection<ASYMOKantone> ListKantonMitEX
        {
            get { return _listKantonMitEX; }
            set
            {
                if (_listKantonMitEX == value)
                    return;

                _listKantonMitEX = value;

                // Update bindings, no broadcast
                OnPropertyChanged(ListKantonMitEXPropertyName);
            }
        }

        #endregion Adresse

        #region Arbeitszeit

        /// <summary>
        /// Liste der Arbeitszeitpensen innerhalt einer Mandantenarbeitsstätte
        /// </summary>
        public ObservableCollection<AMAMOLOMandantArbeitsstaetteDetail> ListArbeitsstaettenDetail
        {
            get { return _listArbeitsstaettenDetail; }
            set
            {
                if (_listArbeitsstaettenDetail == value)
                    return;

                _listArbeitsstaettenDetail = value;

                // Update bindings, no broadcast
                OnPropertyChanged(ListArbeitsstaettenDetailPropertyName);
            }
        }

        /// <summary>
        /// Ausgewählte Arbeitsstätte
        /// </summary>
        public AMAMOLOMandantArbeitsstaetteDetail SelectedArbeitsstaetteDetail
        {
            get { return _selectedArbeitsstaetteDetail; }
            set
            {
                if (_selectedArbeitsstaetteDetail == value)
                    return;

                _selectedArbeitsstaetteDetail = value;

                // Update bindings, no broadcast
                OnPropertyChanged(SelectedArbeitsstaetteDetailPropertyName);

                //Wenn Selected nicht NULL, dann Arbeitszeit-Textbox nur dann anzeigen, wenn Arbeitszeit ein Wert hat
                if (_selectedArbeitsstaetteDetail != null)
                {
                    // Vacation days can be entered whenever any workplace is selected, regardless
                    // of which time fields it defines.
                    VisibilityFerientageProJahr = true;

                    // The individual weekly hours field is offered only if the workplace defines
                    // weekly hours; for example, a workplace with 42 weekly hours and no lessons
                    // shows the hours field and hides the lessons field.
                    if (_selectedArbeitsstaetteDetail.AMAADArbeitsZeitProWoche != null)
                    {
                        VisibilityIndivArbeitsZeitProWoche = true;
                    }
                    else
                    {
                        // The value is cleared before the field is hidden, so a hidden field never
                        // keeps an old individual value.
                        IndivArbeitsZeitProWoche = null;
                        VisibilityIndivArbeitsZeitProWoche = false;
                    }

                    // Lessons per week follow the same rule as weekly hours, based on the
                    // workplace's own lessons value.
                    if (_selectedArbeitsstaetteDetail.AMAADLektionenProWoche != null)
                    {
                        VisibilityIndivLektionenProWoche = true;
                    }
                    else
                    {
                        IndivLektionenProWoche = null;
                        VisibilityIndivLektionenProWoche = false;
                    }

                    // Runs only for a non-null workplace, and only after the visibility flags and
                    // cleared values above are in place.
                    SetArbeitszeitAnhandBeschaeftigung();
                }
                else
                {
                    // Without a workplace, vacation days, individual hours and individual lessons
                    // are all cleared and hidden together.
                    FerientageProJahr = null;
                    VisibilityFerientageProJahr = false;

                    IndivArbeitsZeitProWoche = null;
                    VisibilityIndivArbeitsZeitProWoche = false;
                    IndivLektionenProWoche = null;
                    VisibilityIndivLektionenProWoche = false;
                }
            }
        }

        #endregion Arbeitszeit

        #region Kommandos

        /// <summary>
        /// Hilfe für QSTAuszahlungsTypExecute
        /// </summary>
        private void HelpQSTAuszahlungsTypExecute(RoutedEventArgs pParameter)
        {
            //Infobildschirm anzeigen
            try
            {
                // Any open popup is closed first; if the parameter check below fails or an
                // exception occurs, it stays closed.
                HelpIsOpen = false;

                // Without a parameter or an original source there is nothing to anchor the popup
                // to, so no help is shown.
                if (pParameter != null && pParameter.OriginalSource != null)
                {
                    // The as cast yields null instead of throwing when the source is not a
                    // FrameworkElement.
                    HelpPlacementTarget = pParameter.OriginalSource as System.Windows.FrameworkElement;

                    // Title, image visibility, text and hidden link are set on a new AALStrukHelp,
                    // which is then assigned as a whole to HelpContent.
                    AALStrukHelp lHelpContent = new();
                    lHelpContent.Titel = AOResource.TXT_Satzbestimmung_Quellensteuer;
                    lHelpContent.VisibilityTitelBild = Visibility.Visible;
                    lHelpContent.Text = AOResource.HLP_Mitarbeiter_Stundenlohn_AuszahlungsTyp;
                    lHelpContent.VisibilityLink = Visibility.Collapsed;
                    HelpContent = lHelpContent;

                    ResourceDictionary resources = new ResourceDictionary();
                    HelpIsOpen = true;
                }
            }
            catch (Exception ex)
            {
                // Only the base exception is logged, and the popup stays closed when the failure
                // happens before it is reopened.
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString());
            }
        }

        /// <summary>
        /// Hilfe für JahreslohnExecute
        /// </summary>
        private void HelpJahreslohnExecute(RoutedEventArgs pParameter)
        {
            //Infobildschirm anzeigen
            try
            {
                // Same close, anchor, fill and reopen sequence as the withholding tax help, with
                // the annual salary title and text.
                HelpIsOpen = false;

                if (pParameter != null && pParameter.OriginalSource != null)
                {
                    HelpPlacementTarget = pParameter.OriginalSource as System.Windows.FrameworkElement;

                    // No title image is set here; only its visibility is switched on.
                    AALStrukHelp lHelpContent = new();
                    lHelpContent.Titel = AOResource.TXT_Jahreslohn;
                    lHelpContent.VisibilityTitelBild = Visibility.Visible;
                    lHelpContent.Text = AOResource.HLP_Mitarbeiter_Jahreslohn;
                    lHelpContent.VisibilityLink = Visibility.Collapsed;
                    HelpContent = lHelpContent;

                    ResourceDictionary resources = new ResourceDictionary();
                    HelpIsOpen = true;
                }
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString());
            }
        }

        /// <summary>
        /// Hilfe für HelpClickSozialversicherungsNrExecute bei doppelter Eintragung bei Sozial-Nr.
        /// </summary>
        private void HelpClickSozialversicherungsNrExecute(RoutedEventArgs pParameter)
        {
            //Infobildschirm anzeigen
            try
            {
                // The handler differs from the others because it queries the database for the
                // employee who already uses the entered social security number.
                HelpIsOpen = false;

                if (pParameter != null && pParameter.OriginalSource != null)
                {
                    // Stays null when the lookup finds nothing; the unformatted help text is then
                    // shown.
                    AMAMOLOMitarbeiter lMitarbeiter = null;

                    // A short-lived context for the current client's database is opened and
                    // disposed before the popup is built, so the found employee is used only for
                    // its values.
                    using (AOMandantLohnContextCore lContext = new(AALGlobal.GLDatenbankMandantConnectionString))
                    {
                        AOMandantLohnContextCore.CheckDbConnectionOpen(lContext);
                        // Both the current MitarbeiterID and the entered SozialversicherungsNr are
                        // passed to the lookup; a database exception here skips the popup and is
                        // logged below.
                        lMitarbeiter = AMADBLOMitarbeiter.SelectOneAnhandSozialversicherungsNr(lContext, MitarbeiterID, SozialversicherungsNr);
                    }

                    HelpPlacementTarget = pParameter.OriginalSource as System.Windows.FrameworkElement;

                    AALStrukHelp lHelpContent = new();
                    lHelpContent.Titel = AOResource.TXT_Identische_Sozialversicherungsnummer_bereits_verwendet;
                    lHelpContent.TitelBild = AOUImgResources.ImgWarnung;
                    lHelpContent.VisibilityTitelBild = Visibility.Visible;
                    // Default text when no employee was found; it is replaced only when a match
                    // exists.
                    string lText = AOResource.HLP_Doppelte_SozialversicherungsNummer;

                    //Werte auslesen und einsetzen
                    if (lMitarbeiter != null)
                    {
                        string lMitarbeiterVerwendet = lMitarbeiter.AMAMIVorname + " " + lMitarbeiter.AMAMIName;
                        // The template is filled with the found employee's personnel number as the
                        // first argument and first name plus last name, joined by one space, as
                        // the second; for personnel number 17 the first argument is "17".
                        lText = string.Format(AOResource.HLP_Doppelte_SozialversicherungsNummer, lMitarbeiter.AMAMIPersonalnummer.ToString(), lMitarbeiterVerwendet);
                    }

                    lHelpContent.Text = lText;
                    lHelpContent.VisibilityLink = Visibility.Collapsed;
                    HelpContent = lHelpContent;

                    ResourceDictionary resources = new ResourceDictionary();
                    HelpIsOpen = true;
                }
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString());
            }
        }

        /// <summary>
        /// Hilfe für HelpClickQSTPflichtigExecute bei Klick auf ?
        /// </summary>
        private void HelpClickQSTPflichtigExecute(RoutedEventArgs pParameter)
        {
            //Infobildschirm anzeigen
            try
            {
                // The text for this popup depends on whether withholding tax is active for the
                // current client.
                HelpIsOpen = false;

                if (pParameter != null && pParameter.OriginalSource != null)
                {
                    HelpPlacementTarget = pParameter.OriginalSource as System.Windows.FrameworkElement;

                    AALStrukHelp lHelpContent = new();

                    // The inactive text is chosen only when client settings are loaded and
                    // withholding tax is off; a null GLMandantLohn falls through to the active
                    // text.
                    if (AALGlobal.GLMandantLohn != null && !AALGlobal.GLMandantLohn.AMAMLQSTAktiv)
                    {
                        lHelpContent.Titel = AOResource.HLP_mitarbeiter_QSTPflichtig_QSTInaktiv_Titel;
                        lHelpContent.Text = AOResource.HLP_mitarbeiter_QSTPflichtig_QSTInaktiv;
                    }
                    else
                    {
                        lHelpContent.Titel = AOResource.HLP_mitarbeiter_QSTPflichtig_QSTAktiv_Titel;
                        lHelpContent.Text = AOResource.HLP_mitarbeiter_QSTPflichtig_QSTAktiv;
                    }

                    // Image and link settings are the same for both cases and are applied after
                    // the branch.
                    lHelpContent.VisibilityTitelBild = Visibility.Visible;
                    lHelpContent.TitelBild = AOUImgResources.ImgHilfe;
                    lHelpContent.VisibilityLink = Visibility.Collapsed;
                    HelpContent = lHelpContent;

                    ResourceDictionary resources = new ResourceDictionary();
                    HelpIsOpen = true;
                }
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString());
            }
        }

        /// <summary>
        /// Hilfe für HelpClickSpesenreglementExecute bei Klick auf ?
        /// </summary>
        private void HelpClickSpesenreglementExecute(RoutedEventArgs pParameter)
        {
            //Infobildschirm anzeigen
            try
            {
                // Same popup sequence with a warning image instead of the help image.
                HelpIsOpen = false;

                if (pParameter != null && pParameter.OriginalSource != null)
                {
                    HelpPlacementTarget = pParameter.OriginalSource as System.Windows.FrameworkElement;

                    AALStrukHelp lHelpContent = new();
                    lHelpContent.Titel = AOResource.HLP_Mitarbeiter_Spesenreglement_Titel;
                    lHelpContent.VisibilityTitelBild = Visibility.Visible;
                    lHelpContent.TitelBild = AOUImgResources.ImgWarnung;
                    lHelpContent.Text = AOResource.HLP_Mitarbeiter_Spesenreglement;
                    lHelpContent.VisibilityLink = Visibility.Collapsed;
                    HelpContent = lHelpContent;
                    
                    ResourceDictionary resources = new ResourceDictionary();
                    HelpIsOpen = true;
                }
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString());
            }
        }

        /// <summary>
        /// Hilfe für HelpClickAHVVerzichtFreibetragExecute bei Klick auf ?
        /// </summary>
        private void HelpClickAHVVerzichtFreibetragExecute(RoutedEventArgs pParameter)
        {
            //Infobildschirm anzeigen
            try
            {
                // The text depends on the current state of the AHV allowance waiver.
                HelpIsOpen = false;

                if (pParameter != null && pParameter.OriginalSource != null)
                {
                    HelpPlacementTarget = pParameter.OriginalSource as System.Windows.FrameworkElement;

                    AALStrukHelp lHelpContent = new();
                    lHelpContent.Titel = AOResource.HLP_Mitarbeiter_AHV_Verzicht_Freibetrag_Titel;
                    // AHVFreibetragVerzicht is read at click time, so the text follows the
                    // checkbox even before the employee is saved.
                    if (AHVFreibetragVerzicht)
                    {
                        lHelpContent.Text = AOResource.HLP_Mitarbeiter_AHV_Verzicht_Freibetrag_Aktiv;
                    }
                    else
                    {
                        lHelpContent.Text = AOResource.HLP_Mitarbeiter_AHV_Verzicht_Freibetrag_Inaktiv;
                    }

                    lHelpContent.VisibilityTitelBild = Visibility.Visible;
                    lHelpContent.TitelBild = AOUImgResources.ImgHilfe;
                    lHelpContent.VisibilityLink = Visibility.Collapsed;
                    HelpContent = lHelpContent;

                    ResourceDictionary resources = new ResourceDictionary();
                    HelpIsOpen = true;
                }
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString());
            }
        }

        /// <summary>
        /// Setzt die Personalnummer
        /// </summary>
        private void SetHoechstePersonalNrExecute()
        {
            //Personalnummer um +1 hochsetzen
            Personalnummer = HoechstePersonalNr + 1;
        }

        #endregion Kommandos

        #region Methoden

        /// <summary>
        /// Änderungen in LOMitarbeiterLetzterAustritt
        /// </summary>
        void OnChangedLOMitarbeiterLetzterAustritt(DateTime? pLetzterAustritt)
        {
            // The leaving date is applied only when the detail view was opened from the employee
            // master; for any other caller this callback does nothing.
            if (StartAufrufAus == AOLOTools.AMAMOEnumAufrufMitarbeiterDetail.AusMitarbeiterstamm)
            {
                //Austrittsdatum setzen
                LetzterAustritt = pLetzterAustritt;

                //AOMessage erstellen und an UserControl Mitarbeiterstamm senden
                if (!MNeuModus)
                {
                    //Bestehender Mitarbeiter
                    Mitarbeiter.AMAMILetzterAustritt = pLetzterAustritt;

                    // For an existing employee the entity is updated first, so the Update message
                    // carries the new leaving date to the master list.
                    SetOrAddInListUCMitarbeiterstammViewModelMessage lSetOrAddInListUCMitarbeiterstammViewModelMessage = new SetOrAddInListUCMitarbeiterstammViewModelMessage(
                        Mitarbeiter, MessageEnumListAction.Update, true);
                    // WeakReferenceMessenger holds recipients weakly, and Send does nothing when
                    // no recipient for this message type is registered.
                    WeakReferenceMessenger.Default.Send(lSetOrAddInListUCMitarbeiterstammViewModelMessage);
                }
            }
        }

        /// <summary>
        /// Änderungen in LOMitarbeiterVersicherungUVGZKTG
        /// </summary>
        void OnChangedLOMitarbeiterVersicherungUVGZKTG()
        {
            //HasChanges
            MDataChanged = true;
        }

        /// <summary>
        /// Änderungen in LOMitarbeiterVersicherungBVG
        /// </summary>
        void OnChangedLOMitarbeiterVersicherungBVG()
        {
            //HasChanges
            MDataChanged = true;
        }

        #endregion Methoden
    }
}
