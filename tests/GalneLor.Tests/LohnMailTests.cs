/*
 * Tests that the print/mail wizard's start page mails payslips through the user's outgoing server,
 * here a catcher on the loopback address. The constructor saves five globals in a tuple and points
 * the client database and the user configuration at a temporary folder. Dispose writes them back.
 * MandantMitLohnlauf creates the schema and a January run with three employees, two templates and
 * a sender stored in the user configuration. The test builds the wizard without its constructor,
 * runs the start command, and then checks the one accepted mail, its PDF attachment and the
 * reported refusal.
 */
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text;
using GalneLor.Datenbank;
using GalneLor.Global;
using GalneLor.Lohn;
using GalneLor.Model;
using GalneLor.Utilities;
using Microsoft.Data.Sqlite;
using MimeKit;
using Xunit;

namespace GalneLor.Tests
{
    /// <summary>
    /// The payslips of a run mailed by the last page of the print/mail wizard through the user's outgoing
    /// server, here a small SMTP catcher on 127.0.0.1 started by the test.
    /// </summary>
    [Collection("AALGlobal")]
    public class LohnMailTests : IDisposable
    {
        /// <summary>
        /// SmtpFaenger answers RCPT for this address with 550. It is employee 2's only active
        /// address.
        /// </summary>
        private const string Abgewiesen = "weg@privat.example";

        private readonly string mOrdner = Path.Combine(Path.GetTempPath(), "GalneLorLohnMailTests_" + Guid.NewGuid().ToString("N"));
        /// <summary>
        /// The field initializer captures the globals before the constructor changes them. Dispose
        /// assigns them back by deconstructing the tuple.
        /// </summary>
        private readonly (string, string, AALStrukBenutzerKonfigurationen, string, string) mAlt = (AALGlobal.GLDatenbankSystem, AALGlobal.GLDatenbankMandantConnectionString, AALGlobal.GLBenutzerKonfigurationen, AALGlobal.GLBenutzerKonfigPfade, AALGlobal.GLBenutzerKonfigPfadeUndName);

        public LohnMailTests()
        {
            Directory.CreateDirectory(mOrdner);
            AALGlobal.GLDatenbankSystem = ((int)AALGlobal.GLEnumDatenbankSystem.SLTE).ToString();
            AALGlobal.GLDatenbankMandantConnectionString = new SqliteConnectionStringBuilder { DataSource = Path.Combine(mOrdner, "Mandant.sqlite") }.ToString();
            // A new configuration object keeps this test's server and sender out of the
            // configuration other tests use.
            AALGlobal.GLBenutzerKonfigurationen = new AALStrukBenutzerKonfigurationen();
            AALGlobal.GLBenutzerKonfigPfade = mOrdner;
            AALGlobal.GLBenutzerKonfigPfadeUndName = Path.Combine(mOrdner, "Benutzer.config");
        }

        public void Dispose()
        {
            (AALGlobal.GLDatenbankSystem, AALGlobal.GLDatenbankMandantConnectionString, AALGlobal.GLBenutzerKonfigurationen, AALGlobal.GLBenutzerKonfigPfade, AALGlobal.GLBenutzerKonfigPfadeUndName) = mAlt;
            SqliteConnection.ClearAllPools();
            try { Directory.Delete(mOrdner, true); } catch (IOException) { }
        }

