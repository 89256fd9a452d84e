/*
 * Wraps GetUserNameExW so callers get the current account name in a chosen format, such as the
 * user principal name used by the fingerprint code, or null when the call fails.
 */
using System;
using System.Runtime.InteropServices;

namespace GalneLor.Utilities
{
    public class GetUserName
    {

        public enum EXTENDED_NAME_FORMAT
        {
            NameUnknown = 0,
            NameFullyQualifiedDN = 1, //CN=Jeff,OU=Users,OU=Enterprise,DC= 
            NameSamCompatible = 2,
            NameDisplay = 3,
            NameUniqueId = 6,
            NameCanonical = 7,
            NameUserPrincipal = 8,
            NameCanonicalEx = 9,
            NameServicePrincipal = 10,
            NameDnsDomain = 12
        }


        [DllImport("secur32.dll")]
        public static extern int GetUserNameExW(
            EXTENDED_NAME_FORMAT NameFormat,
            IntPtr lpNameBuffer,
            ref uint nSize);

        public static string GetUserNameEx(EXTENDED_NAME_FORMAT NameFormat)
        {
            string strUserName = null;
            IntPtr ptrString = Marshal.AllocHGlobal(512); // maximal UPN length is 1024... not likely to see UPNs that length
            // nLen counts UTF-16 characters, so 256 fills exactly the 512 bytes allocated; the API
            // writes the length it used or needed back into it.
            uint nLen = 256;

            // see - http://msdn2.microsoft.com/en-us/library/ms724268.aspx

            if (0 != GetUserNameExW(NameFormat, ptrString, ref nLen))
                strUserName = Marshal.PtrToStringUni(ptrString);
            // Freed on both paths; PtrToStringUni has already copied the text into a managed
            // string.
            Marshal.FreeHGlobal(ptrString);
            return strUserName;
        }
    }
}
