using GalneLor.Datenbank;
using GalneLor.Model;

namespace GalneLor.Utilities
{
    public static partial class AOUTools
    {
        /// <summary>The text of a debit account (bank account or cash) by its ID.</summary>
        public static string ConcatFinanzInstitutKonto(AOMandantLohnContextCore pContextMandantLohn, AMAMOLOFinanzInstitutKonto pFinanzInstitutKonto)
        {
            AMAMOLOFinanzInstitutKonto konto = AMADBLOFinanzInstitutKonto.SelectOne(pContextMandantLohn, pFinanzInstitutKonto);
            return konto == null ? string.Empty : AMADBLOFinanzInstitutKonto.GetTextZahlstelleUnternehmen(konto);
        }
    }
}
