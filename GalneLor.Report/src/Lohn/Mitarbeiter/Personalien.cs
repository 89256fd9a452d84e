/*
 * Fills the personal-data section of an employee report from one employee record and turns its
 * stored codes into display text. Gender and residence category go through converters.
 * Municipality, canton and country are looked up in the system context, with canton and country in
 * the user's configured language. Department, group and language are taken from objects already
 * loaded on the record, or otherwise looked up in the payroll database by ID or code. A lookup
 * that finds nothing leaves the field at the empty or null default from the constructor. Any
 * exception is logged and the default object is returned.
 */
using GalneLor.Datenbank;
using GalneLor.Model;
using GalneLor.Global;
using GalneLor.Utilities;
using System;
using System.Text;
using GalneLor.Resources;
using System.Diagnostics;
using System.Globalization;

namespace GalneLor.Report.Lohn.Mitarbeiter
{
  /// <summary>
  /// All string fields start empty, dates and the municipality number start null, Foto starts null
  /// and QST_PflichtigePerson starts false. The report therefore gets these values for anything
  /// that is not resolved.
  /// </summary>
  public class Personalien
  {
    public Personalien() 
    {
      Personalnummer = 0;
      Geburtsdatum = null;
      Geschlecht = string.Empty;

      GemeindeNr = null;
      GemeindeName = string.Empty;
      WohnkantonKuerzel = string.Empty;
      Wohnkanton = string.Empty;
      StaatsangehoerigkeitKuerzel = string.Empty;
      Staatsangehoerigkeit = string.Empty;
      Sozialversicherungsnummer = string.Empty;

      Heimatort = string.Empty;
      Aufenthaltskategorie = string.Empty;
      AufenthaltsbewilligungGueltigBis = null;

      TelefonGeschaeft = string.Empty;
      E_MailGeschaeft = string.Empty;
      MobileGeschaeft = string.Empty;

      TelefonPrivat = string.Empty;
      E_MailPrivat = string.Empty;
      MobilePrivat = string.Empty;

      Abteilung = string.Empty;
      Gruppe = string.Empty;
      Sprachecode = string.Empty;
      Sprache = string.Empty;

      QST_PflichtigePerson = false;

      Foto = null;

      Bemerkungen = string.Empty;
    }
    public int Personalnummer { get; set; }
    public DateTime? Geburtsdatum { get; set; }
    public string Geschlecht { get; set; }

    public int? GemeindeNr { get; set; }
    public string GemeindeName { get; set; }
    public string WohnkantonKuerzel { get; set; }
    public string Wohnkanton { get; set; }
    public string StaatsangehoerigkeitKuerzel { get; set; }
    public string Staatsangehoerigkeit { get; set; }
    public string Sozialversicherungsnummer { get; set; }

    public string Heimatort { get; set; }
    public string Aufenthaltskategorie { get; set; }
    public DateTime? AufenthaltsbewilligungGueltigBis { get; set; }

    public string? TelefonGeschaeft { get; set; }
    public string? E_MailGeschaeft { get; set; }
    public string? MobileGeschaeft { get; set; }

    public string? TelefonPrivat { get; set; }
    public string? E_MailPrivat { get; set; }
    public string? MobilePrivat { get; set; }

    public string Abteilung { get; set; }
    public string Gruppe { get; set; }
    public string Sprachecode { get; set; }
    public string Sprache { get; set; }

    public bool QST_PflichtigePerson { get; set; }

    public byte[]? Foto { get; set; }

    public string Bemerkungen { get; set; }

    #region Methoden

