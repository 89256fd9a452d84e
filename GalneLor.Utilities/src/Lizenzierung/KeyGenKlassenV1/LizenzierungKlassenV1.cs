/*
 * Holds display state for a license and for a machine in a WPF view. LizenzDisplay keeps the raw
 * license and machine records next to bindable fields. Each field backed by a private member
 * raises PropertyChanged through ObservableRecipient only when the new value differs, using a
 * constant that holds the property's name. The remaining auto-properties change silently. Button
 * visibilities start Collapsed, module flags false and counts 0. MaschineDisplay only wraps a
 * machine record and raises no notifications of its own.
 */
using GalneLor.Global;
using GalneLor.Utilities.Lizenzierung.KeyGenKlassenV1.NSLizenz;
using GalneLor.Utilities.Lizenzierung.KeyGenKlassenV1.NSLizenzPage;
using GalneLor.Utilities.Lizenzierung.KeyGenKlassenV1.NSMaschinePage;
using GalneLor.Utilities.Lizenzierung.KeyGenKlassenV1.NSValidateKeyMeta;
using CommunityToolkit.Mvvm.ComponentModel;
using System;
using System.Data.Common;
using System.Windows;
using System.Windows.Media;

namespace GalneLor.Utilities.Lizenzierung.KeyGenKlassenV1;

public class LizenzDisplay : ObservableRecipient
{
    /// <summary>
    /// Each constant spells the name of the property whose setter uses it, and OnPropertyChanged
    /// passes that string to listeners. Renaming a property without changing its constant therefore
    /// leaves bindings on the new name unrefreshed.
    /// </summary>
    public const string MaschineBezeichnungPropertyName                 = "MaschineBezeichnung"                 ;
    public const string MaschineErstellDatumPropertyName                = "MaschineErstellDatum"                ;
    public const string ModulLohnAktivPropertyName                      = "ModulLohnAktiv"                      ;
    public const string ModulBuchhaltungAktivPropertyName               = "ModulBuchhaltungAktiv"               ;
    public const string ModulDebitorenAktivPropertyName                 = "ModulDebitorenAktiv"                 ;
    public const string ModulKreditorenAktivPropertyName                = "ModulKreditorenAktiv"                ;
    public const string ModulFakturierungAktivPropertyName              = "ModulFakturierungAktiv"              ;
    public const string ModulKontenabgleichAktivPropertyName            = "ModulKontenabgleichAktiv"            ;
    public const string ModulScanAktivPropertyName                      = "ModulScanAktiv"                      ;
    public const string AnzMaschinenPropertyName                        = "AnzMaschinen"                        ;
    public const string AnzMaxMaschinenPropertyName                     = "AnzMaxMaschinen"                     ;
    public const string VisibiltyButtonComputerVerwaltenPropertyName    = "VisibiltyButtonComputerVerwalten"    ;
    public const string VisibiltyButtonComputerAktivierenPropertyName   = "VisibiltyButtonComputerAktivieren"   ;
    public const string VisibiltyButtonLizenzUebertragenPropertyName    = "VisibiltyButtonLizenzUebertragen"    ;
    public const string VisibiltyButtonBezeichnungAnpassenPropertyName  = "VisibiltyButtonBezeichnungAnpassen"  ;
    public const string VisibiltyButtonComputerDeaktivierenPropertyName = "VisibiltyButtonComputerDeaktivieren" ;
    public const string VisibiltyButtonKopieZwischenablagePropertyName  = "VisibiltyButtonKopieZwischenablage"  ;

    /// <summary>
    /// Backing fields for the notifying properties. Their initial values equal what the constructor
    /// assigns, so those assignments meet the equality check and raise no notification.
    /// </summary>
    private string      _maschineBezeichnung                    = string.Empty          ;
    private DateTime?   _maschineErstellDatum                                           ;
    private bool        _modulLohnAktiv                                                 ;
    private bool        _modulBuchhaltungAktiv                                          ;
    private bool        _modulDebitorenAktiv                                            ;
    private bool        _modulKreditorenAktiv                                           ;
    private bool        _modulFakturierungAktiv                                         ;
    private bool        _modulKontenabgleichAktiv                                       ;
    private bool        _modulScanAktiv                                                 ;
    private long        _anzMaschinen                                                   ;
    private long        _anzMaxMaschinen                                                ;
    /// <summary>
    /// Collapsed must be set here because the default value of the WPF Visibility enum is Visible.
    /// Without these initialisers the constructor's six Collapsed assignments would differ from the
    /// fields and each would raise a change notification.
    /// </summary>
    private Visibility  _visibiltyButtonComputerVerwalten       = Visibility.Collapsed  ;
    private Visibility  _visibiltyButtonComputerAktivieren      = Visibility.Collapsed  ;
    private Visibility  _visibiltyButtonLizenzUebertragen       = Visibility.Collapsed  ;
    private Visibility  _visibiltyButtonBezeichnungAnpassen     = Visibility.Collapsed  ;
    private Visibility  _visibiltyButtonComputerDeaktivieren    = Visibility.Collapsed  ;
    private Visibility  _visibiltyButtonKopieZwischenablage     = Visibility.Collapsed  ;

