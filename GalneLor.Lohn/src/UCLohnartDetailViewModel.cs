using GalneLor.Datenbank;
using GalneLor.Global;
using GalneLor.Model;
using GalneLor.Utilities;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using CommunityToolkit.Mvvm.Messaging;
using DevExpress.Xpf.Docking;
using DevExpress.XtraReports.UI;
using Microsoft.EntityFrameworkCore;
using Microsoft.Win32;
using System.Collections.Generic;
using System.ComponentModel;
using System.Reflection.Emit;
using System.Runtime.Intrinsics.X86;
using System.Windows;
using System.Windows.Controls;


namespace GalneLor.Lohn
{
    public partial class UCLohnartDetailViewModel : ObservableRecipient, IAOCleanup, IDataErrorInfo
    {
        /// <summary>
        /// Starts at zero; the field holds a count, so zero is the value before anything has been
        /// counted.
        /// </summary>
        private int MAnzahlSprachen = 0;
        /// <summary>
        /// Starts false, so the view model does not begin in a closing state.
        /// </summary>
        private bool MCloseWindow = false;
        /// <summary>
        /// Keyed by property name, with one flag per property. This is per-property validity state
        /// for a view model that implements IDataErrorInfo. A name that has never been added has no
        /// entry, so code reading it must not assume every property is present.
        /// </summary>
        Dictionary<string, bool> ValidProperties = new Dictionary<string, bool>();

        #region StartOwnerWindow
        /// <summary>
        /// The name constants in this class are plain strings matched against property names.
        /// Renaming a property without renaming its constant leaves the constant pointing at a name
        /// that no longer exists.
        /// </summary>
        public const string StartOwnerWindowPropertyName = "StartOwnerWindow";
        #endregion

        #region StartLohnart
        /// <summary>
        /// Das ist die Beschreibung
        /// </summary>
        public const string StartLohnartPropertyName = "StartLohnart";
        #endregion

        #region StartKopierModus
        /// <summary>
        /// Das ist die Beschreibung für StartKopierModus
        /// </summary>
        public const string StartKopierModusPropertyName = "StartKopierModus";
        /// <summary>
        /// Starts false, so the view model is not in copy mode unless this is set.
        /// </summary>
        bool _startKopierModus = false;
        #endregion

        #region MDataChanged
        /// <summary>
        /// The <see cref="MDataChanged" /> property's name.
        /// </summary>
        public const string MDataChangedPropertyName = "MDataChanged";
        /// <summary>
        /// Starts false, so a freshly created view model has no pending changes.
        /// </summary>
        bool _mDataChanged = false;
        #endregion

        #region Titel
        /// <summary>
        /// Das ist die Beschreibung für Titel
        /// </summary>
        public const string TitelPropertyName = "Titel";
        #endregion

        #region Text
        /// <summary>
        /// Das ist die Beschreibung für Text
        /// </summary>
        public const string TextPropertyName = "Text";
        #endregion

        #region NurAnzeigen
        /// <summary>
        /// Das ist die Beschreibung für NurAnzeigen
        /// </summary>
        public const string NurAnzeigenPropertyName = "NurAnzeigen";
        /// <summary>
        /// Starts false, so the view model is not in display-only mode by default.
        /// </summary>
        bool _nurAnzeigen = false;
        #endregion

        #region NurAnzeigenInvers
        /// <summary>
        /// The <see cref="NurAnzeigenInvers" /> property's name.
        /// </summary>
        public const string NurAnzeigenInversPropertyName = "NurAnzeigenInvers";
        /// <summary>
        /// Also starts false, the same as NurAnzeigen. Its name calls it the inverse, but nothing
        /// in these initial values keeps the two opposite, so any code that relies on them being
        /// inverse has to set both.
        /// </summary>
        bool _nurAnzeigenInvers = false;
        #endregion

        #region NeuModus
        /// <summary>
        /// Das ist die Beschreibung für NeuModus
        /// </summary>
        public const string NeuModusPropertyName = "NeuModus";
        /// <summary>
        /// Starts false, so the view model is not in new-record mode by default.
        /// </summary>
        bool _neuModus = false;
        #endregion

        #region ButtonTextAendernAnzeigen
        /// <summary>
        /// Das ist die Beschreibung für ButtonTextAendernAnzeigen
        /// </summary>
        public const string ButtonTextAendernAnzeigenPropertyName = "ButtonTextAendernAnzeigen";
        #endregion

        #region EnterKeyTraversal
        /// <summary>
        /// Das ist die Beschreibung für EnterKeyTraversal
        /// </summary>
        public const string EnterKeyTraversalPropertyName = "EnterKeyTraversal";
        #endregion

        #region Lohnart
        /// <summary>
        /// Das ist die Beschreibung
        /// </summary>
        public const string LohnartPropertyName = "Lohnart";
        #endregion

        #region ListLohnartSprachen
        /// <summary>
        /// Das ist die Beschreibung
        /// </summary>
        public const string ListLohnartSprachenPropertyName = "ListLohnartSprachen";
        #endregion

        #region LohnartNr
        /// <summary>
        /// Das ist die Beschreibung für LohnartNr
        /// </summary>
        public const string LohnartNrPropertyName = "LohnartNr";
        /// <summary>
        /// A non-nullable int, so it holds 0 until it is assigned. Zero cannot be told apart from
        /// an explicit 0.
        /// </summary>
        int _lohnartNr;
        #endregion

        #region Bezeichnung
        /// <summary>
        /// Das ist die Beschreibung für Bezeichnung
        /// </summary>
        public const string BezeichnungPropertyName = "Bezeichnung";
        #endregion

        #region ListLohnartTyp
        /// <summary>
        /// Das ist die Beschreibung für ListeLohnartTyp
        /// </summary>
        public const string ListLohnartTypPropertyName = "ListLohnartTyp";
        /// <summary>
        /// Nullable and left unassigned, so it is null until the list is filled. Code that binds to
        /// it or iterates it must handle null.
        /// </summary>
        List<AOLOLohnartTyp>? _listLohnartTyp;
        #endregion

        #region LohnartTypSelectedItem
        /// <summary>
        /// Das ist die Beschreibung für LohnartTypSelectedItem
        /// </summary>
        public const string LohnartTypSelectedItemPropertyName = "LohnartTypSelectedItem";
        /// <summary>
        /// Null means no wage-type type is selected.
        /// </summary>
        AOLOLohnartTyp? _lohnartTypSelectedItem;
        #endregion

        #region ListBerechnungsTyp
        /// <summary>
        /// Das ist die Beschreibung für ListBerechnungsTyp
        /// </summary>
        public const string ListBerechnungsTypPropertyName = "ListBerechnungsTyp";
        /// <summary>
        /// Null until the calculation-type list is filled.
        /// </summary>
        List<AOLOLohnartBerechnungsTyp>? _listBerechnungsTyp;
        #endregion

        #region BerechnungsTypSelectedItem
        /// <summary>
        /// Das ist die Beschreibung für BerechnungsTypSelectedItem
        /// </summary>
        public const string BerechnungsTypSelectedItemPropertyName = "BerechnungsTypSelectedItem";
        /// <summary>
        /// Null means no calculation type is selected.
        /// </summary>
        AOLOLohnartBerechnungsTyp? _berechnungsTypSelectedItem;
        #endregion

        #region ListBerechnungsMengeAnsatzSubTyp
        /// <summary>
        /// Das ist die Beschreibung für ListBerechnungsMengeAnsatzSubTyp
        /// </summary>
        public const string ListBerechnungsMengeAnsatzSubTypPropertyName = "ListBerechnungsMengeAnsatzSubTyp";
        /// <summary>
        /// The sub-type lists and their selected items follow one pattern. Each list is null until
        /// filled, and each selection is null when nothing is chosen.
        /// </summary>
        List<AOLOLohnartBerechnungsMengeAnsatzSubTyp>? _listBerechnungsMengeAnsatzSubTyp;
        #endregion

        #region BerechnungsMengeAnsatzSubTypSelectedItem
        /// <summary>
        /// Das ist die Beschreibung für BerechnungsMengeAnsatzSubTypSelectedItem
        /// </summary>
        public const string BerechnungsMengeAnsatzSubTypSelectedItemPropertyName = "BerechnungsMengeAnsatzSubTypSelectedItem";
        /// <summary>
        /// Null means no quantity/rate sub-type is selected.
        /// </summary>
        AOLOLohnartBerechnungsMengeAnsatzSubTyp? _berechnungsMengeAnsatzSubTypSelectedItem;
        #endregion

        #region ListBerechnungsProzentSubTyp
        /// <summary>
        /// Das ist die Beschreibung für ListBerechnungsProzentSubTyp
        /// </summary>
        public const string ListBerechnungsProzentSubTypPropertyName = "ListBerechnungsProzentSubTyp";
        /// <summary>
        /// Null until the percent sub-type list is filled.
        /// </summary>
        List<AOLOLohnartBerechnungsProzentSubTyp>? _listBerechnungsProzentSubTyp;
        #endregion

        #region BerechnungsProzentSubTypSelectedItem
        /// <summary>
        /// Das ist die Beschreibung für BerechnungsProzentSubTypSelectedItem
        /// </summary>
        public const string BerechnungsProzentSubTypSelectedItemPropertyName = "BerechnungsProzentSubTypSelectedItem";
        /// <summary>
        /// Null means no percent sub-type is selected.
        /// </summary>
        AOLOLohnartBerechnungsProzentSubTyp? _berechnungsProzentSubTypSelectedItem;
        #endregion

        #region ListBerechnungsAutomatischSubTyp
        /// <summary>
        /// Das ist die Beschreibung für ListBerechnungsAutomatischSubTyp
        /// </summary>
        public const string ListBerechnungsAutomatischSubTypPropertyName = "ListBerechnungsAutomatischSubTyp";
        /// <summary>
        /// Null until the automatic sub-type list is filled.
        /// </summary>
        List<AOLOLohnartBerechnungsAutomatischSubTyp>? _listBerechnungsAutomatischSubTyp;
        #endregion

        #region BerechnungsAutomatischSubTypSelectedItem
        /// <summary>
        /// Das ist die Beschreibung für BerechnungsAutomatischSubTypSelectedItem
        /// </summary>
        public const string BerechnungsAutomatischSubTypSelectedItemPropertyName = "BerechnungsAutomatischSubTypSelectedItem";
        /// <summary>
        /// Null means no automatic sub-type is selected.
        /// </summary>
        AOLOLohnartBerechnungsAutomatischSubTyp? _berechnungsAutomatischSubTypSelectedItem;
        #endregion

        #region ListBerechnungsAutomatischStundenlohn
        /// <summary>
        /// Das ist die Beschreibung für ListBerechnungsAutomatischStundenlohn
        /// </summary>
        public const string ListBerechnungsAutomatischStundenlohnPropertyName = "ListBerechnungsAutomatischStundenlohn";
        /// <summary>
        /// Null until the hourly-wage list is filled.
        /// </summary>
        List<AOLOLohnartBerechnungsAutomatischStundenlohn>? _listBerechnungsAutomatischStundenlohn;
        #endregion

        #region BerechnungsAutomatischStundenlohnSelectedItem
        /// <summary>
        /// Das ist die Beschreibung für BerechnungsAutomatischStundenlohnSelectedItem
        /// </summary>
        public const string BerechnungsAutomatischStundenlohnSelectedItemPropertyName = "BerechnungsAutomatischStundenlohnSelectedItem";
        /// <summary>
        /// Null means no hourly-wage entry is selected.
        /// </summary>
        AOLOLohnartBerechnungsAutomatischStundenlohn? _berechnungsAutomatischStundenlohnSelectedItem;
        #endregion

