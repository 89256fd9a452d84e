namespace GalneLor.Utilities.AOMessage
{
    public enum MessageEnumListAction
    {
        /// <summary>
        /// Starts at 1, so default 0 is neither Update nor Add.
        /// </summary>
        Update = 1,
        Add = 2
    }
   
}
