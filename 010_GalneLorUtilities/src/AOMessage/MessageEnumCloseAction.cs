namespace GalneLor.Utilities.AOMessage
{
    public enum MessageEnumCloseAction
    {
        /// <summary>
        /// Starts at 1, so a default value of 0 names no action.
        /// </summary>
        Close = 1,
        Abbruch = 2
    }
}
