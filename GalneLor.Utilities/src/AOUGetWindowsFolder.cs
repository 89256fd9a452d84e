using System;

namespace GalneLor.Utilities
{
    /// <summary>
    /// Path of a known Windows folder of the signed-in user (the file dialogs start there).
    /// </summary>
    public static class AOUGetWindowsFolder
    {
        public enum KnownFolder
        {
            Documents
        }

        /// <summary>
        /// The folder's path, or an empty string when the system knows none.
        /// </summary>
        public static string GetPath(KnownFolder pFolder)
        {
            return Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments);
        }
    }
}
