/*
 * Data types for sending e-mail: an error summary for a send run, outgoing server settings, sender
 * addresses in two forms and attachment entries. The error summary collects results for each
 * message as AALStrukTest items in a list that starts empty. It also has a general flag, a message
 * and an optional log stream. Only the user sender address type raises change notification, and
 * only for Default. The attachment type shows its EMailDisplay text wherever it is turned into a
 * string.
 */
using System.Net.Mail;
using GalneLor.Model;
using CommunityToolkit.Mvvm.ComponentModel;

namespace GalneLor.Global
{
    // --------------------------------------------------------------
    public class AALStrukEMailSendenError
    {
        public AALStrukEMailSendenError()
        {
            // Inhalt
            AllgemeinFehler = false;

            AllgemeinMessage = string.Empty;

            // The log stream starts null. Whoever assigns a MemoryStream here also decides when it
            // is disposed, because nothing in this type does that.
            ProtokollLoggerStream = null;

            ListFehlerProEMailSenden = new List<AALStrukTest>();

        }

        public bool? AllgemeinFehler { get; set; }

        public string AllgemeinMessage { get; set; }

        public MemoryStream? ProtokollLoggerStream { get; set; }

        public List<AALStrukTest>? ListFehlerProEMailSenden { get; set; }

    }

    // --------------------------------------------------------------
    public class AALStrukBenutzerKonfigurationPostausgangsserver
    {
        public AALStrukBenutzerKonfigurationPostausgangsserver()
        {
            // Inhalt
            Server = string.Empty;

            // Port is null until set, and both flags start false, so SSL and authentication are
            // off by default.
            Port = default(int?);

            SSLAktiv = false;

            Benutzername = string.Empty;

            AuthentifizierungAktiv = false;

            Kennwort = string.Empty;
        }

        public string Server { get; set; }

        public int? Port { get; set; }

        public bool SSLAktiv { get; set; }

        public string Benutzername { get; set; }

        public bool AuthentifizierungAktiv { get; set; }

        public string Kennwort { get; set; }
    }

    // --------------------------------------------------------------
    public class AALStrukBenutzerAbsenderEMailAdressen : ObservableRecipient
    {
        public AALStrukBenutzerAbsenderEMailAdressen()
        {

            AbsenderEMailAdresseID = 0;

            Anzeigename = string.Empty;

            EMailAdresse = string.Empty;

            Default = false;

        }

        /// <summary>
        /// These three properties are plain auto-properties and raise no change notification.
        /// </summary>
        public int AbsenderEMailAdresseID { get; set; }

        public string Anzeigename { get; set; }

        public string EMailAdresse { get; set; }


        public const string DefaultPropertyName = "Default";

        private bool _default;

        /// <summary>
        /// Setting Default to the value it already holds raises nothing. Only a real change, such
        /// as false to true, calls OnPropertyChanged with DefaultPropertyName, which matches the
        /// property name.
        /// </summary>
        public bool Default
        {
            get => _default;
            set
            {
                if (_default != value)
                {
                    _default = value;
                    OnPropertyChanged(DefaultPropertyName);
                }
            }
        }
    }

    // --------------------------------------------------------------
    public class AALStrukAbsenderEMailAdressen
    {
        public AALStrukAbsenderEMailAdressen()
        {
            // Inhalt
            EMailAbsenderID = 0;

            EMailAbsenderAnzeigeName = string.Empty;

            EMailAbsenderAdresse = string.Empty;

            EMailAbsenderDisplay = string.Empty;

            EMailAbsenderDefault = false;
        }

        public int EMailAbsenderID { get; set; }

        public string EMailAbsenderAnzeigeName { get; set; }

        public string EMailAbsenderAdresse { get; set; }

        public string EMailAbsenderDisplay { get; set; }

        public bool EMailAbsenderDefault { get; set; }
    }

    // --------------------------------------------------------------
    public class AALStrukEMailAnhang
    {

        public AALStrukEMailAnhang()
        {
            // Inhalt
            EMailAnhangPfadUndDateiname = string.Empty;

            EMailAnhangDateiname = string.Empty;

            // new long() is 0.
            EMailFileSize = new long();

            EMailDisplay = string.Empty;
        }

        public string EMailAnhangPfadUndDateiname { get; set; }

        public string EMailAnhangDateiname { get; set; }

        public long EMailFileSize { get; set; }

        public string EMailDisplay { get; set; }

        /// <summary>
        /// List controls and string formatting that use ToString show EMailDisplay, which is empty
        /// until set.
        /// </summary>
        public override string ToString()
        {
            return EMailDisplay;
        }
    }
}
