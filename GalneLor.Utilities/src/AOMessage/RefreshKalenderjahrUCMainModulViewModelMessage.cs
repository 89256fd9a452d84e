/*
 * Action here is a plain string, not the MessageEnumCloseAction used by the close classes, so any
 * text, null included, is accepted.
 */
namespace GalneLor.Utilities.AOMessage
{
    public class RefreshKalenderjahrUCMainModulViewModelMessage
    {
        public RefreshKalenderjahrUCMainModulViewModelMessage(string pAction)
        {
            this.Action = pAction;
        }

        public string Action { get; set; }
    }
}
