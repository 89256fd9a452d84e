/*
 * Empty class with no state; only the type of an instance is informative.
 */
namespace GalneLor.Utilities.AOMessage;

public class RefreshMailVorlagenUCEMailVorlageMandantViewModelMessage
{
    public RefreshMailVorlagenUCEMailVorlageMandantViewModelMessage()
    {
    }
}