        #region ListBerechnungsAutoGenSubTyp
        /// <summary>
        /// Das ist die Beschreibung für ListBerechnungsAutoGenSubTyp
        /// </summary>
        public const string ListBerechnungsAutoGenSubTypPropertyName = "ListBerechnungsAutoGenSubTyp";
        /// <summary>
        /// Null until the auto-generation sub-type list is filled.
        /// </summary>
        List<AOLOLohnartBerechnungsAutoGenSubTyp>? _listBerechnungsAutoGenSubTyp;
        #endregion

        #region BerechnungsAutoGenSubTypSelectedItem
        /// <summary>
        /// Das ist die Beschreibung für BerechnungsAutoGenSubTypSelectedItem
        /// </summary>
        public const string BerechnungsAutoGenSubTypSelectedItemPropertyName = "BerechnungsAutoGenSubTypSelectedItem";
        /// <summary>
        /// Null means no auto-generation sub-type is selected.
        /// </summary>
        AOLOLohnartBerechnungsAutoGenSubTyp? _berechnungsAutoGenSubTypSelectedItem;
        #endregion

        #region ListQStDetailAbzuege
        /// <summary>
        /// Das ist die Beschreibung für ListQStDetailAbzuege
        /// </summary>
        public const string ListQStDetailAbzuegePropertyName = "ListQStDetailAbzuege";
        /// <summary>
        /// This list has the same element type, AOLOQSTDetailCode, as the other QST detail lists.
        /// Each list keeps its own instance, so filling one leaves the others null.
        /// </summary>
        List<AOLOQSTDetailCode>? _listQStDetailAbzuege;
        #endregion

        #region AutoGenQSTDetail
        /// <summary>
        /// Das ist die Beschreibung für AutoGenQSTDetail
        /// </summary>
        public const string AutoGenQSTDetailPropertyName = "AutoGenQSTDetail";
        #endregion

        #region AutoGenQSTDetailSelectedItem
        /// <summary>
        /// Das ist die Beschreibung für AutoGenQSTDetailSelectedItem
        /// </summary>
        public const string AutoGenQSTDetailSelectedItemPropertyName = "AutoGenQSTDetailSelectedItem";
        /// <summary>
        /// Null means no detail code is selected for auto-generation.
        /// </summary>
        AOLOQSTDetailCode? _autoGenQSTDetailSelectedItem;
        #endregion

        #region ListQStDetailSonstigeZulagen
        /// <summary>
        /// Das ist die Beschreibung für ListQStDetailSonstigeZulagen
        /// </summary>
        public const string ListQStDetailSonstigeZulagenPropertyName = "ListQStDetailSonstigeZulagen";
        /// <summary>
        /// Null until the other-allowances list is filled.
        /// </summary>
        List<AOLOQSTDetailCode>? _listQStDetailSonstigeZulagen;
        #endregion

        #region QSTDetailSonstigeAbzuege
        /// <summary>
        /// Das ist die Beschreibung für QSTDetailSonstigeAbzuege
        /// </summary>
        public const string QSTDetailSonstigeAbzuegePropertyName = "QSTDetailSonstigeAbzuege";
        #endregion

        #region QSTDetailSonstigeAbzuegeSelectedItem
        /// <summary>
        /// Das ist die Beschreibung für QSTDetailSonstigeAbzuegeSelectedItem
        /// </summary>
        public const string QSTDetailSonstigeAbzuegeSelectedItemPropertyName = "QSTDetailSonstigeAbzuegeSelectedItem";
        /// <summary>
        /// Null means no other-deductions code is selected.
        /// </summary>
        AOLOQSTDetailCode? _qSTDetailSonstigeAbzuegeSelectedItem;
        #endregion

        #region BasisLANr
        /// <summary>
        /// Das ist die Beschreibung für BasisLANr
        /// </summary>
        public const string BasisLANrPropertyName = "BasisLANr";
        /// <summary>
        /// The ...LANr fields are nullable ints. Null means no linked wage-type number, which is
        /// distinct from a number of 0. Each pairs with a ...SelectedItem field of type
        /// AMAMOLOLohnart, and nothing in these declarations keeps the number and the selected
        /// object in step.
        /// </summary>
        int? _basisLANr;
        #endregion

        #region ListBasisLohnart
        /// <summary>
        /// Das ist die Beschreibung
        /// </summary>
        public const string ListBasisLohnartPropertyName = "ListBasisLohnart";
        #endregion

        #region BasisLohnartSelectedItem
        /// <summary>
        /// Das ist die Beschreibung für BasisLohnartSelectedItem
        /// </summary>
        public const string BasisLohnartSelectedItemPropertyName = "BasisLohnartSelectedItem";
        /// <summary>
        /// Null means no base wage type is selected.
        /// </summary>
        AMAMOLOLohnart? _basisLohnartSelectedItem;
        #endregion

        #region LohnLANr
        /// <summary>
        /// Das ist die Beschreibung für LohnLANr
        /// </summary>
        public const string LohnLANrPropertyName = "LohnLANr";
        /// <summary>
        /// Nullable, so null means no linked wage-type number rather than 0.
        /// </summary>
        int? _lohnLANr;
        #endregion

        #region ListLohnLohnart
        /// <summary>
        /// Das ist die Beschreibung
        /// </summary>
        public const string ListLohnLohnartPropertyName = "ListLohnLohnart";
        #endregion

        #region LohnLohnartSelectedItem
        /// <summary>
        /// Das ist die Beschreibung für LohnLohnartSelectedItem
        /// </summary>
        public const string LohnLohnartSelectedItemPropertyName = "LohnLohnartSelectedItem";
        /// <summary>
        /// Null means no wage type is selected for this link.
        /// </summary>
        AMAMOLOLohnart? _lohnLohnartSelectedItem;
        #endregion

        #region NichtPflichtigLANr
        /// <summary>
        /// Das ist die Beschreibung für NichtPflichtigLANr
        /// </summary>
        public const string NichtPflichtigLANrPropertyName = "NichtPflichtigLANr";
        /// <summary>
        /// Nullable, so null means no linked number for the non-liable case.
        /// </summary>
        int? _nichtPflichtigLANr;
        #endregion

        #region ListNichtPflichtigLohnart
        /// <summary>
        /// Das ist die Beschreibung
        /// </summary>
        public const string ListNichtPflichtigLohnartPropertyName = "ListNichtPflichtigLohnart";
        #endregion

        #region NichtPflichtigLohnartSelectedItem
        /// <summary>
        /// Das ist die Beschreibung für NichtPflichtigLohnartSelectedItem
        /// </summary>
        public const string NichtPflichtigLohnartSelectedItemPropertyName = "NichtPflichtigLohnartSelectedItem";
        /// <summary>
        /// Null means no non-liable wage type is selected.
        /// </summary>
        AMAMOLOLohnart? _nichtPflichtigLohnartSelectedItem;
        #endregion

        #region QSTSBLohnPeriodischLANr
        /// <summary>
        /// Das ist die Beschreibung für QSTSBLohnPeriodischLANr
        /// </summary>
        public const string QSTSBLohnPeriodischLANrPropertyName = "QSTSBLohnPeriodischLANr";
        /// <summary>
        /// Null means no periodic wage type is linked.
        /// </summary>
        int? _qstSBLohnPeriodischLANr;
        #endregion

        #region ListQSTSBLohnPeriodischLohnart
        /// <summary>
        /// Das ist die Beschreibung
        /// </summary>
        public const string ListQSTSBLohnPeriodischLohnartPropertyName = "ListQSTSBLohnPeriodischLohnart";
        #endregion

        #region QSTSBLohnPeriodischLohnartSelectedItem
        /// <summary>
        /// Das ist die Beschreibung für QSTSBLohnPeriodischLohnartSelectedItem
        /// </summary>
        public const string QSTSBLohnPeriodischLohnartSelectedItemPropertyName = "QSTSBLohnPeriodischLohnartSelectedItem";
        /// <summary>
        /// Null means no periodic wage type is selected.
        /// </summary>
        AMAMOLOLohnart? _qstSBLohnPeriodischLohnartSelectedItem;
        #endregion

        #region QSTSBLohnAperiodischLANr
        /// <summary>
        /// Das ist die Beschreibung für QSTSBLohnAperiodischLANr
        /// </summary>
        public const string QSTSBLohnAperiodischLANrPropertyName = "QSTSBLohnAperiodischLANr";
        /// <summary>
        /// Null means no aperiodic wage type is linked.
        /// </summary>
        int? _qstSBLohnAperiodischLANr;
        #endregion

        #region ListQSTSBLohnAperiodischLohnart
        /// <summary>
        /// Das ist die Beschreibung
        /// </summary>
        public const string ListQSTSBLohnAperiodischLohnartPropertyName = "ListQSTSBLohnAperiodischLohnart";
        #endregion

        #region QSTSBLohnAperiodischLohnartSelectedItem
        /// <summary>
        /// Das ist die Beschreibung für QSTSBLohnAperiodischLohnartSelectedItem
        /// </summary>
        public const string QSTSBLohnAperiodischLohnartSelectedItemPropertyName = "QSTSBLohnAperiodischLohnartSelectedItem";
        /// <summary>
        /// Null means no aperiodic wage type is selected.
        /// </summary>
        AMAMOLOLohnart? _qstSBLohnAperiodischLohnartSelectedItem;
        #endregion

        #region QSTSatzbestimmendesEinkommenLANr
        /// <summary>
        /// Das ist die Beschreibung für QSTSatzbestimmendesEinkommenLANr
        /// </summary>
        public const string QSTSatzbestimmendesEinkommenLANrPropertyName = "QSTSatzbestimmendesEinkommenLANr";
        /// <summary>
        /// Null means no rate-determining-income wage type is linked.
        /// </summary>
        int? _qstSatzbestimmendesEinkommenLANr;
        #endregion

        #region ListQSTSatzbestimmendesEinkommenLohnart
        /// <summary>
        /// Das ist die Beschreibung
        /// </summary>
        public const string ListQSTSatzbestimmendesEinkommenLohnartPropertyName = "ListQSTSatzbestimmendesEinkommenLohnart";
        #endregion

        #region QSTSatzbestimmendesEinkommenLohnartSelectedItem
        /// <summary>
        /// Das ist die Beschreibung für QSTSatzbestimmendesEinkommenLohnartSelectedItem
        /// </summary>
        public const string QSTSatzbestimmendesEinkommenLohnartSelectedItemPropertyName = "QSTSatzbestimmendesEinkommenLohnartSelectedItem";
        /// <summary>
        /// Null means no rate-determining-income wage type is selected.
        /// </summary>
        AMAMOLOLohnart? _qstSatzbestimmendesEinkommenLohnartSelectedItem;
        #endregion

        #region FerienentschaedigungLANr
        /// <summary>
        /// Das ist die Beschreibung für FerienentschaedigungLANr
        /// </summary>
        public const string FerienentschaedigungLANrPropertyName = "FerienentschaedigungLANr";
        /// <summary>
        /// Null means no holiday-compensation wage type is linked.
        /// </summary>
        int? _ferienentschaedigungLANr;
        #endregion

        #region ListFerienentschaedigungLohnart
        /// <summary>
        /// Das ist die Beschreibung
        /// </summary>
        public const string ListFerienentschaedigungLohnartPropertyName = "ListFerienentschaedigungLohnart";
        #endregion

