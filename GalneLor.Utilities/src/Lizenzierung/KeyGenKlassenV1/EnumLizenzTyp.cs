/*
 * License types with spaced values; NichtDefiniert, zero, is the default.
 */
namespace GalneLor.Utilities.Lizenzierung.KeyGenKlassenV1
{
    public enum EnumLizenzTyp
    {
        NichtDefiniert = 0,
        TestLizenz = 10,
        AktiveLizenz = 20,
        BestellLizenz = 30
    }
}
