using GalneLor.Utilities.Lizenzierung.KeyGenKlassenV1;
using GalneLor.Utilities.Lizenzierung.KeyGenKlassenV1.NSUser;

namespace GalneLor.Utilities.Lizenzierung;

/// <summary>
/// What AOULizenzierungXML.SetAOLizenzierungXML writes into the local licence file: the answer of
/// the key check, the key, this machine's fingerprint and the user (null for a trial licence).
/// </summary>
public class StrukSetLizenzierungsXML
{
    public KGStrukValidateKeyOUT ValidateKeyOUT { get; set; }
    public string LizenzKey { get; set; }
    public string FingerprintMaschine { get; set; }
    public KGUser KGUser { get; set; }
}
