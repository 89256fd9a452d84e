/*
 * Holds the state of a detail view for a QST correction: a settled column (Abgerechnet) and a new
 * column (Neu), each with canton, code, wage, rate-determining wage, rate and amount, plus reason
 * checkboxes with valid-from dates. The view writes values through the setters, and the setters
 * chain into each other. Choosing a determination lays out the fields of its side, and a wage
 * change is copied into the rate-determining wage. That wage triggers a tariff lookup through
 * AOLOTools.GetQSTSteuersatz, a new rate recomputes the amount, and amounts and wages rebuild the
 * difference texts. Correction type, message type, settlement period and employee are read by
 * these chains but trigger nothing themselves, so they must be set before the determinations and
 * wages. Validation runs through the IDataErrorInfo indexer, which records each queried property
 * in a dictionary, derives AllPropertiesValid from it and broadcasts a message on every query.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Windows;

using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Messaging;

using Microsoft.EntityFrameworkCore;

using DevExpress.Xpf.Grid;

using GalneLor.Global;
using GalneLor.Model;
using GalneLor.Utilities;
using GalneLor.Resources;
using GalneLor.Resources.Resources;
using GalneLor.Report;
using GalneLor.Utilities.AOMessage;
using GalneLor.Datenbank;

namespace GalneLor.Lohn
{
    public class UCQSTGenerierteKorrekturenDetailViewModel : ObservableRecipient, System.ComponentModel.IDataErrorInfo
    {
        #region Properties
        /// <summary>
        /// Maps each property name the view has asked about to whether its last validation passed.
        /// The indexer writes into it on every query and ValidateProperties reads all of its
        /// values. One stale false entry therefore keeps the whole view invalid until that property
        /// is queried again and passes.
        /// </summary>
        private Dictionary<string, bool> ValidProperties;
        /// <summary>
        /// Every property below is paired with a constant that holds its name. The setters pass
        /// these constants to OnPropertyChanged, and ValidationDetail compares the queried name
        /// against them. A constant that no longer matches its property silently drops both the
        /// change notification and the validation rule for that property.
        /// </summary>
        public const string AllPropertiesValidPropertyName = "AllPropertiesValid";
        /// <summary>
        /// Starts false. Within this class it is only changed by ValidateProperties, which runs on
        /// each validation query and turns it true when no failed entry is recorded.
        /// </summary>
        private bool _allPropertiesValid = false;

        public const string NullTextPropertyName = "NullText";
        /// <summary>
        /// This text is the placeholder shown in empty required fields.
        /// </summary>
        private string _nullText = AOResource.TXT_Pflichtfeld;

        public const string HeaderTextPropertyName = "HeaderText";
        private string _headerText = String.Empty;

        /// <summary>
        /// Correction type. The class only tests it for the value 20. That value switches on the
        /// settled-side tariff lookup, the settled amount calculation, manual entry of the settled
        /// rate and most of the settled-side validation. Null or any other value compares unequal
        /// to 20 and leaves all of these off.
        /// </summary>
        public const string QSTKorrekturTypPropertyName = "QSTKorrekturTyp";
        private int? _qstKorrekturTyp;

        public const string QSTKorrekturAbrechnungsPeriodePropertyName = "QSTKorrekturAbrechnungsPeriode";
        /// <summary>
        /// Settlement period passed to both tariff lookups. Its AMAKJJahr also selects the
        /// church-tax defaults during code validation, and while the period is null that church-tax
        /// check is skipped.
        /// </summary>
        private AMAMOLOAbrechnungsPeriode _qstKorrekturAbrechnungsPeriode;

        public const string MitarbeiterPropertyName = "Mitarbeiter";
        /// <summary>
        /// Employee passed to both tariff lookups as it stands. Changing it does not rerun a lookup
        /// by itself.
        /// </summary>
        private AMAMOLOMitarbeiter _mitarbeiter;

        public const string ListQSTKorrekturMeldungsTypPropertyName = "ListQSTKorrekturMeldungsTyp";
        /// <summary>
        /// Choices for the message type, filled once by the static factory when the instance is
        /// created.
        /// </summary>
        private List<AOLOQSTKorrekturMeldungsTyp> _listQSTKorrekturMeldungsTyp = AOLOQSTKorrekturMeldungsTyp.GetListQSTKorrekturMeldungsTyp();

        public const string QSTKorrekturMeldungsTypSelectedItemPropertyName = "QSTKorrekturMeldungsTypSelectedItem";
        /// <summary>
        /// Selected message type. ID 10 makes the rate fields visible and enables both tariff
        /// lookups and the automatic amount calculation. ID 20 lets the settled rate-determining
        /// wage be edited even without correction type 20. Its setter triggers nothing, so the
        /// determination setters that read it have to run after it is set.
        /// </summary>
        private AOLOQSTKorrekturMeldungsTyp _qstKorrekturMeldungsTypSelectedItem;

        public const string ListKantonPropertyName = "ListKanton";
        /// <summary>
        /// Starts empty and is replaced in the constructor by the list from
        /// AOLOTools.GetListKanton.
        /// </summary>
        private ObservableCollection<ASYMOKantone> _listKanton = new ObservableCollection<ASYMOKantone>();

        public const string TransmitterQSTResultPersIDPropertyName = "TransmitterQSTResultPersID";
        /// <summary>
        /// Stored and notified only. Nothing in this class reads it.
        /// </summary>
        private int? _transmitterQSTResultPersID;

        public const string IsEnabledDatenAusLohnabrechnungPropertyName = "IsEnabledDatenAusLohnabrechnung";
        private bool _isEnabledDatenAusLohnabrechnung;

        public const string IsEnabledQSTLohnAbgerechnetPropertyName = "IsEnabledQSTLohnAbgerechnet";
        private bool _isEnabledQSTLohnAbgerechnet;

        public const string IsEnabledQSTLohnAbgerechnetGleichSatzbestimmendPropertyName = "IsEnabledQSTLohnAbgerechnetGleichSatzbestimmend";
        /// <summary>
        /// Decided by the settled determination setter for correction type 20. There it is reset to
        /// false first and turned true only while the settled "equal" checkbox is visible.
        /// </summary>
        private bool _isEnabledQSTLohnAbgerechnetGleichSatzbestimmend;

        public const string IsEnabledQSTSatzbestimmenderLohnAbgerechnetPropertyName = "IsEnabledQSTSatzbestimmenderLohnAbgerechnet";
        /// <summary>
        /// Switched by SetVisibilitySatzbestimmenderLohn, which resets it to false at the start of
        /// every run.
        /// </summary>
        private bool _isEnabledQSTSatzbestimmenderLohnAbgerechnet;

        public const string IsEnabledQSTSteuersatzAbgerechnetPropertyName = "IsEnabledQSTSteuersatzAbgerechnet";
        /// <summary>
        /// Reset to false on every settled determination change. It is set true again only for IDs
        /// 110 and 300 together with correction type 20.
        /// </summary>
        private bool _isEnabledQSTSteuersatzAbgerechnet;

        public const string IsEnabledQSTAbzugAbgerechnetPropertyName = "IsEnabledQSTAbzugAbgerechnet";
        private bool _isEnabledQSTAbzugAbgerechnet;

        public const string IsEnabledQSTLohnNeuGleichSatzbestimmendPropertyName = "IsEnabledQSTLohnNeuGleichSatzbestimmend";
        private bool _isEnabledQSTLohnNeuGleichSatzbestimmend;

        public const string IsEnabledQSTSatzbestimmenderLohnNeuPropertyName = "IsEnabledQSTSatzbestimmenderLohnNeu";
        /// <summary>
        /// New-side counterpart, also reset and decided by SetVisibilitySatzbestimmenderLohn, but
        /// without a correction-type condition.
        /// </summary>
        private bool _isEnabledQSTSatzbestimmenderLohnNeu;

        public const string IsEnabledQSTSteuersatzNeuPropertyName = "IsEnabledQSTSteuersatzNeu";
        /// <summary>
        /// Reset to false on every new determination change and set true for IDs 110 and 300,
        /// whatever the correction type.
        /// </summary>
        private bool _isEnabledQSTSteuersatzNeu;

        public const string IsEnabledQSTAbzugNeuPropertyName = "IsEnabledQSTAbzugNeu";
        private bool _isEnabledQSTAbzugNeu;

        public const string VisibilityQSTSatzbestimmenderLohnLabelPropertyName = "VisibilityQSTSatzbestimmenderLohnLabel";
        /// <summary>
        /// All visibility fields start collapsed, so none of a side's fields show until its
        /// determination setter has run at least once.
        /// </summary>
        private Visibility _visibilityQSTSatzbestimmenderLohnLabel = Visibility.Collapsed;

        public const string VisibilityQSTSatzbestimmenderLohnAbgerechnetPropertyName = "VisibilityQSTSatzbestimmenderLohnAbgerechnet";
        /// <summary>
        /// The two rate-determining wage columns are switched together with their shared label by
        /// SetVisibilitySatzbestimmenderLohn.
        /// </summary>
        private Visibility _visibilityQSTSatzbestimmenderLohnAbgerechnet = Visibility.Collapsed;

        public const string VisibilityQSTSatzbestimmenderLohnNeuPropertyName = "VisibilityQSTSatzbestimmenderLohnNeu";
        private Visibility _visibilityQSTSatzbestimmenderLohnNeu = Visibility.Collapsed;

        public const string VisibilityQSTSteuersatzPropertyName = "VisibilityQSTSteuersatz";
        /// <summary>
        /// Shared rate label. The two side rate setters derive it from their visibilities, and it
        /// is visible while either of them is.
        /// </summary>
        private Visibility _visibilityQSTSteuersatz = Visibility.Collapsed;

        public const string VisibilityQSTSteuersatzAbgerechnetPropertyName = "VisibilityQSTSteuersatzAbgerechnet";
        private Visibility _visibilityQSTSteuersatzAbgerechnet = Visibility.Collapsed;

        public const string VisibilityQSTSteuersatzNeuPropertyName = "VisibilityQSTSteuersatzNeu";
        private Visibility _visibilityQSTSteuersatzNeu = Visibility.Collapsed;

        public const string VisibilityQSTBetragAbgerechnetPropertyName = "VisibilityQSTBetragAbgerechnet";
        private Visibility _visibilityQSTBetragAbgerechnet = Visibility.Collapsed;

        public const string VisibilityQSTBetragNeuPropertyName = "VisibilityQSTBetragNeu";
        private Visibility _visibilityQSTBetragNeu = Visibility.Collapsed;

        public const string VisibilityQSTAbzugAltNichtGleichTextPropertyName = "VisibilityQSTAbzugAltNichtGleichText";
        private Visibility _visibilityQSTAbzugAltNichtGleichText = Visibility.Collapsed;

        public const string VisibilityQSTCodeAbgerechnetPropertyName = "VisibilityQSTCodeAbgerechnet";
        private Visibility _visibilityQSTCodeAbgerechnet = Visibility.Collapsed;

        public const string VisibilityQSTCodeVordefiniertAbgerechnetPropertyName = "VisibilityQSTCodeVordefiniertAbgerechnet";
        private Visibility _visibilityQSTCodeVordefiniertAbgerechnet = Visibility.Collapsed;

        public const string VisibilityQSTOffeneKategorieAbgerechnetPropertyName = "VisibilityQSTOffeneKategorieAbgerechnet";
        private Visibility _visibilityQSTOffeneKategorieAbgerechnet = Visibility.Collapsed;

        public const string VisibilityQSTLohnAbgerechnetPropertyName = "VisibilityQSTLohnAbgerechnet";
        private Visibility _visibilityQSTLohnAbgerechnet = Visibility.Collapsed;

        public const string VisibilityQSTLohnNeuPropertyName = "VisibilityQSTLohnNeu";
        private Visibility _visibilityQSTLohnNeu = Visibility.Collapsed;

        public const string VisibilityQSTLohnAbgerechnetGleichSatzbestimmendPropertyName = "VisibilityQSTLohnAbgerechnetGleichSatzbestimmend";
        private Visibility _visibilityQSTLohnAbgerechnetGleichSatzbestimmend = Visibility.Collapsed;

        public const string VisibilityQSTKantonAbgerechnetPropertyName = "VisibilityQSTKantonAbgerechnet";
        private Visibility _visibilityQSTKantonAbgerechnet = Visibility.Collapsed;

        public const string VisibilityQSTCodeNeuPropertyName = "VisibilityQSTCodeNeu";
        private Visibility _visibilityQSTCodeNeu = Visibility.Collapsed;

        public const string VisibilityQSTCodeVordefiniertNeuPropertyName = "VisibilityQSTCodeVordefiniertNeu";
        private Visibility _visibilityQSTCodeVordefiniertNeu = Visibility.Collapsed;

        public const string VisibilityQSTOffeneKategorieNeuPropertyName = "VisibilityQSTOffeneKategorieNeu";
        private Visibility _visibilityQSTOffeneKategorieNeu = Visibility.Collapsed;

        public const string VisibilityQSTLohnNeuGleichSatzbestimmendPropertyName = "VisibilityQSTLohnNeuGleichSatzbestimmend";
        private Visibility _visibilityQSTLohnNeuGleichSatzbestimmend = Visibility.Collapsed;

        public const string VisibilityQSTKantonNeuPropertyName = "VisibilityQSTKantonNeu";
        private Visibility _visibilityQSTKantonNeu = Visibility.Collapsed;

        public const string QSTAbzugAltNichtGleichTextPropertyName = "QSTAbzugAltNichtGleichText";
        private string _qstAbzugAltNichtGleichText = string.Empty;

        public const string QSTAnzahlEffArbeitstageAbgerechnertPropertyName = "QSTAnzahlEffArbeitstageAbgerechnert";
        private int? _qstAnzahlEffArbeitstageAbgerechnert;

        public const string ListQSTSteuersatzBestimmungAbgerechnetPropertyName = "ListQSTSteuersatzBestimmungAbgerechnet";
        /// <summary>
        /// Both sides get their list from the same factory call with identical arguments, so they
        /// offer the same determinations.
        /// </summary>
        private List<AOLOQSTSteuersatzBestimmungTyp> _listQSTSteuersatzBestimmungAbgerechnet = AOLOQSTSteuersatzBestimmungTyp.GetListQSTSteuersatzBestimmungTyp(true, true);

        public const string SelectedQSTSteuersatzBestimmungAbgerechnetPropertyName = "SelectedQSTSteuersatzBestimmungAbgerechnet";
        /// <summary>
        /// Selected settled determination. Its ID decides the layout of the settled fields, and its
        /// category IDs are passed to the tariff lookup. Its setter is where most of the
        /// settled-side state is recomputed.
        /// </summary>
        private AOLOQSTSteuersatzBestimmungTyp _selectedQSTSteuersatzBestimmungAbgerechnet;

        public const string QSTSteuersatzBestimmungAbgerechnetIDPropertyName = "QSTSteuersatzBestimmungAbgerechnetID";
        /// <summary>
        /// The determination IDs start at 0, which matches none of the IDs the validation and
        /// lookup check.
        /// </summary>
        private int? _qstSteuersatzBestimmungAbgerechnetID = 0;

        public const string QSTCodeAbgerechnetPropertyName = "QSTCodeAbgerechnet";
        /// <summary>
        /// Codes start as empty strings, and the ID 400 branch later sets them to null. The code
        /// setters and the validation treat null and empty alike through String.IsNullOrEmpty.
        /// </summary>
        private string _qstCodeAbgerechnet = string.Empty;

        public const string QSTCodeVordefiniertAbgerechnetPropertyName = "QSTCodeVordefiniertAbgerechnet";
        /// <summary>
        /// Fixed code shown for IDs 200, 210 and 220. Nothing in this class passes it to the
        /// lookup.
        /// </summary>
        private string _qstCodeVordefiniertAbgerechnet = string.Empty;

        public const string QSTOffeneKategorieAbgerechnetPropertyName = "QSTOffeneKategorieAbgerechnet";
        /// <summary>
        /// Open category text. Its setter reruns the settled lookup on every change.
        /// </summary>
        private string _qstOffeneKategorieAbgerechnet = string.Empty;

        public const string QSTKantonCDAbgerechnetPropertyName = "QSTKantonCDAbgerechnet";
        /// <summary>
        /// Canton code as text. It starts null, and it is the value the lookup and the church-tax
        /// check actually use. Validation requires it for correction type 20 unless ID 400 is
        /// selected.
        /// </summary>
        private string _qstKantonCDAbgerechnet;

        public const string SelectedQSTKantonAbgerechnetPropertyName = "SelectedQSTKantonAbgerechnet";
        /// <summary>
        /// Selected canton object. Its setter triggers the lookup, but the lookup reads
        /// QSTKantonCDAbgerechnet. The result is therefore only right if that code string already
        /// matches the new selection when this setter runs.
        /// </summary>
        private ASYMOKantone _selectedQSTKantonAbgerechnet;

        public const string QSTLohnAbgerechnetPropertyName = "QSTLohnAbgerechnet";
        private decimal? _qstLohnAbgerechnet;

        public const string QSTLohnAbgerechnetIstGleichSatzbestimmendPropertyName = "QSTLohnAbgerechnetIstGleichSatzbestimmend";
        /// <summary>
        /// Three states. True means the wage is also the rate-determining wage, false means that
        /// wage is entered separately, and null leaves the rate-determining wage alone in the flag
        /// setter.
        /// </summary>
        private bool? _qstLohnAbgerechnetIstGleichSatzbestimmend;

        public const string QSTSatzbestimmenderLohnAbgerechnetPropertyName = "QSTSatzbestimmenderLohnAbgerechnet";
        private decimal? _qstSatzbestimmenderLohnAbgerechnet;

        public const string QSTSteuersatzAbgerechnetPropertyName = "QSTSteuersatzAbgerechnet";
        /// <summary>
        /// Rates are doubles, while wages and amounts are decimals. The amount formulas convert the
        /// rate with Convert.ToDecimal before multiplying.
        /// </summary>
        private double? _qstSteuersatzAbgerechnet;

        public const string QSTSteuersatzAbgerechnetNullTextPropertyName = "QSTSteuersatzAbgerechnetNullText";
        private string _qstSteuersatzAbgerechnetNullText = string.Empty;

        public const string QSTBetragAbgerechnetPropertyName = "QSTBetragAbgerechnet";
        /// <summary>
        /// Settled amount. Its setter rebuilds QSTBetragDifferenz from both amounts.
        /// </summary>
        private decimal? _qstBetragAbgerechnet;

        public const string QSTAnzahlEffArbeitstageNeuPropertyName = "QSTAnzahlEffArbeitstageNeu";
        private int? _qstAnzahlEffArbeitstageNeu;

        public const string ListQSTSteuersatzBestimmungNeuPropertyName = "ListQSTSteuersatzBestimmungNeu";
        private List<AOLOQSTSteuersatzBestimmungTyp> _listQSTSteuersatzBestimmungNeu = AOLOQSTSteuersatzBestimmungTyp.GetListQSTSteuersatzBestimmungTyp(true, true);

        public const string SelectedQSTSteuersatzBestimmungNeuPropertyName = "SelectedQSTSteuersatzBestimmungNeu";
        /// <summary>
        /// Selected new determination. Its setter mirrors the settled one and drives the new-side
        /// fields.
        /// </summary>
        private AOLOQSTSteuersatzBestimmungTyp _selectedQSTSteuersatzBestimmungNeu;

        public const string QSTSteuersatzBestimmungNeuIDPropertyName = "QSTSteuersatzBestimmungNeuID";
        /// <summary>
        /// The determination IDs start at 0, which matches none of the IDs the validation and
        /// lookup check.
        /// </summary>
        private int? _qstSteuersatzBestimmungNeuID = 0;

        public const string QSTCodeNeuPropertyName = "QSTCodeNeu";
        private string _qstCodeNeu = string.Empty;

        public const string QSTCodeVordefiniertNeuPropertyName = "QSTCodeVordefiniertNeu";
        private string _qstCodeVordefiniertNeu = string.Empty;

        public const string QSTOffeneKategorieNeuPropertyName = "QSTOffeneKategorieNeu";
        private string _qstOffeneKategorieNeu = string.Empty;

        public const string QSTKantonCDNeuPropertyName = "QSTKantonCDNeu";
        /// <summary>
        /// Starts null like the settled canton code. Validation requires it unless ID 400 is
        /// selected, whatever the correction type.
        /// </summary>
        private string _qstKantonCDNeu;

        public const string SelectedQSTKantonNeuPropertyName = "SelectedQSTKantonNeu";
        private ASYMOKantone _selectedQSTKantonNeu;

        public const string QSTLohnNeuPropertyName = "QSTLohnNeu";
        private decimal? _qstLohnNeu;

        public const string QSTLohnNeuIstGleichSatzbestimmendPropertyName = "QSTLohnNeuIstGleichSatzbestimmend";
        /// <summary>
        /// Same three-state meaning as the settled flag, applied to the new wage.
        /// </summary>
        private bool? _qstLohnNeuIstGleichSatzbestimmend;

        public const string QSTSatzbestimmenderLohnNeuPropertyName = "QSTSatzbestimmenderLohnNeu";
        private decimal? _qstSatzbestimmenderLohnNeu;

        public const string QSTSteuersatzNeuPropertyName = "QSTSteuersatzNeu";
        private double? _qstSteuersatzNeu;

        public const string QSTBetragNeuPropertyName = "QSTBetragNeu";
        private decimal? _qstBetragNeu;

        public const string QSTLohnDifferenzPropertyName = "QSTLohnDifferenz";
        /// <summary>
        /// The difference texts start as empty strings, but the setters replace them with null once
        /// both of their source values are missing.
        /// </summary>
        private string _qstLohnDifferenz = string.Empty;

        public const string QSTSatzbestimmenderLohnDifferenzPropertyName = "QSTSatzbestimmenderLohnDifferenz";
        private string _qstSatzbestimmenderLohnDifferenz = string.Empty;

        public const string QSTBetragDifferenzPropertyName = "QSTBetragDifferenz";
        /// <summary>
        /// Unlike the other two difference texts, this one starts as null.
        /// </summary>
        private string _qstBetragDifferenz;

        public const string VisibilityTabEMAGrundPropertyName = "VisibilityTabEMAGrund";
        private Visibility _visibilityTabEMAGrund = Visibility.Collapsed;

        public const string ListEintrittsGrundPropertyName = "ListEintrittsGrund";
        /// <summary>
        /// Entry and exit reason choices, each filled once when the instance is created.
        /// </summary>
        private List<AOLOQSTEMAEintrittsGrund> _listEintrittsGrund = AOLOQSTEMAEintrittsGrund.GetListQSTEMAEintrittsGrund();

        public const string ListAustrittsGrundPropertyName = "ListAustrittsGrund";
        private List<AOLOQSTEMAAustrittsGrund> _listAustrittsGrund = AOLOQSTEMAAustrittsGrund.GetListQSTEMAAustrittsGrund();

        public const string QSTGrundEintrittPropertyName = "QSTGrundEintritt";
        /// <summary>
        /// Each reason has a checkbox flag and a valid-from date, and entry and exit also have a
        /// type. Unchecking clears the dependent values, and their validation rules only apply
        /// while the flag is set.
        /// </summary>
        private bool _qstGrundEintritt;

        public const string QSTGrundEintrittTypIDPropertyName = "QSTGrundEintrittTypID";
        /// <summary>
        /// Validation reads this ID, not the selected object below. No setter in this class copies
        /// one into the other, so the view has to bind both.
        /// </summary>
        private int? _qstGrundEintrittTypID;

        public const string QSTSelectedGrundEintrittTypPropertyName = "QSTSelectedGrundEintrittTyp";
        /// <summary>
        /// Cleared when the entry checkbox is unchecked. The ID is not cleared with it, which does
        /// not affect validation, because the ID rule only applies while the box is checked.
        /// </summary>
        private AOLOQSTEMAEintrittsGrund _qstSelectedGrundEintrittTyp;

        public const string QSTGrundEintrittGueltigAbPropertyName = "QSTGrundEintrittGueltigAb";
        private DateTime? _qstGrundEintrittGueltigAb;

        public const string QSTGrundAustrittPropertyName = "QSTGrundAustritt";
        private bool _qstGrundAustritt;

        public const string QSTGrundAustrittTypIDPropertyName = "QSTGrundAustrittTypID";
        private int? _qstGrundAustrittTypID;

        public const string QSTSelectedGrundAustrittTypPropertyName = "QSTSelectedGrundAustrittTyp";
        private AOLOQSTEMAAustrittsGrund _qstSelectedGrundAustrittTyp;

        public const string QSTGrundAustrittGueltigAbPropertyName = "QSTGrundAustrittGueltigAb";
        private DateTime? _qstGrundAustrittGueltigAb;

        public const string QSTGrundZivilstandPropertyName = "QSTGrundZivilstand";
        private bool _qstGrundZivilstand;

        public const string QSTGrundZivilstandGueltigAbPropertyName = "QSTGrundZivilstandGueltigAb";
        private DateTime? _qstGrundZivilstandGueltigAb;

        public const string QSTGrundArbeitPartnerPropertyName = "QSTGrundArbeitPartner";
        private bool _qstGrundArbeitPartner;

        public const string QSTGrundArbeitPartnerGueltigAbPropertyName = "QSTGrundArbeitPartnerGueltigAb";
        private DateTime? _qstGrundArbeitPartnerGueltigAb;

        public const string QSTGrundArbeitPartnerItalienPropertyName = "QSTGrundArbeitPartnerItalien";
        private bool _qstGrundArbeitPartnerItalien;

        public const string QSTGrundArbeitPartnerItalienGueltigAbPropertyName = "QSTGrundArbeitPartnerItalienGueltigAb";
        private DateTime? _qstGrundArbeitPartnerItalienGueltigAb;

        public const string QSTGrundNebenerwerbPropertyName = "QSTGrundNebenerwerb";
        private bool _qstGrundNebenerwerb;

        public const string QSTGrundNebenerwerbGueltigAbPropertyName = "QSTGrundNebenerwerbGueltigAb";
        private DateTime? _qstGrundNebenerwerbGueltigAb;

        public const string QSTGrundWohnadressePropertyName = "QSTGrundWohnadresse";
        private bool _qstGrundWohnadresse;

        public const string QSTGrundWohnadresseGueltigAbPropertyName = "QSTGrundWohnadresseGueltigAb";
        private DateTime? _astGrundWohnadresseGueltigAb;

        public const string QSTGrundKinderabzugPropertyName = "QSTGrundKinderabzug";
        private bool _qstGrundKinderabzug;

        public const string QSTGrundKinderabzugGueltigAbPropertyName = "QSTGrundKinderabzugGueltigAb";
        private DateTime? _qstGrundKinderabzugGueltigAb;

        public const string QSTGrundKirchensteuerPropertyName = "QSTGrundKirchensteuer";
        private bool _qstGrundKirchensteuer;

        public const string QSTGrundKirchensteuerGueltigAbPropertyName = "QSTGrundKirchensteuerGueltigAb";
        private DateTime? _qstGrundKirchensteuerGueltigAb;

        public const string QSTGrundBeschaeftigungsGradPropertyName = "QSTGrundBeschaeftigungsGrad";
        private bool _qstGrundBeschaeftigungsGrad;

        public const string QSTGrundBeschaeftigungsGradGueltigAbPropertyName = "QSTGrundBeschaeftigungsGradGueltigAb";
        private DateTime? _qstGrundBeschaeftigungsGradGueltigAb;

        public const string QSTGrundAnderePropertyName = "QSTGrundAndere";
        private bool _qstGrundAndere;

        public const string QSTGrundAndereGueltigAbPropertyName = "QSTGrundAndereGueltigAb";
        private DateTime? _qstGrundAndereGueltigAb;

        public const string VisibilityTreeViewXMLPropertyName = "VisibilityTreeViewXML";
        /// <summary>
        /// The result tree and its visibility are stored for the view. Nothing in this class fills
        /// or reads them.
        /// </summary>
        private Visibility _visibilityTreeViewXML = Visibility.Collapsed;

        public const string ListResultatPropertyName = "ListResultat";
        private ObservableCollection<NodeItem> _listResultat = new ObservableCollection<NodeItem>();

        #endregion

        #region Konstruktor
        /// <summary>
        /// Creates the validation dictionary and loads the canton list. All other state comes from
        /// the field initializers or is set by the caller afterwards.
        /// </summary>
        public UCQSTGenerierteKorrekturenDetailViewModel()
        {
            // The dictionary must exist before the first binding queries the indexer, which writes
            // into it.
            ValidProperties = new Dictionary<string, bool>();
            // Clearing the new dictionary changes nothing here. It stays empty, so
            // AllPropertiesValid stays false until the view's first validation query.
            InitValidateDictonary();

            // The loaded canton list replaces the empty collection from the field initializer and
            // raises its change notification.
            ListKanton = AOLOTools.GetListKanton();
        }
        #endregion

        #region Eigenschaften

        /// <summary>
        /// Set through ValidateProperties from the indexer. The indexer runs for every bound
        /// property, so the equality guard keeps this from notifying on each query while the
        /// overall result stays the same.
        /// </summary>
        public bool AllPropertiesValid
        {
            get { return _allPropertiesValid; }
            set
            {
                // Every setter in this class returns early on an unchanged value. The guard is
                // what ends the setter chains. For example, the wage setter copies into the
                // rate-determining wage, whose setter looks up a rate, and assigning the same
                // value again stops the chain there.
                if (_allPropertiesValid == value)
                {
                    return;
                }

                _allPropertiesValid = value;
                OnPropertyChanged(AllPropertiesValidPropertyName);
            }
        }

        public string NullText
        {
            get { return _nullText; }
            set
            {
                if (_nullText == value)
                {
                    return;
                }

                _nullText = value;
                OnPropertyChanged(NullTextPropertyName);
            }
        }

        public string HeaderText
        {
            get { return _headerText; }
            set
            {
                if (_headerText == value)
                {
                    return;
                }

                _headerText = value;
                OnPropertyChanged(HeaderTextPropertyName);
            }
        }

        /// <summary>
        /// Its setter has no side effects. Layout, lookups and rate-entry switches that depend on
        /// type 20 are only recomputed when a determination, wage, code or canton changes, so this
        /// has to be set before those.
        /// </summary>
        public int? QSTKorrekturTyp
        {
            get { return _qstKorrekturTyp; }
            set
            {
                if (_qstKorrekturTyp == value)
                {
                    return;
                }

                _qstKorrekturTyp = value;
                OnPropertyChanged(QSTKorrekturTypPropertyName);
            }
        }

        /// <summary>
        /// No lookup reruns when the period changes. The next change of a code, canton, wage or
        /// determination picks up the new period.
        /// </summary>
        public AMAMOLOAbrechnungsPeriode QSTKorrekturAbrechnungsPeriode
        {
            get { return _qstKorrekturAbrechnungsPeriode; }
            set
            {
                if (_qstKorrekturAbrechnungsPeriode == value)
                {
                    return;
                }

                _qstKorrekturAbrechnungsPeriode = value;
                OnPropertyChanged(QSTKorrekturAbrechnungsPeriodePropertyName);
            }
        }

        /// <summary>
        /// Like the period, the employee is read during lookups, but changing it reruns nothing.
        /// </summary>
        public AMAMOLOMitarbeiter Mitarbeiter
        {
            get { return _mitarbeiter; }
            set
            {
                if (_mitarbeiter == value)
                {
                    return;
                }

                _mitarbeiter = value;
                OnPropertyChanged(MitarbeiterPropertyName);
            }
        }

        public List<AOLOQSTKorrekturMeldungsTyp> ListQSTKorrekturMeldungsTyp
        {
            get { return _listQSTKorrekturMeldungsTyp; }
            set
            {
                if (_listQSTKorrekturMeldungsTyp == value)
                {
                    return;
                }

                _listQSTKorrekturMeldungsTyp = value;
                OnPropertyChanged(ListQSTKorrekturMeldungsTypPropertyName);
            }
        }

        /// <summary>
        /// Setting the message type reruns nothing. The determination setters read it to show or
        /// collapse the rate fields, and the lookups read it to decide whether to run, so it has to
        /// be chosen first.
        /// </summary>
        public AOLOQSTKorrekturMeldungsTyp QSTKorrekturMeldungsTypSelectedItem
        {
            get { return _qstKorrekturMeldungsTypSelectedItem; }
            set
            {
                if (_qstKorrekturMeldungsTypSelectedItem == value)
                {
                    return; 
                }

                _qstKorrekturMeldungsTypSelectedItem = value; 
                OnPropertyChanged(QSTKorrekturMeldungsTypSelectedItemPropertyName);
            }
        }

        public ObservableCollection<ASYMOKantone> ListKanton
        {
            get { return _listKanton; }
            set
            {
                if (_listKanton == value)
                {
                    return;
                }

                _listKanton = value;
                OnPropertyChanged(ListKantonPropertyName);
            }
        }

        public int? TransmitterQSTResultPersID
        {
            get { return _transmitterQSTResultPersID; }
            set
            {
                if (_transmitterQSTResultPersID == value)
                {
                    return; 
                }

                _transmitterQSTResultPersID = value;
                OnPropertyChanged(TransmitterQSTResultPersIDPropertyName);
            }
        }

        /// <summary>
        /// Stored and notified only. This class neither sets nor reads it.
        /// </summary>
        public bool IsEnabledDatenAusLohnabrechnung
        {
            get { return _isEnabledDatenAusLohnabrechnung; }
            set
            {
                if (_isEnabledDatenAusLohnabrechnung == value)
                {
                    return;
                }

                _isEnabledDatenAusLohnabrechnung = value;
                OnPropertyChanged(IsEnabledDatenAusLohnabrechnungPropertyName);
            }
        }

        public bool IsEnabledQSTLohnAbgerechnet
        {
            get { return _isEnabledQSTLohnAbgerechnet; }
            set
            {
                if (_isEnabledQSTLohnAbgerechnet == value)
                {
                    return;
                }

                _isEnabledQSTLohnAbgerechnet = value;
                OnPropertyChanged(IsEnabledQSTLohnAbgerechnetPropertyName);
            }
        }

        /// <summary>
        /// Lets the view lock or unlock the settled "equal" checkbox. It only changes inside the
        /// settled determination setter, and only for correction type 20.
        /// </summary>
        public bool IsEnabledQSTLohnAbgerechnetGleichSatzbestimmend
        {
            get { return _isEnabledQSTLohnAbgerechnetGleichSatzbestimmend; }
            set
            {
                if (_isEnabledQSTLohnAbgerechnetGleichSatzbestimmend == value)
                {
                    return;
                }

                _isEnabledQSTLohnAbgerechnetGleichSatzbestimmend = value;
                OnPropertyChanged(IsEnabledQSTLohnAbgerechnetGleichSatzbestimmendPropertyName);
            }
        }

        /// <summary>
        /// Switched only by SetVisibilitySatzbestimmenderLohn. The flag setters and the
        /// determination setters reach it through that method.
        /// </summary>
        public bool IsEnabledQSTSatzbestimmenderLohnAbgerechnet
        {
            get { return _isEnabledQSTSatzbestimmenderLohnAbgerechnet; }
            set
            {
                if (_isEnabledQSTSatzbestimmenderLohnAbgerechnet == value)
                {
                    return;
                }

                _isEnabledQSTSatzbestimmenderLohnAbgerechnet = value;
                OnPropertyChanged(IsEnabledQSTSatzbestimmenderLohnAbgerechnetPropertyName);
            }
        }

        public bool IsEnabledQSTSteuersatzAbgerechnet
        {
            get { return _isEnabledQSTSteuersatzAbgerechnet; }
            set
            {
                if (_isEnabledQSTSteuersatzAbgerechnet == value)
                {
                    return;
                }

                _isEnabledQSTSteuersatzAbgerechnet = value;
                OnPropertyChanged(IsEnabledQSTSteuersatzAbgerechnetPropertyName);
            }
        }

        public bool IsEnabledQSTAbzugAbgerechnet
        {
            get { return _isEnabledQSTAbzugAbgerechnet; }
            set
            {
                if (_isEnabledQSTAbzugAbgerechnet == value)
                {
                    return;
                }

                _isEnabledQSTAbzugAbgerechnet = value;
                OnPropertyChanged(IsEnabledQSTAbzugAbgerechnetPropertyName);
            }
        }

        /// <summary>
        /// Decided by the new determination setter. It is true only while the new "equal" checkbox
        /// is visible, which requires ID 100.
        /// </summary>
        public bool IsEnabledQSTLohnNeuGleichSatzbestimmend
        {
            get { return _isEnabledQSTLohnNeuGleichSatzbestimmend; }
            set
            {
                if (_isEnabledQSTLohnNeuGleichSatzbestimmend == value)
                {
                    return;
                }

                _isEnabledQSTLohnNeuGleichSatzbestimmend = value;
                OnPropertyChanged(IsEnabledQSTLohnNeuGleichSatzbestimmendPropertyName);
            }
        }

        public bool IsEnabledQSTSatzbestimmenderLohnNeu
        {
            get { return _isEnabledQSTSatzbestimmenderLohnNeu; }
            set
            {
                if (_isEnabledQSTSatzbestimmenderLohnNeu == value)
                {
                    return;
                }

                _isEnabledQSTSatzbestimmenderLohnNeu = value;
                OnPropertyChanged(IsEnabledQSTSatzbestimmenderLohnNeuPropertyName);
            }
        }

        public bool IsEnabledQSTSteuersatzNeu
        {
            get { return _isEnabledQSTSteuersatzNeu; }
            set
            {
                if (_isEnabledQSTSteuersatzNeu == value)
                {
                    return;
                }

                _isEnabledQSTSteuersatzNeu = value;
                OnPropertyChanged(IsEnabledQSTSteuersatzNeuPropertyName);
            }
        }

        public bool IsEnabledQSTAbzugNeu
        {
            get { return _isEnabledQSTAbzugNeu; }
            set
            {
                if (_isEnabledQSTAbzugNeu == value)
                {
                    return;
                }

                _isEnabledQSTAbzugNeu = value;
                OnPropertyChanged(IsEnabledQSTAbzugNeuPropertyName);
            }
        }

        /// <summary>
        /// Label above both rate-determining wage fields. SetVisibilitySatzbestimmenderLohn sets it
        /// after it has decided the two side columns.
        /// </summary>
        public Visibility VisibilityQSTSatzbestimmenderLohnLabel
        {
            get { return _visibilityQSTSatzbestimmenderLohnLabel; }
            set
            {
                if (_visibilityQSTSatzbestimmenderLohnLabel == value)
                {
                    return;
                }

                _visibilityQSTSatzbestimmenderLohnLabel = value;
                OnPropertyChanged(VisibilityQSTSatzbestimmenderLohnLabelPropertyName);
            }
        }

        public Visibility VisibilityQSTSatzbestimmenderLohnAbgerechnet
        {
            get { return _visibilityQSTSatzbestimmenderLohnAbgerechnet; }
            set
            {
                if (_visibilityQSTSatzbestimmenderLohnAbgerechnet == value)
                {
                    return;
                }

                _visibilityQSTSatzbestimmenderLohnAbgerechnet = value;
                OnPropertyChanged(VisibilityQSTSatzbestimmenderLohnAbgerechnetPropertyName);
            }
        }

        public Visibility VisibilityQSTSatzbestimmenderLohnNeu
        {
            get { return _visibilityQSTSatzbestimmenderLohnNeu; }
            set
            {
                if (_visibilityQSTSatzbestimmenderLohnNeu == value)
                {
                    return;
                }

                _visibilityQSTSatzbestimmenderLohnNeu = value;
                OnPropertyChanged(VisibilityQSTSatzbestimmenderLohnNeuPropertyName);
            }
        }

        /// <summary>
        /// Written by the two side rate setters. A direct assignment here is overwritten the next
        /// time either side's rate visibility changes.
        /// </summary>
        public Visibility VisibilityQSTSteuersatz
        {
            get { return _visibilityQSTSteuersatz; }
            set
            {
                if (_visibilityQSTSteuersatz == value)
                {
                    return;
                }

                _visibilityQSTSteuersatz = value;
                OnPropertyChanged(VisibilityQSTSteuersatzPropertyName);
            }
        }

        /// <summary>
        /// The settled determination setter changes this only while a message type is selected, and
        /// collapses it for ID 400.
        /// </summary>
        public Visibility VisibilityQSTSteuersatzAbgerechnet
        {
            get { return _visibilityQSTSteuersatzAbgerechnet; }
            set
            {
                if (_visibilityQSTSteuersatzAbgerechnet == value)
                {
                    return;
                }

                _visibilityQSTSteuersatzAbgerechnet = value;
                OnPropertyChanged(VisibilityQSTSteuersatzAbgerechnetPropertyName);

                // The shared rate label is visible when either side's rate is visible. This is
                // kept in step from both setters.
                if (VisibilityQSTSteuersatzAbgerechnet == Visibility.Visible || VisibilityQSTSteuersatzNeu == Visibility.Visible)
                {
                    VisibilityQSTSteuersatz = Visibility.Visible;
                }
                else
                {
                    VisibilityQSTSteuersatz = Visibility.Collapsed;
                }
            }
        }

        /// <summary>
        /// The new determination setter changes this under the same message-type rule as the
        /// settled side. A change also recomputes the shared label.
        /// </summary>
        public Visibility VisibilityQSTSteuersatzNeu
        {
            get { return _visibilityQSTSteuersatzNeu; }
            set
            {
                if (_visibilityQSTSteuersatzNeu == value)
                {
                    return;
                }

                _visibilityQSTSteuersatzNeu = value;
                OnPropertyChanged(VisibilityQSTSteuersatzNeuPropertyName);

                // The shared rate label is visible when either side's rate is visible. This is
                // kept in step from both setters.
                if (VisibilityQSTSteuersatzAbgerechnet == Visibility.Visible || VisibilityQSTSteuersatzNeu == Visibility.Visible)
                {
                    VisibilityQSTSteuersatz = Visibility.Visible;
                }
                else
                {
                    VisibilityQSTSteuersatz = Visibility.Collapsed;
                }
            }
        }

        /// <summary>
        /// Set visible on every settled determination change and collapsed only for ID 400.
        /// </summary>
        public Visibility VisibilityQSTBetragAbgerechnet
        {
            get { return _visibilityQSTBetragAbgerechnet; }
            set
            {
                if (_visibilityQSTBetragAbgerechnet == value)
                {
                    return;
                }

                _visibilityQSTBetragAbgerechnet = value;
                OnPropertyChanged(VisibilityQSTBetragAbgerechnetPropertyName);
            }
        }

        /// <summary>
        /// New-side counterpart, reopened on every new determination change.
        /// </summary>
        public Visibility VisibilityQSTBetragNeu
        {
            get { return _visibilityQSTBetragNeu; }
            set
            {
                if (_visibilityQSTBetragNeu == value)
                {
                    return;
                }

                _visibilityQSTBetragNeu = value;
                OnPropertyChanged(VisibilityQSTBetragNeuPropertyName);
            }
        }

        public Visibility VisibilityQSTAbzugAltNichtGleichText
        {
            get { return _visibilityQSTAbzugAltNichtGleichText; }
            set
            {
                if (_visibilityQSTAbzugAltNichtGleichText == value)
                {
                    return;
                }

                _visibilityQSTAbzugAltNichtGleichText = value;
                OnPropertyChanged(VisibilityQSTAbzugAltNichtGleichTextPropertyName);
            }
        }

        /// <summary>
        /// Visible for IDs 100 and 110, collapsed for 200, 210, 220, 300 and 400. Any other ID, or
        /// a null determination, leaves its previous state.
        /// </summary>
        public Visibility VisibilityQSTCodeAbgerechnet
        {
            get { return _visibilityQSTCodeAbgerechnet; }
            set
            {
                if (_visibilityQSTCodeAbgerechnet == value)
                {
                    return;
                }

                _visibilityQSTCodeAbgerechnet = value;
                OnPropertyChanged(VisibilityQSTCodeAbgerechnetPropertyName);
            }
        }

        /// <summary>
        /// Visible only for the fixed-code IDs 200, 210 and 220.
        /// </summary>
        public Visibility VisibilityQSTCodeVordefiniertAbgerechnet
        {
            get { return _visibilityQSTCodeVordefiniertAbgerechnet; }
            set
            {
                if (_visibilityQSTCodeVordefiniertAbgerechnet == value)
                {
                    return;
                }

                _visibilityQSTCodeVordefiniertAbgerechnet = value;
                OnPropertyChanged(VisibilityQSTCodeVordefiniertAbgerechnetPropertyName);
            }
        }

        /// <summary>
        /// Visible only for ID 300.
        /// </summary>
        public Visibility VisibilityQSTOffeneKategorieAbgerechnet
        {
            get { return _visibilityQSTOffeneKategorieAbgerechnet; }
            set
            {
                if (_visibilityQSTOffeneKategorieAbgerechnet == value)
                {
                    return;
                }

                _visibilityQSTOffeneKategorieAbgerechnet = value;
                OnPropertyChanged(VisibilityQSTOffeneKategorieAbgerechnetPropertyName);
            }
        }

        /// <summary>
        /// Reopened on every settled determination change and collapsed for ID 400.
        /// </summary>
        public Visibility VisibilityQSTLohnAbgerechnet
        {
            get { return _visibilityQSTLohnAbgerechnet; }
            set
            {
                if (_visibilityQSTLohnAbgerechnet == value)
                {
                    return;
                }

                _visibilityQSTLohnAbgerechnet = value;
                OnPropertyChanged(VisibilityQSTLohnAbgerechnetPropertyName);
            }
        }

        public Visibility VisibilityQSTLohnNeu
        {
            get { return _visibilityQSTLohnNeu; }
            set
            {
                if (_visibilityQSTLohnNeu == value)
                {
                    return;
                }

                _visibilityQSTLohnNeu = value;
                OnPropertyChanged(VisibilityQSTLohnNeuPropertyName);
            }
        }

        /// <summary>
        /// Set from SetVisibilityQSTLohnAbgerechnetGleichSatzbestimmend, so it is visible only
        /// while the settled determination is ID 100.
        /// </summary>
        public Visibility VisibilityQSTLohnAbgerechnetGleichSatzbestimmend
        {
            get { return _visibilityQSTLohnAbgerechnetGleichSatzbestimmend; }
            set
            {
                if (_visibilityQSTLohnAbgerechnetGleichSatzbestimmend == value)
                {
                    return;
                }

                _visibilityQSTLohnAbgerechnetGleichSatzbestimmend = value;
                OnPropertyChanged(VisibilityQSTLohnAbgerechnetGleichSatzbestimmendPropertyName);
            }
        }

        /// <summary>
        /// Collapsed for ID 400 and reopened by the next settled determination change.
        /// </summary>
        public Visibility VisibilityQSTKantonAbgerechnet
        {
            get { return _visibilityQSTKantonAbgerechnet; }
            set
            {
                if (_visibilityQSTKantonAbgerechnet == value)
                {
                    return;
                }

                _visibilityQSTKantonAbgerechnet = value;
                OnPropertyChanged(VisibilityQSTKantonAbgerechnetPropertyName);
            }
        }

        /// <summary>
        /// New-side counterpart of the settled code visibility, with the same ID rules.
        /// </summary>
        public Visibility VisibilityQSTCodeNeu
        {
            get { return _visibilityQSTCodeNeu; }
            set
            {
                if (_visibilityQSTCodeNeu == value)
                {
                    return;
                }

                _visibilityQSTCodeNeu = value;
                OnPropertyChanged(VisibilityQSTCodeNeuPropertyName);
            }
        }

        public Visibility VisibilityQSTCodeVordefiniertNeu
        {
            get { return _visibilityQSTCodeVordefiniertNeu; }
            set
            {
                if (_visibilityQSTCodeVordefiniertNeu == value)
                {
                    return;
                }

                _visibilityQSTCodeVordefiniertNeu = value;
                OnPropertyChanged(VisibilityQSTCodeVordefiniertNeuPropertyName);
            }
        }

        public Visibility VisibilityQSTOffeneKategorieNeu
        {
            get { return _visibilityQSTOffeneKategorieNeu; }
            set
            {
                if (_visibilityQSTOffeneKategorieNeu == value)
                {
                    return;
                }

                _visibilityQSTOffeneKategorieNeu = value;
                OnPropertyChanged(VisibilityQSTOffeneKategorieNeuPropertyName);
            }
        }

        /// <summary>
        /// Visible only while the new determination is ID 100.
        /// </summary>
        public Visibility VisibilityQSTLohnNeuGleichSatzbestimmend
        {
            get { return _visibilityQSTLohnNeuGleichSatzbestimmend; }
            set
            {
                if (_visibilityQSTLohnNeuGleichSatzbestimmend == value)
                {
                    return;
                }

                _visibilityQSTLohnNeuGleichSatzbestimmend = value;
                OnPropertyChanged(VisibilityQSTLohnNeuGleichSatzbestimmendPropertyName);
            }
        }

        public Visibility VisibilityQSTKantonNeu
        {
            get { return _visibilityQSTKantonNeu; }
            set
            {
                if (_visibilityQSTKantonNeu == value)
                {
                    return;
                }

                _visibilityQSTKantonNeu = value;
                OnPropertyChanged(VisibilityQSTKantonNeuPropertyName);
            }
        }

        public string QSTAbzugAltNichtGleichText
        {
            get { return _qstAbzugAltNichtGleichText; }
            set
            {
                if (_qstAbzugAltNichtGleichText == value)
                {
                    return;
                }

                _qstAbzugAltNichtGleichText = value;
                OnPropertyChanged(QSTAbzugAltNichtGleichTextPropertyName);
            }
        }

        public int? QSTAnzahlEffArbeitstageAbgerechnert
        {
            get { return _qstAnzahlEffArbeitstageAbgerechnert; }
            set
            {
                if (_qstAnzahlEffArbeitstageAbgerechnert == value)
                {
                    return;
                }

                _qstAnzahlEffArbeitstageAbgerechnert = value;
                OnPropertyChanged(QSTAnzahlEffArbeitstageAbgerechnertPropertyName);
            }
        }

        public List<AOLOQSTSteuersatzBestimmungTyp> ListQSTSteuersatzBestimmungAbgerechnet
        {
            get { return _listQSTSteuersatzBestimmungAbgerechnet; }
            set
            {
                if (_listQSTSteuersatzBestimmungAbgerechnet == value)
                {
                    return;
                }

                _listQSTSteuersatzBestimmungAbgerechnet = value;
                OnPropertyChanged(ListQSTSteuersatzBestimmungAbgerechnetPropertyName);
            }
        }

        public AOLOQSTSteuersatzBestimmungTyp SelectedQSTSteuersatzBestimmungAbgerechnet
        {
            get { return _selectedQSTSteuersatzBestimmungAbgerechnet; }
            set
            {
                if (_selectedQSTSteuersatzBestimmungAbgerechnet == value)
                {
                    return;
                }

                _selectedQSTSteuersatzBestimmungAbgerechnet = value;
                OnPropertyChanged(SelectedQSTSteuersatzBestimmungAbgerechnetPropertyName);

                // The visibilities are first reset to the default layout and then narrowed by the
                // selected determination ID. The order matters because later branches override
                // earlier ones.
                VisibilityQSTKantonAbgerechnet = Visibility.Visible;
                VisibilityQSTLohnAbgerechnet = Visibility.Visible;
                // The settled rate field is only changed when a message type is selected. With no
                // message type, its previous visibility stays in place.
                if (QSTKorrekturMeldungsTypSelectedItem != null)
                {
                    if (QSTKorrekturMeldungsTypSelectedItem.ID == 10)
                    {
                        VisibilityQSTSteuersatzAbgerechnet = Visibility.Visible;
                    }
                    else
                    {
                        VisibilityQSTSteuersatzAbgerechnet = Visibility.Collapsed;
                    }
                }
                // The amount field is reopened here. A previous ID 400 that collapsed it is
                // therefore undone before the ID checks below run.
                VisibilityQSTBetragAbgerechnet = Visibility.Visible;
                // Manual entry of the settled rate starts disabled. Only ID 110 or 300, and only
                // for correction type 20, enables it again below.
                IsEnabledQSTSteuersatzAbgerechnet = false;

                // With no determination the setter stops after the defaults above. The code
                // fields, the "equal" flag, the lookup and the re-notifications are all skipped,
                // so those fields keep whatever they showed before.
                if (_selectedQSTSteuersatzBestimmungAbgerechnet != null)
                {
                    // IDs 100 and 110 both show the free code field. ID 110 is handled again
                    // below, because it also decides whether the rate can be edited.
                    if (_selectedQSTSteuersatzBestimmungAbgerechnet.ID == 100 || _selectedQSTSteuersatzBestimmungAbgerechnet.ID == 110)
                    {
                        VisibilityQSTCodeAbgerechnet = Visibility.Visible;
                        VisibilityQSTCodeVordefiniertAbgerechnet = Visibility.Collapsed;
                        VisibilityQSTOffeneKategorieAbgerechnet = Visibility.Collapsed;
                    }

                    // This check is a separate if, not an else of the one above. The else chain
                    // below therefore handles every ID except 110, including 100, which passes all
                    // remaining tests without any change.
                    if (_selectedQSTSteuersatzBestimmungAbgerechnet.ID == 110)
                    {
                        VisibilityQSTCodeAbgerechnet = Visibility.Visible;
                        VisibilityQSTCodeVordefiniertAbgerechnet = Visibility.Collapsed;
                        VisibilityQSTOffeneKategorieAbgerechnet = Visibility.Collapsed;

                        // Without correction type 20 the rate stays disabled even for 110, because
                        // it was set to false above.
                        if (QSTKorrekturTyp == 20)
                        {
                            IsEnabledQSTSteuersatzAbgerechnet = true;
                        }
                    }
                    else
                    {
                        // Fixed-code determinations hide the free code and the open category and
                        // show the predefined code instead.
                        if (_selectedQSTSteuersatzBestimmungAbgerechnet.ID == 200 || _selectedQSTSteuersatzBestimmungAbgerechnet.ID == 210 || _selectedQSTSteuersatzBestimmungAbgerechnet.ID == 220)
                        {
                            VisibilityQSTCodeAbgerechnet = Visibility.Collapsed;
                            VisibilityQSTCodeVordefiniertAbgerechnet = Visibility.Visible;
                            VisibilityQSTOffeneKategorieAbgerechnet = Visibility.Collapsed;

                            // These determinations have a fixed code. The literal is shown as it
                            // stands and is not looked up.
                            if (_selectedQSTSteuersatzBestimmungAbgerechnet.ID == 200)
                            {
                                // Setting the predefined code triggers nothing. The lookup later
                                // passes QSTCodeAbgerechnet, not this text, together with the
                                // category IDs of the selected determination.
                                QSTCodeVordefiniertAbgerechnet = "---";
                            }
                            else if (_selectedQSTSteuersatzBestimmungAbgerechnet.ID == 210)
                            {
                                QSTCodeVordefiniertAbgerechnet = "HEx";
                            }
                            else if (_selectedQSTSteuersatzBestimmungAbgerechnet.ID == 220)
                            {
                                QSTCodeVordefiniertAbgerechnet = "MEx";
                            }
                        }
                        else
                        {
                            // ID 300 uses an open category instead of a code.
                            if (_selectedQSTSteuersatzBestimmungAbgerechnet.ID == 300)
                            {
                                VisibilityQSTCodeAbgerechnet = Visibility.Collapsed;
                                VisibilityQSTCodeVordefiniertAbgerechnet = Visibility.Collapsed;
                                VisibilityQSTOffeneKategorieAbgerechnet = Visibility.Visible;

                                if (QSTKorrekturTyp == 20)
                                {
                                    // For ID 300, manual rate entry again needs correction type
                                    // 20.
                                    IsEnabledQSTSteuersatzAbgerechnet = true;
                                }
                            }
                            else
                            {
                                // ID 400 hides every settled field and clears its values. The
                                // cleared values trigger their own setters, so the differences are
                                // recalculated against empty values.
                                if (_selectedQSTSteuersatzBestimmungAbgerechnet.ID == 400)
                                {
                                    VisibilityQSTKantonAbgerechnet = Visibility.Collapsed;
                                    VisibilityQSTCodeAbgerechnet = Visibility.Collapsed;
                                    VisibilityQSTCodeVordefiniertAbgerechnet = Visibility.Collapsed;
                                    VisibilityQSTOffeneKategorieAbgerechnet = Visibility.Collapsed;
                                    VisibilityQSTLohnAbgerechnet = Visibility.Collapsed;
                                    VisibilityQSTSatzbestimmenderLohnAbgerechnet = Visibility.Collapsed;
                                    VisibilityQSTSteuersatzAbgerechnet = Visibility.Collapsed;
                                    VisibilityQSTBetragAbgerechnet = Visibility.Collapsed;

                                    // The clearing order shapes the cascade. Clearing the wage
                                    // below copies null into the rate-determining wage, because ID
                                    // 400 is not 100. For type 20 with message type 10, the amount
                                    // is then recomputed from the still-set rate with the wage
                                    // counted as 0. Clearing the rate next recomputes the amount
                                    // with both values missing, which gives null, so the final
                                    // amount assignment finds nothing to change.
                                    QSTKantonCDAbgerechnet = null;
                                    QSTCodeAbgerechnet = null;
                                    QSTCodeVordefiniertAbgerechnet = null;
                                    // The open category is set to an empty string rather than
                                    // null, which matches its initial value.
                                    QSTOffeneKategorieAbgerechnet = string.Empty;
                                    QSTLohnAbgerechnet = null;
                                    QSTSatzbestimmenderLohnAbgerechnet = null;
                                    QSTSteuersatzAbgerechnet = null;
                                    QSTBetragAbgerechnet = null;
                                }
                            }
                        }
                    }

                    // The helper returns Visible only for ID 100, so this checkbox follows the
                    // selected determination on every change.
                    VisibilityQSTLohnAbgerechnetGleichSatzbestimmend = SetVisibilityQSTLohnAbgerechnetGleichSatzbestimmend();

                    // For correction type 20, the "wage equals rate-determining wage" choice can
                    // only be edited when the checkbox is visible, which only ID 100 allows.
                    // Otherwise the flag is forced to true and the wage is copied over.
                    if (QSTKorrekturTyp == 20)
                    {
                        // For type 20 the checkbox is locked first and unlocked only when it is
                        // visible.
                        IsEnabledQSTLohnAbgerechnetGleichSatzbestimmend = false;
                        if (VisibilityQSTLohnAbgerechnetGleichSatzbestimmend == Visibility.Visible)
                        {
                            IsEnabledQSTLohnAbgerechnetGleichSatzbestimmend = true;
                        }
                        else
                        {
                            // Assigning true goes through the flag setter, which copies the wage.
                            // The explicit copy after it still covers a flag that was already
                            // true, where that setter returns early.
                            QSTLohnAbgerechnetIstGleichSatzbestimmend = true;
                            QSTSatzbestimmenderLohnAbgerechnet = QSTLohnAbgerechnet;
                        }
                    }

                    // The visibility and rate steps run after the flag is settled, because both
                    // read QSTLohnAbgerechnetIstGleichSatzbestimmend.
                    SetVisibilitySatzbestimmenderLohn();
                    // This lookup reads QSTSteuersatzBestimmungAbgerechnetID, which this setter
                    // does not assign. The bound ID property must already hold the new
                    // determination for the lookup to use it.
                    SetQSTSteuersatzAbgerechnet();

                    // These notifications make the view re-query validation for the dependent
                    // fields after the determination changed.
                    OnPropertyChanged(QSTSteuersatzBestimmungNeuIDPropertyName);
                    OnPropertyChanged(QSTKantonCDAbgerechnetPropertyName);
                    OnPropertyChanged(QSTCodeAbgerechnetPropertyName);
                    OnPropertyChanged(QSTOffeneKategorieAbgerechnetPropertyName);
                    OnPropertyChanged(QSTLohnAbgerechnetPropertyName);
                    OnPropertyChanged(QSTSatzbestimmenderLohnAbgerechnetPropertyName);
                    OnPropertyChanged(QSTSteuersatzAbgerechnetPropertyName);
                    OnPropertyChanged(QSTBetragAbgerechnetPropertyName);
                }
            }
        }

        /// <summary>
        /// Bound ID of the settled determination, kept apart from the selected object. The lookup
        /// and the rule against 400 on both sides read this value. Its setter changes no layout and
        /// triggers no lookup.
        /// </summary>
        public int? QSTSteuersatzBestimmungAbgerechnetID
        {
            get { return _qstSteuersatzBestimmungAbgerechnetID; }
            set
            {
                if (_qstSteuersatzBestimmungAbgerechnetID == value)
                {
                    return;
                }

                _qstSteuersatzBestimmungAbgerechnetID = value;
                OnPropertyChanged(QSTSteuersatzBestimmungAbgerechnetIDPropertyName);
            }
        }

        public string QSTCodeAbgerechnet
        {
            get { return _qstCodeAbgerechnet; }
            set
            {
                if (_qstCodeAbgerechnet == value)
                {
                    return;
                }

                _qstCodeAbgerechnet = value;
                OnPropertyChanged(QSTCodeAbgerechnetPropertyName);

                // An empty code does not trigger a rate lookup, so clearing the code leaves the
                // last rate in place.
                if (!String.IsNullOrEmpty(_qstCodeAbgerechnet))
                {
                    SetQSTSteuersatzAbgerechnet();
                }
            }
        }

        /// <summary>
        /// Display only. Changing it reruns nothing.
        /// </summary>
        public string QSTCodeVordefiniertAbgerechnet
        {
            get { return _qstCodeVordefiniertAbgerechnet; }
            set
            {
                if (_qstCodeVordefiniertAbgerechnet == value)
                {
                    return;
                }

                _qstCodeVordefiniertAbgerechnet = value;
                OnPropertyChanged(QSTCodeVordefiniertAbgerechnetPropertyName);
            }
        }

        public string QSTOffeneKategorieAbgerechnet
        {
            get { return _qstOffeneKategorieAbgerechnet; }
            set
            {
                if (_qstOffeneKategorieAbgerechnet == value)
                {
                    return;
                }

                _qstOffeneKategorieAbgerechnet = value;
                OnPropertyChanged(QSTOffeneKategorieAbgerechnetPropertyName);
                // Unlike the code, every change here, including clearing it, triggers a lookup.
                SetQSTSteuersatzAbgerechnet();
            }
        }

        /// <summary>
        /// The canton code setter does not rerun the lookup. Only SelectedQSTKantonAbgerechnet does
        /// that.
        /// </summary>
        public string QSTKantonCDAbgerechnet
        {
            get { return _qstKantonCDAbgerechnet; }
            set
            {
                if (_qstKantonCDAbgerechnet == value)
                {
                    return;
                }

                _qstKantonCDAbgerechnet = value;
                OnPropertyChanged(QSTKantonCDAbgerechnetPropertyName);
                // The code is re-notified because its validation reads the canton to find the
                // church-tax defaults.
                OnPropertyChanged(QSTCodeAbgerechnetPropertyName);
            }
        }
        public ASYMOKantone SelectedQSTKantonAbgerechnet
        {
            get { return _selectedQSTKantonAbgerechnet; }
            set
            {
                if (_selectedQSTKantonAbgerechnet == value)
                {
                    return;
                }

                _selectedQSTKantonAbgerechnet = value;
                OnPropertyChanged(SelectedQSTKantonAbgerechnetPropertyName);
                // Deselecting a canton (null) does not trigger a lookup.
                if (_selectedQSTKantonAbgerechnet != null)
                {
                    SetQSTSteuersatzAbgerechnet();
                }
            }
        }

        /// <summary>
        /// Central setter of the settled side. It propagates the wage to the rate-determining wage,
        /// reruns the lookup, recomputes the amount for type 20 with message type 10, and rebuilds
        /// the wage difference, in that order.
        /// </summary>
        public decimal? QSTLohnAbgerechnet
        {
            get { return _qstLohnAbgerechnet; }
            set
            {
                if (_qstLohnAbgerechnet == value)
                {
                    return;
                }

                _qstLohnAbgerechnet = value;
                OnPropertyChanged(QSTLohnAbgerechnetPropertyName);

                // The whole condition is negated. The settled wage is copied into the
                // rate-determining wage in every case except correction type 20 with determination
                // 100 and the "equal" flag false. In that case the rate-determining wage is
                // entered separately and must not be overwritten.
                if ((QSTKorrekturTyp == 20 && SelectedQSTSteuersatzBestimmungAbgerechnet != null && SelectedQSTSteuersatzBestimmungAbgerechnet.ID == 100 && QSTLohnAbgerechnetIstGleichSatzbestimmend == false) == false)
                {
                    // Wenn keine 20 Korrektur mit 100 Steuersatzbestimmung ist, dann immer übernehmen
                    QSTSatzbestimmenderLohnAbgerechnet = QSTLohnAbgerechnet;
                }

                // The rate lookup runs before the amount is calculated, so the amount uses a rate
                // that already reflects the new wage.
                SetQSTSteuersatzAbgerechnet();

                // Outside type 20 the settled amount is not derived from the wage and keeps its
                // entered value.
                if (QSTKorrekturTyp == 20)
                {
                    if (QSTKorrekturMeldungsTypSelectedItem != null && QSTKorrekturMeldungsTypSelectedItem.ID == 10)
                    {
                        if (QSTLohnAbgerechnet != null || QSTSteuersatzAbgerechnet != null)
                        {
                            // The amount is the wage as a percentage at the settled rate, rounded
                            // by AOUTools.Rundung. For example, 5000 / 100 * 4.5 gives 225.00. It
                            // is computed as soon as either value is present, and a missing one
                            // counts as 0.
                            QSTBetragAbgerechnet = AOUTools.Rundung((QSTLohnAbgerechnet.GetValueOrDefault() / 100) * Convert.ToDecimal(QSTSteuersatzAbgerechnet.GetValueOrDefault()));
                        }
                        else
                        {
                            QSTBetragAbgerechnet = null;
                        }
                    }
                }

                if (QSTLohnAbgerechnet != null || QSTLohnNeu != null)
                {
                    // The difference is new minus settled, with a missing side counted as 0. For
                    // example, 5200 - 5000 gives "200.00", and larger values get group separators.
                    // The same calculation is repeated in the QSTLohnNeu setter, so both sides
                    // stay in step.
                    QSTLohnDifferenz = (QSTLohnNeu.GetValueOrDefault() - QSTLohnAbgerechnet.GetValueOrDefault()).ToString("#,###,###,###,###,##0.00;");
                }
                else
                {
                    QSTLohnDifferenz = null;
                }
            }
        }

        /// <summary>
        /// Flipping the flag can change the rate-determining wage. That wage's setter then reruns
        /// the lookup and the rate-determining difference.
        /// </summary>
        public bool? QSTLohnAbgerechnetIstGleichSatzbestimmend
        {
            get { return _qstLohnAbgerechnetIstGleichSatzbestimmend; }
            set
            {
                if (_qstLohnAbgerechnetIstGleichSatzbestimmend == value)
                {
                    return;
                }

                _qstLohnAbgerechnetIstGleichSatzbestimmend = value;
                OnPropertyChanged(QSTLohnAbgerechnetIstGleichSatzbestimmendPropertyName);

                // A null flag leaves the rate-determining wage untouched. True copies the wage,
                // and false clears it so that it has to be entered.
                if (_qstLohnAbgerechnetIstGleichSatzbestimmend != null)
                {
                    if (_qstLohnAbgerechnetIstGleichSatzbestimmend == true)
                    {
                        QSTSatzbestimmenderLohnAbgerechnet = QSTLohnAbgerechnet;
                    }
                    else
                    {
                        QSTSatzbestimmenderLohnAbgerechnet = null;
                    }
                }

                // The rate-determining row depends on this flag, so its visibility and edit state
                // are recomputed.
                SetVisibilitySatzbestimmenderLohn();
                // The rate-determining wage is notified again even if its value did not change, so
                // its required-field validation reruns with the new flag.
                OnPropertyChanged(QSTSatzbestimmenderLohnAbgerechnetPropertyName);
            }
        }

        public decimal? QSTSatzbestimmenderLohnAbgerechnet
        {
            get { return _qstSatzbestimmenderLohnAbgerechnet; }
            set
            {
                if (_qstSatzbestimmenderLohnAbgerechnet == value)
                {
                    return;
                }

                _qstSatzbestimmenderLohnAbgerechnet = value;
                OnPropertyChanged(QSTSatzbestimmenderLohnAbgerechnetPropertyName);

                // A new rate-determining wage changes the tariff lookup and the displayed
                // difference, so both are refreshed.
                SetQSTSteuersatzAbgerechnet();
                // The difference helper runs after the lookup. It only reads wages, determinations
                // and flags, not the rate, so the order of these two calls does not change its
                // result.
                SatzbestimmenderLohnDifferenzBerechnen();
            }
        }

        /// <summary>
        /// Written by the lookup, or by the view where the field is enabled for IDs 110 and 300.
        /// </summary>
        public double? QSTSteuersatzAbgerechnet
        {
            get { return _qstSteuersatzAbgerechnet; }
            set
            {
                if (_qstSteuersatzAbgerechnet == value)
                {
                    return;
                }

                _qstSteuersatzAbgerechnet = value;
                OnPropertyChanged(QSTSteuersatzAbgerechnetPropertyName);

                // The amount is only recalculated for correction type 20 with message type 10.
                // Otherwise a rate change leaves the settled amount as it is.
                if (QSTKorrekturTyp == 20)
                {
                    if (QSTKorrekturMeldungsTypSelectedItem != null && QSTKorrekturMeldungsTypSelectedItem.ID == 10)
                    {
                        if (QSTLohnAbgerechnet != null || QSTSteuersatzAbgerechnet != null)
                        {
                            QSTBetragAbgerechnet = AOUTools.Rundung((QSTLohnAbgerechnet.GetValueOrDefault() / 100) * Convert.ToDecimal(QSTSteuersatzAbgerechnet.GetValueOrDefault()));
                        }
                        else
                        {
                            QSTBetragAbgerechnet = null;
                        }
                    }
                }
            }
        }

        public string QSTSteuersatzAbgerechnetNullText
        {
            get { return _qstSteuersatzAbgerechnetNullText; }
            set
            {
                if (_qstSteuersatzAbgerechnetNullText == value)
                {
                    return;
                }

                _qstSteuersatzAbgerechnetNullText = value;
                OnPropertyChanged(QSTSteuersatzAbgerechnetNullTextPropertyName);
            }
        }

        public decimal? QSTBetragAbgerechnet
        {
            get { return _qstBetragAbgerechnet; }
            set
            {
                if (_qstBetragAbgerechnet == value)
                {
                    return;
                }

                _qstBetragAbgerechnet = value;
                OnPropertyChanged(QSTBetragAbgerechnetPropertyName);

                if (QSTBetragAbgerechnet != null || QSTBetragNeu != null)
                {
                    // The amount difference is shown as an absolute value, and the direction goes
                    // into the prefix text. For example, settled 300 and new 250 give the
                    // "reduces" text plus "50.00". Equal amounts give only "0.00" with no prefix.
                    QSTBetragDifferenz = Math.Abs(QSTBetragAbgerechnet.GetValueOrDefault() - QSTBetragNeu.GetValueOrDefault()).ToString("#,###,###,###,###,##0.00");

                    string DifferenzText = String.Empty;
                    // The prefix stays empty when the amounts are equal, so that case shows only
                    // the number.
                    if (QSTBetragAbgerechnet.GetValueOrDefault() > QSTBetragNeu.GetValueOrDefault())
                    {
                        DifferenzText = AOResource.TXT_QSTAbzug_reduziert_sich;
                        QSTBetragDifferenz = DifferenzText + " " + QSTBetragDifferenz;
                    } 
                    else if (QSTBetragAbgerechnet.GetValueOrDefault() < QSTBetragNeu.GetValueOrDefault())
                    {
                        DifferenzText = AOResource.TXT_QSTAbzug_erhoeht_sich;
                        QSTBetragDifferenz = DifferenzText + " " + QSTBetragDifferenz;
                    }
                }
                else
                {
                    QSTBetragDifferenz = null;
                }
            }
        }

        public int? QSTAnzahlEffArbeitstageNeu
        {
            get { return _qstAnzahlEffArbeitstageNeu; }
            set
            {
                if (_qstAnzahlEffArbeitstageNeu == value)
                {
                    return;
                }

                _qstAnzahlEffArbeitstageNeu = value;
                OnPropertyChanged(QSTAnzahlEffArbeitstageNeuPropertyName);
            }
        }

        public List<AOLOQSTSteuersatzBestimmungTyp> ListQSTSteuersatzBestimmungNeu
        {
            get { return _listQSTSteuersatzBestimmungNeu; }
            set
            {
                if (_listQSTSteuersatzBestimmungNeu == value)
                {
                    return;
                }

                _listQSTSteuersatzBestimmungNeu = value;
                OnPropertyChanged(ListQSTSteuersatzBestimmungNeuPropertyName);
            }
        }

        public AOLOQSTSteuersatzBestimmungTyp SelectedQSTSteuersatzBestimmungNeu
        {
            get { return _selectedQSTSteuersatzBestimmungNeu; }
            set
            {
                if (_selectedQSTSteuersatzBestimmungNeu == value)
                {
                    return;
                }

                _selectedQSTSteuersatzBestimmungNeu = value;
                OnPropertyChanged(SelectedQSTSteuersatzBestimmungNeuPropertyName);

                // This mirrors the settled-side setter, but the new side does not depend on
                // correction type 20. IDs 110 and 300 always allow manual rate entry here.
                VisibilityQSTKantonNeu = Visibility.Visible;
                VisibilityQSTLohnNeu = Visibility.Visible;
                if (QSTKorrekturMeldungsTypSelectedItem != null)
                {
                    if (QSTKorrekturMeldungsTypSelectedItem.ID == 10)
                    {
                        VisibilityQSTSteuersatzNeu = Visibility.Visible;
                    }
                    else
                    {
                        VisibilityQSTSteuersatzNeu = Visibility.Collapsed;
                    }
                }
                VisibilityQSTBetragNeu = Visibility.Visible;
                // Reset on every change. IDs 110 and 300 unlock it below.
                IsEnabledQSTSteuersatzNeu = false;

                // A null determination stops here, so the code fields, the flag and the lookup are
                // left untouched.
                if (_selectedQSTSteuersatzBestimmungNeu != null)
                {
                    if (_selectedQSTSteuersatzBestimmungNeu.ID == 100 || _selectedQSTSteuersatzBestimmungNeu.ID == 110)
                    {
                        VisibilityQSTCodeNeu = Visibility.Visible;
                        VisibilityQSTCodeVordefiniertNeu = Visibility.Collapsed;
                        VisibilityQSTOffeneKategorieNeu = Visibility.Collapsed;
                    }

                    // As on the settled side, ID 100 passes through the else chain below without
                    // any change.
                    if (_selectedQSTSteuersatzBestimmungNeu.ID == 110)
                    {
                        VisibilityQSTCodeNeu = Visibility.Visible;
                        VisibilityQSTCodeVordefiniertNeu = Visibility.Collapsed;
                        VisibilityQSTOffeneKategorieNeu = Visibility.Collapsed;
                        IsEnabledQSTSteuersatzNeu = true;
                    }
                    else
                    {
                        if(_selectedQSTSteuersatzBestimmungNeu.ID == 200 || _selectedQSTSteuersatzBestimmungNeu.ID == 210 || _selectedQSTSteuersatzBestimmungNeu.ID == 220)
                        {
                            VisibilityQSTCodeNeu = Visibility.Collapsed;
                            VisibilityQSTCodeVordefiniertNeu = Visibility.Visible;
                            VisibilityQSTOffeneKategorieNeu = Visibility.Collapsed;

                            // Fixed codes as on the settled side. They are displayed only and not
                            // passed to the lookup.
                            if (_selectedQSTSteuersatzBestimmungNeu.ID == 200)
                            {
                                QSTCodeVordefiniertNeu = "---";
                            }
                            else if (_selectedQSTSteuersatzBestimmungNeu.ID == 210)
                            {
                                QSTCodeVordefiniertNeu = "HEx";
                            }
                            else if (_selectedQSTSteuersatzBestimmungNeu.ID == 220)
                            {
                                QSTCodeVordefiniertNeu = "MEx";
                            }
                        }
                        else
                        {
                            if(_selectedQSTSteuersatzBestimmungNeu.ID == 300)
                            {
                                VisibilityQSTCodeNeu = Visibility.Collapsed;
                                VisibilityQSTCodeVordefiniertNeu = Visibility.Collapsed;
                                VisibilityQSTOffeneKategorieNeu = Visibility.Visible;
                                IsEnabledQSTSteuersatzNeu = true;
                            }
                            else
                            {
                                // Clearing follows the same order as on the settled side. The
                                // amount recalculation in the new wage setter depends only on
                                // message type 10, not on the correction type.
                                if (_selectedQSTSteuersatzBestimmungNeu.ID == 400)
                                {
                                    VisibilityQSTKantonNeu = Visibility.Collapsed;
                                    VisibilityQSTCodeNeu = Visibility.Collapsed;
                                    VisibilityQSTCodeVordefiniertNeu = Visibility.Collapsed;
                                    VisibilityQSTOffeneKategorieNeu = Visibility.Collapsed;
                                    VisibilityQSTLohnNeu = Visibility.Collapsed;
                                    VisibilityQSTSatzbestimmenderLohnNeu = Visibility.Collapsed;
                                    VisibilityQSTSteuersatzNeu = Visibility.Collapsed;
                                    VisibilityQSTBetragNeu = Visibility.Collapsed;

                                    QSTKantonCDNeu = null;
                                    QSTCodeNeu = null;
                                    QSTCodeVordefiniertNeu = null;
                                    QSTOffeneKategorieNeu = string.Empty;
                                    QSTLohnNeu = null;
                                    QSTSatzbestimmenderLohnNeu = null;
                                    QSTSteuersatzNeu = null;
                                    QSTBetragNeu = null;
                                }
                            }
                        }
                    }

                    // The "equal" checkbox is enabled only for ID 100. For every other
                    // determination the new wage is forced to count as rate-determining.
                    VisibilityQSTLohnNeuGleichSatzbestimmend = SetVisibilityQSTLohnNeuGleichSatzbestimmend();
                    // The new checkbox is locked first and unlocked only while visible. Unlike the
                    // settled side, this happens for every correction type.
                    IsEnabledQSTLohnNeuGleichSatzbestimmend = false;
                    if (VisibilityQSTLohnNeuGleichSatzbestimmend == Visibility.Visible)
                    {
                        IsEnabledQSTLohnNeuGleichSatzbestimmend = true;
                    }
                    else
                    {
                        // Setting true copies the wage through the flag setter. The explicit copy
                        // covers a flag that was already true.
                        QSTLohnNeuIstGleichSatzbestimmend = true;
                        QSTSatzbestimmenderLohnNeu = QSTLohnNeu;
                    }

                    // This needs both determinations selected. While the settled one is still
                    // null, the rate-determining row stays hidden.
                    SetVisibilitySatzbestimmenderLohn();
                    // Like the settled lookup, this reads the bound QSTSteuersatzBestimmungNeuID
                    // rather than the selected object.
                    SetQSTSteuersatzNeu();

                    // These notifications make the view re-query validation for the dependent
                    // fields of the new side.
                    OnPropertyChanged(QSTSteuersatzBestimmungAbgerechnetIDPropertyName);
                    OnPropertyChanged(QSTKantonCDNeuPropertyName);
                    OnPropertyChanged(QSTCodeNeuPropertyName);
                    OnPropertyChanged(QSTOffeneKategorieNeuPropertyName);
                    OnPropertyChanged(QSTLohnNeuPropertyName);
                    OnPropertyChanged(QSTSatzbestimmenderLohnNeuPropertyName);
                    OnPropertyChanged(QSTSteuersatzNeuPropertyName);
                    OnPropertyChanged(QSTBetragNeuPropertyName);
                }
            }
        }

        /// <summary>
        /// Bound ID of the new determination. It is read by the new-side lookup and by the rule
        /// against 400 on both sides.
        /// </summary>
        public int? QSTSteuersatzBestimmungNeuID
        {
            get { return _qstSteuersatzBestimmungNeuID; }
            set
            {
                if (_qstSteuersatzBestimmungNeuID == value)
                {
                    return;
                }

                _qstSteuersatzBestimmungNeuID = value;
                OnPropertyChanged(QSTSteuersatzBestimmungNeuIDPropertyName);
            }
        }

        public string QSTCodeNeu
        {
            get { return _qstCodeNeu; }
            set
            {
                if (_qstCodeNeu == value)
                {
                    return;
                }

                _qstCodeNeu = value;
                OnPropertyChanged(QSTCodeNeuPropertyName);
                // An empty code does not trigger a rate lookup, so clearing the code leaves the
                // last rate in place.
                if(!String.IsNullOrEmpty(_qstCodeNeu))
                {
                    SetQSTSteuersatzNeu();
                }
            }
        }

        public string QSTCodeVordefiniertNeu
        {
            get { return _qstCodeVordefiniertNeu; }
            set
            {
                if (_qstCodeVordefiniertNeu == value)
                {
                    return;
                }

                _qstCodeVordefiniertNeu = value;
                OnPropertyChanged(QSTCodeVordefiniertNeuPropertyName);
            }
        }

        /// <summary>
        /// As with the settled open category, clearing this value also reruns the lookup.
        /// </summary>
        public string QSTOffeneKategorieNeu
        {
            get { return _qstOffeneKategorieNeu; }
            set
            {
                if (_qstOffeneKategorieNeu == value)
                {
                    return;
                }

                _qstOffeneKategorieNeu = value;
                OnPropertyChanged(QSTOffeneKategorieNeuPropertyName);
                SetQSTSteuersatzNeu();
            }
        }

        /// <summary>
        /// The canton code alone reruns no lookup. Only the selected canton object does.
        /// </summary>
        public string QSTKantonCDNeu
        {
            get { return _qstKantonCDNeu; }
            set
            {
                if (_qstKantonCDNeu == value)
                {
                    return;
                }

                _qstKantonCDNeu = value;
                OnPropertyChanged(QSTKantonCDNeuPropertyName);
                // The code is re-notified because its validation reads the canton to find the
                // church-tax defaults.
                OnPropertyChanged(QSTCodeNeuPropertyName);
            }
        }
        /// <summary>
        /// The lookup reads QSTKantonCDNeu, so the code string must already match this selection
        /// for the result to be right. A null selection triggers nothing.
        /// </summary>
        public ASYMOKantone SelectedQSTKantonNeu
        {
            get { return _selectedQSTKantonNeu; }
            set
            {
                if (_selectedQSTKantonNeu == value)
                {
                    return;
                }

                _selectedQSTKantonNeu = value;
                OnPropertyChanged(SelectedQSTKantonNeuPropertyName);
                if( _selectedQSTKantonNeu != null)
                {
                    SetQSTSteuersatzNeu();
                }
            }
        }

        /// <summary>
        /// New-side counterpart of the settled wage setter, without any correction-type condition.
        /// </summary>
        public decimal? QSTLohnNeu
        {
            get { return _qstLohnNeu; }
            set
            {
                if(_qstLohnNeu == value)
                {
                    return;
                }
                _qstLohnNeu = value;
                OnPropertyChanged(QSTLohnNeuPropertyName);

                // With ID 100 and the flag false, the rate-determining wage is entered separately
                // and is deliberately not copied.
                if (SelectedQSTSteuersatzBestimmungNeu != null && SelectedQSTSteuersatzBestimmungNeu.ID == 100 && QSTLohnNeuIstGleichSatzbestimmend == false)
                {
                    // Der satzbestimmende Lohn wird in diesem Fall separat erfasst.
                }
                else
                {
                    // The wage is copied in every other case, including a null determination or a
                    // null flag.
                    QSTSatzbestimmenderLohnNeu = QSTLohnNeu;
                }

                // The lookup runs before the amount, so the amount below uses the rate for the new
                // wage.
                SetQSTSteuersatzNeu();

                // The amount is only calculated automatically for message type 10. For other types
                // the entered amount is left as it is.
                if (QSTKorrekturMeldungsTypSelectedItem != null && QSTKorrekturMeldungsTypSelectedItem.ID == 10)
                {
                    if (QSTLohnNeu != null || QSTSteuersatzNeu != null)
                    {
                        // New amount = new wage / 100 * new rate, rounded. For example, 6000 / 100
                        // * 5 gives 300.00. A missing value counts as 0.
                        QSTBetragNeu = AOUTools.Rundung((QSTLohnNeu.GetValueOrDefault() / 100) * Convert.ToDecimal(QSTSteuersatzNeu.GetValueOrDefault()));
                    }
                    else
                    {
                        QSTBetragNeu = null;
                    }
                }

                // Same difference rule as in the settled wage setter, so the text is the same
                // whichever wage changed last.
                if (QSTLohnAbgerechnet != null || QSTLohnNeu != null)
                {
                    QSTLohnDifferenz = (QSTLohnNeu.GetValueOrDefault() - QSTLohnAbgerechnet.GetValueOrDefault()).ToString("#,###,###,###,###,##0.00;");
                }
                else
                {
                    QSTLohnDifferenz = null;
                }
            }
        }

        /// <summary>
        /// Same rules as the settled flag. True copies the new wage, false clears the
        /// rate-determining wage, and null leaves it unchanged.
        /// </summary>
        public bool? QSTLohnNeuIstGleichSatzbestimmend
        {
            get { return _qstLohnNeuIstGleichSatzbestimmend; }
            set
            {
                if (_qstLohnNeuIstGleichSatzbestimmend == value)
                {
                    return;
                }

                _qstLohnNeuIstGleichSatzbestimmend = value;
                OnPropertyChanged(QSTLohnNeuIstGleichSatzbestimmendPropertyName);

                if (_qstLohnNeuIstGleichSatzbestimmend != null)
                {
                    if (_qstLohnNeuIstGleichSatzbestimmend == true)
                    {
                        QSTSatzbestimmenderLohnNeu = QSTLohnNeu;
                    }
                    else
                    {
                        QSTSatzbestimmenderLohnNeu = null;
                    }
                }

                SetVisibilitySatzbestimmenderLohn();
                // Re-notified so that its required-field rule is checked again with the new flag.
                OnPropertyChanged(QSTSatzbestimmenderLohnNeuPropertyName);
            }
        }

        public decimal? QSTSatzbestimmenderLohnNeu
        {
            get { return _qstSatzbestimmenderLohnNeu; }
            set
            {
                if (_qstSatzbestimmenderLohnNeu == value)
                {
                    return;
                }

                _qstSatzbestimmenderLohnNeu = value;
                OnPropertyChanged(QSTSatzbestimmenderLohnNeuPropertyName);

                // The rate-determining wage is passed to the lookup, so a change reruns it.
                SetQSTSteuersatzNeu();
                SatzbestimmenderLohnDifferenzBerechnen();
            }
        }

        /// <summary>
        /// For message type 10, every rate change recomputes the new amount. For other types the
        /// amount keeps its entered value.
        /// </summary>
        public double? QSTSteuersatzNeu
        {
            get { return _qstSteuersatzNeu; }
            set
            {
                if (_qstSteuersatzNeu == value)
                {
                    return;
                }

                _qstSteuersatzNeu = value;
                OnPropertyChanged(QSTSteuersatzNeuPropertyName);

                if (QSTKorrekturMeldungsTypSelectedItem != null && QSTKorrekturMeldungsTypSelectedItem.ID == 10)
                {
                    if (QSTLohnNeu != null || QSTSteuersatzNeu != null)
                    {
                        QSTBetragNeu = AOUTools.Rundung((QSTLohnNeu.GetValueOrDefault() / 100) * Convert.ToDecimal(QSTSteuersatzNeu.GetValueOrDefault()));
                    }
                    else
                    {
                        QSTBetragNeu = null;
                    }
                }
            }
        }

        public decimal? QSTBetragNeu
        {
            get { return _qstBetragNeu; }
            set
            {
                if (_qstBetragNeu == value)
                {
                    return;
                }

                _qstBetragNeu = value;
                OnPropertyChanged(QSTBetragNeuPropertyName);

                if (QSTBetragAbgerechnet != null || QSTBetragNeu != null)
                {
                    // This mirrors the settled-side calculation, so the difference text is the
                    // same whichever of the two amounts changed last.
                    QSTBetragDifferenz = Math.Abs(QSTBetragAbgerechnet.GetValueOrDefault() - QSTBetragNeu.GetValueOrDefault()).ToString("#,###,###,###,###,##0.00");

                    string DifferenzText = String.Empty;
                    if (QSTBetragAbgerechnet.GetValueOrDefault() > QSTBetragNeu.GetValueOrDefault())
                    {
                        DifferenzText = AOResource.TXT_QSTAbzug_reduziert_sich;
                        QSTBetragDifferenz = DifferenzText + " " + QSTBetragDifferenz;
                    }
                    else if (QSTBetragAbgerechnet.GetValueOrDefault() < QSTBetragNeu.GetValueOrDefault())
                    {
                        DifferenzText = AOResource.TXT_QSTAbzug_erhoeht_sich;
                        QSTBetragDifferenz = DifferenzText + " " + QSTBetragDifferenz;
                    }
                }
                else
                {
                    QSTBetragDifferenz = null;
                }
            }
        }

        /// <summary>
        /// Set only by the two wage setters. It is display text and has no validation rule.
        /// </summary>
        public string QSTLohnDifferenz
        {
            get { return _qstLohnDifferenz; }
            set
            {
                if(_qstLohnDifferenz == value)
                {
                    return;
                }
                _qstLohnDifferenz = value;
                OnPropertyChanged(QSTLohnDifferenzPropertyName);
            }
        }

        /// <summary>
        /// Written by SatzbestimmenderLohnDifferenzBerechnen.
        /// </summary>
        public string QSTSatzbestimmenderLohnDifferenz
        {
            get { return _qstSatzbestimmenderLohnDifferenz; }
            set
            {
                if (_qstSatzbestimmenderLohnDifferenz == value)
                {
                    return;
                }
                _qstSatzbestimmenderLohnDifferenz = value;
                OnPropertyChanged(QSTSatzbestimmenderLohnDifferenzPropertyName);
            }
        }

        /// <summary>
        /// Holds the absolute amount difference with an optional direction prefix, as built in the
        /// two amount setters.
        /// </summary>
        public string QSTBetragDifferenz
        {
            get { return _qstBetragDifferenz; }
            set
            {
                if (_qstBetragDifferenz == value)
                {
                    return;
                }
                _qstBetragDifferenz = value;
                OnPropertyChanged(QSTBetragDifferenzPropertyName);
            }
        }

        public Visibility VisibilityTabEMAGrund
        {
            get { return _visibilityTabEMAGrund; }
            set
            {
                if (_visibilityTabEMAGrund == value)
                {
                    return;
                }

                _visibilityTabEMAGrund = value;
                OnPropertyChanged(VisibilityTabEMAGrundPropertyName);
            }
        }

        public List<AOLOQSTEMAEintrittsGrund> ListEintrittsGrund
        {
            get { return _listEintrittsGrund; }
            set
            {
                if (_listEintrittsGrund == value)
                {
                    return;
                }

                _listEintrittsGrund = value;
                OnPropertyChanged(ListEintrittsGrundPropertyName);
            }
        }

        public List<AOLOQSTEMAAustrittsGrund> ListAustrittsGrund
        {
            get { return _listAustrittsGrund; }
            set
            {
                if (_listAustrittsGrund == value)
                {
                    return;
                }

                _listAustrittsGrund = value;
                OnPropertyChanged(ListAustrittsGrundPropertyName);
            }
        }

        public bool QSTGrundEintritt
        {
            get { return _qstGrundEintritt; }
            set
            {
                if (_qstGrundEintritt == value)
                {
                    return;
                }

                _qstGrundEintritt = value;
                OnPropertyChanged(QSTGrundEintrittPropertyName);

                // Unchecking a reason clears its type and date. Both are re-notified so the
                // binding re-queries them and the required-field errors disappear.
                if (_qstGrundEintritt == false)
                {
                    QSTSelectedGrundEintrittTyp = null;
                    QSTGrundEintrittGueltigAb = null;
                }
                // The notifications also run when the box is checked, so the still-empty date and
                // type show their required errors at once.
                OnPropertyChanged(QSTGrundEintrittGueltigAbPropertyName);
                OnPropertyChanged(QSTGrundEintrittTypIDPropertyName);
            }
        }

        /// <summary>
        /// No setter in this class assigns it from the selected reason, so it has to be bound on
        /// its own.
        /// </summary>
        public int? QSTGrundEintrittTypID
        {
            get { return _qstGrundEintrittTypID; }
            set
            {
                if (_qstGrundEintrittTypID == value)
                {
                    return;
                }

                _qstGrundEintrittTypID = value;
                OnPropertyChanged(QSTGrundEintrittTypIDPropertyName);
            }
        }

        /// <summary>
        /// Changing the selection does not update QSTGrundEintrittTypID in this class.
        /// </summary>
        public AOLOQSTEMAEintrittsGrund QSTSelectedGrundEintrittTyp
        {
            get { return _qstSelectedGrundEintrittTyp; }
            set
            {
                if (_qstSelectedGrundEintrittTyp == value)
                {
                    return;
                }

                _qstSelectedGrundEintrittTyp = value;
                OnPropertyChanged(QSTSelectedGrundEintrittTypPropertyName);
            }
        }

        public DateTime? QSTGrundEintrittGueltigAb
        {
            get { return _qstGrundEintrittGueltigAb; }
            set
            {
                if (_qstGrundEintrittGueltigAb == value)
                {
                    return;
                }

                _qstGrundEintrittGueltigAb = value;
                OnPropertyChanged(QSTGrundEintrittGueltigAbPropertyName);
            }
        }

        public bool QSTGrundAustritt
        {
            get { return _qstGrundAustritt; }
            set
            {
                if (_qstGrundAustritt == value)
                {
                    return;
                }

                _qstGrundAustritt = value;
                OnPropertyChanged(QSTGrundAustrittPropertyName);

                // Unchecking clears type and date, and the re-notification removes stale
                // validation errors.
                if (_qstGrundAustritt == false)
                {
                    QSTSelectedGrundAustrittTyp = null;
                    QSTGrundAustrittGueltigAb = null;
                }
                // Checking the box also re-notifies, so the empty type and date are flagged as
                // required straight away.
                OnPropertyChanged(QSTGrundAustrittGueltigAbPropertyName);
                OnPropertyChanged(QSTGrundAustrittTypIDPropertyName);
            }
        }

        public int? QSTGrundAustrittTypID
        {
            get { return _qstGrundAustrittTypID; }
            set
            {
                if (_qstGrundAustrittTypID == value)
                {
                    return;
                }

                _qstGrundAustrittTypID = value;
                OnPropertyChanged(QSTGrundAustrittTypIDPropertyName);
            }
        }

        public AOLOQSTEMAAustrittsGrund QSTSelectedGrundAustrittTyp
        {
            get { return _qstSelectedGrundAustrittTyp; }
            set
            {
                if (_qstSelectedGrundAustrittTyp == value)
                {
                    return;
                }

                _qstSelectedGrundAustrittTyp = value;
                OnPropertyChanged(QSTSelectedGrundAustrittTypPropertyName);
            }
        }

        public DateTime? QSTGrundAustrittGueltigAb
        {
            get { return _qstGrundAustrittGueltigAb; }
            set
            {
                if (_qstGrundAustrittGueltigAb == value)
                {
                    return;
                }

                _qstGrundAustrittGueltigAb = value;
                OnPropertyChanged(QSTGrundAustrittGueltigAbPropertyName);
            }
        }

        public bool QSTGrundZivilstand
        {
            get { return _qstGrundZivilstand; }
            set
            {
                if (_qstGrundZivilstand == value)
                {
                    return;
                }

                _qstGrundZivilstand = value;
                OnPropertyChanged(QSTGrundZivilstandPropertyName);

                // A reason without its checkbox must not keep a date, so the date is cleared and
                // re-validated.
                if (_qstGrundZivilstand == false)
                {
                    QSTGrundZivilstandGueltigAb = null;
                }
                OnPropertyChanged(QSTGrundZivilstandGueltigAbPropertyName);
            }
        }

        public DateTime? QSTGrundZivilstandGueltigAb
        {
            get { return _qstGrundZivilstandGueltigAb; }
            set
            {
                if (_qstGrundZivilstandGueltigAb == value)
                {
                    return;
                }

                _qstGrundZivilstandGueltigAb = value;
                OnPropertyChanged(QSTGrundZivilstandGueltigAbPropertyName);
            }
        }

        public bool QSTGrundArbeitPartner
        {
            get { return _qstGrundArbeitPartner; }
            set
            {
                if (_qstGrundArbeitPartner == value)
                {
                    return;
                }

                _qstGrundArbeitPartner = value;
                OnPropertyChanged(QSTGrundArbeitPartnerPropertyName);

                if (_qstGrundArbeitPartner == false)
                {
                    QSTGrundArbeitPartnerGueltigAb = null;
                }
                // Re-notified in both directions. Checking shows the required-date error, and
                // unchecking removes it after the date is cleared.
                OnPropertyChanged(QSTGrundArbeitPartnerGueltigAbPropertyName);
            }
        }

        public DateTime? QSTGrundArbeitPartnerGueltigAb
        {
            get { return _qstGrundArbeitPartnerGueltigAb; }
            set
            {
                if (_qstGrundArbeitPartnerGueltigAb == value)
                {
                    return;
                }

                _qstGrundArbeitPartnerGueltigAb = value;
                OnPropertyChanged(QSTGrundArbeitPartnerGueltigAbPropertyName);
            }
        }

        public bool QSTGrundArbeitPartnerItalien
        {
            get { return _qstGrundArbeitPartnerItalien; }
            set
            {
                if (_qstGrundArbeitPartnerItalien == value)
                {
                    return;
                }

                _qstGrundArbeitPartnerItalien = value;
                OnPropertyChanged(QSTGrundArbeitPartnerItalienPropertyName);

                if (_qstGrundArbeitPartnerItalien == false)
                {
                    QSTGrundArbeitPartnerItalienGueltigAb = null;
                }
                OnPropertyChanged(QSTGrundArbeitPartnerItalienGueltigAbPropertyName);
            }
        }

        public DateTime? QSTGrundArbeitPartnerItalienGueltigAb
        {
            get { return _qstGrundArbeitPartnerItalienGueltigAb; }
            set
            {
                if (_qstGrundArbeitPartnerItalienGueltigAb == value)
                {
                    return;
                }

                _qstGrundArbeitPartnerItalienGueltigAb = value;
                OnPropertyChanged(QSTGrundArbeitPartnerItalienGueltigAbPropertyName);
            }
        }

        /// <summary>
        /// The remaining reasons follow the same pattern: only a date depends on the box, and
        /// validation requires it while the box is checked.
        /// </summary>
        public bool QSTGrundNebenerwerb
        {
            get { return _qstGrundNebenerwerb; }
            set
            {
                if (_qstGrundNebenerwerb == value)
                {
                    return;
                }

                _qstGrundNebenerwerb = value;
                OnPropertyChanged(QSTGrundNebenerwerbPropertyName);

                if (_qstGrundNebenerwerb == false)
                {
                    QSTGrundNebenerwerbGueltigAb = null;
                }
                OnPropertyChanged(QSTGrundNebenerwerbGueltigAbPropertyName);
            }
        }

        public DateTime? QSTGrundNebenerwerbGueltigAb
        {
            get { return _qstGrundNebenerwerbGueltigAb; }
            set
            {
                if (_qstGrundNebenerwerbGueltigAb == value)
                {
                    return;
                }

                _qstGrundNebenerwerbGueltigAb = value;
                OnPropertyChanged(QSTGrundNebenerwerbGueltigAbPropertyName);
            }
        }

        public bool QSTGrundWohnadresse
        {
            get { return _qstGrundWohnadresse; }
            set
            {
                if (_qstGrundWohnadresse == value)
                {
                    return;
                }

                _qstGrundWohnadresse = value;
                OnPropertyChanged(QSTGrundWohnadressePropertyName);

                if (_qstGrundWohnadresse == false)
                {
                    QSTGrundWohnadresseGueltigAb = null;
                }
                OnPropertyChanged(QSTGrundWohnadresseGueltigAbPropertyName);
            }
        }

        public DateTime? QSTGrundWohnadresseGueltigAb
        {
            get { return _astGrundWohnadresseGueltigAb; }
            set
            {
                if (_astGrundWohnadresseGueltigAb == value)
                {
                    return;
                }

                _astGrundWohnadresseGueltigAb = value;
                OnPropertyChanged(QSTGrundWohnadresseGueltigAbPropertyName);
            }
        }

        public bool QSTGrundKinderabzug
        {
            get { return _qstGrundKinderabzug; }
            set
            {
                if (_qstGrundKinderabzug == value)
                {
                    return;
                }

                _qstGrundKinderabzug = value;
                OnPropertyChanged(QSTGrundKinderabzugPropertyName);

                if (_qstGrundKinderabzug == false)
                {
                    QSTGrundKinderabzugGueltigAb = null;
                }
                OnPropertyChanged(QSTGrundKinderabzugGueltigAbPropertyName);
            }
        }

        public DateTime? QSTGrundKinderabzugGueltigAb
        {
            get { return _qstGrundKinderabzugGueltigAb; }
            set
            {
                if (_qstGrundKinderabzugGueltigAb == value)
                {
                    return;
                }

                _qstGrundKinderabzugGueltigAb = value;
                OnPropertyChanged(QSTGrundKinderabzugGueltigAbPropertyName);
            }
        }

        public bool QSTGrundKirchensteuer
        {
            get { return _qstGrundKirchensteuer; }
            set
            {
                if (_qstGrundKirchensteuer == value)
                {
                    return;
                }

                _qstGrundKirchensteuer = value;
                OnPropertyChanged(QSTGrundKirchensteuerPropertyName);

                if (_qstGrundKirchensteuer == false)
                {
                    QSTGrundKirchensteuerGueltigAb = null;
                }
                OnPropertyChanged(QSTGrundKirchensteuerGueltigAbPropertyName);
            }
        }

        public DateTime? QSTGrundKirchensteuerGueltigAb
        {
            get { return _qstGrundKirchensteuerGueltigAb; }
            set
            {
                if (_qstGrundKirchensteuerGueltigAb == value)
                {
                    return;
                }

                _qstGrundKirchensteuerGueltigAb = value;
                OnPropertyChanged(QSTGrundKirchensteuerGueltigAbPropertyName);
            }
        }

        public bool QSTGrundBeschaeftigungsGrad
        {
            get { return _qstGrundBeschaeftigungsGrad; }
            set
            {
                if (_qstGrundBeschaeftigungsGrad == value)
                {
                    return;
                }

                _qstGrundBeschaeftigungsGrad = value;
                OnPropertyChanged(QSTGrundBeschaeftigungsGradPropertyName);

                if (_qstGrundBeschaeftigungsGrad == false)
                {
                    QSTGrundBeschaeftigungsGradGueltigAb = null;
                }
                OnPropertyChanged(QSTGrundBeschaeftigungsGradGueltigAbPropertyName);
            }
        }

        public DateTime? QSTGrundBeschaeftigungsGradGueltigAb
        {
            get { return _qstGrundBeschaeftigungsGradGueltigAb; }
            set
            {
                if (_qstGrundBeschaeftigungsGradGueltigAb == value)
                {
                    return;
                }

                _qstGrundBeschaeftigungsGradGueltigAb = value;
                OnPropertyChanged(QSTGrundBeschaeftigungsGradGueltigAbPropertyName);
            }
        }

        public bool QSTGrundAndere
        {
            get { return _qstGrundAndere; }
            set
            {
                if (_qstGrundAndere == value)
                {
                    return;
                }

                _qstGrundAndere = value;
                OnPropertyChanged(QSTGrundAnderePropertyName);

                if (_qstGrundAndere == false)
                {
                    QSTGrundAndereGueltigAb = null;
                }
                OnPropertyChanged(QSTGrundAndereGueltigAbPropertyName);
            }
        }

        public DateTime? QSTGrundAndereGueltigAb
        {
            get { return _qstGrundAndereGueltigAb; }
            set
            {
                if (_qstGrundAndereGueltigAb == value)
                {
                    return;
                }

                _qstGrundAndereGueltigAb = value;
                OnPropertyChanged(QSTGrundAndereGueltigAbPropertyName);
            }
        }

        public Visibility VisibilityTreeViewXML
        {
            get { return _visibilityTreeViewXML; }
            set
            {
                if (_visibilityTreeViewXML == value)
                {
                    return;
                }

                _visibilityTreeViewXML = value;
                OnPropertyChanged(VisibilityTreeViewXMLPropertyName);
            }
        }

        public ObservableCollection<NodeItem> ListResultat
        {
            get { return _listResultat; }
            set
            {
                if (_listResultat == value)
                {
                    return;
                }

                _listResultat = value;
                OnPropertyChanged(ListResultatPropertyName);
            }
        }

        #endregion

        #region Funktionen
        /// <summary>
        /// The "equal" checkbox for the new side exists only for ID 100. Any failure is logged and
        /// leaves it collapsed.
        /// </summary>
        private Visibility SetVisibilityQSTLohnNeuGleichSatzbestimmend()
        {
            // Collapsed is the default, also for a null determination.
            Visibility Ergebnis = Visibility.Collapsed;
            try
            {
                if (SelectedQSTSteuersatzBestimmungNeu != null)
                {
                    if (SelectedQSTSteuersatzBestimmungNeu.ID == 100)
                    {
                        Ergebnis = Visibility.Visible;
                    }
                }
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString());
            }
            return Ergebnis;
        }

        /// <summary>
        /// This is the same rule for the settled side.
        /// </summary>
        private Visibility SetVisibilityQSTLohnAbgerechnetGleichSatzbestimmend()
        {
            Visibility Ergebnis = Visibility.Collapsed;
            try
            {
                if (SelectedQSTSteuersatzBestimmungAbgerechnet != null)
                {
                    if (SelectedQSTSteuersatzBestimmungAbgerechnet.ID == 100)
                    {
                        Ergebnis = Visibility.Visible;
                    }
                }
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString());
            }
            return Ergebnis;
        }

        /// <summary>
        /// Everything is first hidden and disabled, then re-enabled. The rate-determining row only
        /// appears when both determinations are selected and at least one side has ID 100 with the
        /// "equal" flag false.
        /// </summary>
        private void SetVisibilitySatzbestimmenderLohn()
        {
            // Resetting everything first means that the checks below only have to switch fields
            // on. A row that no longer qualifies is hidden even if it was visible before.
            VisibilityQSTSatzbestimmenderLohnLabel = Visibility.Collapsed;
            VisibilityQSTSatzbestimmenderLohnAbgerechnet = Visibility.Collapsed;
            VisibilityQSTSatzbestimmenderLohnNeu = Visibility.Collapsed;

            IsEnabledQSTSatzbestimmenderLohnNeu = false;
            IsEnabledQSTSatzbestimmenderLohnAbgerechnet = false;

            try
            {
                // With either determination missing, the method ends with everything hidden and
                // disabled.
                if (SelectedQSTSteuersatzBestimmungAbgerechnet != null && SelectedQSTSteuersatzBestimmungNeu != null)
                {
                    // At least one side must need a separate rate-determining wage. For example,
                    // settled ID 100 with the flag true and new ID 100 with the flag false shows
                    // both columns, because the column checks below test only the ID. Only the new
                    // column becomes editable there, because the settled flag is true.
                    if ((SelectedQSTSteuersatzBestimmungAbgerechnet.ID == 100 && QSTLohnAbgerechnetIstGleichSatzbestimmend == false) ||
                        (SelectedQSTSteuersatzBestimmungNeu.ID == 100 && QSTLohnNeuIstGleichSatzbestimmend == false))
                    {
                        if (SelectedQSTSteuersatzBestimmungAbgerechnet.ID == 100)
                        {
                            VisibilityQSTSatzbestimmenderLohnAbgerechnet = Visibility.Visible;
                        }
                        if (SelectedQSTSteuersatzBestimmungNeu.ID == 100)
                        {
                            VisibilityQSTSatzbestimmenderLohnNeu = Visibility.Visible;
                        }

                        // The shared label follows whichever side column is visible.
                        if (VisibilityQSTSatzbestimmenderLohnAbgerechnet == Visibility.Visible || VisibilityQSTSatzbestimmenderLohnNeu == Visibility.Visible)
                        {
                            VisibilityQSTSatzbestimmenderLohnLabel = Visibility.Visible;
                        }

                        // The settled value can also be edited for message type 20, not only for
                        // correction type 20.
                        if (QSTKorrekturTyp == 20 || (QSTKorrekturMeldungsTypSelectedItem != null && QSTKorrekturMeldungsTypSelectedItem.ID == 20))
                        {
                            if (SelectedQSTSteuersatzBestimmungAbgerechnet.ID == 100 && QSTLohnAbgerechnetIstGleichSatzbestimmend == false)
                            {
                                IsEnabledQSTSatzbestimmenderLohnAbgerechnet = true;
                            }
                        }

                        // The new side is editable regardless of the correction type.
                        if (SelectedQSTSteuersatzBestimmungNeu.ID == 100 && QSTLohnNeuIstGleichSatzbestimmend == false)
                        {
                            IsEnabledQSTSatzbestimmenderLohnNeu = true;
                        }

                        if(QSTKorrekturTyp == 20)
                        {
                            if (SelectedQSTSteuersatzBestimmungAbgerechnet.ID == 100 && QSTLohnAbgerechnetIstGleichSatzbestimmend == false)
                            {
                                IsEnabledQSTSatzbestimmenderLohnAbgerechnet = true;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString());
            }
        }

        /// <summary>
        /// The tariff is looked up only for correction type 20, message type 10, and determination
        /// 100, 200, 210 or 220. Every other combination leaves the settled rate unchanged.
        /// </summary>
        private void SetQSTSteuersatzAbgerechnet()
        {
            // Values passed to the lookup when nothing better is available. The category IDs stay
            // 0 when the selected determination has none.
            decimal IstSatzbestimmenderLohn = 0;
            int QSTCodeKategorieID = 0;
            int QSTVordefiniertKategorieID = 0;
            string QSTCode = string.Empty;
            string QSTKantonCD = string.Empty;

            try
            {
                // Both checks read the current correction and message type. A lookup triggered
                // before those are set therefore does nothing.
                if (QSTKorrekturTyp == 20)
                {
                    if (QSTKorrekturMeldungsTypSelectedItem != null && QSTKorrekturMeldungsTypSelectedItem.ID == 10)
                    {
                        // This condition checks the separately bound ID property, while the
                        // category IDs below come from the selected item. The two must agree for
                        // the lookup to be meaningful.
                        if (QSTSteuersatzBestimmungAbgerechnetID == 100 || 
                            QSTSteuersatzBestimmungAbgerechnetID == 200 || QSTSteuersatzBestimmungAbgerechnetID == 210 || QSTSteuersatzBestimmungAbgerechnetID == 220)
                        {
                            // An entered rate-determining wage takes priority. Otherwise the wage
                            // is used when the flag is true. If neither applies, the lookup runs
                            // with 0.
                            if (QSTSatzbestimmenderLohnAbgerechnet != null)
                            {
                                // The explicit cast is only reached when the value is non-null.
                                IstSatzbestimmenderLohn = (decimal)QSTSatzbestimmenderLohnAbgerechnet;
                            }
                            else if (QSTLohnAbgerechnetIstGleichSatzbestimmend == true)
                            {
                                IstSatzbestimmenderLohn = QSTLohnAbgerechnet.GetValueOrDefault();
                            }

                            // A null selected item skips the lookup, even when the bound ID passed
                            // the check above.
                            if (SelectedQSTSteuersatzBestimmungAbgerechnet != null)
                            {
                                // A missing category ID is passed as 0.
                                QSTCodeKategorieID = SelectedQSTSteuersatzBestimmungAbgerechnet.QSTCodeKategorieID ?? default(int);
                                QSTVordefiniertKategorieID = SelectedQSTSteuersatzBestimmungAbgerechnet.QSTVordefiniertKategorieID ?? default(int);
                                QSTCode = QSTCodeAbgerechnet;
                                QSTKantonCD = QSTKantonCDAbgerechnet;
                                // All inputs come from the settled side, while the period and
                                // employee are shared with the new-side lookup.
                                AALStrukQSTTarif SteuersatzDaten = AOLOTools.GetQSTSteuersatz(QSTKorrekturAbrechnungsPeriode, Mitarbeiter, QSTCodeKategorieID, QSTVordefiniertKategorieID, QSTCode, QSTKantonCD, IstSatzbestimmenderLohn);
                                // A null result leaves the previous rate unchanged. A result that
                                // reports an error clears the rate, which then shows the
                                // missing-tariff validation.
                                if (SteuersatzDaten != null)
                                {
                                    // The result carries its own error flag, and only a result
                                    // without an error supplies a rate.
                                    if (SteuersatzDaten.Error.Error == false)
                                    {
                                        // Assigning the rate goes through its setter, which
                                        // recomputes the settled amount for type 20 with message
                                        // type 10.
                                        QSTSteuersatzAbgerechnet = SteuersatzDaten.QSTTarifsatz;
                                    }
                                    else
                                    {
                                        QSTSteuersatzAbgerechnet = null;
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // The exception is logged and not rethrown, so a failed lookup does not reach the
                // setter that triggered it.
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString());
            }
        }

        /// <summary>
        /// This is the same lookup as for the settled side, but without the correction-type-20
        /// restriction.
        /// </summary>
        private void SetQSTSteuersatzNeu()
        {
            decimal IstSatzbestimmenderLohn = 0;
            int QSTCodeKategorieID = 0;
            int QSTVordefiniertKategorieID = 0;
            string QSTCode = string.Empty;
            string QSTKantonCD = string.Empty;
            try
            {
                // Only message type 10 is checked here. The correction type is not.
                if (QSTKorrekturMeldungsTypSelectedItem != null && QSTKorrekturMeldungsTypSelectedItem.ID == 10)
                {
                    // The same four IDs as on the settled side, listed in a different order.
                    if (QSTSteuersatzBestimmungNeuID == 100 ||
                        QSTSteuersatzBestimmungNeuID == 220 ||
                        QSTSteuersatzBestimmungNeuID == 200 || QSTSteuersatzBestimmungNeuID == 210)
                    {
                        if (QSTSatzbestimmenderLohnNeu != null)
                        {
                            IstSatzbestimmenderLohn = (decimal)QSTSatzbestimmenderLohnNeu;
                        }
                        else if (QSTLohnNeuIstGleichSatzbestimmend == true)
                        {
                            IstSatzbestimmenderLohn = QSTLohnNeu.GetValueOrDefault();
                        }

                        if (SelectedQSTSteuersatzBestimmungNeu != null)
                        {
                            QSTCodeKategorieID = SelectedQSTSteuersatzBestimmungNeu.QSTCodeKategorieID ?? default(int);
                            QSTVordefiniertKategorieID = SelectedQSTSteuersatzBestimmungNeu.QSTVordefiniertKategorieID ?? default(int);
                            QSTCode = QSTCodeNeu;
                            QSTKantonCD = QSTKantonCDNeu;
                            AALStrukQSTTarif SteuersatzDaten = AOLOTools.GetQSTSteuersatz(QSTKorrekturAbrechnungsPeriode, Mitarbeiter, QSTCodeKategorieID, QSTVordefiniertKategorieID, QSTCode, QSTKantonCD, IstSatzbestimmenderLohn);
                            if (SteuersatzDaten != null)
                            {
                                if (SteuersatzDaten.Error.Error == false)
                                {
                                    // The rate setter recomputes the new amount for message type
                                    // 10.
                                    QSTSteuersatzNeu = SteuersatzDaten.QSTTarifsatz;
                                }
                                else
                                {
                                    QSTSteuersatzNeu = null;
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString());
            }
        }

        /// <summary>
        /// The difference is new minus settled rate-determining wage. A side without its own
        /// rate-determining wage falls back to its plain wage, unless it is ID 100 with the flag
        /// false, where it counts as 0. For example, new 7000 against settled 6500 gives "500.00".
        /// </summary>
        private void SatzbestimmenderLohnDifferenzBerechnen()
        {
            try
            {
                // When neither value is set, the text is null. When one or both are set, the
                // branches below build a number.
                if (QSTSatzbestimmenderLohnAbgerechnet != null || QSTSatzbestimmenderLohnNeu != null)
                {
                    decimal DifferenzWert = 0;
                    if (QSTSatzbestimmenderLohnAbgerechnet != null)
                    {
                        if (QSTSatzbestimmenderLohnNeu != null)
                        {
                            // Both are set, so the result is a plain subtraction, new minus
                            // settled.
                            DifferenzWert = (decimal)QSTSatzbestimmenderLohnNeu - (decimal)QSTSatzbestimmenderLohnAbgerechnet;
                        }
                        else if (QSTSatzbestimmenderLohnNeu == null)
                        {
                            if (SelectedQSTSteuersatzBestimmungNeu != null)
                            {
                                if (SelectedQSTSteuersatzBestimmungNeu.ID == 100 && QSTLohnNeuIstGleichSatzbestimmend == false)
                                {
                                    // The new rate-determining wage is null in this branch, so it
                                    // counts as 0. For example, settled 6500 gives -6500.
                                    DifferenzWert = QSTSatzbestimmenderLohnNeu.GetValueOrDefault() - (decimal)QSTSatzbestimmenderLohnAbgerechnet;
                                }
                                else
                                {
                                    // Otherwise the plain new wage stands in. For example, a new
                                    // wage of 7000 against settled 6500 gives 500.
                                    DifferenzWert = QSTLohnNeu.GetValueOrDefault() - (decimal)QSTSatzbestimmenderLohnAbgerechnet;
                                }
                            }
                            else
                            {
                                // With no new determination selected, the plain new wage also
                                // stands in.
                                DifferenzWert = QSTLohnNeu.GetValueOrDefault() - (decimal)QSTSatzbestimmenderLohnAbgerechnet;
                            }
                        }
                    }
                    else if (QSTSatzbestimmenderLohnAbgerechnet == null)
                    {
                        // Only the new value can be set here, because the outer check ensures at
                        // least one of the two is set.
                        if (QSTSatzbestimmenderLohnNeu != null)
                        {
                            if (SelectedQSTSteuersatzBestimmungAbgerechnet != null)
                            {
                                if (SelectedQSTSteuersatzBestimmungAbgerechnet.ID == 100 && QSTLohnAbgerechnetIstGleichSatzbestimmend == false)
                                {
                                    // The settled rate-determining wage is null here and counts as
                                    // 0. For example, new 7000 gives 7000.
                                    DifferenzWert = (decimal)QSTSatzbestimmenderLohnNeu - QSTSatzbestimmenderLohnAbgerechnet.GetValueOrDefault();
                                }
                                else
                                {
                                    // The plain settled wage stands in, and a missing one counts
                                    // as 0. For example, new 7000 against a settled wage of 6800
                                    // gives 200.
                                    DifferenzWert = (decimal)QSTSatzbestimmenderLohnNeu - QSTLohnAbgerechnet.GetValueOrDefault();
                                }
                            }
                            else
                            {
                                // With no settled determination selected, the plain settled wage
                                // also stands in.
                                DifferenzWert = (decimal)QSTSatzbestimmenderLohnNeu - QSTLohnAbgerechnet.GetValueOrDefault();
                            }
                            
                        }
                    }
                    // The format adds group separators and two decimals in the current culture.
                    // For example, 1234.5 becomes 1,234.50 under a culture that uses commas for
                    // grouping.
                    QSTSatzbestimmenderLohnDifferenz = DifferenzWert.ToString("#,###,###,###,###,##0.00;");
                }
                else
                {
                    // When neither rate-determining wage is set, the difference text becomes null
                    // rather than 0.
                    QSTSatzbestimmenderLohnDifferenz = null;
                }
            }
            catch(Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString());
            }
        }
        #endregion

        #region IDataErrorInfo
        /// <summary>
        /// No object-level error is reported. All errors come per property through the indexer.
        /// </summary>
        public string Error
        {
            get { return null; }
        }

        /// <summary>
        /// The dictionary is emptied so that earlier results cannot keep AllPropertiesValid false.
        /// </summary>
        private void InitValidateDictonary()
        {
            ValidProperties.Clear();
        }

        /// <summary>
        /// Every WPF validation query runs through this indexer. It records whether the named
        /// property passed, recalculates AllPropertiesValid over all properties queried so far, and
        /// sends a message on each query. The dictionary therefore only holds properties the view
        /// has actually asked about.
        /// </summary>
        public string this[string name]
        {
            get 
            {
                string validationResult = null;

                // The rules in ValidationDetail are selected by the property name the binding asks
                // for.
                validationResult = ValidationDetail(name);

                if (string.IsNullOrEmpty(validationResult))
                {
                    // A passing property is recorded as true, so an earlier failure under the same
                    // name no longer counts.
                    ValidProperties[name] = true;
                }
                else
                {
                    ValidProperties[name] = false;
                }

                // The overall flag is recalculated over every recorded entry, not only the one
                // just queried.
                ValidateProperties();

                // The message is sent on every query, not only when the overall result changes, so
                // receivers must cope with many repeated notifications.
                WeakReferenceMessenger.Default.Send(new OnValidateGenerierteKorrekturMessage());

                // Null or empty means no error for the binding.
                return validationResult; 
            }
        }

        /// <summary>
        /// One failed entry makes the whole view invalid. An empty dictionary, as right after
        /// construction, counts as all valid.
        /// </summary>
        private void ValidateProperties()
        {
            // Stops at the first failed entry.
            foreach (bool b in ValidProperties.Values)
            {
                if (!b)
                {
                    AllPropertiesValid = false;
                    return;
                }
            }

            AllPropertiesValid = true;
        }

        /// <summary>
        /// Checks the rules for one property name and returns the first message that applies, or
        /// null. It is public, so calling it directly runs a rule without recording the result,
        /// unlike the indexer.
        /// </summary>
        public string ValidationDetail(string name)
        {
            string Ergebnis = null;

            #region Gültig

            #region 200 
            // Selecting 400 on both sides is rejected. The same check runs under both property
            // names, so the error appears on both fields.
            if (name == QSTSteuersatzBestimmungAbgerechnetIDPropertyName)
            {
                // Both IDs must be set. With the initial value 0 on either side, the rule does not
                // fire.
                if (QSTSteuersatzBestimmungAbgerechnetID != null && QSTSteuersatzBestimmungNeuID != null)
                {
                    if(QSTSteuersatzBestimmungAbgerechnetID == 400 && QSTSteuersatzBestimmungNeuID == 400)
                    {
                        // This message is a literal rather than a resource text.
                        return "Die Selektion für die Bestimmung des Steuersatzes für die Alten- und Neue-Werte macht keinen Sinn. ";
                    }
                }
            }

            if (name == QSTSteuersatzBestimmungNeuIDPropertyName)
            {
                if (QSTSteuersatzBestimmungAbgerechnetID != null && QSTSteuersatzBestimmungNeuID != null)
                {
                    if (QSTSteuersatzBestimmungAbgerechnetID == 400 && QSTSteuersatzBestimmungNeuID == 400)
                    {
                        return "Die Selektion für die Bestimmung des Steuersatzes für die Alten- und Neue-Werte macht keinen Sinn. ";
                    }
                }
            }
            #endregion
            #region Abgerechneter Prozentsatz
            
            if (name == QSTCodeAbgerechnetPropertyName)
            {
                // Settled fields are only required for correction type 20. For other types the
                // settled side is not validated here.
                if (QSTKorrekturTyp == 20 && SelectedQSTSteuersatzBestimmungAbgerechnet != null)
                {
                    // Only determinations that show the free code field require a code.
                    if (SelectedQSTSteuersatzBestimmungAbgerechnet.ID == 100 || SelectedQSTSteuersatzBestimmungAbgerechnet.ID == 110)
                    {
                        if (String.IsNullOrEmpty(QSTCodeAbgerechnet))
                        {
                            return AOResource.VAL_QST_Code_Muss;
                        }
                        else
                        {
                            // The third character of the code decides whether the church-tax
                            // defaults are checked. Codes shorter than three characters skip this
                            // check.
                            if (QSTCodeAbgerechnet.Length > 2 && QSTCodeAbgerechnet.Substring(2, 1) == "Y" && QSTKorrekturAbrechnungsPeriode != null)
                            {
                                // The church-tax defaults are looked up for the year of the
                                // settlement period and the canton. An inactive church tax rejects
                                // such a code.
                                MandantQSTKantonLandeskircheVorgabeWerte Landeskirche = AOUTools.GetQSTLandeskircheVorgabeWerte(QSTKorrekturAbrechnungsPeriode.AMAKJJahr, QSTKantonCDAbgerechnet);
                                // A missing defaults record does not reject the code. Only a
                                // record with church tax inactive does.
                                if (Landeskirche != null && Landeskirche.KirchensteuerAktiv == false)
                                {
                                    return AOResource.VAL_QST_Code_Kirchensteuer;
                                }
                            }
                        }
                    }
                }
            }

            // ID 300 requires an open category, again only for correction type 20.
            if (name == QSTOffeneKategorieAbgerechnetPropertyName)
            {
                if(QSTKorrekturTyp == 20 && SelectedQSTSteuersatzBestimmungAbgerechnet != null)
                {
                    if (SelectedQSTSteuersatzBestimmungAbgerechnet.ID == 300)
                    {
                        if (String.IsNullOrEmpty(QSTOffeneKategorieAbgerechnet))
                        {
                            return AOResource.VAL_QST_OffeneKategorie_Muss;
                        }
                    }
                }
            }

            // For type 20, every determination except 400 requires the canton, including a
            // fixed-code or open-category one.
            if (name == QSTKantonCDAbgerechnetPropertyName)
            {
                if(SelectedQSTSteuersatzBestimmungAbgerechnet != null)
                {
                    if (SelectedQSTSteuersatzBestimmungAbgerechnet.ID != 400 && QSTKorrekturTyp == 20)
                    {
                        if (String.IsNullOrEmpty(QSTKantonCDAbgerechnet))
                        {
                            return AOResource.VAL_QST_Kanton_Muss;
                        }
                    }
                }
            }

            // Same condition as the canton: for type 20, any determination except 400 requires the
            // wage.
            if (name == QSTLohnAbgerechnetPropertyName)
            {
                if(SelectedQSTSteuersatzBestimmungAbgerechnet != null)
                {
                    if (SelectedQSTSteuersatzBestimmungAbgerechnet.ID != 400 && QSTKorrekturTyp == 20)
                    {
                        if (QSTLohnAbgerechnet == null)
                        {
                            return AOResource.VAL_QST_LohnBetrag_Muss;
                        }
                    }
                }
            }

            // The rules for 100, 210 and 220 and the rule for 110 return different messages. IDs
            // 200 and 300 have no rate rule at all.
            if (name == QSTSteuersatzAbgerechnetPropertyName)
            {
                if(SelectedQSTSteuersatzBestimmungAbgerechnet != null)
                {
                    if (SelectedQSTSteuersatzBestimmungAbgerechnet.ID == 100 || SelectedQSTSteuersatzBestimmungAbgerechnet.ID == 210 || SelectedQSTSteuersatzBestimmungAbgerechnet.ID == 220)
                    {
                        // A missing rate only counts as an error while the rate field is visible.
                        // For 100, 210 and 220 it means no tariff entry was found, and for 110 the
                        // rate has to be entered.
                        if(QSTSteuersatzAbgerechnet == null && VisibilityQSTSteuersatzAbgerechnet == Visibility.Visible)
                        {
                            if(QSTKorrekturTyp == 20)
                            {
                                return AOResource.VAL_KeinEintrag_Quellensteuertarif_Tabelle_gefunden;
                            }
                        }
                    }
                    else
                    {
                        if (SelectedQSTSteuersatzBestimmungAbgerechnet.ID == 110)
                        {
                            if (QSTSteuersatzAbgerechnet == null && VisibilityQSTSteuersatzAbgerechnet == Visibility.Visible)
                            {
                                if (QSTKorrekturTyp == 20)
                                {
                                    return AOResource.VAL_QST_Steuersatz_Muss;
                                }
                            }
                        }
                    }
                }
            }

            // Unlike the other settled rules, this one has no correction-type condition. ID 100
            // with the flag false requires the value for every type.
            if (name == QSTSatzbestimmenderLohnAbgerechnetPropertyName)
            {
                if (SelectedQSTSteuersatzBestimmungAbgerechnet != null)
                {
                    if (SelectedQSTSteuersatzBestimmungAbgerechnet.ID == 100 && QSTLohnAbgerechnetIstGleichSatzbestimmend == false)
                    {
                        if (QSTSatzbestimmenderLohnAbgerechnet == null)
                        {
                            return AOResource.VAL_QST_SatzbestimmenderLohnBetrag_Muss;
                        }
                    }
                }
            }

            // The amount is required for type 20 with any determination except 400.
            if (name == QSTBetragAbgerechnetPropertyName)
            {
                if(SelectedQSTSteuersatzBestimmungAbgerechnet != null)
                {
                    if (SelectedQSTSteuersatzBestimmungAbgerechnet.ID != 400 && QSTKorrekturTyp == 20)
                    {
                        if (QSTBetragAbgerechnet == null)
                        {
                            return AOResource.VAL_QST_Betrag_Muss;
                        }
                    }
                }
            }
            #endregion
            #region Neuer Prozentsatz
            // The new side is validated without a correction-type condition, unlike the settled
            // side.
            if (name == QSTCodeNeuPropertyName && SelectedQSTSteuersatzBestimmungNeu != null)
            {
                // The same code rule as on the settled side, applied for every correction type.
                if (SelectedQSTSteuersatzBestimmungNeu.ID == 100 || SelectedQSTSteuersatzBestimmungNeu.ID == 110)
                {
                    if (String.IsNullOrEmpty(QSTCodeNeu))
                    {
                        return AOResource.VAL_QST_Code_Muss;
                    }
                    else
                    {
                        // The third character is tested against "Y" as on the settled side, but
                        // the defaults are looked up with the new canton code.
                        if (QSTCodeNeu.Length > 2 && QSTCodeNeu.Substring(2, 1) == "Y" && QSTKorrekturAbrechnungsPeriode != null)
                        {
                            MandantQSTKantonLandeskircheVorgabeWerte Landeskirche = AOUTools.GetQSTLandeskircheVorgabeWerte(QSTKorrekturAbrechnungsPeriode.AMAKJJahr, QSTKantonCDNeu);
                            if (Landeskirche != null && Landeskirche.KirchensteuerAktiv == false)
                            {
                                return AOResource.VAL_QST_Code_Kirchensteuer;
                            }
                        }
                    }
                }
            }

            // ID 300 requires the new open category, whatever the correction type.
            if (name == QSTOffeneKategorieNeuPropertyName)
            {
                if (SelectedQSTSteuersatzBestimmungNeu != null)
                {
                    if (SelectedQSTSteuersatzBestimmungNeu.ID == 300)
                    {
                        if (String.IsNullOrEmpty(QSTOffeneKategorieNeu))
                        {
                            return AOResource.VAL_QST_OffeneKategorie_Muss;
                        }
                    }
                }
            }

            // Any new determination except 400 requires the canton.
            if (name == QSTKantonCDNeuPropertyName)
            {
                if (SelectedQSTSteuersatzBestimmungNeu != null)
                {
                    if (SelectedQSTSteuersatzBestimmungNeu.ID != 400)
                    {
                        if (String.IsNullOrEmpty(QSTKantonCDNeu))
                        {
                            return AOResource.VAL_QST_Kanton_Muss;
                        }
                    }
                }
            }

            // Any new determination except 400 also requires the new wage.
            if (name == QSTLohnNeuPropertyName)
            {
                if (SelectedQSTSteuersatzBestimmungNeu != null)
                {
                    if (SelectedQSTSteuersatzBestimmungNeu.ID != 400)
                    {
                        if (QSTLohnNeu == null)
                        {
                            return AOResource.VAL_QST_LohnBetrag_Muss;
                        }
                    }
                }
            }

            // Required only while the new side needs a separate rate-determining wage.
            if (name == QSTSatzbestimmenderLohnNeuPropertyName)
            {
                if (SelectedQSTSteuersatzBestimmungNeu != null)
                {
                    if (SelectedQSTSteuersatzBestimmungNeu.ID == 100 && QSTLohnNeuIstGleichSatzbestimmend == false)
                    {
                        if (QSTSatzbestimmenderLohnNeu == null)
                        {
                            return AOResource.VAL_QST_SatzbestimmenderLohnBetrag_Muss;
                        }
                    }
                }
            }

            if (name == QSTSteuersatzNeuPropertyName)
            {
                if (SelectedQSTSteuersatzBestimmungNeu != null)
                {
                    if (SelectedQSTSteuersatzBestimmungNeu.ID == 100 || SelectedQSTSteuersatzBestimmungNeu.ID == 210 || SelectedQSTSteuersatzBestimmungNeu.ID == 220)
                    {
                        // This mirrors the settled side: the error depends on the field being
                        // visible.
                        if (QSTSteuersatzNeu == null && VisibilityQSTSteuersatzNeu == Visibility.Visible)
                        {
                            return AOResource.VAL_KeinEintrag_Quellensteuertarif_Tabelle_gefunden;
                        }
                    }
                    else
                    {
                        if (SelectedQSTSteuersatzBestimmungNeu.ID == 110)
                        {
                            if (QSTSteuersatzNeu == null && VisibilityQSTSteuersatzNeu == Visibility.Visible)
                            {
                                return AOResource.VAL_QST_Steuersatz_Muss;
                            }
                        }
                    }
                }
            }

            // Required for every new determination except 400.
            if (name == QSTBetragNeuPropertyName)
            {
                if (SelectedQSTSteuersatzBestimmungNeu != null)
                {
                    if (SelectedQSTSteuersatzBestimmungNeu.ID != 400)
                    {
                        if (QSTBetragNeu == null)
                        {
                            return AOResource.VAL_QST_Betrag_Muss;
                        }
                    }
                }
            }
            #endregion
            #region EMA-Grunde
            // The type and date rules apply only while the entry box is checked, and unchecking
            // also clears the values.
            if (name == QSTGrundEintrittTypIDPropertyName)
            {
                if(QSTGrundEintritt == true)
                {
                    // An ID of 0 counts as no entry reason selected.
                    if (QSTGrundEintrittTypID == null || QSTGrundEintrittTypID == 0)
                    {
                        return AOResource.VAL_QSTEintrittsgrund_Muss;
                    }
                }
            }

            if (name == QSTGrundEintrittGueltigAbPropertyName)
            {
                if (QSTGrundEintritt == true)
                {
                    if (QSTGrundEintrittGueltigAb == null)
                    {
                        return AOResource.VAL_GueltigAbDatum_Muss;
                    }
                    else
                    {
                        // The date must pass AOUValidate.IsDateGreaterThan, and its message is
                        // shown unchanged.
                        AALStrukTest ErgebnisTest = AOUValidate.IsDateGreaterThan((DateTime)QSTGrundEintrittGueltigAb);
                        // The test result carries its own message, which is returned instead of a
                        // resource text.
                        if (ErgebnisTest.Flag == false)
                        {
                            return ErgebnisTest.Message;
                        }
                    }
                }
            }

            if (name == QSTGrundAustrittTypIDPropertyName)
            {
                if (QSTGrundAustritt == true)
                {
                    // An ID of 0 counts as no exit reason selected.
                    if (QSTGrundAustrittTypID == null || QSTGrundAustrittTypID == 0)
                    {
                        return AOResource.VAL_QSTAustrittsgrund_Muss;
                    }
                }
            }

            // Exit dates follow the same two checks as entry dates: the date must be present and
            // must pass AOUValidate.IsDateGreaterThan.
            if (name == QSTGrundAustrittGueltigAbPropertyName)
            {
                if (QSTGrundAustritt == true)
                {
                    if (QSTGrundAustrittGueltigAb == null)
                    {
                        return AOResource.VAL_GueltigAbDatum_Muss;
                    }
                    else
                    {
                        AALStrukTest ErgebnisTest = AOUValidate.IsDateGreaterThan((DateTime)QSTGrundAustrittGueltigAb);
                        if (ErgebnisTest.Flag == false)
                        {
                            return ErgebnisTest.Message;
                        }
                    }
                }
            }

            // The remaining reasons have only a date, and each uses the same two checks while its
            // box is checked.
            if (name == QSTGrundZivilstandGueltigAbPropertyName)
            {
                if (QSTGrundZivilstand == true)
                {
                    if (QSTGrundZivilstandGueltigAb == null)
                    {
                        return AOResource.VAL_GueltigAbDatum_Muss;
                    }
                    else
                    {
                        AALStrukTest ErgebnisTest = AOUValidate.IsDateGreaterThan((DateTime)QSTGrundZivilstandGueltigAb);
                        if (ErgebnisTest.Flag == false)
                        {
                            return ErgebnisTest.Message;
                        }
                    }
                }
            }

            if (name == QSTGrundArbeitPartnerGueltigAbPropertyName)
            {
                if (QSTGrundArbeitPartner == true)
                {
                    if (QSTGrundArbeitPartnerGueltigAb == null)
                    {
                        return AOResource.VAL_GueltigAbDatum_Muss;
                    }
                    else
                    {
                        AALStrukTest ErgebnisTest = AOUValidate.IsDateGreaterThan((DateTime)QSTGrundArbeitPartnerGueltigAb);
                        if (ErgebnisTest.Flag == false)
                        {
                            return ErgebnisTest.Message;
                        }
                    }
                }
            }

            if (name == QSTGrundArbeitPartnerItalienGueltigAbPropertyName)
            {
                if (QSTGrundArbeitPartnerItalien == true)
                {
                    if (QSTGrundArbeitPartnerItalienGueltigAb == null)
                    {
                        return AOResource.VAL_GueltigAbDatum_Muss;
                    }
                    else
                    {
                        AALStrukTest ErgebnisTest = AOUValidate.IsDateGreaterThan((DateTime)QSTGrundArbeitPartnerItalienGueltigAb);
                        if (ErgebnisTest.Flag == false)
                        {
                            return ErgebnisTest.Message;
                        }
                    }
                }
            }

            if (name == QSTGrundNebenerwerbGueltigAbPropertyName)
            {
                if (QSTGrundNebenerwerb == true)
                {
                    if (QSTGrundNebenerwerbGueltigAb == null)
                    {
                        return AOResource.VAL_GueltigAbDatum_Muss;
                    }
                    else
                    {
                        AALStrukTest ErgebnisTest = AOUValidate.IsDateGreaterThan((DateTime)QSTGrundNebenerwerbGueltigAb);
                        if (ErgebnisTest.Flag == false)
                        {
                            return ErgebnisTest.Message;
                        }
                    }
                }
            }

            if (name == QSTGrundWohnadresseGueltigAbPropertyName)
            {
                if (QSTGrundWohnadresse == true)
                {
                    if (QSTGrundWohnadresseGueltigAb == null)
                    {
                        return AOResource.VAL_GueltigAbDatum_Muss;
                    }
                    else
                    {
                        AALStrukTest ErgebnisTest = AOUValidate.IsDateGreaterThan((DateTime)QSTGrundWohnadresseGueltigAb);
                        if (ErgebnisTest.Flag == false)
                        {
                            return ErgebnisTest.Message;
                        }
                    }
                }
            }

            if (name == QSTGrundKinderabzugGueltigAbPropertyName)
            {
                if (QSTGrundKinderabzug == true)
                {
                    if (QSTGrundKinderabzugGueltigAb == null)
                    {
                        return AOResource.VAL_GueltigAbDatum_Muss;
                    }
                    else
                    {
                        AALStrukTest ErgebnisTest = AOUValidate.IsDateGreaterThan((DateTime)QSTGrundKinderabzugGueltigAb);
                        if (ErgebnisTest.Flag == false)
                        {
                            return ErgebnisTest.Message;
                        }
                    }
                }
            }

            if (name == QSTGrundKirchensteuerGueltigAbPropertyName)
            {
                if (QSTGrundKirchensteuer == true)
                {
                    if (QSTGrundKirchensteuerGueltigAb == null)
                    {
                        return AOResource.VAL_GueltigAbDatum_Muss;
                    }
                    else
                    {
                        AALStrukTest ErgebnisTest = AOUValidate.IsDateGreaterThan((DateTime)QSTGrundKirchensteuerGueltigAb);
                        if (ErgebnisTest.Flag == false)
                        {
                            return ErgebnisTest.Message;
                        }
                    }
                }
            }

            if (name == QSTGrundBeschaeftigungsGradGueltigAbPropertyName)
            {
                if (QSTGrundBeschaeftigungsGrad == true)
                {
                    if (QSTGrundBeschaeftigungsGradGueltigAb == null)
                    {
                        return AOResource.VAL_GueltigAbDatum_Muss;
                    }
                    else
                    {
                        AALStrukTest ErgebnisTest = AOUValidate.IsDateGreaterThan((DateTime)QSTGrundBeschaeftigungsGradGueltigAb);
                        if (ErgebnisTest.Flag == false)
                        {
                            return ErgebnisTest.Message;
                        }
                    }
                }
            }

            // This is the last reason rule. A name that matches none of the blocks falls through
            // to the null result.
            if (name == QSTGrundAndereGueltigAbPropertyName)
            {
                if (QSTGrundAndere == true)
                {
                    if (QSTGrundAndereGueltigAb == null)
                    {
                        return AOResource.VAL_GueltigAbDatum_Muss;
                    }
                    else
                    {
                        AALStrukTest ErgebnisTest = AOUValidate.IsDateGreaterThan((DateTime)QSTGrundAndereGueltigAb);
                        if (ErgebnisTest.Flag == false)
                        {
                            return ErgebnisTest.Message;
                        }
                    }
                }
            }
            #endregion
            #endregion

            // Ergebnis stays null here, so a property with no rule is always treated as valid.
            return Ergebnis;
        }

        #endregion
    }
}