        #region FerienentschaedigungLohnartSelectedItem
        /// <summary>
        /// Das ist die Beschreibung für FerienentschaedigungLohnartSelectedItem
        /// </summary>
        public const string FerienentschaedigungLohnartSelectedItemPropertyName = "FerienentschaedigungLohnartSelectedItem";
        /// <summary>
        /// Null means no holiday-compensation wage type is selected.
        /// </summary>
        AMAMOLOLohnart? _ferienentschaedigungLohnartSelectedItem;
        #endregion

        #region FeiertagsentschaedigungLANr
        /// <summary>
        /// Das ist die Beschreibung für FeiertagsentschaedigungLANr
        /// </summary>
        public const string FeiertagsentschaedigungLANrPropertyName = "FeiertagsentschaedigungLANr";
        /// <summary>
        /// Null means no public-holiday compensation wage type is linked.
        /// </summary>
        int? _feiertagsentschaedigungLANr;
        #endregion

        #region ListFeiertagsentschaedigungLohnart
        /// <summary>
        /// Das ist die Beschreibung
        /// </summary>
        public const string ListFeiertagsentschaedigungLohnartPropertyName = "ListFeiertagsentschaedigungLohnart";
        #endregion

        #region FeiertagsentschaedigungLohnartSelectedItem
        /// <summary>
        /// Das ist die Beschreibung für FeiertagsentschaedigungLohnartSelectedItem
        /// </summary>
        public const string FeiertagsentschaedigungLohnartSelectedItemPropertyName = "FeiertagsentschaedigungLohnartSelectedItem";
        /// <summary>
        /// Null means no public-holiday compensation wage type is selected.
        /// </summary>
        AMAMOLOLohnart? _feiertagsentschaedigungLohnartSelectedItem;
        #endregion

        #region Anteil13MonatslohnLANr
        /// <summary>
        /// Das ist die Beschreibung für Anteil13MonatslohnLANr
        /// </summary>
        public const string Anteil13MonatslohnLANrPropertyName = "Anteil13MonatslohnLANr";
        /// <summary>
        /// Null means no 13th-month-share wage type is linked.
        /// </summary>
        int? _anteil13MonatslohnLANr;
        #endregion

        #region ListAnteil13MonatslohnLohnart
        /// <summary>
        /// Das ist die Beschreibung
        /// </summary>
        public const string ListAnteil13MonatslohnLohnartPropertyName = "ListAnteil13MonatslohnLohnart";
        #endregion

        #region Anteil13MonatslohnLohnartSelectedItem
        /// <summary>
        /// Das ist die Beschreibung für Anteil13MonatslohnLohnartSelectedItem
        /// </summary>
        public const string Anteil13MonatslohnLohnartSelectedItemPropertyName = "Anteil13MonatslohnLohnartSelectedItem";
        /// <summary>
        /// Null means no 13th-month-share wage type is selected.
        /// </summary>
        AMAMOLOLohnart? _anteil13MonatslohnLohnartSelectedItem;
        #endregion

        #region ListBerechnungsFAKZulageSubTyp
        /// <summary>
        /// Das ist die Beschreibung für ListBerechnungsFAKZulageSubTyp
        /// </summary>
        public const string ListBerechnungsFAKZulageSubTypPropertyName = "ListBerechnungsFAKZulageSubTyp";
        /// <summary>
        /// Null until the FAK allowance sub-type list is filled.
        /// </summary>
        List<AOLOLohnartBerechnungsFAKZulageSubTyp>? _listBerechnungsFAKZulageSubTyp;
        #endregion

        #region BerechnungsFAKZulageSubTypSelectedItem
        /// <summary>
        /// Das ist die Beschreibung für BerechnungsFAKZulageSubTypSelectedItem
        /// </summary>
        public const string BerechnungsFAKZulageSubTypSelectedItemPropertyName = "BerechnungsFAKZulageSubTypSelectedItem";
        /// <summary>
        /// Null means no FAK allowance sub-type is selected.
        /// </summary>
        AOLOLohnartBerechnungsFAKZulageSubTyp? _berechnungsFAKZulageSubTypSelectedItem;
        #endregion

        #region ListBerechnungsTotaleSubTyp
        /// <summary>
        /// Das ist die Beschreibung für ListBerechnungsTotaleSubTyp
        /// </summary>
        public const string ListBerechnungsTotaleSubTypPropertyName = "ListBerechnungsTotaleSubTyp";
        /// <summary>
        /// Null until the totals sub-type list is filled.
        /// </summary>
        List<AOLOLohnartBerechnungsTotaleSubTyp>? _listBerechnungsTotaleSubTyp;
        #endregion

        #region BerechnungsTotaleSubTypSelectedItem
        /// <summary>
        /// Das ist die Beschreibung für BerechnungsTotaleSubTypSelectedItem
        /// </summary>
        public const string BerechnungsTotaleSubTypSelectedItemPropertyName = "BerechnungsTotaleSubTypSelectedItem";
        /// <summary>
        /// Null means no totals sub-type is selected.
        /// </summary>
        AOLOLohnartBerechnungsTotaleSubTyp? _berechnungsTotaleSubTypSelectedItem;
        #endregion

        #region ListBerechnungsBasenSubTyp
        /// <summary>
        /// Das ist die Beschreibung für ListBerechnungsBasenSubTyp
        /// </summary>
        public const string ListBerechnungsBasenSubTypPropertyName = "ListBerechnungsBasenSubTyp";
        /// <summary>
        /// Null until the bases sub-type list is filled.
        /// </summary>
        List<AOLOLohnartBerechnungsBasenSubTyp>? _listBerechnungsBasenSubTyp;
        #endregion

        #region BerechnungsBasenSubTypSelectedItem
        /// <summary>
        /// Das ist die Beschreibung für BerechnungsBasenSubTypSelectedItem
        /// </summary>
        public const string BerechnungsBasenSubTypSelectedItemPropertyName = "BerechnungsBasenSubTypSelectedItem";
        /// <summary>
        /// Null means no bases sub-type is selected.
        /// </summary>
        AOLOLohnartBerechnungsBasenSubTyp? _berechnungsBasenSubTypSelectedItem;
        #endregion

        #region Status
        /// <summary>
        /// Das ist die Beschreibung
        /// </summary>
        public const string StatusPropertyName = "Status";
        #endregion

        #region NichtInBruttolohn
        /// <summary>
        /// Das ist die Beschreibung
        /// </summary>
        public const string NichtInBruttolohnPropertyName = "NichtInBruttolohn";
        /// <summary>
        /// This is a bool? with no initializer, so it has three states: true, false and null for
        /// not set. Checkbox bindings can show null as indeterminate.
        /// </summary>
        bool? _nichtInBruttolohn;
        #endregion

        #region Vorerfassung
        /// <summary>
        /// Das ist die Beschreibung
        /// </summary>
        public const string VorerfassungPropertyName = "Vorerfassung";
        #endregion

        #region Kinderspezifisch
        /// <summary>
        /// Das ist die Beschreibung
        /// </summary>
        public const string KinderspezifischPropertyName = "Kinderspezifisch";
        /// <summary>
        /// This bool? starts as false rather than null, unlike NichtInBruttolohn. A new instance
        /// therefore reads as explicitly not child-specific.
        /// </summary>
        bool? _kinderspezifisch = false;
        #endregion

        #region Mengeneinheit
        /// <summary>
        /// Das ist die Beschreibung
        /// </summary>
        public const string MengeneinheitPropertyName = "Mengeneinheit";
        #endregion

        #region BerechnungsProzentReferenz
        /// <summary>
        /// Das ist die Beschreibung für BerechnungsProzentReferenz
        /// </summary>
        public const string BerechnungsProzentReferenzPropertyName = "BerechnungsProzentReferenz";
        #endregion

        #region ListBerechnungsProzentReferenz
        /// <summary>
        /// Das ist die Beschreibung für ListBerechnungsProzentReferenz
        /// </summary>
        public const string ListBerechnungsProzentReferenzPropertyName = "ListBerechnungsProzentReferenz";
        #endregion

        #region BerechnungsProzentReferenzSelectedItem
        /// <summary>
        /// Das ist die Beschreibung für BerechnungsProzentReferenzSelectedItem
        /// </summary>
        public const string BerechnungsProzentReferenzSelectedItemPropertyName = "BerechnungsProzentReferenzSelectedItem";
        /// <summary>
        /// Null means no percent reference is selected.
        /// </summary>
        AOLOLohnartProzentGeschaeftsfall? _berechnungsProzentReferenzSelectedItem;
        #endregion

        #region BerechnungsProzentWert
        /// <summary>
        /// Das ist die Beschreibung für BerechnungsProzentWert
        /// </summary>
        public const string BerechnungsProzentWertPropertyName = "BerechnungsProzentWert";
        #endregion

        #region BerechnungsProzentLANr
        /// <summary>
        /// Das ist die Beschreibung für BerechnungsProzentLANr
        /// </summary>
        public const string BerechnungsProzentLANrPropertyName = "BerechnungsProzentLANr";
        /// <summary>
        /// Null means no wage type is linked for the percent calculation.
        /// </summary>
        int? _berechnungsProzentLANr;
        #endregion

        #region ListBerechnungsProzentLohnart
        /// <summary>
        /// Das ist die Beschreibung
        /// </summary>
        public const string ListBerechnungsProzentLohnartPropertyName = "ListBerechnungsProzentLohnart";
        #endregion

        #region SelectedBerechnungsProzentLohnart
        /// <summary>
        /// Das ist die Beschreibung für SelectedBerechnungsProzentLohnart
        /// </summary>
        public const string SelectedBerechnungsProzentLohnartPropertyName = "SelectedBerechnungsProzentLohnart";
        /// <summary>
        /// Null means no wage type is selected for the percent calculation.
        /// </summary>
        AMAMOLOLohnart? _selectedBerechnungsProzentLohnart;
        #endregion

        #region ListPlusMinusTyp
        /// <summary>
        /// Das ist die Beschreibung für ListPlusMinusTyp
        /// </summary>
        public const string ListPlusMinusTypPropertyName = "ListPlusMinusTyp";
        /// <summary>
        /// Null until the plus/minus type list is filled.
        /// </summary>
        List<AOLOLohnartPlusMinusTyp>? _listPlusMinusTyp;
        #endregion

        #region PlusMinusTypSelectedItem
        /// <summary>
        /// Das ist die Beschreibung für PlusMinusTypSelectedItem
        /// </summary>
        public const string PlusMinusTypSelectedItemPropertyName = "PlusMinusTypSelectedItem";
        /// <summary>
        /// Null means no plus/minus type is selected.
        /// </summary>
        AOLOLohnartPlusMinusTyp? _plusMinusTypSelectedItem;
        #endregion

        #region AHVALVPflichtig
        /// <summary>
        /// Das ist die Beschreibung
        /// </summary>
        public const string AHVALVPflichtigPropertyName = "AHVALVPflichtig";
        #endregion

        #region UVGPflichtig
        /// <summary>
        /// Das ist die Beschreibung
        /// </summary>
        public const string UVGPflichtigPropertyName = "UVGPflichtig";
        #endregion

        #region UVGZPflichtig
        /// <summary>
        /// Das ist die Beschreibung
        /// </summary>
        public const string UVGZPflichtigPropertyName = "UVGZPflichtig";
        #endregion

        #region KTGPflichtig
        /// <summary>
        /// Das ist die Beschreibung
        /// </summary>
        public const string KTGPflichtigPropertyName = "KTGPflichtig";
        #endregion

