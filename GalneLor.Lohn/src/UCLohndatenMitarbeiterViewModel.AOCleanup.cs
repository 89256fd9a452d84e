using CommunityToolkit.Mvvm.ComponentModel;
using GalneLor.Utilities;
using System.ComponentModel;
using System.Linq;

namespace GalneLor.Lohn
{
    /// <summary>
    /// The members of IAOCleanup and IDataErrorInfo that no other piece of this class holds. The
    /// class has no per-property rules, so every property reports no error and the two dates are
    /// registered as valid (InitValidateDictonary), which enables the commands that ask
    /// AllPropertiesValid.
    /// </summary>
    public partial class UCLohndatenMitarbeiterViewModel : ObservableRecipient, IAOCleanup, IDataErrorInfo
    {
        public string Error
        { get { return string.Empty; } }

        public string this[string name]
        { get { return null; } }

        private void InitValidateDictonary()
        {
            ValidProperties.Clear();
            ValidProperties.Add(AbrechnungsDatumPropertyName, true);
            ValidProperties.Add(AuszahlungsDatumPropertyName, true);
            AllPropertiesValid = ValidProperties.Values.All(a => a);
        }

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
