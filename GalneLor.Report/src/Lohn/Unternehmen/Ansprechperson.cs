using System;
using GalneLor.Model;
using GalneLor.Datenbank;
using GalneLor.Global;
using System.Diagnostics;

namespace GalneLor.Report.Lohn.Unternehmen
{
    /// <summary>
    /// Kontaktperson der Firma, welche zum Lohnausweis ausgedruckt wird
    /// </summary>
    public class Ansprechperson
    {
        /// <summary>
        /// All fields start empty, so a missing record still prints blank contact details rather
        /// than null.
        /// </summary>
        public Ansprechperson()
        {
            this.Name = string.Empty;
            this.Vorname = string.Empty;
            this.EMail = string.Empty;
            this.Telefon = string.Empty;
            this.Mobile = string.Empty;
        }

        /// <summary>
        /// Name
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Vorname
        /// </summary>
        public string Vorname { get; set; }

        /// <summary>
        /// E-Mailadresse
        /// </summary>
        public string EMail { get; set; }

        /// <summary>
        /// Telefon
        /// </summary>
        public string Telefon { get; set; }

        /// <summary>
        /// Mobile
        /// </summary>
        public string Mobile { get; set; }

        /// <summary>
        /// Methode liest die Ansprechperson Daten von der Datenbank
        /// </summary>
        /// <param name="pContextMandantLohn">Datenbankverbindung zur Mandanten-Lohnstammdatenbank</param>
        /// <param name="pMandantLohn">Übergebene Mandantenlohndaten</param>
        /// <param name="pAufDBLesen">Gibt an, ob die Daten aus der Datenbank geladen werden sollen (true), oder ob die in 
        /// pMandantLohn übergebenen Daten benutzt werden sollen (false)</param>
        /// <returns>Instanz der Klasse</returns>
        public static Ansprechperson GetDatenUnternehmensAnsprechperson(AOMandantLohnContextCore pContextMandantLohn,
            AMAMOLOMandantLohn pMandantLohn, bool pAufDBLesen = true)
        {
            // Returns this empty instance when pMandantLohn is null, the reload finds no row, or
            // reading fails.
            Ansprechperson vAnsprechperson = new Ansprechperson();
            AMAMOLOMandantLohn? vMandantLohn = null;
            
            try
            {
                if (pMandantLohn != null)
                {
                    if (pAufDBLesen == true)
                    { vMandantLohn = AMADBLOMandantLohn.SelectOne(pContextMandantLohn, pMandantLohn); }
                    else { vMandantLohn = pMandantLohn; }

                    if (vMandantLohn != null)
                    {
                        // The fields are copied directly from the record; null values in the
                        // record are not replaced with empty strings here.
                        vAnsprechperson.Name = vMandantLohn.AMAMLKontaktPersName;
                        vAnsprechperson.Vorname = vMandantLohn.AMAMLKontaktPersVorname;
                        vAnsprechperson.EMail = vMandantLohn.AMAMLKontaktPersEMail;
                        vAnsprechperson.Telefon = vMandantLohn.AMAMLKontaktPersTelefon;
                        vAnsprechperson.Mobile = vMandantLohn.AMAMLKontaktPersMobile;
                    }
                }
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString());
            }

            return vAnsprechperson;
        }
    }
}