        #region BVGPflichtig
        /// <summary>
        /// Das ist die Beschreibung für BVGPflichtig
        /// </summary>
        public const string BVGPflichtigPropertyName = "BVGPflichtig";
        /// <summary>
        /// This bool? has no initializer, so it starts as null rather than false.
        /// </summary>
        bool? _bVGPflichtig;
        #endregion

        #region ListBVGPflichtigTyp
        /// <summary>
        /// Das ist die Beschreibung für ListBVGPflichtigTyp
        /// </summary>
        public const string ListBVGPflichtigTypPropertyName = "ListBVGPflichtigTyp";
        /// <summary>
        /// Null until the BVG liability type list is filled.
        /// </summary>
        List<AOLOLohnartBVGPflichtigTyp>? _listBVGPflichtigTyp;
        #endregion

        #region BVGPflichtigTypSelectedItem
        /// <summary>
        /// Das ist die Beschreibung für BVGPflichtigTypSelectedItem
        /// </summary>
        public const string BVGPflichtigTypSelectedItemPropertyName = "BVGPflichtigTypSelectedItem";
        /// <summary>
        /// Null means no BVG liability type is selected.
        /// </summary>
        AOLOLohnartBVGPflichtigTyp? _bVGPflichtigTypSelectedItem;
        #endregion

        #region BVGFaktor
        /// <summary>
        /// Das ist die Beschreibung für BVGFaktor
        /// </summary>
        public const string BVGFaktorPropertyName = "BVGFaktor";
        /// <summary>
        /// This int? starts at 0, not null. A new instance therefore reads as an explicit factor of
        /// zero. Any check for "no factor" has to treat 0 and null alike, or it will miss the
        /// initial state.
        /// </summary>
        int? _bVGFaktor = 0;
        #endregion

        #region QSTPflichtig
        /// <summary>
        /// Das ist die Beschreibung
        /// </summary>
        public const string QSTPflichtigPropertyName = "QSTPflichtig";
        #endregion

        #region QSTDetail
        /// <summary>
        /// Das ist die Beschreibung
        /// </summary>
        public const string QSTDetailPropertyName = "QSTDetail";
        #endregion

        #region ListQStDetail
        /// <summary>
        /// Das ist die Beschreibung für ListQStDetail
        /// </summary>
        public const string ListQStDetailPropertyName = "ListQStDetail";
        /// <summary>
        /// Null until the QST detail list is filled.
        /// </summary>
        List<AOLOQSTDetailCode>? _listQSTDetail;
        #endregion

        #region QSTDetailSelectedItem
        /// <summary>
        /// Das ist die Beschreibung für QSTDetailSelectedItem
        /// </summary>
        public const string QSTDetailSelectedItemPropertyName = "QSTDetailSelectedItem";
        /// <summary>
        /// Null means no QST detail code is selected.
        /// </summary>
        AOLOQSTDetailCode? _qSTDetailSelectedItem;
        #endregion

        #region Monatslohn13Pflichtig
        /// <summary>
        /// Das ist die Beschreibung für Monatslohn13Pflichtig
        /// </summary>
        public const string Monatslohn13PflichtigPropertyName = "Monatslohn13Pflichtig";
        #endregion

        #region QSTNichtInLohnbasis
        /// <summary>
        /// Das ist die Beschreibung
        /// </summary>
        public const string QSTNichtInLohnbasisPropertyName = "QSTNichtInLohnbasis";
        /// <summary>
        /// This bool? starts as null.
        /// </summary>
        bool? _qstNichtInLohnbasis;
        #endregion

        #region QSTNichtStetigerLohnbestanteil
        /// <summary>
        /// Das ist die Beschreibung
        /// </summary>
        public const string QSTNichtStetigerLohnbestanteilPropertyName = "QSTNichtStetigerLohnbestanteil";
        /// <summary>
        /// This bool? starts as false, unlike QSTNichtInLohnbasis, which starts as null.
        /// </summary>
        bool? _qstNichtStetigerLohnbestanteil = false;
        #endregion

        #region ListBruttoNettoLohnkomponente
        /// <summary>
        /// Das ist die Beschreibung für ListBruttoNettoLohnkomponente
        /// </summary>
        public const string ListBruttoNettoLohnkomponentePropertyName = "ListBruttoNettoLohnkomponente";
        /// <summary>
        /// Null until the gross/net component list is filled.
        /// </summary>
        List<AOLOLohnartBruttoNettoLohnkomponente>? _listBruttoNettoLohnkomponente;
        #endregion

        #region BruttoNettoLohnkomponenteSelectedItem
        /// <summary>
        /// Das ist die Beschreibung für BruttoNettoLohnkomponenteSelectedItem
        /// </summary>
        public const string BruttoNettoLohnkomponenteSelectedItemPropertyName = "BruttoNettoLohnkomponenteSelectedItem";
        /// <summary>
        /// Null means no gross/net component is selected.
        /// </summary>
        AOLOLohnartBruttoNettoLohnkomponente? _bruttoNettoLohnkomponenteSelectedItem;
        #endregion

        #region BruttoNettoLohnkomponenteLANr
        /// <summary>
        /// Das ist die Beschreibung für BruttoNettoLohnkomponenteLANr
        /// </summary>
        public const string BruttoNettoLohnkomponenteLANrPropertyName = "BruttoNettoLohnkomponenteLANr";
        /// <summary>
        /// Null means no gross/net component wage type is linked.
        /// </summary>
        int? _bruttoNettoLohnkomponenteLANr;
        #endregion

        #region ListBruttoNettoLohnkomponenteLohnart
        /// <summary>
        /// Das ist die Beschreibung für ListBruttoNettoLohnkomponenteLohnart
        /// </summary>
        public const string ListBruttoNettoLohnkomponenteLohnartPropertyName = "ListBruttoNettoLohnkomponenteLohnart";
        #endregion

        #region SelectedBruttoNettoLohnkomponenteLohnart
        /// <summary>
        /// Das ist die Beschreibung für SelectedBruttoNettoLohnkomponenteLohnart
        /// </summary>
        public const string SelectedBruttoNettoLohnkomponenteLohnartPropertyName = "SelectedBruttoNettoLohnkomponenteLohnart";
        /// <summary>
        /// Null means no gross/net component wage type is selected.
        /// </summary>
        AMAMOLOLohnart? _selectedBruttoNettoLohnkomponenteLohnart;
        #endregion

        #region ListPeriodizitaet
        /// <summary>
        /// Das ist die Beschreibung für ListPeriodizitaet
        /// </summary>
        public const string ListPeriodizitaetPropertyName = "ListPeriodizitaet";
        /// <summary>
        /// Null until the periodicity list is filled.
        /// </summary>
        List<AOLOLohnartPeriodizitaet>? _listPeriodizitaet;
        #endregion

        #region PeriodizitaetSelectedItem
        /// <summary>
        /// Das ist die Beschreibung für PeriodizitaetSelectedItem
        /// </summary>
        public const string PeriodizitaetSelectedItemPropertyName = "PeriodizitaetSelectedItem";
        /// <summary>
        /// Null means no periodicity is selected.
        /// </summary>
        AOLOLohnartPeriodizitaet? _periodizitaetSelectedItem;
        #endregion

        #region PeriodizitaetJan
        /// <summary>
        /// Das ist die Beschreibung für PeriodizitaetJan
        /// </summary>
        public const string PeriodizitaetJanPropertyName = "PeriodizitaetJan";
        #endregion

        #region PeriodizitaetFeb
        /// <summary>
        /// Das ist die Beschreibung für PeriodizitaetFeb
        /// </summary>
        public const string PeriodizitaetFebPropertyName = "PeriodizitaetFeb";
        #endregion

        #region PeriodizitaetMar
        /// <summary>
        /// Das ist die Beschreibung für PeriodizitaetMar
        /// </summary>
        public const string PeriodizitaetMarPropertyName = "PeriodizitaetMar";
        #endregion

        #region PeriodizitaetApr
        /// <summary>
        /// Das ist die Beschreibung für PeriodizitaetApr
        /// </summary>
        public const string PeriodizitaetAprPropertyName = "PeriodizitaetApr";
        #endregion

        #region PeriodizitaetMai
        /// <summary>
        /// Das ist die Beschreibung für PeriodizitaetMai
        /// </summary>
        public const string PeriodizitaetMaiPropertyName = "PeriodizitaetMai";
        #endregion

        #region PeriodizitaetJun
        /// <summary>
        /// Das ist die Beschreibung für PeriodizitaetJun
        /// </summary>
        public const string PeriodizitaetJunPropertyName = "PeriodizitaetJun";
        #endregion

        #region PeriodizitaetJul
        /// <summary>
        /// Das ist die Beschreibung für PeriodizitaetJul
        /// </summary>
        public const string PeriodizitaetJulPropertyName = "PeriodizitaetJul";
        #endregion

        #region PeriodizitaetAug
        /// <summary>
        /// Das ist die Beschreibung für PeriodizitaetAug
        /// </summary>
        public const string PeriodizitaetAugPropertyName = "PeriodizitaetAug";
        #endregion

        #region PeriodizitaetSep
        /// <summary>
        /// Das ist die Beschreibung für PeriodizitaetSep
        /// </summary>
        public const string PeriodizitaetSepPropertyName = "PeriodizitaetSep";
        #endregion

        #region PeriodizitaetOkt
        /// <summary>
        /// Das ist die Beschreibung für PeriodizitaetOkt
        /// </summary>
        public const string PeriodizitaetOktPropertyName = "PeriodizitaetOkt";
        #endregion

        #region PeriodizitaetNov
        /// <summary>
        /// Das ist die Beschreibung für PeriodizitaetNov
        /// </summary>
        public const string PeriodizitaetNovPropertyName = "PeriodizitaetNov";
        #endregion

        #region PeriodizitaetDez
        /// <summary>
        /// Das ist die Beschreibung für PeriodizitaetDez
        /// </summary>
        public const string PeriodizitaetDezPropertyName = "PeriodizitaetDez";
        #endregion

        #region LohnAusweis
        /// <summary>
        /// Das ist die Beschreibung
        /// </summary>
        public const string LohnAusweisPropertyName = "LohnAusweis";
        /// <summary>
        /// A string? that starts as null. Null and an empty string are different values here.
        /// </summary>
        string? _lohnAusweis;
        #endregion

        #region ListLohnausweisZiffer
        /// <summary>
        /// Das ist die Beschreibung für ListLohnausweisZiffer
        /// </summary>
        public const string ListLohnausweisZifferPropertyName = "ListLohnausweisZiffer";
        /// <summary>
        /// Null until the salary-certificate box list is filled.
        /// </summary>
        List<AOLOLohnausweisZiffer>? _listLohnausweisZiffer;
        #endregion

        #region LohnausweisZifferSelectedItem
        /// <summary>
        /// Das ist die Beschreibung für LohnausweisZifferSelectedItem
        /// </summary>
        public const string LohnausweisZifferSelectedItemPropertyName = "LohnausweisZifferSelectedItem";
        /// <summary>
        /// Null means no salary-certificate box is selected.
        /// </summary>
        AOLOLohnausweisZiffer? _lohnausweisZifferSelectedItem;
        #endregion

        #region LohnAusweisZiffer15Aktiv
        /// <summary>
        /// Das ist die Beschreibung
        /// </summary>
        public const string LohnAusweisZiffer15AktivPropertyName = "LohnAusweisZiffer15Aktiv";
        #endregion

