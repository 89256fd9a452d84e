/*
 * Describes one payroll run offered for booking: a label, a count of pay slips and the header
 * record. The count and the header stay null until set.
 */
namespace GalneLor.Global
{
    public class AALStrukBuchenLohnlauf
    {
        public AALStrukBuchenLohnlauf()
        {
            Selektion = null;
            Bezeichnung = string.Empty;
            AnzahlLohnabrechnungen = null;
            LohndatenKopf = null;
        }

        public bool? Selektion { get; set; }
        public string Bezeichnung { get; set; }
        public int? AnzahlLohnabrechnungen { get; set; }
        public GalneLor.Model.AMAMOLOLohndatenKopf LohndatenKopf { get; set; }
    }
}
