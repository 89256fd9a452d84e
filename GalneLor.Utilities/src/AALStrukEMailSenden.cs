using GalneLor.Global;
using GalneLor.Model;
using MimeKit;

namespace GalneLor.Utilities
{
    /// <summary>
    /// Pairs an employee record with a read message. Both stay null until assigned.
    /// </summary>
    public class AALStrukEMailSenden
    {
        public AALStrukEMailSenden()
        {
            Mitarbeiter = null;
            MimeMessage = null;
        }
        /// <summary>
        /// Personalstammdaten
        /// </summary>
        public AMAMOLOMitarbeiter Mitarbeiter { get; set; }
        /// <summary>
        /// Ausgelesenes E-Mail der POP3 oder IMAP4
        /// </summary>
        public MimeMessage MimeMessage { get; set; }
    }
}