        #region ListLohnausweisZiffer15AusgabeArt
        /// <summary>
        /// Das ist die Beschreibung für ListLohnausweisZiffer15AusgabeArt
        /// </summary>
        public const string ListLohnausweisZiffer15AusgabeArtPropertyName = "ListLohnausweisZiffer15AusgabeArt";
        /// <summary>
        /// Null until the box 15 output-type list is filled.
        /// </summary>
        List<AOLOLohnartZiffer15AusgabeArt>? _listLohnausweisZiffer15AusgabeArt;
        #endregion

        #region LohnausweisZiffer15AusgabeArtSelectedItem
        /// <summary>
        /// Das ist die Beschreibung für LohnausweisZiffer15AusgabeArtSelectedItem
        /// </summary>
        public const string LohnausweisZiffer15AusgabeArtSelectedItemPropertyName = "LohnausweisZiffer15AusgabeArtSelectedItem";
        /// <summary>
        /// Null means no box 15 output type is selected.
        /// </summary>
        AOLOLohnartZiffer15AusgabeArt? _lohnausweisZiffer15AusgabeArtSelectedItem;
        #endregion

        #region LohnAusweisZiffer15BezDE
        /// <summary>
        /// Das ist die Beschreibung
        /// </summary>
        public const string LohnAusweisZiffer15BezDEPropertyName = "LohnAusweisZiffer15BezDE";
        #endregion

        #region LohnAusweisZiffer15BezFR
        /// <summary>
        /// Das ist die Beschreibung
        /// </summary>
        public const string LohnAusweisZiffer15BezFRPropertyName = "LohnAusweisZiffer15BezFR";
        #endregion

        #region LohnAusweisZiffer15BezIT
        /// <summary>
        /// Das ist die Beschreibung
        /// </summary>
        public const string LohnAusweisZiffer15BezITPropertyName = "LohnAusweisZiffer15BezIT";
        #endregion

        #region LohnAusweisZiffer15BezEN
        /// <summary>
        /// Das ist die Beschreibung
        /// </summary>
        public const string LohnAusweisZiffer15BezENPropertyName = "LohnAusweisZiffer15BezEN";
        #endregion

        #region StatistikJahr
        /// <summary>
        /// Das ist die Beschreibung für StatistikJahr
        /// </summary>
        public const string StatistikJahrPropertyName = "StatistikJahr";
        /// <summary>
        /// This is held as string? rather than a number. Any comparison with a year value needs a
        /// conversion, and null must be handled.
        /// </summary>
        string? _statistikJahr;
        #endregion

        #region ListStatistikJahr
        /// <summary>
        /// Das ist die Beschreibung für ListStatistikJahr
        /// </summary>
        public const string ListStatistikJahrPropertyName = "ListStatistikJahr";
        /// <summary>
        /// Null until the statistics-year list is filled.
        /// </summary>
        List<AOLOStatistikJahr>? _listStatistikJahr;
        #endregion

        #region StatistikJahrSelectedItem
        /// <summary>
        /// Das ist die Beschreibung für StatistikJahrSelectedItem
        /// </summary>
        public const string StatistikJahrSelectedItemPropertyName = "StatistikJahrSelectedItem";
        /// <summary>
        /// Null means no statistics year is selected.
        /// </summary>
        AOLOStatistikJahr? _statistikJahrSelectedItem;
        #endregion

        #region StatistikOktober
        /// <summary>
        /// Das ist die Beschreibung für StatistikOktober
        /// </summary>
        public const string StatistikOktoberPropertyName = "StatistikOktober";
        /// <summary>
        /// Held as string?; null until it is set.
        /// </summary>
        string? _statistikOktober;
        #endregion

        #region ListStatistikOktober
        /// <summary>
        /// Das ist die Beschreibung für ListStatistikOktober
        /// </summary>
        public const string ListStatistikOktoberPropertyName = "ListStatistikOktober";
        /// <summary>
        /// Null until the October-statistics list is filled.
        /// </summary>
        List<AOLOStatistikOktober>? _listStatistikOktober;
        #endregion

        #region StatistikOktoberSelectedItem
        /// <summary>
        /// Das ist die Beschreibung für StatistikOktoberSelectedItem
        /// </summary>
        public const string StatistikOktoberSelectedItemPropertyName = "StatistikOktoberSelectedItem";
        /// <summary>
        /// Null means no October-statistics entry is selected.
        /// </summary>
        AOLOStatistikOktober? _statistikOktoberSelectedItem;
        #endregion

        #region StatistikArbeitszeit
        /// <summary>
        /// Das ist die Beschreibung für StatistikArbeitszeit
        /// </summary>
        public const string StatistikArbeitszeitPropertyName = "StatistikArbeitszeit";
        #endregion

        #region ListStatistikArbeitszeit
        /// <summary>
        /// Das ist die Beschreibung für ListStatistikArbeitszeit
        /// </summary>
        public const string ListStatistikArbeitszeitPropertyName = "ListStatistikArbeitszeit";
        /// <summary>
        /// Null until the working-time statistics list is filled.
        /// </summary>
        List<AOLOStatistikArbeitszeit>? _listStatistikArbeitszeit;
        #endregion

        #region StatistikArbeitszeitSelectedItem
        /// <summary>
        /// Das ist die Beschreibung für StatistikArbeitszeitSelectedItem
        /// </summary>
        public const string StatistikArbeitszeitSelectedItemPropertyName = "StatistikArbeitszeitSelectedItem";
        /// <summary>
        /// Null means no working-time statistics entry is selected.
        /// </summary>
        AOLOStatistikArbeitszeit? _statistikArbeitszeitSelectedItem;
        #endregion

        #region ListAuszahlungsrelevant
        /// <summary>
        /// Das ist die Beschreibung für ListAuszahlungsrelevant
        /// </summary>
        public const string ListAuszahlungsrelevantPropertyName = "ListAuszahlungsrelevant";
        /// <summary>
        /// Null until the payment-relevance list is filled.
        /// </summary>
        List<AOLOLohnartAuszahlungsrelevant>? _listAuszahlungsrelevant;
        #endregion

        #region AuszahlungsrelevantSelectedItem
        /// <summary>
        /// Das ist die Beschreibung für AuszahlungsrelevantSelectedItem
        /// </summary>
        public const string AuszahlungsrelevantSelectedItemPropertyName = "AuszahlungsrelevantSelectedItem";
        /// <summary>
        /// Null means no payment-relevance entry is selected.
        /// </summary>
        AOLOLohnartAuszahlungsrelevant? _auszahlungsrelevantSelectedItem;
        #endregion

        #region AuszahlungsrelevantLANr
        /// <summary>
        /// Das ist die Beschreibung für AuszahlungsrelevantLANr
        /// </summary>
        public const string AuszahlungsrelevantLANrPropertyName = "AuszahlungsrelevantLANr";
        /// <summary>
        /// Null means no payment-relevant wage type is linked.
        /// </summary>
        int? _auszahlungsrelevantLANr;
        #endregion

        #region ListAuszahlungsrelevantLohnart
        /// <summary>
        /// Das ist die Beschreibung für ListAuszahlungsrelevantLohnart
        /// </summary>
        public const string ListAuszahlungsrelevantLohnartPropertyName = "ListAuszahlungsrelevantLohnart";
        #endregion

        #region SelectedAuszahlungsrelevantLohnart
        /// <summary>
        /// Das ist die Beschreibung für SelectedAuszahlungsrelevantLohnart
        /// </summary>
        public const string SelectedAuszahlungsrelevantLohnartPropertyName = "SelectedAuszahlungsrelevantLohnart";
        /// <summary>
        /// Null means no payment-relevant wage type is selected.
        /// </summary>
        AMAMOLOLohnart? _selectedAuszahlungsrelevantLohnart;
        #endregion

        #region ListBerechnungsIndividuellSubTyp
        /// <summary>
        /// Das ist die Beschreibung für ListBerechnungsIndividuellSubTyp
        /// </summary>
        public const string ListBerechnungsIndividuellSubTypPropertyName = "ListBerechnungsIndividuellSubTyp";
        #endregion

        #region BerechnungsIndividuellSubTypSelectedItem
        /// <summary>
        /// Das ist die Beschreibung für BerechnungsIndividuellSubTypSelectedItem
        /// </summary>
        public const string BerechnungsIndividuellSubTypSelectedItemPropertyName = "BerechnungsIndividuellSubTypSelectedItem";
        /// <summary>
        /// Null means no individual-calculation sub-type is selected.
        /// </summary>
        AOLOLohnartBerechnungsIndividuellSubTyp? _berechnungsIndividuellSubTypSelectedItem;
        #endregion

        #region ListBerechIndivAnsatzTyp
        /// <summary>
        /// Das ist die Beschreibung für ListBerechIndivAnsatzTyp
        /// </summary>
        public const string ListBerechIndivAnsatzTypPropertyName = "ListBerechIndivAnsatzTyp";
        #endregion

        #region BerechIndivAnsatzTypSelectedItem
        /// <summary>
        /// Das ist die Beschreibung für BerechIndivAnsatzTypSelectedItem
        /// </summary>
        public const string BerechIndivAnsatzTypSelectedItemPropertyName = "BerechIndivAnsatzTypSelectedItem";
        /// <summary>
        /// Null means no individual rate type is selected.
        /// </summary>
        AOLOLohnartBerechIndivAnsatzTyp? _berechIndivAnsatzTypSelectedItem;
        #endregion

        #region ListBerechIndivMengeBasisTyp
        /// <summary>
        /// Das ist die Beschreibung für ListBerechIndivMengeBasisTyp
        /// </summary>
        public const string ListBerechIndivMengeBasisTypPropertyName = "ListBerechIndivMengeBasisTyp";
        #endregion

        #region BerechIndivMengeBasisTypSelectedItem
        /// <summary>
        /// Das ist die Beschreibung für BerechIndivMengeBasisTypSelectedItem
        /// </summary>
        public const string BerechIndivMengeBasisTypSelectedItemPropertyName = "BerechIndivMengeBasisTypSelectedItem";
        /// <summary>
        /// Null means no individual quantity basis type is selected.
        /// </summary>
        AOLOBerechIndivMengeBasisTyp? _berechIndivMengeBasisTypSelectedItem;
        #endregion

        #region ListQSTSatzbestimmungTyp
        /// <summary>
        /// Das ist die Beschreibung für ListQSTSatzbestimmungTyp
        /// </summary>
        public const string ListQSTSatzbestimmungTypPropertyName = "ListQSTSatzbestimmungTyp";
        /// <summary>
        /// Null until the rate-determination type list is filled.
        /// </summary>
        List<AOLOLohnartQSTSatzbestimmungsTyp>? _listQSTSatzbestimmungTyp;
        #endregion

        #region QSTSatzbestimmungTypID
        /// <summary>
        /// Das ist die Beschreibung für QSTSatzbestimmungTypID
        /// </summary>
        public const string QSTSatzbestimmungTypIDPropertyName = "QSTSatzbestimmungTypID";
        /// <summary>
        /// The rate-determination type is stored both as an ID and as a selected object. Null means
        /// no ID is set, and nothing here keeps the ID and the object matched.
        /// </summary>
        int? _qstSatzbestimmungTypID;
        #endregion

