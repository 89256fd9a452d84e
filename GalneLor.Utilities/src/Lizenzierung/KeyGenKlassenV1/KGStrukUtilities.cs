/*
 * Declares plain data carriers for license and machine requests. The input classes gather the
 * arguments for one call, such as product, token, license data, policy, user and machine ids,
 * machine attributes or registration details. The result classes pair their payload with an
 * AALStrukError. No class holds logic beyond its constructor. Each constructor sets every payload
 * to null, false, 0 or string.Empty. Where a class has an error field, its constructor creates a
 * new AALStrukError, so a fresh result never has a null StrukError. A caller filling a result must
 * set the payload itself.
 */
using GalneLor.Global ;
using GalneLor.Utilities.Lizenzierung.KeyGenKlassenV1.NSLizenz;
using GalneLor.Utilities.Lizenzierung.KeyGenKlassenV1.NSLizenzPage;
using GalneLor.Utilities.Lizenzierung.KeyGenKlassenV1.NSMaschinePage;
using GalneLor.Utilities.Lizenzierung.KeyGenKlassenV1.NSToken;
using GalneLor.Utilities.Lizenzierung.KeyGenKlassenV1.NSUser;
using GalneLor.Utilities.Lizenzierung.KeyGenKlassenV1.NSValidateKeyMeta;
using CommunityToolkit.Mvvm.ComponentModel;
using System.Windows;
using static Azure.Core.HttpHeader;
using static System.Net.Mime.MediaTypeNames;

namespace GalneLor.Utilities.Lizenzierung.KeyGenKlassenV1;

/// <summary>
/// Pairs a module name with a flag; a new instance reads as an empty name with the flag false,
/// never as a null name.
/// </summary>
public class KGStrukModulBestellen
{
    public KGStrukModulBestellen()
    {
        Modul       = string.Empty  ;
        Bestellen   = false         ;
    }

    public  string  Modul       { get; set; }
    public  bool    Bestellen   { get; set; }
}

/// <summary>
/// Token result: UserToken stays null until it is set, while StrukError is created at once, so it
/// can be inspected without a null check even on a result nobody filled.
/// </summary>
public class KGStrukToken
{
    public KGStrukToken()
    {
        UserToken       = null                  ;

        StrukError      = new AALStrukError();
    }

    public  KGToken?        UserToken   { get; set; }
    public  AALStrukError   StrukError  { get; set; }
}

/// <summary>
/// Same shape as the token result, with a user as the payload: the user stays null, and the error
/// object exists from the start.
/// </summary>
public class KGStrukUser
{
    public KGStrukUser()
    {
        User        = null                  ;

        StrukError  = new AALStrukError();
    }

    public  KGUser?         User        { get; set; }
    public  AALStrukError   StrukError  { get; set; }
}

/// <summary>
/// Input for creating a license. Every id, the token and the metadata start as null, so a caller
/// must set each one it needs. A nullable Guid left null is distinct from Guid.Empty. LizenzName
/// starts empty rather than null, so it can be read without a null check.
/// </summary>
public class KGStrukINCreateLizenz
{
    public KGStrukINCreateLizenz()
    {
        ProductID           = null          ;
        UserToken           = null          ;
        MetadatenLizenz     = null          ;
        LizenzName          = string.Empty  ;
        PolicyID            = null          ;
        UserID              = null          ;
    }

    public  Guid?       ProductID       { get; set; }
    public  KGToken?    UserToken       { get; set; }
    public  Metadata?   MetadatenLizenz { get; set; }
    public  string      LizenzName      { get; set; }
    public  Guid?       PolicyID        { get; set; }
    public  Guid?       UserID          { get; set; }

}

