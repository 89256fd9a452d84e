/*
 * Three flags for a line, one each for BasisMenge, Ansatz and Betrag, all false at first.
 */
namespace GalneLor.Global
{
    // --------------------------------------------------------------
    public class AALStrukLohnartzeile
    {
        public AALStrukLohnartzeile()
        {
            // Inhalt
            IsBasisMengeGesperrt = false;

            IsAnsatzGesperrt = false;

            IsBetragGesperrt = false;
        }


        public bool IsBasisMengeGesperrt { get; set; }

        public bool IsAnsatzGesperrt { get; set; }

        public bool IsBetragGesperrt { get; set; }

    }
}
