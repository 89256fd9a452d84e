/*
 * Holds a window position as Top and Left, both starting at zero.
 */
namespace GalneLor.Global
{
    public class AALStrukFensterPositionen
    {

        public AALStrukFensterPositionen()
        {
            Top = 0;
            Left = 0;
        }


        public double Top { get; set; }
        public double Left { get; set; }
    }
}
