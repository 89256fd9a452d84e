/*
 * Message carrying one WPF Point. Because Point is a struct, the message holds its own copy of the
 * X and Y coordinates.
 */
using System.Windows;

namespace GalneLor.Utilities.AOMessage
{
    public class SetPositionVersicherungFieldUCVersicherungDetailViewModelMessage
    {
        // Constructors
        public SetPositionVersicherungFieldUCVersicherungDetailViewModelMessage(System.Windows.Point pPosition)
        {            
            Position = pPosition;
        }

        public System.Windows.Point Position { get; set; }
    }
}
