/*
 * Common base for the nodes of a bindable tree. Every node carries a numeric key, a display text
 * and an image, and each setter raises a change notification through the ObservableRecipient base
 * so that bound views refresh. The subclasses in this namespace add their own properties using the
 * same compare, assign, notify pattern.
 */
using System.Windows.Media.Imaging;
using CommunityToolkit.Mvvm.ComponentModel;

namespace GalneLor.Lohn
{
    #region PublicClasses
    public class BaseObjekt : ObservableRecipient
    {
        #region Eigenschaften KeyID
        public const string KeyIDPropertyName = "KeyID";
        private long _keyID;
        public long KeyID
        {
            get { return _keyID; }
            set
            {
                // Returning early on an unchanged value keeps PropertyChanged from firing on no-op
                // assignments, which avoids needless view refreshes.
                if (_keyID == value) return;
                _keyID = value;
                // The constant keeps the raised name identical to the property name that bindings
                // listen for; renaming one without the other would silently break bindings.
                OnPropertyChanged(KeyIDPropertyName);
            }
        }
        #endregion

        #region Eigenschaften NodeBezeichnung
        public const string NodeBezeichnungPropertyName = "NodeBezeichnung";
        /// <summary>
        /// Starts as an empty string so a new node shows no text rather than null, though the
        /// setter still accepts null.
        /// </summary>
        private string _nodeBezeichnung = string.Empty;
        public string NodeBezeichnung
        {
            get { return _nodeBezeichnung; }
            set
            {
                if (_nodeBezeichnung == value) return;
                _nodeBezeichnung = value;
                OnPropertyChanged(NodeBezeichnungPropertyName);
            }
        }
        #endregion

        #region Eigenschaften NodeBitmapImage
        public const string NodeBitmapImagePropertyName = "NodeBitmapImage";
        private BitmapImage _nodeBitmapImage;
        public BitmapImage NodeBitmapImage
        {
            get { return _nodeBitmapImage; }
            set
            {
                if (_nodeBitmapImage == value) return;
                _nodeBitmapImage = value;
                OnPropertyChanged(NodeBitmapImagePropertyName);
            }
        }
        #endregion

    }
    #endregion
}