        /// <summary>
        /// A run of January 2024 with three employees: one by business mail, one by private mail (refused by the
        /// server), one without mail (printed); the client's payslip templates, the default one with the user's sender,
        /// stored in the user's file as the mail configuration stores it (the user's first sender is number 10000).
        /// </summary>
        private static AMAMOLOLohndatenKopf MandantMitLohnlauf()
        {
            using (AOMandantRepositoryCore lRepository = new AOMandantRepositoryCore(AALGlobal.GLDatenbankMandantConnectionString))
            {
                // The schema is created here, after the constructor has set the connection string.
                lRepository.DatabaseCreate();
            }
            using AOMandantLohnContextCore lContext = new AOMandantLohnContextCore(AALGlobal.GLDatenbankMandantConnectionString);
            AMAMOLOLohndatenKopf lKopf = new AMAMOLOLohndatenKopf { AMAKJJahr = 2024, AMAAPPeriodeID = 1, AMALKLaufNr = 1, AMALKBezeichnung = "Januar", AMALKVerarbeitungsStatus = 20 };
            lContext.Add(new AMAMOLOKalenderjahr { AMAKJJahr = 2024, AMAKJBezeichnung = "2024" });
            lContext.Add(new AMAMOLOAbrechnungsPeriode { AMAKJJahr = 2024, AMAAPPeriodeID = 1, AMAAPBezeichnungDE = "Januar", AMAAPDatumVon = new DateTime(2024, 1, 1), AMAAPDatumBis = new DateTime(2024, 1, 31) });
            lContext.Add(lKopf);
            // Both of employee 1's addresses are active, yet the test expects a single mail, sent
            // to the business address.
            lContext.Add(new AMAMOLOMitarbeiter { AMAMIMitarbeiterID = 1, AMAMIPersonalnummer = 1, AMAMIName = "Muster", AMAMIVorname = "Anna", AMAMIEMailGeschaeft = "anna.muster@firma.example", AMAMIEMailGeschaeftVersandAktiv = true, AMAMIEMailPrivat = "anna@privat.example", AMAMIEMailPrivatVersandAktiv = true });
            // Employee 2's business address is not active, so only the refused private address is
            // left.
            lContext.Add(new AMAMOLOMitarbeiter { AMAMIMitarbeiterID = 2, AMAMIPersonalnummer = 2, AMAMIName = "Weg", AMAMIVorname = "Bruno", AMAMIEMailGeschaeft = "bruno.weg@firma.example", AMAMIEMailPrivat = Abgewiesen, AMAMIEMailPrivatVersandAktiv = true });
            // Employee 3 has no address, so the selection page marks him with MailAktiv false.
            lContext.Add(new AMAMOLOMitarbeiter { AMAMIMitarbeiterID = 3, AMAMIPersonalnummer = 3, AMAMIName = "Papier", AMAMIVorname = "Carla" });
            // One payroll row per employee, in run 1 of period 1 of 2024.
            for (int lID = 1; lID <= 3; lID++)
            {
                lContext.Add(new AMAMOLOLohndatenMitarbeiter { AMAKJJahr = 2024, AMAAPPeriodeID = 1, AMALKLaufNr = 1, AMAMIMitarbeiterID = lID });
            }
            lContext.Add(new AMAMOMandantEMailVorlage { AMAMVEVorlageID = 1, AMAMEVModulID = 60, AMAMEVVorlagenTyp = (int)AMAMOMandantEMailVorlage.AMAMOMandantEMailVorlagenTyp.LOLohnabrechnung, AMAMEVBezeichnung = "Alt", AMAMEVBetreffzeile = "Alte Vorlage", AMAMEVMailText = "alt" });
            // Both templates have the same module and type. Only this one is the default, and its
            // subject and text are the ones asserted, so the default must win. Sender 10000 is the
            // ID stored below.
            lContext.Add(new AMAMOMandantEMailVorlage { AMAMVEVorlageID = 2, AMAMEVModulID = 60, AMAMEVVorlagenTyp = (int)AMAMOMandantEMailVorlage.AMAMOMandantEMailVorlagenTyp.LOLohnabrechnung, AMAMEVBezeichnung = "Standard", AMAAUVDefaultAktiv = true, AMAMEVBetreffzeile = "Ihre Lohnabrechnung Januar 2024", AMAMEVMailText = "Guten Tag, anbei Ihre Lohnabrechnung.", AMAMEVAbsenderID = 10000 });
            lContext.SaveChanges();
            // The user configuration file is created first so the sender list can be stored into
            // it.
            AOUKonfigurationsDateien.CreateBenutzerKonfigurationen(AALGlobal.GLBenutzerKonfigurationen);
            AOUKonfigurationsDateien.SetBenutzerKonfigurationAbsenderEMailAdresse(new List<AALStrukBenutzerAbsenderEMailAdressen> { new AALStrukBenutzerAbsenderEMailAdressen { AbsenderEMailAdresseID = 10000, Anzeigename = "Lohnbüro Muster AG", EMailAdresse = "lohn@muster.example", Default = true } });
            return lKopf;
        }

