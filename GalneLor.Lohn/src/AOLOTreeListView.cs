using System.Collections;
using DevExpress.Xpf.Grid;

namespace GalneLor.Lohn
{
    /// <summary>
    /// Ein TreeListView mit der Fähigkeit, den Zustand zu speichern.
    /// </summary>
    public class AOLOTreeListView
    {
        private DevExpress.Xpf.Grid.TreeListView treeList;
        private ArrayList expanded;
        private ArrayList selected;

        /// <summary>
        /// Leerer Konstruktor.
        /// </summary>
        public AOLOTreeListView()
            : this(null)
        {
        }

        /// <summary>
        /// Konstruktor.
        /// </summary>
        public AOLOTreeListView(DevExpress.Xpf.Grid.TreeListView treeList)
        {
            this.treeList = treeList;
            expanded = new ArrayList();
            selected = new ArrayList();
        }

        /// <summary>
        /// Löscht den gespeicherten Zustand.
        /// </summary>
        public void Clear()
        {
            expanded.Clear();
            selected.Clear();
        }

        /// <summary>
        /// Walks all nodes, including collapsed ones, so nested expanded nodes are remembered even
        /// while their parent is closed.
        /// </summary>
        private ArrayList GetExpanded()
        {
            ArrayList result = new ArrayList();

            TreeListNodeIterator iterator = new TreeListNodeIterator(TreeList.Nodes, true);
            while (iterator.MoveNext())
            {
                if (iterator.Current.IsExpanded)
                {
                    result.Add(Grid.GetCellValue(iterator.Current.RowHandle, TreeList.KeyFieldName));
                }
            }

            return result;
        }

        private ArrayList GetSelected()
        {
            ArrayList result = new ArrayList();
            foreach (var rowHandle in Grid.GetSelectedRowHandles())
            {
                result.Add(Grid.GetCellValue(rowHandle, TreeList.KeyFieldName));
            }

            return result;
        }

        /// <summary>
        /// Lädt den Zustand in den TreeListView
        /// </summary>
        public void LoadState()
        {
            // Starting from all collapsed and nothing selected makes the restored view match the
            // saved state exactly.
            TreeList.CollapseAllNodes();
            Grid.UnselectAll();

            TreeListNode node;
            // Keys whose rows no longer exist are skipped.
            foreach (object key in expanded)
            {
                node = TreeList.GetNodeByKeyValue(key);
                if (node != null)
                {
                    node.IsExpanded = true;
                }
            }

            bool first = true;
            foreach (object key in selected)
            {
                node = TreeList.GetNodeByKeyValue(key);
                if (node != null)
                {
                    // The first found row becomes the selected row, which single selection (the
                    // default) also keeps; each further one is added to the selection, so several
                    // saved rows stay selected when multiple selection is enabled.
                    if (first)
                        Grid.SelectedItem = node.Content;
                    else
                        Grid.SelectItem(node.RowHandle);
                    first = false;
                }
            }
        }

        /// <summary>
        /// Speichert den Zustand des TreeListView
        /// </summary>
        public void SaveState()
        {
            // The saved lists are replaced rather than merged, so an earlier save is discarded.
            expanded = GetExpanded();
            selected = GetSelected();
        }

        /// <summary>
        /// Der zugehörige TreeListView.
        /// </summary>
        public DevExpress.Xpf.Grid.TreeListView TreeList
        {
            get
            {
                return treeList;
            }

            set
            {
                treeList = value;
                // Changing the view drops the saved state, because keys saved for another tree
                // would not match.
                Clear();
            }
        }

        /// <summary>
        /// Das zugehörige TreeListControl.
        /// </summary>
        public TreeListControl Grid
        {
            get
            {
                // Null when there is no view; the state methods then fail, since they use Grid and
                // TreeList without a null check.
                return (TreeList != null ? (TreeListControl)TreeList.DataControl : null);
            }
        }
    }
}
