/*
 * Builds a machine fingerprint as an MD5 hex string and stores it, with a server flag and the
 * registering user, in one shared static result object that each call overwrites and returns.
 * Value decides by the global server-installation flag: server installs hash the current Windows
 * user name, other installs hash the computer-system UUID or, failing that, the BIOS and baseboard
 * serial numbers, all read through AOUTools.GetIidentifier. Value also sets the global Windows 8
 * notification flag as a side effect. ValueALT asks the OS itself whether it is a server and
 * hashes BIOS, baseboard and disk properties together. GetHash and GetHexString turn either input
 * text into the dashed hex form.
 */
using System;
using System.Security.Cryptography;
using System.Text;
using GalneLor.Global;
using GalneLor.Utilities;
using System.Diagnostics;
using System.Security.Principal;
using System.Runtime.InteropServices;


namespace GalneLor.Utilities
{
    /// <summary>
    /// Maschinenfingerprint GalneLor
    /// </summary>
    public class AOUMaschinenFingerprint
    {
        /// <summary>
        /// Shared by Value and ValueALT, which both overwrite all three members on every path
        /// before returning it.
        /// </summary>
        static AALStrukAktuellerMaschinenFingerprint _maschinenfingerPrintAngaben = new AALStrukAktuellerMaschinenFingerprint();

        /// <summary>
        /// The prefix tags such as "USER &gt;&gt; ", "CSP &gt;&gt; ", "BIOS &gt;&gt; " and "BASE
        /// &gt;&gt; " are part of the hashed text, so changing any of them changes every
        /// fingerprint produced.
        /// </summary>
        public static AALStrukAktuellerMaschinenFingerprint Value()
        {
            string u = string.Empty;
            string k = string.Empty;
            string baseid = string.Empty;
            string cic = string.Empty;

            try
            {
                // Werte vorbelegen
                _maschinenfingerPrintAngaben.Fingerprint = string.Empty;
                _maschinenfingerPrintAngaben.Server = false;
                _maschinenfingerPrintAngaben.ServerRegistiertDurchBenutzer = string.Empty;

                bool isServerVersion = AALGlobal.GLServerInstallation;

                // Notifications are enabled only for non-server installs, and are switched off
                // again below for Windows version 6.3.
                AALGlobal.GLUseWin8NotificationsIfAvailable = !isServerVersion;

                if (AALGlobal.GLUseWin8NotificationsIfAvailable)
                {
                    string sd = System.Runtime.InteropServices.RuntimeInformation.OSDescription;
                    OperatingSystem os = System.Environment.OSVersion;

                    if (os != null && os.Version != null)
                    {
                        string strWinVersion = "Windows-Version: "
                                     + os.VersionString
                                     + ", Major: "
                                     + os.Version.Major.ToString()
                                     + ", Minor: "
                                     + os.Version.Minor.ToString();

                        AALGlobalLog.Write(TraceLevel.Info, strWinVersion, false, "");

                        // Major Version 6, Minor Version 3 ist Windows 8.1
                        if (os.Version.Major == 6 && os.Version.Minor == 3)
                        {
                            AALGlobal.GLUseWin8NotificationsIfAvailable = false;
                        }
                    }
                }


                string ret = string.Empty;


                // Server installs tie the fingerprint to the signed-in account rather than to
                // hardware, so each user on the same server gets a different hash.
                if (isServerVersion)
                {

                    // UserWindows im Domänenumfeld
                    string userId = string.Empty;

                    if (!ComputerInDomain.IsComputerInDomain())
                    {
                        userId = WindowsIdentity.GetCurrent().Name; //Username
                    }
                    else
                    {

                        //Scheint auf zu vielen PC's nicht zu klappen, daher folgender Workaround
                        //siehe auch: https://docs.microsoft.com/en-us/dotnet/api/system.security.principal.windowsidentity
                        userId = GetUserName.GetUserNameEx(GetUserName.EXTENDED_NAME_FORMAT.NameUserPrincipal);
                        if(string.IsNullOrEmpty(userId))
                        {
                            userId = WindowsIdentity.GetCurrent().Name; //Username
                        }
                    }

                    if (!string.IsNullOrEmpty(userId))
                    {
                        // Upper-casing makes the hash independent of how the name is cased, e.g.
                        // "Admin" and "ADMIN" both hash the text "USER >> ADMIN".
                        ret = "USER >> " + userId.ToUpper();
                        u = ret;
                    }

                    // u stays empty when no name was found, which gives an empty fingerprint while
                    // Server is still set to true.
                    if (!string.IsNullOrEmpty(u.Trim()))
                    {
                        _maschinenfingerPrintAngaben.Fingerprint = GetHash(u);
                    }
                    else
                    {
                        _maschinenfingerPrintAngaben.Fingerprint = string.Empty;
                    }

                    _maschinenfingerPrintAngaben.Server = true;
                    // Stores the prefixed text, e.g. "USER >> NAME", rather than the bare account
                    // name; it is empty when no name was found.
                    _maschinenfingerPrintAngaben.ServerRegistiertDurchBenutzer = ret;
                }
                else
                {
                    // The UUID takes priority: when it is non-empty, the BIOS and baseboard
                    // serials are never read, and the hashed text is just "CSP >> " plus the UUID.
                    string customId = cspIdNEU();

                    if (!string.IsNullOrEmpty(customId))
                    {
                        k = "CSP >> " + customId;
                    }
                    else 
                    {
                        string biosSerial = biosIdNEU();

                        // Whitespace-only serials are ignored, so a component that reports only
                        // blanks adds nothing to k.
                        if (!string.IsNullOrEmpty(biosSerial) && biosSerial.Trim().Length > 0)
                        {
                            cic = "BIOS >> " + biosSerial;
                            k += cic;
                        }

                        string baseSerial = baseIdNEU();

                        if (!string.IsNullOrEmpty(baseSerial) && baseSerial.Trim().Length > 0)
                        {
                            // The newline separator appears only when a BIOS part comes before it:
                            // both serials give "BIOS >> X\nBASE >> Y", and only a baseboard
                            // serial gives "BASE >> Y".
                            if (!string.IsNullOrEmpty(k))
                            {
                                baseid = "\nBASE >> " + baseSerial;
                            }
                            else
                            {
                                baseid = "BASE >> " + baseSerial;
                            }

                            k += baseid;
                        }
                    }

                    // Empty when neither the UUID nor either serial produced text; callers then
                    // see an empty Fingerprint with Server false.
                    if (!string.IsNullOrEmpty(k.Trim()))
                    {
                        _maschinenfingerPrintAngaben.Fingerprint = GetHash(k);
                    }
                    else
                    {
                        _maschinenfingerPrintAngaben.Fingerprint = string.Empty;
                    }

                    _maschinenfingerPrintAngaben.Server = false;
                    _maschinenfingerPrintAngaben.ServerRegistiertDurchBenutzer = string.Empty;
                }
            }
            catch (Exception ex)
            {
                // Any exception, including one from the user-name lookup or from hashing, ends in
                // the same empty result with Server false, even on a server installation.
                string fe = ex.GetBaseException().Message;
                _maschinenfingerPrintAngaben.Fingerprint = string.Empty;
                _maschinenfingerPrintAngaben.Server = false;
                _maschinenfingerPrintAngaben.ServerRegistiertDurchBenutzer = string.Empty;
            }
            return _maschinenfingerPrintAngaben;
        }