/// <summary>
/// Key validation result with two nullable payloads, a license type and a text. The type starts at
/// EnumLizenzTyp.NichtDefiniert and the text starts empty, so a fresh instance carries a defined
/// enum value and a non-null string even when nothing was filled in.
/// </summary>
public class KGStrukValidateKeyOUT
{
    public KGStrukValidateKeyOUT()
    {
        ValidateKeyMeta = null                          ;
        Lizenz          = null                          ;
        LizenzTyp       = EnumLizenzTyp.NichtDefiniert  ;
        LizenzText      = string.Empty                  ;

        StrukError      = new AALStrukError();
    }

    public  KGValidateKeyMeta?  ValidateKeyMeta     { get; set; }
    public  KGLizenz?           Lizenz              { get; set; }
    public  EnumLizenzTyp       LizenzTyp           { get; set; }
    public  string              LizenzText          { get; set; }
    public  AALStrukError       StrukError          { get; set; }
}

/// <summary>
/// Single-license result: the license is null until set, next to an error object that always exists
/// after construction.
/// </summary>
public class KGStrukLizenz
{
    public KGStrukLizenz()
    {
        Lizenz          = null   ;

        StrukError      = new AALStrukError();
    }

    public  KGLizenz?       Lizenz          { get; set; }
    public  AALStrukError   StrukError      { get; set; }
}

/// <summary>
/// Keeps the page wrapper and a separate list of entries; both start null, so an unfilled result
/// and an empty page can only be told apart if ListLizenz is set to an empty list.
/// </summary>
public class KGStrukListLizenzPage
{
    public KGStrukListLizenzPage()
    {
        LizenzenPage    = null           ;
        ListLizenz      = null           ;

        StrukError      = new AALStrukError();
    }

    public  KGLizenzenPage?     LizenzenPage    { get; set; }
    public  List<KGLizenzData>? ListLizenz      { get; set; }
    public  AALStrukError       StrukError      { get; set; }
}

public class KGStrukListLizenz
{
    public KGStrukListLizenz()
    {
        ListLizenz      = null               ;

        StrukError      = new AALStrukError();
    }

    public  KGLizenzen?     ListLizenz      { get; set; }
    public  AALStrukError   StrukError      { get; set; }
}

//-- Struk für Aktivierung einer Maschine
//--
public class KGStrukINActivateMaschine
{
    public KGStrukINActivateMaschine()
    {
        ProductID           = null          ;
        UserToken           = null          ;
        LizenzData          = null          ;
        AttributesMaschine  = null;
    }

    public  Guid?           ProductID           { get; set; }
    public  KGToken?        UserToken           { get; set; }
    public  KGLizenzData?   LizenzData          { get; set; }
    /// <summary>
    /// Attributes is qualified with NSMaschine because that namespace is not among the using
    /// directives of this file.
    /// </summary>
    public  NSMaschine.Attributes?     AttributesMaschine  { get; set; }
}

/// <summary>
/// Deactivation input takes a machine record instead of the license data and attributes used for
/// activation; all three fields start null.
/// </summary>
public class KGStrukINDeactivateMaschine
{
    public KGStrukINDeactivateMaschine()
    {
        ProductID           = null          ;
        UserToken           = null          ;
        MaschineData        = null          ;
    }

    public  Guid?               ProductID           { get; set; }
    public  KGToken?            UserToken           { get; set; }
    public  KGMaschineData?     MaschineData        { get; set; }
}

/// <summary>
/// Single-machine result: Maschine is null until set, and StrukError is created in the constructor.
/// </summary>
public class KGStrukMaschine
{
    public KGStrukMaschine()
    {
        Maschine        = null               ;

        StrukError      = new AALStrukError();
    }

    public  KGMaschine?     Maschine        { get; set; }
    public  AALStrukError   StrukError      { get; set; }
}

/// <summary>
/// Same layout as the license page result: a nullable page wrapper, a nullable list of machine
/// records and an error object.
/// </summary>
public class KGStrukListMaschinePage
{
    public KGStrukListMaschinePage()
    {
        MaschinenPage   = null   ;
        ListMaschine    = null   ;

        StrukError      = new AALStrukError();
    }

