/*
 * Reports whether the running Windows is a server edition by calling IsOS, imported by ordinal,
 * with the any-server query.
 */
using System.Runtime.InteropServices;

namespace GalneLor.Utilities
{
    public class AOUSystemServer
    {
        const int OS_ANYSERVER = 29;

        [DllImport("shlwapi.dll", SetLastError = true, EntryPoint = "#437")]
        private static extern bool IsOS(int os);

        /// <summary>
        /// Is WIN-Server
        /// </summary>
        public static bool IsWindowsServer()
        {
            return IsOS(OS_ANYSERVER);
        }
    }
}
