namespace GalneLor.BelnoLor
{
    // The IDs of the client memo's permission object, by the names the Center's memo callers use:
    // module 10 (Center), module element 101000 (Mandant), permission object 101010 (the seeded
    // permission objects of AALVersion).

    public enum AOAccessTyp
    {
        CE = 10,
    }

    public static class AOVermoegen
    {
        public enum CE
        {
            MandantenStammdaten = 101000,
        }
    }

    public static class AOKonten
    {
        public static class CE
        {
            public enum MandantenStammdaten
            {
                MandantenStammdatenMandantenMemo = 101010,
            }
        }
    }

    public static class AKTModulIdEnumLibrary
    {
        public enum ID_ModulIdEnum
        {
            mON_GalneLor = 10,
        }
    }

    public static class AKTModulEnumLibrary
    {
        public enum ID_ProzessIdEnum
        {
            pZusatzFuntionZentrale = 101000,
        }

        public enum ID_DialogIdEnum
        {
            dMandantMemo = 101010,
        }
    }

    /// <summary>How the last used client shows its address (user setting LetzteMandantenAdresseAnzeigeArt).</summary>
    public enum AALMandantenAdresseAnzeigeArt
    {
        MandantenAdresse = 0,
        HintAnzeigen = 1,
        MandantenAdresseNichtAnzeigen = 2,
    }
}
