/*
 * Lets handlers veto a change of the grid's focused row. Both focus properties get coerce
 * callbacks that raise FocusedRowChanging with the current and the requested row, and a cancel
 * keeps the current value.
 */
using DevExpress.Xpf.Grid;
using System.Windows;

namespace GalneLor.Lohn
{
    public class AOLOTableView : TableView
    {
        public event CanceledEventHandler FocusedRowChanging;
        static AOLOTableView()
        {
            FocusedRowProperty.OverrideMetadata(typeof(AOLOTableView), new FrameworkPropertyMetadata((object)null, (System.Windows.PropertyChangedCallback)null, (d, e) => ((AOLOTableView)d).CoerceFocusedRow(e)));
            // The handle is turned into a row by Grid.GetRow before the event, so handlers get row
            // objects from both properties.
            FocusedRowHandleProperty.OverrideMetadata(typeof(AOLOTableView), new FrameworkPropertyMetadata((object)int.MinValue, (System.Windows.PropertyChangedCallback)null, (d, e) => ((AOLOTableView)d).CoerceFocusedRowHandle((int)e)));
        }
        private object CoerceFocusedRowHandle(int value)
        {
            // An unchanged value returns early, so no event is raised.
            if (FocusedRowHandle == value)
                return value;
            if (FocusedRowChanging != null)
            {
                AOLOCanceledEventArgs _e = new AOLOCanceledEventArgs(FocusedRow, Grid.GetRow(value));
                FocusedRowChanging(this, _e);
                // Returning the current handle keeps the old value, so focus stays where it was.
                if (_e.Cancel == true)
                    return FocusedRowHandle;
            }
            return value;
        }
        private object CoerceFocusedRow(object value)
        {
            // Object == compares references, so an equal but distinct row object still raises the
            // event.
            if (FocusedRow == value)
                return value;
            if (FocusedRowChanging != null)
            {                
                AOLOCanceledEventArgs _e = new AOLOCanceledEventArgs(FocusedRow, value);
                FocusedRowChanging(this, _e);
                if (_e.Cancel == true)
                    return FocusedRow;
            }
            return value;
        }
    }
}