    /// <summary>
    /// Assigns through the properties. For example, MaschineErstellDatum = null meets a backing
    /// field that is already null; the lifted == returns true, and the setter returns before
    /// OnPropertyChanged. The flags, counts and visibilities behave the same way, so construction
    /// raises no notifications.
    /// </summary>
    public LizenzDisplay()
    {
        BildStatus                      = null                                  ;
        StatusTooltip                   = string.Empty                          ;
        LizenzData                      = null                                  ;
        MaschineData                    = null                                  ;
        MaschineBezeichnung             = string.Empty                          ;
        MaschineErstellDatum            = null                                  ;
        ModulLohnAktiv                  = false                                 ;
        ModulBuchhaltungAktiv           = false                                 ;
        ModulDebitorenAktiv             = false                                 ;
        ModulKreditorenAktiv            = false                                 ;
        ModulFakturierungAktiv          = false                                 ;
        ModulKontenabgleichAktiv        = false                                 ;
        ModulScanAktiv                  = false                                 ;
        AnzMaschinen                    = 0                                     ;
        AnzMaxMaschinen                 = 0                                     ;
        AnzLizenzierteMaschinen         = string.Empty                          ;
        VisibiltyButtonComputerVerwalten    = Visibility.Collapsed              ;
        VisibiltyButtonComputerAktivieren   = Visibility.Collapsed              ;
        VisibiltyButtonLizenzUebertragen    = Visibility.Collapsed              ;
        VisibiltyButtonBezeichnungAnpassen  = Visibility.Collapsed              ;
        VisibiltyButtonComputerDeaktivieren = Visibility.Collapsed              ;
        VisibiltyButtonKopieZwischenablage  = Visibility.Collapsed              ;
    }

    /// <summary>
    /// These four are plain auto-properties: setting them raises no PropertyChanged, so a view that
    /// has already read them is not refreshed by this class.
    /// </summary>
    public ImageSource          ? BildStatus                            { get; set; }
    public string                   StatusTooltip                       { get; set; }
    public KGLizenzData     ? LizenzData                          { get; set; }
    public KGMaschineData   ? MaschineData                        { get; set; }

