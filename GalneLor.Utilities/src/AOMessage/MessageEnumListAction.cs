namespace GalneLor.Utilities.AOMessage
{
    public enum MessageEnumListAction
    {
        /// <summary>
        /// Starts at 1, so default 0 is neither Update nor Add.
        /// </summary>
        Update = 1,
        Add = 2,
        /// <summary>Adds the entry, or replaces it where the list holds it already.</summary>
        AddOrReplace = 3,
        // Other names the callers use for the same actions.
        Set = Update,
        SET = Update,
        set = Update,
        SetItem = Update,
        SetInList = Update,
        Set_in_Messenger = Update,
        ReplaceOnly = Update,
        ADD = Add,
        add = Add,
        AddInList = Add,
        Add_in_Messenger = Add
    }
   
}
