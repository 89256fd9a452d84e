using System;
using System.Text;
using System.Runtime.InteropServices;

namespace GalneLor.Utilities
{
    public class ComputerInDomain
    {
        [DllImport("kernel32.dll", CharSet = CharSet.Auto, SetLastError = true)]
        private static extern bool GetComputerNameEx(COMPUTER_NAME_FORMAT NameType, StringBuilder lpBuffer, ref uint lpnSize);

        //See: https://msdn.microsoft.com/en-us/library/windows/desktop/ms724259(v=vs.85).aspx
        enum COMPUTER_NAME_FORMAT
        {
            /*
            ComputerNameDnsDomain
            The primary DNS suffix of this computer.

            ComputerNameDnsFullyQualified
            The fully qualified DNS name that uniquely identifies the computer.

            ComputerNameDnsHostname
            The DNS host name.

            ComputerNameNetBIOS
            The NetBIOS name of the local computer.

            ComputerNamePhysicalDnsDomain
            The primary DNS suffix of this computer. This returns the same result as ComputerNameDnsDomain.

            ComputerNamePhysicalDnsFullyQualified
            The fully qualified DNS name that uniquely identifies the computer. This returns the same result as ComputerNameDnsFullyQualified.

            ComputerNamePhysicalDnsHostname
            The DNS host name.

            ComputerNamePhysicalNetBIOS
            The NetBIOS name of the local computer. This returns the same result as ComputerNameNetBIOS.
             */
            ComputerNameNetBIOS,
            /// <summary>
            /// These members rely on the implicit values 0..7 in this order, which is what gets
            /// passed to GetComputerNameEx. Reordering them changes the requested name type.
            /// </summary>
            ComputerNameDnsHostname,
            ComputerNameDnsDomain,
            ComputerNameDnsFullyQualified,
            ComputerNamePhysicalNetBIOS,
            ComputerNamePhysicalDnsHostname,
            ComputerNamePhysicalDnsDomain,
            ComputerNamePhysicalDnsFullyQualified
        }

        /// <summary>
        /// A computer counts as in a domain when it has a non-empty primary DNS suffix. Any
        /// exception gives false, which sends the caller to the WindowsIdentity path.
        /// </summary>
        public static bool IsComputerInDomain()
        {
            try
            {
                // The size is in characters and matches the StringBuilder capacity.
                uint pcchBuffer = 512;
                StringBuilder lpBuffer = new StringBuilder((int)pcchBuffer);

                //See documentation: https://msdn.microsoft.com/en-us/library/windows/desktop/ms724259(v=vs.85).aspx
                GetComputerNameEx(COMPUTER_NAME_FORMAT.ComputerNameDnsDomain, lpBuffer, ref pcchBuffer);

                return lpBuffer.Length>0;

            }
            catch (Exception)
            {
                return false;
            }
        }

    }
}
