namespace GalneLor.Utilities.AOMessage
{
    public enum MessageEnumCloseAction
    {
        /// <summary>
        /// No action; the default value 0. The receivers close the window whatever the action.
        /// </summary>
        None = 0,
        NichtsTun = None,
        ActionNo = None,
        /// <summary>
        /// Starts at 1, so a default value of 0 names no action.
        /// </summary>
        Close = 1,
        Abbruch = 2,
        // Other names the callers use for the same two actions.
        OK = Close,
        ok = Close,
        Save = Close,
        CloseMessage = Close,
        CloseWindowDur = Close,
        CloseAndOpenNextWI = Close,
        ProgrammAusfuehren = Close,
        EnumCloseAction_CloseYesNoChancel = Close,
        MessageCloseAction_FensterSchliessenOhneRestore = Close,
        Cancel = Abbruch,
        cancel = Abbruch
    }
}