        #region QSTSatzbestimmungTypSelectedItem
        /// <summary>
        /// Das ist die Beschreibung für QSTSatzbestimmungTypSelectedItem
        /// </summary>
        public const string QSTSatzbestimmungTypSelectedItemPropertyName = "QSTSatzbestimmungTypSelectedItem";
        /// <summary>
        /// Null means no rate-determination type is selected.
        /// </summary>
        AOLOLohnartQSTSatzbestimmungsTyp? _qstSatzbestimmungTypSelectedItem;
        #endregion

        #region ListQSTAusscheidungAuslandtageTyp
        /// <summary>
        /// Das ist die Beschreibung für ListQSTAusscheidungAuslandtageTyp
        /// </summary>
        public const string ListQSTAusscheidungAuslandtageTypPropertyName = "ListQSTAusscheidungAuslandtageTyp";
        /// <summary>
        /// Null until the foreign-days type list is filled.
        /// </summary>
        List<AOLOLohnartQSTAusscheidungAuslandtageTyp>? _listQSTAusscheidungAuslandtageTyp;
        #endregion

        #region QSTAusscheidungAuslandtageTypID
        /// <summary>
        /// Das ist die Beschreibung für QSTAusscheidungAuslandtageTypID
        /// </summary>
        public const string QSTAusscheidungAuslandtageTypIDPropertyName = "QSTAusscheidungAuslandtageTypID";
        /// <summary>
        /// Stored as both an ID and a selected object, like the rate-determination type. Null means
        /// no ID is set, and the two are not kept matched here.
        /// </summary>
        int? _qstAusscheidungAuslandtageTypID;
        #endregion

        #region QSTAusscheidungAuslandtageTypSelectedItem
        /// <summary>
        /// Das ist die Beschreibung für QSTAusscheidungAuslandtageTypSelectedItem
        /// </summary>
        public const string QSTAusscheidungAuslandtageTypSelectedItemPropertyName = "QSTAusscheidungAuslandtageTypSelectedItem";
        /// <summary>
        /// Null means no foreign-days type is selected.
        /// </summary>
        AOLOLohnartQSTAusscheidungAuslandtageTyp? _qstAusscheidungAuslandtageTypSelectedItem;
        #endregion

        #region VisibilityBerechnungsIndividuellDetail
        /// <summary>
        /// Das ist die Beschreibung für VisibilityBerechnungsIndividuellDetail
        /// </summary>
        public const string VisibilityBerechnungsIndividuellDetailPropertyName = "VisibilityBerechnungsIndividuellDetail";
        #endregion

        #region VisibilityBerechnungsIndividuellSubTypMengeAnsatz
        /// <summary>
        /// Das ist die Beschreibung für VisibilityBerechnungsIndividuellSubTypMengeAnsatz
        /// </summary>
        public const string VisibilityBerechnungsIndividuellSubTypMengeAnsatzPropertyName = "VisibilityBerechnungsIndividuellSubTypMengeAnsatz";
        #endregion

        #region VisibilityBerechnungsIndividuellSubTypInProzent
        /// <summary>
        /// Das ist die Beschreibung für VisibilityBerechnungsIndividuellSubTypInProzent
        /// </summary>
        public const string VisibilityBerechnungsIndividuellSubTypInProzentPropertyName = "VisibilityBerechnungsIndividuellSubTypInProzent";
        #endregion

        #region VisibilityBerechnungsIndividuellFixerProzentWert
        /// <summary>
        /// Das ist die Beschreibung für VisibilityBerechnungsIndividuellFixerProzentWert
        /// </summary>
        public const string VisibilityBerechnungsIndividuellFixerProzentWertPropertyName = "VisibilityBerechnungsIndividuellFixerProzentWert";
        #endregion

        #region VisibilityBerechIndivMengeBasisTypInProzent
        /// <summary>
        /// Das ist die Beschreibung für VisibilityBerechIndivMengeBasisTypInProzent
        /// </summary>
        public const string VisibilityBerechIndivMengeBasisTypInProzentPropertyName = "VisibilityBerechIndivMengeBasisTypInProzent";
        #endregion

        #region VisibilityBerechIndivVordefinierteProgrammVariable
        /// <summary>
        /// Das ist die Beschreibung für VisibilityBerechIndivVordefinierteProgrammVariable
        /// </summary>
        public const string VisibilityBerechIndivVordefinierteProgrammVariablePropertyName = "VisibilityBerechIndivVordefinierteProgrammVariable";
        #endregion

        #region VisibilityBerechIndivGlobaleLohnbasis
        /// <summary>
        /// Das ist die Beschreibung für VisibilityBerechIndivGlobaleLohnbasis
        /// </summary>
        public const string VisibilityBerechIndivGlobaleLohnbasisPropertyName = "VisibilityBerechIndivGlobaleLohnbasis";
        #endregion

        #region FibuVerknuepfungError
        /// <summary>
        /// Das ist die Beschreibung
        /// </summary>
        public const string FibuVerknuepfungErrorPropertyName = "FibuVerknuepfungError";
        /// <summary>
        /// This bool? starts as null, which is neither error nor no error.
        /// </summary>
        bool? _fibuVerknuepfungError;
        #endregion

        #region FibuVerknuepfung
        /// <summary>
        /// Das ist die Beschreibung
        /// </summary>
        public const string FibuVerknuepfungPropertyName = "FibuVerknuepfung";
        /// <summary>
        /// A non-nullable int, so it is 0 until it is assigned.
        /// </summary>
        int _fibuVerknuepfung;
        #endregion

        #region FibuKeineAuswirkungAktiv
        /// <summary>
        /// Das ist die Beschreibung
        /// </summary>
        public const string FibuKeineAuswirkungAktivPropertyName = "FibuKeineAuswirkungAktiv";
        /// <summary>
        /// This bool? starts as null.
        /// </summary>
        bool? _fibuKeineAuswirkungAktiv;
        #endregion

        #region ListFibuKonten
        /// <summary>
        /// Das ist die Beschreibung für ListFibuKonten
        /// </summary>
        public const string ListFibuKontenPropertyName = "ListFibuKonten";
        #endregion

        #region FibuKontoSelectedItem
        /// <summary>
        /// Das ist die Beschreibung für FibuKontoSelectedItem
        /// </summary>
        public const string FibuKontoSelectedItemPropertyName = "FibuKontoSelectedItem";
        /// <summary>
        /// The employee account and the employer (AG) account each keep a selected object and a
        /// string account number. The two pairs are independent fields.
        /// </summary>
        AALStrukFibuKonto? _fibuKontoSelectedItem;
        #endregion

        #region FibuKonto
        /// <summary>
        /// Das ist die Beschreibung
        /// </summary>
        public const string FibuKontoPropertyName = "FibuKonto";
        /// <summary>
        /// Null means no employee account number is set.
        /// </summary>
        string? _fibuKonto;
        #endregion

        #region FibuKontoAGSelectedItem
        /// <summary>
        /// Das ist die Beschreibung für FibuKontoAGSelectedItem
        /// </summary>
        public const string FibuKontoAGSelectedItemPropertyName = "FibuKontoAGSelectedItem";
        /// <summary>
        /// Null means no employer (AG) account is selected.
        /// </summary>
        AALStrukFibuKonto? _fibuKontoAGSelectedItem;
        #endregion

        #region FibuKontoAG
        /// <summary>
        /// Das ist die Beschreibung
        /// </summary>
        public const string FibuKontoAGPropertyName = "FibuKontoAG";
        /// <summary>
        /// Null means no employer account number is set.
        /// </summary>
        string? _fibuKontoAG;
        #endregion

        #region FibuBuchungstext
        /// <summary>
        /// Das ist die Beschreibung
        /// </summary>
        public const string FibuBuchungstextPropertyName = "FibuBuchungstext";
        #endregion

        #region VisibilityFibuTabArbeitgeber
        /// <summary>
        /// Das ist die Beschreibung für VisibilityFibuTabArbeitgeber
        /// </summary>
        public const string VisibilityFibuTabArbeitgeberPropertyName = "VisibilityFibuTabArbeitgeber";
        #endregion

        #region VisibilityLAProRataMethode
        /// <summary>
        /// Das ist die Beschreibung für VisibilityLAProRataMethode
        /// </summary>
        public const string VisibilityLAProRataMethodePropertyName = "VisibilityLAProRataMethode";
        #endregion

        #region ListLAProRataMethode
        /// <summary>
        /// Das ist die Beschreibung für ListLAProRataMethode
        /// </summary>
        public const string ListLAProRataMethodePropertyName = "ListLAProRataMethode";
        #endregion

        #region SelectedLAProRataMethode
        /// <summary>
        /// Das ist die Beschreibung für SelectedLAProRataMethode
        /// </summary>
        public const string SelectedLAProRataMethodePropertyName = "SelectedLAProRataMethode";
        /// <summary>
        /// The field name ends in "Property", while the name constant is SelectedLAProRataMethode.
        /// Searching for the field by the constant's text will not find it.
        /// </summary>
        AOLOLohnartProRataMethode? _selectedLAProRataMethodeProperty;
        #endregion

        #region LAProRataMethodeID
        /// <summary>
        /// Das ist die Beschreibung für LAProRataMethodeID
        /// </summary>
        public const string LAProRataMethodeIDPropertyName = "LAProRataMethodeID";
        /// <summary>
        /// Null means no pro-rata method ID is set.
        /// </summary>
        int? _laProRataMethodeID;
        #endregion

        #region EnabledGroupLohnartTyp
        /// <summary>
        /// Das ist die Beschreibung für EnabledGroupLohnartTyp
        /// </summary>
        public const string EnabledGroupLohnartTypPropertyName = "EnabledGroupLohnartTyp";
        #endregion

        #region EnabledGroupBerechnungsTyp
        /// <summary>
        /// Das ist die Beschreibung für EnabledGroupBerechnungsTyp
        /// </summary>
        public const string EnabledGroupBerechnungsTypPropertyName = "EnabledGroupBerechnungsTyp";
        #endregion

        #region EnabledGroupPlusMinus
        /// <summary>
        /// Das ist die Beschreibung für EnabledGroupPlusMinus
        /// </summary>
        public const string EnabledGroupPlusMinusPropertyName = "EnabledGroupPlusMinus";
        #endregion

        #region EnabledGroupAuswirkungLohnbasen
        /// <summary>
        /// Das ist die Beschreibung für EnabledGroupAuswirkungLohnbasen
        /// </summary>
        public const string EnabledGroupAuswirkungLohnbasenPropertyName = "EnabledGroupAuswirkungLohnbasen";
        #endregion

        #region EnabledMonatslohn13Pflichtig
        /// <summary>
        /// Das ist die Beschreibung für EnabledMonatslohn13Pflichtig
        /// </summary>
        public const string EnabledMonatslohn13PflichtigPropertyName = "EnabledMonatslohn13Pflichtig";
        #endregion

        #region EnabledGroupBruttoNetto
        /// <summary>
        /// Das ist die Beschreibung für EnabledGroupBruttoNetto
        /// </summary>
        public const string EnabledGroupBruttoNettoPropertyName = "EnabledGroupBruttoNetto";
        #endregion

        #region EnabledGroupAuszahlungsRelevant
        /// <summary>
        /// Das ist die Beschreibung für EnabledGroupAuszahlungsRelevant
        /// </summary>
        public const string EnabledGroupAuszahlungsRelevantPropertyName = "EnabledGroupAuszahlungsRelevant";
        #endregion

        #region EnabledGroupPeriodizitaet
        /// <summary>
        /// Das ist die Beschreibung für EnabledGroupPeriodizitaet
        /// </summary>
        public const string EnabledGroupPeriodizitaetPropertyName = "EnabledGroupPeriodizitaet";
        #endregion