        /// <summary>
        /// Each of the three readers catches exceptions and returns an empty string, so a failing
        /// query makes Value fall through to the next source instead of aborting.
        /// </summary>
        private static string biosIdNEU()
        {
            string erg = string.Empty;
            try
            {
                erg = AOUTools.GetIidentifier("Win32_BIOS", "SerialNumber");
            }
            catch (Exception)
            {
            }
            return erg;
        }


        private static string baseIdNEU()
        {
            string ret = string.Empty;

            try
            {
                ret = AOUTools.GetIidentifier("Win32_BaseBoard", "SerialNumber");
            }
            catch (Exception)
            {
            }

            return ret;
        }



        private static string cspIdNEU()
        {
            string ret = string.Empty;

            try
            {
                ret = AOUTools.GetIidentifier("Win32_ComputerSystemProduct", "UUID");
            }
            catch (Exception)
            {
            }

            return ret;
        }






        /// <summary>
        /// Uses the OS server check instead of the installation flag and stores the bare account
        /// name. It always hashes the BIOS, baseboard and disk text, even when parts of it are
        /// empty, and it has no catch block, so an exception thrown by a query reaches the caller.
        /// </summary>
        public static AALStrukAktuellerMaschinenFingerprint ValueALT()
        {
            // Windows-User auslesen

            string u = string.Empty;

            if(AOUSystemServer.IsWindowsServer())
            {
                u = WindowsIdentity.GetCurrent().Name;

                _maschinenfingerPrintAngaben.Fingerprint = GetHash("USER >> " + u + "\nBIOS >> " + biosId() +
                                      "\nBASE >> " + baseId() +
                                      "\nDISK >> " + diskId());
                _maschinenfingerPrintAngaben.Server = true;
                _maschinenfingerPrintAngaben.ServerRegistiertDurchBenutzer = u;

            }
            else
            {
                _maschinenfingerPrintAngaben.Fingerprint = GetHash("BIOS >> " + biosId() +
                                      "\nBASE >> " + baseId() +
                                      "\nDISK >> " + diskId());
                _maschinenfingerPrintAngaben.Server = false;
                _maschinenfingerPrintAngaben.ServerRegistiertDurchBenutzer = string.Empty;

            }

            return _maschinenfingerPrintAngaben;
        }

