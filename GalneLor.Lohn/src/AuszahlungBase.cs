/*
 * Holds the shared, change-notifying state of a payout tree node: an ID, a label, an image, an
 * information text and two visibility flags. AuszahlungLevel1 and AuszahlungLevel2 both reuse it.
 * Each setter stores the new value and raises PropertyChanged under its constant name, but skips
 * the event when the value is equal.
 */
using System.Windows.Media.Imaging;
using CommunityToolkit.Mvvm.ComponentModel;

namespace GalneLor.Lohn;

public class AuszahlungBase : ObservableRecipient
{
    /// <summary>
    /// Property KeyID
    /// </summary>
    public const string KeyIDPropertyName = "KeyID";
    private long _keyID;
    public long KeyID
    {
        get => _keyID;
        set
        {
            // Equal values return early and fire no event: setting KeyID from 5 to 5 raises
            // nothing, while 5 to 6 raises one event.
            if (_keyID == value)
            {
                return;
            }

            _keyID = value;
            // The constant must match the property name exactly, because bindings match on this
            // string. Renaming the property without the constant leaves bound views stale.
            OnPropertyChanged(KeyIDPropertyName);
        }
    }

    public const string NodeBezeichnungPropertyName = "NodeBezeichnung";
    private string _nodeBezeichnung = string.Empty;
    public string NodeBezeichnung
    {
        get => _nodeBezeichnung;
        set
        {
            // String == compares contents, so an equal text from a different instance raises no
            // event.
            if (_nodeBezeichnung == value)
            {
                return;
            }

            _nodeBezeichnung = value;
            OnPropertyChanged(NodeBezeichnungPropertyName);
        }
    }

    public const string NodeBitmapImagePropertyName = "NodeBitmapImage";
    /// <summary>
    /// Has no initializer, so it stays null until set, unlike the string fields.
    /// </summary>
    private BitmapImage _nodeBitmapImage;
    public BitmapImage NodeBitmapImage
    {
        get => _nodeBitmapImage;
        set
        {
            // BitmapImage has no overloaded ==, so this compares references: a new instance loaded
            // from the same source still notifies.
            if (_nodeBitmapImage == value)
            {
                return;
            }

            _nodeBitmapImage = value;
            OnPropertyChanged(NodeBitmapImagePropertyName);
        }
    }

    public const string VisibilityButtonZahlungsfreigabeWiderrufenPropertyName = "VisibilityButtonZahlungsfreigabeWiderrufen";
    private bool _visibilityButtonZahlungsfreigabeWiderrufen;
    public bool VisibilityButtonZahlungsfreigabeWiderrufen
    {
        get => _visibilityButtonZahlungsfreigabeWiderrufen;
        set
        {
            if (_visibilityButtonZahlungsfreigabeWiderrufen == value)
            {
                return;
            }

            _visibilityButtonZahlungsfreigabeWiderrufen = value;
            OnPropertyChanged(VisibilityButtonZahlungsfreigabeWiderrufenPropertyName);
        }
    }

    public const string Level1InformationsTextPropertyName = "Level1InformationsText";
    private string _level1InformationsText = string.Empty;
    public string Level1InformationsText
    {
        get => _level1InformationsText;
        set
        {
            if (_level1InformationsText == value)
            {
                return;
            }

            _level1InformationsText = value;
            OnPropertyChanged(Level1InformationsTextPropertyName);
        }
    }

    public const string VisibilityLevel1InformationsTextPropertyName = "VisibilityLevel1InformationsText";
    /// <summary>
    /// Starts false, like the button flag above.
    /// </summary>
    private bool _visibilityLevel1InformationsText;
    public bool VisibilityLevel1InformationsText
    {
        get => _visibilityLevel1InformationsText;
        set
        {
            if (_visibilityLevel1InformationsText == value)
            {
                return;
            }

            _visibilityLevel1InformationsText = value;
            OnPropertyChanged(VisibilityLevel1InformationsTextPropertyName);
        }
    }
}