    /// <summary>
    /// With pAufDBLesen true the record is read with SelectOneEinfach.
    /// Mitarbeiter.GetDatenMitarbeiter passes false together with its own fully read record. A null
    /// employee returns the default object.
    /// </summary>
    public static Personalien GetDatenMitarbeiterPersonalien(AOMandantLohnContextCore pContextMandantLohn, AOSystemContextCore pContextSystem, AMAMOLOMitarbeiter pMitarbeiter, bool pAufDBLesen = true)
    {

      Personalien repPersonalien = new Personalien();
      AMAMOLOMitarbeiter? MAMitarbeiter = null;

      try
      {
        if (pMitarbeiter != null)
        {
          if (pAufDBLesen)
          {
            // DB Lesen
            MAMitarbeiter = AMADBLOMitarbeiter.SelectOneEinfach(pContextMandantLohn, pMitarbeiter);
          }
          else
          {
            MAMitarbeiter = pMitarbeiter;
          }

          if (MAMitarbeiter != null)
          {
            Personalien personalien = new Personalien();
            personalien.Personalnummer = MAMitarbeiter.AMAMIPersonalnummer;
            personalien.Geburtsdatum = MAMitarbeiter.AMAMIGeburtsdatum;

            // A gender code of 0 or below leaves Geschlecht empty; otherwise the converter's
            // result is turned into a string.
            if (MAMitarbeiter.AMAMIGeschlecht > 0)
            {
              personalien.Geschlecht = Convert.ToString(new AOLOGeschlechtCodeToStringConverter().Convert(MAMitarbeiter.AMAMIGeschlecht, typeof(string), null!, CultureInfo.CurrentCulture));
            }

            // The number is copied even when it is 0, but the name is looked up only for a
            // positive number.
            personalien.GemeindeNr = MAMitarbeiter.AMAMIGemeindeNr;
            if ((MAMitarbeiter.AMAMIGemeindeNr != null) && (MAMitarbeiter.AMAMIGemeindeNr > 0))
            {
              ASYMOStrukGemeinde? tmpGemeinde = ASYDBUmwandlungPlzGemeinde.SelectOneFromListOrDB(pContextSystem, new ASYMOStrukGemeinde() { GemeindeNr = (int)MAMitarbeiter.AMAMIGemeindeNr });
              if (tmpGemeinde != null)
              {
                personalien.GemeindeName = tmpGemeinde.GemeindeName;
              }
            }

            // The code is copied as it is, even when it is null or empty; the canton name is
            // resolved only for a non-empty code.
            personalien.WohnkantonKuerzel = MAMitarbeiter.AMAMIWohnkantonCD;
            if (!string.IsNullOrEmpty(MAMitarbeiter.AMAMIWohnkantonCD))
            {
              ASYMOKantone? tmpKanton = ASYDBKantone.SelectOneFromListOrDB(pContextSystem, new ASYMOKantone() { ASYKAKantonCode = MAMitarbeiter.AMAMIWohnkantonCD }, AALGlobal.GLBenutzerKonfigurationen.Sprache);
              if (tmpKanton != null)
              {
                personalien.Wohnkanton = tmpKanton.ASYKABezeichnung;
              }
            }

            personalien.StaatsangehoerigkeitKuerzel = MAMitarbeiter.AMAMIStaatsangehoerigkeitCD;
            if (!string.IsNullOrEmpty(MAMitarbeiter.AMAMIStaatsangehoerigkeitCD))
            {
              ASYMOStaaten? tmpStaat = ASYDBStaaten.SelectOneFromListOrDB(pContextSystem, new ASYMOStaaten() { ASYSTStaatCode = MAMitarbeiter.AMAMIStaatsangehoerigkeitCD }, AALGlobal.GLBenutzerKonfigurationen.Sprache);
              if (tmpStaat != null)
              {
                personalien.Staatsangehoerigkeit = tmpStaat.ASYSTBezeichnung;
              }
            }
            // The unknown flag wins over any stored number, which is then ignored.
            if (MAMitarbeiter.AMAMIVersicherungsNrUnbekannt)
            {
              personalien.Sozialversicherungsnummer = GalneLor.Resources.Resources.AOResource.TXT_Nummer_Unbekannt;
            }
            else
            {
              personalien.Sozialversicherungsnummer = AOUTools.SozialversicherungsNrFormat(MAMitarbeiter.AMAMISozialversicherungsNr);
            }

            personalien.Heimatort = MAMitarbeiter.AMAMIHeimatort;

            // A null category, or one of 0 or below, leaves Aufenthaltskategorie empty.
            if (MAMitarbeiter.AMAMIAufenthaltsKategorie != null)
            {
              if (MAMitarbeiter.AMAMIAufenthaltsKategorie > 0)
              {
                personalien.Aufenthaltskategorie = Convert.ToString(new AOLOAufenthaltskategorieCodeToStringConverter().Convert(MAMitarbeiter.AMAMIAufenthaltsKategorie, typeof(string), null!, CultureInfo.CurrentCulture));
              }
            }
            personalien.AufenthaltsbewilligungGueltigBis = MAMitarbeiter.AMAMIAufenthaltBis;

            personalien.TelefonGeschaeft = MAMitarbeiter.AMAMITelefonGeschaeft;
            personalien.E_MailGeschaeft = MAMitarbeiter.AMAMIEMailGeschaeft;
            personalien.MobileGeschaeft = MAMitarbeiter.AMAMIMobileGeschaeft;

            personalien.TelefonPrivat = MAMitarbeiter.AMAMITelefonPrivat;
            personalien.E_MailPrivat = MAMitarbeiter.AMAMIEMailPrivat;
            personalien.MobilePrivat = MAMitarbeiter.AMAMIMobilePrivat;

            // The department object already loaded on the record is preferred. The database is
            // queried by ID only when that object is null. A null or non-positive ID leaves
            // Abteilung empty.
            if (MAMitarbeiter.AMAMIAbteilungID != null)
            {
              if (MAMitarbeiter.AMAMIAbteilungID > 0)
              {
                if (MAMitarbeiter.AMAMOAbteilung != null)
                {
                  personalien.Abteilung = MAMitarbeiter.AMAMOAbteilung.AMAABBezeichnung;
                }
                else
                {
                  AMAMOLOAbteilung? abteilung = AMADBLOAbteilung.SelectOne(pContextMandantLohn, new AMAMOLOAbteilung() { AMAABAbteilungID = (int)MAMitarbeiter.AMAMIAbteilungID! });
                  if (abteilung != null)
                  {
                    personalien.Abteilung = abteilung.AMAABBezeichnung;
                  }
                }
              }
            }

            // Same order as for the department: use the loaded group object first, then look up by
            // a positive ID.
            if (MAMitarbeiter.AMAMIGruppeID != null)
            {
              if (MAMitarbeiter.AMAMIGruppeID > 0)
              {
                if (MAMitarbeiter.AMAMOGruppe != null)
                {
                  personalien.Gruppe = MAMitarbeiter.AMAMOGruppe.AMAGRBezeichnung;
                }
                else
                {
                  AMAMOLOGruppe? gruppe = AMADBLOGruppe.SelectOne(pContextMandantLohn, new AMAMOLOGruppe() { AMAGRGruppeID = (int)MAMitarbeiter.AMAMIGruppeID! });
                  if (gruppe != null)
                  {
                    personalien.Gruppe = gruppe.AMAGRBezeichnung;
                  }
                }
              }
            }

            // Code and name are set only for a non-empty language code. The name comes from the
            // loaded AMAMOSprache or else from a lookup by the code.
            if ((MAMitarbeiter.AMAMISprachCode != null) && (!string.IsNullOrEmpty(MAMitarbeiter.AMAMISprachCode)))
            {
              personalien.Sprachecode = MAMitarbeiter.AMAMISprachCode;
              if (MAMitarbeiter.AMAMOSprache != null)
              {
                personalien.Sprache = MAMitarbeiter.AMAMOSprache.AMASPBezeichnung;
              }
              else
              {
                AMAMOLOSprache? tmpSprache = AMADBLOSprache.SelectOne(pContextMandantLohn, new AMAMOLOSprache() { AMASPCode = MAMitarbeiter.AMAMISprachCode });
                if (tmpSprache != null)
                {
                  personalien.Sprache = tmpSprache.AMASPBezeichnung;
                }
              }
            }

            // The mandant is read again on every call from the global GLMandantLohn. If it is not
            // found or has QST inactive, QST_PflichtigePerson stays false whatever the employee's
            // flag says.
            AMAMOLOMandantLohn? MAMandant = AMADBLOMandantLohn.SelectOneLight(pContextMandantLohn, AALGlobal.GLMandantLohn);
            if ((MAMandant != null) && (MAMandant.AMAMLQSTAktiv == true))
            {
              personalien.QST_PflichtigePerson = MAMitarbeiter.AMAMIQSTPlichtig;
            }

            // Photo and remark are always copied here, and GetDatenMitarbeiter clears them
            // afterwards according to its flags.
            personalien.Foto = MAMitarbeiter.AMAMIFoto;
            personalien.Bemerkungen = MAMitarbeiter.AMAMIBemerkung;

            repPersonalien = personalien;
          }
        }
      }
      catch (Exception ex)
      {
        // A partly filled personalien is dropped, because repPersonalien has not been replaced
        // yet.
        AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true, "");
      }
      return repPersonalien;
    }
    #endregion
  }
}