        #region EnabledGroupStatistik
        /// <summary>
        /// Das ist die Beschreibung für EnabledGroupStatistik
        /// </summary>
        public const string EnabledGroupStatistikPropertyName = "EnabledGroupStatistik";
        #endregion

        #region EnabledGroupLohnausweisZiffer
        /// <summary>
        /// Das ist die Beschreibung für EnabledGroupLohnausweisZiffer
        /// </summary>
        public const string EnabledGroupLohnausweisZifferPropertyName = "EnabledGroupLohnausweisZiffer";
        #endregion

        #region VisibilityGroupFibuKonto
        /// <summary>
        /// Das ist die Beschreibung für VisibilityGroupFibuKonto
        /// </summary>
        public const string VisibilityGroupFibuKontoPropertyName = "VisibilityGroupFibuKonto";
        /// <summary>
        /// The visibility flags below are plain bools, so each starts false. Every group they
        /// govern begins hidden until code sets the flag to true.
        /// </summary>
        bool _visibilityGroupFibuKonto;
        #endregion

        #region VisibilityGroupPlusMinus
        /// <summary>
        /// Das ist die Beschreibung für VisibilityGroupPlusMinus
        /// </summary>
        public const string VisibilityGroupPlusMinusPropertyName = "VisibilityGroupPlusMinus";
        /// <summary>
        /// Starts false, so the plus/minus group begins hidden.
        /// </summary>
        bool _visibilityGroupPlusMinus;
        #endregion

        #region VisibilityGroupAuswirkungLohnbasen
        /// <summary>
        /// Das ist die Beschreibung für VisibilityGroupAuswirkungLohnbasen
        /// </summary>
        public const string VisibilityGroupAuswirkungLohnbasenPropertyName = "VisibilityGroupAuswirkungLohnbasen";
        /// <summary>
        /// Starts false, so the wage-basis effect group begins hidden.
        /// </summary>
        bool _visibilityGroupAuswirkungLohnbasen;
        #endregion

        #region VisibilityGroupBruttoNetto
        /// <summary>
        /// Das ist die Beschreibung für VisibilityGroupBruttoNetto
        /// </summary>
        public const string VisibilityGroupBruttoNettoPropertyName = "VisibilityGroupBruttoNetto";
        /// <summary>
        /// Starts false, so the gross/net group begins hidden.
        /// </summary>
        bool _visibilityGroupBruttoNetto;
        #endregion

        #region VisibilityGroupAuszahlungsrelevant
        /// <summary>
        /// Das ist die Beschreibung für VisibilityGroupAuszahlungsrelevant
        /// </summary>
        public const string VisibilityGroupAuszahlungsrelevantPropertyName = "VisibilityGroupAuszahlungsrelevant";
        /// <summary>
        /// Starts false, so the payment-relevance group begins hidden.
        /// </summary>
        bool _visibilityGroupAuszahlungsrelevant;
        #endregion

        #region VisibilityGroupPeriodizitaet
        /// <summary>
        /// Das ist die Beschreibung für VisibilityGroupPeriodizitaet
        /// </summary>
        public const string VisibilityGroupPeriodizitaetPropertyName = "VisibilityGroupPeriodizitaet";
        /// <summary>
        /// Starts false, so the periodicity group begins hidden.
        /// </summary>
        bool _visibilityGroupPeriodizitaet;
        #endregion

        #region VisibilityGroupQSTLohnbasis
        /// <summary>
        /// Das ist die Beschreibung für VisibilityGroupQSTLohnbasis
        /// </summary>
        public const string VisibilityGroupQSTLohnbasisPropertyName = "VisibilityGroupQSTLohnbasis";
        /// <summary>
        /// Starts false, so the QST wage-basis group begins hidden.
        /// </summary>
        bool _visibilityGroupQSTLohnbasis;
        #endregion

        #region VisibilityGroupStatistik
        /// <summary>
        /// Das ist die Beschreibung für VisibilityGroupStatistik
        /// </summary>
        public const string VisibilityGroupStatistikPropertyName = "VisibilityGroupStatistik";
        /// <summary>
        /// Starts false, so the statistics group begins hidden.
        /// </summary>
        bool _visibilityGroupStatistik;
        #endregion

        #region VisibilityStatistikArbeitszeit
        /// <summary>
        /// Das ist die Beschreibung für VisibilityStatistikArbeitszeit
        /// </summary>
        public const string VisibilityStatistikArbeitszeitPropertyName = "VisibilityStatistikArbeitszeit";
        /// <summary>
        /// Starts false, so the working-time statistics field begins hidden.
        /// </summary>
        bool _visibilityStatistikArbeitszeit;
        #endregion

        #region VisibilityGroupLohnausweisZiffer
        /// <summary>
        /// Das ist die Beschreibung für VisibilityGroupLohnausweisZiffer
        /// </summary>
        public const string VisibilityGroupLohnausweisZifferPropertyName = "VisibilityGroupLohnausweisZiffer";
        /// <summary>
        /// Starts false, so the salary-certificate box group begins hidden.
        /// </summary>
        bool _visibilityGroupLohnausweisZiffer;
        #endregion

        #region VisibilityNichtInBruttolohn
        /// <summary>
        /// Das ist die Beschreibung für VisibilityNichtInBruttolohn
        /// </summary>
        public const string VisibilityNichtInBruttolohnPropertyName = "VisibilityNichtInBruttolohn";
        /// <summary>
        /// Starts false, so the not-in-gross-wage option begins hidden.
        /// </summary>
        bool _visibilityNichtInBruttolohn;
        #endregion

        #region VisibilityVorerfassung
        /// <summary>
        /// Das ist die Beschreibung für VisibilityVorerfassung
        /// </summary>
        public const string VisibilityVorerfassungPropertyName = "VisibilityVorerfassung";
        /// <summary>
        /// Starts false, so the pre-entry option begins hidden.
        /// </summary>
        bool _visibilityVorerfassung;
        #endregion

        #region VisibilityFAKZulageVorerfassung
        /// <summary>
        /// Das ist die Beschreibung für VisibilityFAKZulageVorerfassung
        /// </summary>
        public const string VisibilityFAKZulageVorerfassungPropertyName = "VisibilityFAKZulageVorerfassung";
        #endregion

        #region VisibilityBerechnungsMengeAnsatzSubTyp
        /// <summary>
        /// Das ist die Beschreibung für VisibilityBerechnungsMengeAnsatzSubTyp
        /// </summary>
        public const string VisibilityBerechnungsMengeAnsatzSubTypPropertyName = "VisibilityBerechnungsMengeAnsatzSubTyp";
        /// <summary>
        /// Starts false, so the quantity/rate sub-type begins hidden.
        /// </summary>
        bool _visibilityBerechnungsMengeAnsatzSubTyp;
        #endregion

        #region VisibilityBerechnungsProzentSubTypBorder
        /// <summary>
        /// Das ist die Beschreibung für VisibilityBerechnungsProzentSubTypBorder
        /// </summary>
        public const string VisibilityBerechnungsProzentSubTypBorderPropertyName = "VisibilityBerechnungsProzentSubTypBorder";
        /// <summary>
        /// Two separate flags govern the percent sub-type, one for the border and one for its
        /// content. Showing one does not show the other, so both need to be set.
        /// </summary>
        bool _visibilityBerechnungsProzentSubTypBorder;
        #endregion

        #region VisibilityBerechnungsProzentSubTyp
        /// <summary>
        /// Das ist die Beschreibung für VisibilityBerechnungsProzentSubTyp
        /// </summary>
        public const string VisibilityBerechnungsProzentSubTypPropertyName = "VisibilityBerechnungsProzentSubTyp";
        /// <summary>
        /// Starts false, independently of the border flag above.
        /// </summary>
        bool _visibilityBerechnungsProzentSubTyp;
        #endregion

        #region VisibilityBerechnungTypMengeAnsatz
        /// <summary>
        /// Das ist die Beschreibung für VisibilityBerechnungTypMengeAnsatz
        /// </summary>
        public const string VisibilityBerechnungTypMengeAnsatzPropertyName = "VisibilityBerechnungTypMengeAnsatz";
        /// <summary>
        /// Starts false, so the quantity/rate calculation part begins hidden.
        /// </summary>
        bool _visibilityBerechnungTypMengeAnsatz;
        #endregion

        #region VisibilityBerechnungsAnsatzMengeSubTypLA
        /// <summary>
        /// Das ist die Beschreibung für VisibilityBerechnungsAnsatzMengeSubTypLA
        /// </summary>
        public const string VisibilityBerechnungsAnsatzMengeSubTypLAPropertyName = "VisibilityBerechnungsAnsatzMengeSubTypLA";
        /// <summary>
        /// Starts false, so the quantity/rate wage-type link begins hidden.
        /// </summary>
        bool _visibilityBerechnungsAnsatzMengeSubTypLA;
        #endregion

        #region VisibilityBerechnungsProzentWert
        /// <summary>
        /// Das ist die Beschreibung für VisibilityBerechnungsProzentWert
        /// </summary>
        public const string VisibilityBerechnungsProzentWertPropertyName = "VisibilityBerechnungsProzentWert";
        /// <summary>
        /// Starts false, so the percent value begins hidden.
        /// </summary>
        bool _visibilityBerechnungsProzentWert;
        #endregion

        #region VisibilityBerechnungsProzentFixerWert
        /// <summary>
        /// Das ist die Beschreibung für VisibilityBerechnungsProzentFixerWert
        /// </summary>
        public const string VisibilityBerechnungsProzentFixerWertPropertyName = "VisibilityBerechnungsProzentFixerWert";
        /// <summary>
        /// Starts false, so the fixed percent value begins hidden.
        /// </summary>
        bool _visibilityBerechnungsProzentFixerWert;
        #endregion

        #region VisibilityAutoGenQST
        /// <summary>
        /// Das ist die Beschreibung für VisibilityAutoGenQST
        /// </summary>
        public const string VisibilityAutoGenQSTPropertyName = "VisibilityAutoGenQST";
        bool _visibilityAutoGenQST;
        #endregion

        #region VisibilityBVGPflichtigTyp
        /// <summary>
        /// Das ist die Beschreibung für VisibilityBVGPflichtigTyp
        /// </summary>
        public const string VisibilityBVGPflichtigTypPropertyName = "VisibilityBVGPflichtigTyp";
        /// <summary>
        /// Starts false, so the BVG liability type begins hidden.
        /// </summary>
        bool _visibilityBVGPflichtigTyp;
        #endregion

        #region VisibilityBVGPflichtigFaktor
        /// <summary>
        /// Das ist die Beschreibung für VisibilityBVGPflichtigFaktor
        /// </summary>
        public const string VisibilityBVGPflichtigFaktorPropertyName = "VisibilityBVGPflichtigFaktor";
        /// <summary>
        /// Starts false, so the BVG factor begins hidden.
        /// </summary>
        bool _visibilityBVGPflichtigFaktor;
        #endregion

        #region VisibilityQSTPflichtigDetail
        /// <summary>
        /// Das ist die Beschreibung für VisibilityQSTPflichtigDetail
        /// </summary>
        public const string VisibilityQSTPflichtigDetailPropertyName = "VisibilityQSTPflichtigDetail";
        /// <summary>
        /// Starts false, so the QST liability detail begins hidden.
        /// </summary>
        bool _visibilityQSTPflichtigDetail;
        #endregion

