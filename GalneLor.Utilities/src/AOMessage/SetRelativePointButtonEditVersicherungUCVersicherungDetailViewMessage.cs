/*
 * Message with no fields; the receiver acts solely because of its type.
 */
namespace GalneLor.Utilities.AOMessage
{
    public class SetRelativePointButtonEditVersicherungUCVersicherungDetailViewMessage
    {
        public SetRelativePointButtonEditVersicherungUCVersicherungDetailViewMessage()
        {
            
        }
    }
}
