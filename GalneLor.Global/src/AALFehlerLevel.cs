/*
 * Turns an integer severity code into a displayable severity: the code itself, a localized label
 * from AOResource and a small image from AOUImgResources. The private parameterless constructor
 * first puts the object into the empty level. The public constructor chains to it through this(),
 * and its switch then overwrites all three properties when the code is recognized.
 * AALValidierungsMeldung builds one of these from the pFehlerTyp it receives.
 */
using GalneLor.Resources.Resources;
using System.Windows.Media;

namespace GalneLor.Global
{
    public class AALFehlerLevel
    {
        public int FehlerTyp { get; set; }
        public string Bezeichnung { get; set; }
        public ImageSource? Bild { get; set; }

        /// <summary>
        /// Default-Constructor, wird im öffentlichen Konstruktor ("überladen) verwendet.
        /// </summary>
        AALFehlerLevel()
        {
            FehlerTyp = (int)ETypFehlerLevel.LeererFehlerLevel;
            Bezeichnung = string.Empty;
            Bild = null;
        }

        /// <summary>
        /// Takes the code as an int, so callers cast an ETypFehlerLevel member. The switch compares
        /// against the same casts, so the stored FehlerTyp is always one of the six enum values,
        /// never the raw argument.
        /// </summary>
        public AALFehlerLevel(int pFehlerTyp) : this()
        {
            switch (pFehlerTyp)
            {
                case ((int)ETypFehlerLevel.Information):
                    FehlerTyp = (int)ETypFehlerLevel.Information;
                    Bezeichnung = AOResource.TXT_Information;
                    Bild = AOUImgResources.ImgInformationSmall;
                    break;
                case ((int)ETypFehlerLevel.Warnung):
                    FehlerTyp = (int)ETypFehlerLevel.Warnung;
                    Bezeichnung = AOResource.TXT_Warnung;
                    Bild = AOUImgResources.ImgWarnungSmall;
                    break;
                case ((int)ETypFehlerLevel.Fehler):
                    FehlerTyp = (int)ETypFehlerLevel.Fehler;
                    Bezeichnung = AOResource.TXT_Fehler;
                    Bild = AOUImgResources.ImgFehlerSmall;
                    break;
                case ((int)ETypFehlerLevel.Aufgabe):
                    FehlerTyp = (int)ETypFehlerLevel.Aufgabe;
                    Bezeichnung = AOResource.TXT_Aufgabe;
                    Bild = AOUImgResources.ImgAufgabeFehlerSmall;
                    break;
                //Besonderheit: OK kann es nur unter der prüfen-Taste geben (sozusagen das Gegenstück zum Abbrechen-Button)
                case ((int)ETypFehlerLevel.OK):
                    FehlerTyp = (int)ETypFehlerLevel.OK;
                    Bezeichnung = AOResource.TXT_OK;
                    Bild = AOUImgResources.ImgOKKnopfSmall;
                    break;
                // Any code matching none of the five cases yields the empty level, with no label
                // and a null image. This is the same state the parameterless constructor leaves.
                default:
                    FehlerTyp = (int)ETypFehlerLevel.LeererFehlerLevel;
                    Bezeichnung = string.Empty;
                    Bild = null;
                    break;
            }
        }


    }
}
