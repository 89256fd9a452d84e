using CommunityToolkit.Mvvm.ComponentModel;
using GalneLor.Utilities;
using System.ComponentModel;

namespace GalneLor.Lohn
{
    /// <summary>
    /// The members of IAOCleanup and IDataErrorInfo that no other piece of this class holds. The
    /// class has no per-property rules, so every property reports no error.
    /// </summary>
    public partial class UCQuellensteuerKorrekturDetailViewModel : ObservableRecipient, IAOCleanup, IDataErrorInfo
    {
        public string Error
        { get { return string.Empty; } }

        public string this[string name]
        { get { return null; } }

        /// <summary>
        /// Removes all message registrations, so the closed view's model is no longer reached.
        /// </summary>
        public void AOCleanup()
        {
            Messenger.UnregisterAll(this);
            OnDeactivated();
        }
    }
}
