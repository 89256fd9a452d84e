/*
 * Wraps one AALStrukMitarbeiterBasenDetailKorrektur value, whose type comes from GalneLor.Global,
 * supplied to the constructor and exposed through a public read-write property; no checks are made
 * on it.
 */
namespace GalneLor.Utilities.AOMessage
{
    using GalneLor.Global;

    public class RefreshFocusedRowUCLohnlaufAssistentLohnNachAustrittViewMessage
    {
        public RefreshFocusedRowUCLohnlaufAssistentLohnNachAustrittViewMessage(AALStrukMitarbeiterBasenDetailKorrektur pMitarbeiterBasenDetailKorrektur)
        {
            this.MitarbeiterBasenDetailKorrektur = pMitarbeiterBasenDetailKorrektur;
        }

        public AALStrukMitarbeiterBasenDetailKorrektur MitarbeiterBasenDetailKorrektur { get; set; }
    }
}
