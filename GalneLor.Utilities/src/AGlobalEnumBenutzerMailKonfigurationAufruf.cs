namespace GalneLor.Utilities
{
    /// <summary>Where the mail configuration dialog (WIBenutzerMailKonfigurationViewModel) was opened from.</summary>
    public enum AGlobalEnumBenutzerMailKonfigurationAufruf
    {
        NichtDefiniert = 0,

        /// <summary>From the user settings (UCBenutzerEinstellungen).</summary>
        EAUSACE50BenutzerEinstellungen = 10
    }
}
