using GalneLor.Global;
using MailKit.Net.Smtp;
using MailKit.Security;
using System.Diagnostics;

namespace GalneLor.Utilities
{
    /// <summary>
    /// Sends prepared mails (AALStrukEMailSenden: employee and message, e.g. payslips) through the
    /// configured outgoing mail server with MailKit.
    /// </summary>
    public static class AOUEMailSenden
    {
        /// <summary>
        /// One connection for all mails. A failed connection or login is a general error
        /// (AllgemeinFehler, nothing is sent); a mail that is refused is listed in
        /// ListFehlerProEMailSenden with its employee and the others are still sent. The SMTP
        /// dialogue is kept in ProtokollLoggerStream.
        /// </summary>
        public static AALStrukEMailSendenError Senden(AALStrukBenutzerKonfigurationPostausgangsserver pServer, List<AALStrukEMailSenden> pListEMail)
        {
            AALStrukEMailSendenError lResult = new AALStrukEMailSendenError { ProtokollLoggerStream = new MemoryStream() };

            try
            {
                using SmtpClient lClient = new SmtpClient(new MailKit.ProtocolLogger(lResult.ProtokollLoggerStream, true));
                lClient.Connect(pServer.Server, pServer.Port ?? (pServer.SSLAktiv ? 465 : 25), pServer.SSLAktiv ? SecureSocketOptions.Auto : SecureSocketOptions.None);
                if (pServer.AuthentifizierungAktiv)
                {
                    lClient.Authenticate(pServer.Benutzername, pServer.Kennwort);
                }

                foreach (AALStrukEMailSenden lEMail in pListEMail)
                {
                    try
                    {
                        lClient.Send(lEMail.MimeMessage);
                    }
                    catch (Exception lException) when (lException is SmtpCommandException || lException is InvalidOperationException || lException is ArgumentException)
                    {
                        lResult.ListFehlerProEMailSenden.Add(new AALStrukTest { Flag = true, Mitarbeiter = lEMail.Mitarbeiter, Message = lException.Message });
                    }
                }

                lClient.Disconnect(true);
            }
            catch (Exception lException)
            {
                lResult.AllgemeinFehler = true;
                lResult.AllgemeinMessage = lException.Message;
                AALGlobalLog.Write(TraceLevel.Error, lException.GetBaseException().ToString(), true);
            }

            return lResult;
        }
    }
}