        [Fact]
        public void Lohnabrechnungen_PerMail_AnSmtpServer()
        {
            AMAMOLOLohndatenKopf lKopf = MandantMitLohnlauf();
            using SmtpFaenger lServer = new SmtpFaenger(Abgewiesen);
            // Plain SMTP to the catcher's port, with no SSL and no login.
            AALGlobal.GLBenutzerKonfigurationen.KonfigurationPostausgangsserver = new AALStrukBenutzerKonfigurationPostausgangsserver { Server = "127.0.0.1", Port = lServer.Port, SSLAktiv = false, AuthentifizierungAktiv = false };

            // The wizard's constructor makes a window; its pages are joined by its own InitData.
            WILohnabrechungDruckMailViewModel lWizard = (WILohnabrechungDruckMailViewModel)RuntimeHelpers.GetUninitializedObject(typeof(WILohnabrechungDruckMailViewModel));
            typeof(WILohnabrechungDruckMailViewModel).GetMethod("InitData", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(lWizard, null);
            lWizard.StartLohndatenKopf = lKopf;
            try
            {
                UCLohnabrechnungDruckMailSelektionViewModel lSelektion = lWizard.MLohnabrechnungDruckMailSelektionViewModel;
                // MailAktiv follows the employees in order: the two with an active address are
                // true, employee 3 is false.
                Assert.Equal(new bool?[] { true, true, false }, lSelektion.ListMitarbeiter.Select(s => (bool?)s.MailAktiv).ToArray());
                Assert.True(lSelektion.ValidateMinEinMitarbeiterMailAktiv);

                UCLohnabrechnungDruckMailStartViewModel lStart = lWizard.MLohnabrechnungDruckMailStartViewModel;
                lStart.StartCommand.Execute(null);

                // NotEqual(true) also passes when AllgemeinFehler is null.
                Assert.NotEqual(true, lStart.Ergebnis.AllgemeinFehler);
                // The catcher adds a message only when it receives DATA. Only employee 1's mail is
                // accepted, so Mails holds exactly one.
                MimeMessage lMail = Assert.Single(lServer.Mails);
                Assert.Equal("Ihre Lohnabrechnung Januar 2024", lMail.Subject);
                Assert.Equal("anna.muster@firma.example", Assert.Single(lMail.To.Mailboxes).Address);
                Assert.Equal("lohn@muster.example", Assert.Single(lMail.From.Mailboxes).Address);
                Assert.Contains("anbei Ihre Lohnabrechnung", lMail.TextBody);
                // Her payslip (report 6010) is attached as a PDF named after her. (Its rows can't be built here: the
                // payslip data use WPF converters.)
                MimePart lAnhang = Assert.Single(lMail.Attachments.OfType<MimePart>());
                Assert.Equal("application/pdf", lAnhang.ContentType.MimeType);
                Assert.Equal("Lohnabrechnung Muster Anna.pdf", lAnhang.FileName);
                using MemoryStream lPdf = new MemoryStream();
                lAnhang.Content.DecodeTo(lPdf);
                // A PDF starts with the four ASCII bytes "%PDF".
                Assert.StartsWith("%PDF", Encoding.ASCII.GetString(lPdf.ToArray(), 0, 4));

                // The refused recipient is reported with its employee.
                AALStrukTest lFehler = Assert.Single(lStart.Ergebnis.ListFehlerProEMailSenden);
                // The single error entry refers to employee 2, and the result text names that
                // employee.
                Assert.Equal(2, lFehler.Mitarbeiter.AMAMIMitarbeiterID);
                Assert.StartsWith("1 / 2 ", lStart.ErgebnisText);
                Assert.Contains("Weg Bruno: ", lStart.ErgebnisText);
            }
            finally
            {
                // UnregisterAll runs in finally, so the mail page's registration in the shared
                // messenger is removed even when an assertion fails.
                CommunityToolkit.Mvvm.Messaging.WeakReferenceMessenger.Default.UnregisterAll(lWizard.MLohnabrechnungMailViewModel);
            }
        }

        /// <summary>SMTP on 127.0.0.1, one session: EHLO, MAIL, RCPT (one address refused), DATA, RSET, QUIT.</summary>
        private sealed class SmtpFaenger : IDisposable
        {
            /// <summary>
            /// Port 0 lets the system pick a free port, which Port reads back once the listener has
            /// started.
            /// </summary>
            private readonly TcpListener mListener = new TcpListener(IPAddress.Loopback, 0);
            private readonly Task mSitzung;
            private readonly string mAbgewiesen;

            /// <summary>
            /// Mails is filled on the session's thread, so additions take a lock on the list.
            /// </summary>
            public List<MimeMessage> Mails { get; } = new List<MimeMessage>();

            public int Port => ((IPEndPoint)mListener.LocalEndpoint).Port;

            public SmtpFaenger(string pAbgewiesen)
            {
                mAbgewiesen = pAbgewiesen;
                mListener.Start();
                // The listener starts before the session task, so a client can connect as soon as
                // Port is known.
                mSitzung = Task.Run(Sitzung);
            }

            /// <summary>
            /// Serves exactly one client connection and returns on QUIT or when the stream ends.
            /// </summary>
            private void Sitzung()
            {
                using TcpClient lClient = mListener.AcceptTcpClient();
                using NetworkStream lStream = lClient.GetStream();
                // Latin1 maps each byte to one char, so 8-bit message bytes survive the read and
                // are restored by Latin1.GetBytes when the message is loaded.
                StreamReader lLeser = new StreamReader(lStream, Encoding.Latin1);
                // SMTP replies end in CRLF, and AutoFlush sends each reply immediately so the
                // client is never left waiting.
                StreamWriter lSchreiber = new StreamWriter(lStream, Encoding.ASCII) { NewLine = "\r\n", AutoFlush = true };
                lSchreiber.WriteLine("220 localhost ESMTP");
                string lZeile;
                while ((lZeile = lLeser.ReadLine()) != null)
                {
                    // Commands are told apart by their first four characters, upper-cased. Lines
                    // shorter than four characters are used whole.
                    switch (lZeile.Length < 4 ? lZeile.ToUpperInvariant() : lZeile.Substring(0, 4).ToUpperInvariant())
                    {
                        case "RCPT":
                            // Any RCPT line containing the refused address, in any case, gets 550.
                            // All other recipients get 250.
                            lSchreiber.WriteLine(lZeile.Contains(mAbgewiesen, StringComparison.OrdinalIgnoreCase) ? "550 5.1.1 Mailbox unavailable" : "250 OK");
                            break;
                        case "DATA":
                            lSchreiber.WriteLine("354 End data with <CR><LF>.<CR><LF>");
                            StringBuilder lDaten = new StringBuilder();
                            // The data ends at a line holding only "." or at the end of the
                            // stream.
                            while ((lZeile = lLeser.ReadLine()) != null && lZeile != ".")
                            {
                                // Undoes dot-stuffing, so "..x" becomes ".x". Lines are joined
                                // again with CRLF.
                                lDaten.Append(lZeile.StartsWith("..") ? lZeile.Substring(1) : lZeile).Append("\r\n");
                            }
                            lock (Mails)
                            {
                                Mails.Add(MimeMessage.Load(new MemoryStream(Encoding.Latin1.GetBytes(lDaten.ToString()))));
                            }
                            lSchreiber.WriteLine("250 OK");
                            break;
                        case "QUIT":
                            lSchreiber.WriteLine("221 Bye");
                            return;
                        default: // EHLO, MAIL, RSET, NOOP
                            lSchreiber.WriteLine("250 OK");
                            break;
                    }
                }
            }

            public void Dispose()
            {
                // If no client ever connected, Stop makes AcceptTcpClient throw. Wait rethrows
                // that as an AggregateException, which is swallowed, and the wait is capped at
                // five seconds.
                mListener.Stop();
                try { mSitzung.Wait(TimeSpan.FromSeconds(5)); } catch (AggregateException) { }
            }
        }
    }
}