        private static string GetHash(string s)
        {
            // ASCII encoding turns every non-ASCII character into '?', so names that differ only
            // in such characters hash alike; the 16-byte MD5 digest goes to GetHexString.
            MD5 sec = new MD5CryptoServiceProvider();
            ASCIIEncoding enc = new ASCIIEncoding();
            byte[] bt = enc.GetBytes(s);
            var tester = sec.ComputeHash(bt);
            return GetHexString(tester);
        }


        /// <summary>
        /// Writes each byte as two uppercase hex digits, high nibble first, with a dash after every
        /// second byte except the last: bytes 3F A0 12 give "3FA0-12", and a 16-byte digest gives
        /// 32 digits in eight groups, 39 characters in all.
        /// </summary>
        private static string GetHexString(byte [] bt)
        {
            string s = string.Empty;
            for ( int i = 0; i < bt.Length; i++)
            {
                byte b = bt[i];
                int n, n1, n2;
                n = (int)b;
                // n1 is the low nibble and n2 the high one; values 10 to 15 map to 'A' to 'F' by
                // offset from 'A', so 12 gives 'C'.
                n1 = n & 15;
                n2 = (n >> 4) & 15;
                if (n2 > 9)
                { s += ((char)(n2 - 10 + (int)'A')).ToString(); }
                else
                { s += n2.ToString(); }
                if (n1 > 9)
                { s += ((char)(n1 - 10 + (int)'A')).ToString(); }
                else
                { s += n1.ToString(); }
                if ((i + 1) != bt.Length && (i + 1) % 2 == 0)
                { s += "-"; }
            }

            return s;
        }

        /// <summary>
        /// Stops at the first non-empty property among UniqueId, ProcessorId and Name, then
        /// Manufacturer. MaxClockSpeed is appended whenever UniqueId was empty, e.g. an empty
        /// UniqueId and ProcessorId "X" give "X" followed by the clock speed.
        /// </summary>
        private static string cpuId()
        {
            //Uses first CPU identifier available in order of preference
            //Don't get all identifiers, as it is very time consuming
            string retVal = AOUTools.GetIidentifier("Win32_Processor", "UniqueId");
            if (retVal == "")
            {
                retVal = AOUTools.GetIidentifier("Win32_Processor", "ProcessorId");
                if (retVal == "")
                {
                    retVal = AOUTools.GetIidentifier("Win32_Processor", "Name");
                    if (retVal == "")
                    {
                        retVal = AOUTools.GetIidentifier("Win32_Processor", "Manufacturer");
                    }
                    retVal += AOUTools.GetIidentifier("Win32_Processor", "MaxClockSpeed");
                }
            }
            return retVal;
        }

        //BIOS Identifier
        private static string biosId()
        {
            // The values are joined with no separator, so the boundaries between the properties
            // are not kept in the hashed text; diskId and baseId join theirs the same way.
            return AOUTools.GetIidentifier("Win32_BIOS", "Manufacturer")
            + AOUTools.GetIidentifier("Win32_BIOS", "IdentificationCode")
            + AOUTools.GetIidentifier("Win32_BIOS", "SerialNumber");
        }

        //Main physical hard drive ID
        private static string diskId()
        {
            return AOUTools.GetIidentifier("Win32_DiskDrive", "Model")
            + AOUTools.GetIidentifier("Win32_DiskDrive", "Manufacturer")
            + AOUTools.GetIidentifier("Win32_DiskDrive", "Signature")
            + AOUTools.GetIidentifier("Win32_DiskDrive", "TotalHeads");
        }

        //Motherboard ID
        private static string baseId()
        {
            return AOUTools.GetIidentifier("Win32_BaseBoard", "Model")
            + AOUTools.GetIidentifier("Win32_BaseBoard", "Manufacturer")
            + AOUTools.GetIidentifier("Win32_BaseBoard", "Name")
            + AOUTools.GetIidentifier("Win32_BaseBoard", "SerialNumber");
        }
    }
}