        #region VisibilityBerechnungsAutoGenSubTyp
        /// <summary>
        /// Das ist die Beschreibung für VisibilityBerechnungsAutoGenSubTyp
        /// </summary>
        public const string VisibilityBerechnungsAutoGenSubTypPropertyName = "VisibilityBerechnungsAutoGenSubTyp";
        /// <summary>
        /// Starts false, so the auto-generation sub-type begins hidden.
        /// </summary>
        bool _visibilityBerechnungsAutoGenSubTyp;
        #endregion

        #region VisibilityBerechnungsAutoGenSubTypBasenLA
        /// <summary>
        /// Das ist die Beschreibung für VisibilityBerechnungsAutoGenSubTypBasenLA
        /// </summary>
        public const string VisibilityBerechnungsAutoGenSubTypBasenLAPropertyName = "VisibilityBerechnungsAutoGenSubTypBasenLA";
        /// <summary>
        /// Starts false, so the auto-generation bases link begins hidden.
        /// </summary>
        bool _visibilityBerechnungsAutoGenSubTypBasenLA;
        #endregion

        #region VisibilityListLohnartBasis
        /// <summary>
        /// Das ist die Beschreibung für VisibilityListLohnartBasis
        /// </summary>
        public const string VisibilityListLohnartBasisPropertyName = "VisibilityListLohnartBasis";
        /// <summary>
        /// Starts false, so the base wage-type list begins hidden.
        /// </summary>
        bool _visibilityListLohnartBasis;
        #endregion

        #region VisibilityListLohnartLohn
        /// <summary>
        /// Das ist die Beschreibung für VisibilityListLohnartLohn
        /// </summary>
        public const string VisibilityListLohnartLohnPropertyName = "VisibilityListLohnartLohn";
        /// <summary>
        /// Starts false, so the wage wage-type list begins hidden.
        /// </summary>
        bool _visibilityListLohnartLohn;
        #endregion

        #region VisibilityListLohnartNichtPflichtig
        /// <summary>
        /// Das ist die Beschreibung für VisibilityListLohnartNichtPflichtig
        /// </summary>
        public const string VisibilityListLohnartNichtPflichtigPropertyName = "VisibilityListLohnartNichtPflichtig";
        /// <summary>
        /// Starts false, so the non-liable wage-type list begins hidden.
        /// </summary>
        bool _visibilityListLohnartNichtPflichtig;
        #endregion

        #region VisibilityListLohnartQSTSatzbestimmendesEinkommen
        /// <summary>
        /// Das ist die Beschreibung für VisibilityListLohnartQSTSatzbestimmendesEinkommen
        /// </summary>
        public const string VisibilityListLohnartQSTSatzbestimmendesEinkommenPropertyName = "VisibilityListLohnartQSTSatzbestimmendesEinkommen";
        /// <summary>
        /// Starts false, so the rate-determining-income list begins hidden.
        /// </summary>
        bool _visibilityListLohnartQSTSatzbestimmendesEinkommen;
        #endregion

        #region VisibilityListLohnartQSTSBLohnPerodisch
        /// <summary>
        /// Das ist die Beschreibung für VisibilityListLohnartQSTSBLohnPerodisch
        /// </summary>
        public const string VisibilityListLohnartQSTSBLohnPerodischPropertyName = "VisibilityListLohnartQSTSBLohnPerodisch";
        /// <summary>
        /// Starts false, so the periodic wage-type list begins hidden.
        /// </summary>
        bool _visibilityListLohnartQSTSBLohnPerodisch;
        #endregion

        #region VisibilityListLohnartQSTSBLohnAperodisch
        /// <summary>
        /// Das ist die Beschreibung für VisibilityListLohnartQSTSBLohnAperodisch
        /// </summary>
        public const string VisibilityListLohnartQSTSBLohnAperodischPropertyName = "VisibilityListLohnartQSTSBLohnAperodisch";
        /// <summary>
        /// Starts false, so the aperiodic wage-type list begins hidden.
        /// </summary>
        bool _visibilityListLohnartQSTSBLohnAperodisch;
        #endregion

        #region VisibilityBerechnungsFAKZulageSubTyp
        /// <summary>
        /// Das ist die Beschreibung für VisibilityBerechnungsFAKZulageSubTyp
        /// </summary>
        public const string VisibilityBerechnungsFAKZulageSubTypPropertyName = "VisibilityBerechnungsFAKZulageSubTyp";
        /// <summary>
        /// Starts false, so the FAK allowance sub-type begins hidden.
        /// </summary>
        bool _visibilityBerechnungsFAKZulageSubTyp;
        #endregion

        #region VisibilityBerechnungsAutomatischSubTyp
        /// <summary>
        /// Das ist die Beschreibung für VisibilityBerechnungsAutomatischSubTyp
        /// </summary>
        public const string VisibilityBerechnungsAutomatischSubTypPropertyName = "VisibilityBerechnungsAutomatischSubTyp";
        /// <summary>
        /// Starts false, so the automatic sub-type begins hidden.
        /// </summary>
        bool _visibilityBerechnungsAutomatischSubTyp;
        #endregion

        #region VisibilityBerechnungsAutomatischStundenlohn
        /// <summary>
        /// Das ist die Beschreibung für VisibilityBerechnungsAutomatischStundenlohn
        /// </summary>
        public const string VisibilityBerechnungsAutomatischStundenlohnPropertyName = "VisibilityBerechnungsAutomatischStundenlohn";
        /// <summary>
        /// Starts false, so the hourly-wage option begins hidden.
        /// </summary>
        bool _visibilityBerechnungsAutomatischStundenlohn;
        #endregion

        #region VisibilityBerechnungsBasenSubTyp
        /// <summary>
        /// Das ist die Beschreibung für VisibilityBerechnungsBasenSubTyp
        /// </summary>
        public const string VisibilityBerechnungsBasenSubTypPropertyName = "VisibilityBerechnungsBasenSubTyp";
        /// <summary>
        /// Starts false, so the bases sub-type begins hidden.
        /// </summary>
        bool _visibilityBerechnungsBasenSubTyp;
        #endregion

        #region VisibilityBerechnungsTotaleSubTyp
        /// <summary>
        /// Das ist die Beschreibung für VisibilityBerechnungsTotaleSubTyp
        /// </summary>
        public const string VisibilityBerechnungsTotaleSubTypPropertyName = "VisibilityBerechnungsTotaleSubTyp";
        /// <summary>
        /// Starts false, so the totals sub-type begins hidden.
        /// </summary>
        bool _visibilityBerechnungsTotaleSubTyp;
        #endregion

        #region VisibilityBruttoNettoLohnkomponenteLA
        /// <summary>
        /// Das ist die Beschreibung für VisibilityBruttoNettoLohnkomponenteLA
        /// </summary>
        public const string VisibilityBruttoNettoLohnkomponenteLAPropertyName = "VisibilityBruttoNettoLohnkomponenteLA";
        /// <summary>
        /// Starts false, so the gross/net component link begins hidden.
        /// </summary>
        bool _visibilityBruttoNettoLohnkomponenteLA;
        #endregion

        #region VisibilityAuszahlungsrelevantLA
        /// <summary>
        /// Das ist die Beschreibung für VisibilityAuszahlungsrelevantLA
        /// </summary>
        public const string VisibilityAuszahlungsrelevantLAPropertyName = "VisibilityAuszahlungsrelevantLA";
        /// <summary>
        /// Starts false, so the payment-relevance link begins hidden.
        /// </summary>
        bool _visibilityAuszahlungsrelevantLA;
        #endregion

        #region VisibilityPeriodizitaetMonat
        /// <summary>
        /// Das ist die Beschreibung für VisibilityPeriodizitaetMonat
        /// </summary>
        public const string VisibilityPeriodizitaetMonatPropertyName = "VisibilityPeriodizitaetMonat";
        /// <summary>
        /// Starts false, so the monthly periodicity boxes begin hidden.
        /// </summary>
        bool _visibilityPeriodizitaetMonat;
        #endregion

        #region VisibilityLohnausweisZiffer15
        /// <summary>
        /// Das ist die Beschreibung für VisibilityLohnausweisZiffer15
        /// </summary>
        public const string VisibilityLohnausweisZiffer15PropertyName = "VisibilityLohnausweisZiffer15";
        #endregion

        #region VisibilityQSTHarmonisierung
        /// <summary>
        /// Das ist die Beschreibung für VisibilityQSTHarmonisierung
        /// </summary>
        public const string VisibilityQSTHarmonisierungPropertyName = "VisibilityQSTHarmonisierung";
        #endregion

        #region VisibilityQSTVorHarmonisierung
        /// <summary>
        /// Das ist die Beschreibung für VisibilityQSTVorHarmonisierung
        /// </summary>
        public const string VisibilityQSTVorHarmonisierungPropertyName = "VisibilityQSTVorHarmonisierung";
        #endregion

        #region HelpPlacementTarget
        /// <summary>
        /// Das ist die Beschreibung für HelpPlacementTarget
        /// </summary>
        public const string HelpPlacementTargetPropertyName = "HelpPlacementTarget";
        /// <summary>
        /// Null means help has no placement target.
        /// </summary>
        UIElement? _helpPlacementTarget;
        #endregion

        #region HelpIsOpen
        /// <summary>
        /// The <see cref="HelpIsOpen" /> property's name.
        /// </summary>
        public const string HelpIsOpenPropertyName = "HelpIsOpen";
        /// <summary>
        /// Starts false, so help is closed initially.
        /// </summary>
        bool _helpIsOpen = false;
        #endregion

        #region HelpStyle
        /// <summary>
        /// The <see cref="HelpStyle" /> property's name.
        /// </summary>
        public const string HelpStylePropertyName = "HelpStyle";
        /// <summary>
        /// Has no initializer, so it holds null until it is assigned, even though its type is not
        /// declared nullable.
        /// </summary>
        Style _helpStyle;
        #endregion

        #region HelpContent
        /// <summary>
        /// The <see cref="HelpContent" /> property's name.
        /// </summary>
        public const string HelpContentPropertyName = "HelpContent";
        /// <summary>
        /// Null means there is no help content.
        /// </summary>
        object? _helpContent;
        #endregion

        #region HelpText
        /// <summary>
        /// Das ist die Beschreibung für HelpText
        /// </summary>
        public const string HelpTextPropertyName = "HelpText";
        #endregion

        #region HelpContentIsVisible
        /// <summary>
        /// The <see cref="HelpContentIsVisible" /> property's name.
        /// </summary>
        public const string HelpContentIsVisiblePropertyName = "HelpContentIsVisible";
        /// <summary>
        /// Starts false, so help content is hidden initially.
        /// </summary>
        private bool _helpContentIsVisible = false;
        #endregion

        #region HelpTextWrapping
        /// <summary>
        /// Das ist die Beschreibung für HelpTextWrapping
        /// </summary>
        public const string HelpTextWrappingPropertyName = "HelpTextWrapping";
        #endregion

        #region AllPropertiesValid
        /// <summary>
        /// The <see cref="AllPropertiesValid" /> property's name.
        /// </summary>
        public const string AllPropertiesValidPropertyName = "AllPropertiesValid";
        /// <summary>
        /// Starts false, so the form counts as not valid until validation sets this to true.
        /// Anything gated on it stays blocked until then.
        /// </summary>
        private bool _allPropertiesValid = false;
        #endregion

        #region NullText
        /// <summary>
        /// The <see cref="NullText" /> property's name.
        /// </summary>
        public const string NullTextPropertyName = "NullText";
        #endregion
    }
}
