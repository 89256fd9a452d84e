/*
 * Holds a machine fingerprint string, a server flag and the registering user, starting as empty
 * strings and false.
 */
namespace GalneLor.Global
{
    public class AALStrukAktuellerMaschinenFingerprint
    {

        public AALStrukAktuellerMaschinenFingerprint()
        {
            Fingerprint = string.Empty;

            Server = false;
            ServerRegistiertDurchBenutzer = string.Empty;
        }

        public string Fingerprint { get; set; }

        public bool Server { get; set; }
        public string ServerRegistiertDurchBenutzer { get; set; }

    }
}