    /// <summary>
    /// Pattern for the notifying setters: compare with the backing field, return if equal,
    /// otherwise store and raise PropertyChanged with the matching name constant. Strings compare
    /// by value, so assigning an equal but distinct string object raises nothing.
    /// </summary>
    public string   MaschineBezeichnung             { get => _maschineBezeichnung               ; set { if (_maschineBezeichnung == value) return; _maschineBezeichnung = value; OnPropertyChanged(MaschineBezeichnungPropertyName); } }
    /// <summary>
    /// For DateTime? two nulls compare equal and null against a date compares unequal, so clearing
    /// a set date raises one notification and clearing it again raises none.
    /// </summary>
    public DateTime?   MaschineErstellDatum            { get => _maschineErstellDatum              ; set { if (_maschineErstellDatum == value) return; _maschineErstellDatum = value; OnPropertyChanged(MaschineErstellDatumPropertyName); } }
    /// <summary>
    /// The seven module flags are independent; setting one never changes another, and each raises
    /// its own notification only when its value flips.
    /// </summary>
    public bool     ModulLohnAktiv                  { get => _modulLohnAktiv                    ; set { if (_modulLohnAktiv == value) return; _modulLohnAktiv = value; OnPropertyChanged(ModulLohnAktivPropertyName); } }
    public bool     ModulBuchhaltungAktiv           { get => _modulBuchhaltungAktiv             ; set { if (_modulBuchhaltungAktiv == value) return; _modulBuchhaltungAktiv = value; OnPropertyChanged(ModulBuchhaltungAktivPropertyName); } }
    public bool     ModulDebitorenAktiv             { get => _modulDebitorenAktiv               ; set { if (_modulDebitorenAktiv == value) return; _modulDebitorenAktiv = value; OnPropertyChanged(ModulDebitorenAktivPropertyName); } }
    public bool     ModulKreditorenAktiv            { get => _modulKreditorenAktiv              ; set { if (_modulKreditorenAktiv == value) return; _modulKreditorenAktiv = value; OnPropertyChanged(ModulKreditorenAktivPropertyName); } }
    public bool     ModulFakturierungAktiv          { get => _modulFakturierungAktiv            ; set { if (_modulFakturierungAktiv == value) return; _modulFakturierungAktiv = value; OnPropertyChanged(ModulFakturierungAktivPropertyName); } }
    public bool     ModulKontenabgleichAktiv        { get => _modulKontenabgleichAktiv          ; set { if (_modulKontenabgleichAktiv == value) return; _modulKontenabgleichAktiv = value; OnPropertyChanged(ModulKontenabgleichAktivPropertyName); } }
    public bool     ModulScanAktiv                  { get => _modulScanAktiv                    ; set { if (_modulScanAktiv == value) return; _modulScanAktiv = value; OnPropertyChanged(ModulScanAktivPropertyName); } }
    /// <summary>
    /// A plain string without notification. It is not computed from AnzMaschinen or AnzMaxMaschinen
    /// here, so this class does not keep it in step with the two counts.
    /// </summary>
    public string   AnzLizenzierteMaschinen         { get; set; }
    /// <summary>
    /// The counts are long values. The setter only compares and stores, so no range is enforced
    /// here, such as non-negative values or AnzMaschinen not exceeding AnzMaxMaschinen.
    /// </summary>
    public long     AnzMaschinen                    { get => _anzMaschinen                      ; set { if (_anzMaschinen == value) return; _anzMaschinen = value; OnPropertyChanged(AnzMaschinenPropertyName); } }
    public long     AnzMaxMaschinen                 { get => _anzMaxMaschinen                   ; set { if (_anzMaxMaschinen == value) return; _anzMaxMaschinen = value; OnPropertyChanged(AnzMaxMaschinenPropertyName); } }
    /// <summary>
    /// Each button visibility is independent. This class derives none of them from the counts, the
    /// flags or each other, so every one must be set explicitly to change what the view shows.
    /// </summary>
    public Visibility VisibiltyButtonComputerVerwalten    { get => _visibiltyButtonComputerVerwalten      ; set { if (_visibiltyButtonComputerVerwalten == value) return; _visibiltyButtonComputerVerwalten = value; OnPropertyChanged(VisibiltyButtonComputerVerwaltenPropertyName); } }
    public Visibility VisibiltyButtonComputerAktivieren   { get => _visibiltyButtonComputerAktivieren     ; set { if (_visibiltyButtonComputerAktivieren == value) return; _visibiltyButtonComputerAktivieren = value; OnPropertyChanged(VisibiltyButtonComputerAktivierenPropertyName); } }
    public Visibility VisibiltyButtonLizenzUebertragen    { get => _visibiltyButtonLizenzUebertragen      ; set { if (_visibiltyButtonLizenzUebertragen == value) return; _visibiltyButtonLizenzUebertragen = value; OnPropertyChanged(VisibiltyButtonLizenzUebertragenPropertyName); } }
    public Visibility VisibiltyButtonBezeichnungAnpassen  { get => _visibiltyButtonBezeichnungAnpassen    ; set { if (_visibiltyButtonBezeichnungAnpassen == value) return; _visibiltyButtonBezeichnungAnpassen = value; OnPropertyChanged(VisibiltyButtonBezeichnungAnpassenPropertyName); } }
    public Visibility VisibiltyButtonComputerDeaktivieren { get => _visibiltyButtonComputerDeaktivieren   ; set { if (_visibiltyButtonComputerDeaktivieren == value) return; _visibiltyButtonComputerDeaktivieren = value; OnPropertyChanged(VisibiltyButtonComputerDeaktivierenPropertyName); } }
    public Visibility VisibiltyButtonKopieZwischenablage  { get => _visibiltyButtonKopieZwischenablage    ; set { if (_visibiltyButtonKopieZwischenablage == value) return; _visibiltyButtonKopieZwischenablage = value; OnPropertyChanged(VisibiltyButtonKopieZwischenablagePropertyName); } }
}

/// <summary>
/// Carries only a machine record. Because MaschineData is an auto-property, replacing it raises no
/// PropertyChanged even though the class derives from ObservableRecipient.
/// </summary>
public class MaschineDisplay : ObservableRecipient
{
    public MaschineDisplay()
    {
        MaschineData                    = null                                  ;
    }
    public KGMaschineData   ? MaschineData                        { get; set; }
}