    public  KGMaschinenPage?        MaschinenPage   { get; set; }
    public  List<KGMaschineData>?   ListMaschine    { get; set; }
    public  AALStrukError           StrukError      { get; set; }
}

public class KGStrukListMaschine
{
    public KGStrukListMaschine()
    {
        ListMaschine    = null   ;

        StrukError      = new AALStrukError();
    }

    public  KGMaschinen?    ListMaschine    { get; set; }
    public  AALStrukError   StrukError      { get; set; }
}
//--
//-- Struk für Aktivierung einer Maschine



public class KGLStrukINListMaschine
{
    /// <summary>
    /// List filter input. Token and the three ids start null, PageNumber starts at 0 as a long, and
    /// the fingerprint may stay null while Modul starts as an empty string.
    /// </summary>
    public KGLStrukINListMaschine()
    {
        UserToken               = null          ;
        PolicyID                = null          ;
        LicenseID               = null          ;
        UserID                  = null          ;
        PageNumber              = 0             ;
        MaschinenFingerprint    = null          ;
        Modul                   = string.Empty  ;
    }

    public KGToken? UserToken               { get; set; }
    public Guid?    PolicyID                { get; set; }
    public Guid?    LicenseID               { get; set; }
    public Guid?    UserID                  { get; set; }
    public long     PageNumber              { get; set; }
    public string?  MaschinenFingerprint    { get; set; }
    public string   Modul                   { get; set; }
}

/// <summary>
/// Result of a machine list query: besides the error object it carries only a flag, which starts
/// false.
/// </summary>
public class KGLStrukOUTListMaschine
{
    public KGLStrukOUTListMaschine()
    {
        StrukError                  = new AALStrukError();
        MaschineBereitsVorhanden    = false;
    }

    public AALStrukError    StrukError                  { get; set; }
    public bool             MaschineBereitsVorhanden    { get; set; }
}

/// <summary>
/// Registration details as eleven strings, each set to string.Empty in the constructor, so none is
/// null on a new instance; the class checks none of them.
/// </summary>
public class KGRegistrierungUser
{
    public KGRegistrierungUser()
    {
        RegUserFirmenname               = string.Empty          ;
        RegUserName                     = string.Empty          ;
        RegUserVorname                  = string.Empty          ;
        RegUserStrasse                  = string.Empty          ;
        RegUserLandCD                   = string.Empty          ;
        RegUserOrdnungsNrPlz            = string.Empty          ;
        RegUserPlz                      = string.Empty          ;
        RegUserOrt                      = string.Empty          ;
        RegUserTelefonNr                = string.Empty          ;
        RegUserEMail                    = string.Empty          ;
        RegUserPasswort                 = string.Empty          ;
    }

    public  string  RegUserFirmenname                               { get; set; }
    public  string  RegUserName                                     { get; set; }
    public  string  RegUserVorname                                  { get; set; }
    public  string  RegUserStrasse                                  { get; set; }
    public  string  RegUserLandCD                                   { get; set; }
    public  string  RegUserOrdnungsNrPlz                            { get; set; }
    public  string  RegUserPlz                                      { get; set; }
    public  string  RegUserOrt                                      { get; set; }
    public  string  RegUserTelefonNr                                { get; set; }
    public  string  RegUserEMail                                    { get; set; }
    public  string  RegUserPasswort                                 { get; set; }
}

/// <summary>
/// Registration result: both the user and its token start null and are set independently, next to
/// an error object created in the constructor.
/// </summary>
public class KGLStrukOUTRegistrierung
{
    public KGLStrukOUTRegistrierung()
    {
        User            = null                      ;
        UserToken       = null                      ;
        StrukError      = new AALStrukError();
    }

    public KGUser?          User        { get; set; }
    public KGToken?         UserToken   { get; set; }
    public AALStrukError    StrukError  { get; set; }
}
