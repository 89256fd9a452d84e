/*
 * Result of a financial-institution check: a Hauptsitz and a BCBankenstamm record, both null at
 * first, plus IsVorhanden and IsImSystemBereitsVorhanden, both false.
 */
using GalneLor.Model;

namespace GalneLor.Global
{
    // --------------------------------------------------------------
    public class AALStrukTestFinanzinstitut
    {
        public AALStrukTestFinanzinstitut()
        {
            // Inhalt
            Hauptsitz = null;

            BCBankenstamm = null;

            IsVorhanden = false;

            IsImSystemBereitsVorhanden = false;
        }

        public AMAMOLOFinanzInstitut? Hauptsitz { get; set; }

        public ASYMOBCBankenstamm? BCBankenstamm { get; set; }

        public bool IsVorhanden { get; set; }

        public bool IsImSystemBereitsVorhanden { get; set; }

    }
}
