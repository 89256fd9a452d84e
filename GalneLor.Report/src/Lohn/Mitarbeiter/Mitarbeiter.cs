/*
 * Assembles the full employee records for a payroll report. Each employee in the passed list is
 * reread from the payroll database. The reread object is then passed with pAufDBLesen false to
 * each section builder, so no builder reads the employee again. One system-database context is
 * opened for the whole loop and shared by the builders that resolve municipality, canton and
 * country names. The flags in pVerarbeitung decide which optional sections are filled, and
 * sections left out keep the empty defaults set by the constructor. An exception ends the loop; it
 * is logged, and the employees collected up to that point are returned.
 */
using GalneLor.Datenbank;
using GalneLor.Global;
using GalneLor.Model;
using GalneLor.Utilities;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Runtime.CompilerServices;
namespace GalneLor.Report.Lohn.Mitarbeiter
{
  /// <summary>
  /// The constructor creates every section, so GetDatenMitarbeiter can call Add on the list
  /// sections without null checks. Personalien, Stundenlohn, Statistik and Lohnausweis receive one
  /// entry per employee. Grundlohndaten, QST and Auszahlungsadressen are replaced by the lists
  /// their builders return.
  /// </summary>
  public class Mitarbeiter
  {
    public Mitarbeiter() 
    {
      Anschrift = new Anschrift();
      Personalien = new List<Personalien>();
      Beschaeftigung = new Beschaeftigung();
      Familie = new Familie();
      Statistik = new List<Statistik>();
      Lohnausweis = new List<Lohnausweis>();
      Stundenlohn = new List<Stundenlohn>();
      Grundlohndaten = new List<MitarbeiterLA>();
      QST = new List<Quellensteuer>();
      Versicherungen = new Versicherungen();
      Auszahlungsadressen = new List<MitarbeiterAuszahlungsadresse>();
    }
    public Anschrift? Anschrift { get; set; }
    public List<Personalien>? Personalien { get; set; }
    public Beschaeftigung? Beschaeftigung { get; set; }
    public Familie? Familie { get; set; }
    public List<Statistik>? Statistik { get; set; }
    public List<Lohnausweis>? Lohnausweis { get; set; }
    public List<Stundenlohn>? Stundenlohn { get; set; }
    public List<MitarbeiterLA> Grundlohndaten { get; set; }

    public List<Quellensteuer>? QST { get; set; }
    public Versicherungen? Versicherungen { get; set; }
    public List<MitarbeiterAuszahlungsadresse>? Auszahlungsadressen { get; set; }

    /// <summary>
    /// pKalenderJahr reaches only MitarbeiterLA and Versicherungen. A null pListMitarbeiter gives
    /// an empty list. Employees that SelectOne does not find are skipped, so the result can be
    /// shorter than the input.
    /// </summary>
    public static List<Mitarbeiter> GetDatenMitarbeiter(AOMandantLohnContextCore pContextMandantLohn, int pKalenderJahr, List<AMAMOLOMitarbeiter>? pListMitarbeiter, Global.AALStrukRepVerarbeitungMitarbeiter pVerarbeitung)
    {
      List<Mitarbeiter> repMitarbeiter = new List<Mitarbeiter>();
      List<AMAMOLOMitarbeiter>? listMitarbeiter = null;

      try
      {
        if (pListMitarbeiter != null) 
        {
          listMitarbeiter = new List<AMAMOLOMitarbeiter>(pListMitarbeiter);
          // The context is opened once for all employees and disposed after the loop, not once per
          // employee.
          using (AOSystemContextCore dcSystem = new AOSystemContextCore(AALGlobal.GLDatenbankSystemConnectionString)) 
          {
            AOSystemContextCore.CheckDbConnectionOpen(dcSystem);

            foreach (var item in listMitarbeiter)
            {
              AMAMOLOMitarbeiter? MAMitarbeiter = null;
              Mitarbeiter mitarbeiter = new Mitarbeiter();

              // DB Lesen
              MAMitarbeiter = AMADBLOMitarbeiter.SelectOne(pContextMandantLohn, item);

              if (MAMitarbeiter != null)
              {
                mitarbeiter.Anschrift = Anschrift.GetDatenMitarbeiterAnschrift(pContextMandantLohn, dcSystem, MAMitarbeiter, false);
                Personalien personalien = GalneLor.Report.Lohn.Mitarbeiter.Personalien.GetDatenMitarbeiterPersonalien(pContextMandantLohn, dcSystem, MAMitarbeiter, false);
                // Remarks and photo are read in any case and then blanked here, so the Personalien
                // builder needs no knowledge of these flags.
                if (!pVerarbeitung.InklusivBemerkung) 
                {
                  personalien.Bemerkungen = String.Empty;
                }
                if (!pVerarbeitung.InklusivFoto) 
                {
                  personalien.Foto = null;
                }
                mitarbeiter.Personalien.Add(personalien);

                mitarbeiter.Beschaeftigung = Beschaeftigung.GetDatenMitarbeiterBeschaeftigung(pContextMandantLohn, MAMitarbeiter, false);
                // Stundenlohn is tied to the same InklusivGrundlohndaten flag as Grundlohndaten
                // further down.
                if (pVerarbeitung.InklusivGrundlohndaten) 
                {
                  mitarbeiter.Stundenlohn.Add(GalneLor.Report.Lohn.Mitarbeiter.Stundenlohn.GetDatenMitarbeiterStundenlohn(pContextMandantLohn, MAMitarbeiter, false));
                }

                if (pVerarbeitung.InklusivFamilie) 
                {
                  mitarbeiter.Familie = Familie.GetDatenMitarbeiterFamilie(pContextMandantLohn, MAMitarbeiter, false);
                }

                if (pVerarbeitung.InklusivStatistik) 
                {
                  mitarbeiter.Statistik.Add(GalneLor.Report.Lohn.Mitarbeiter.Statistik.GetDatenMitarbeiterStatistik(pContextMandantLohn, MAMitarbeiter, false));
                }

                if (pVerarbeitung.InklusivLohnausweis) 
                {
                  mitarbeiter.Lohnausweis.Add(GalneLor.Report.Lohn.Mitarbeiter.Lohnausweis.GetDatenMitarbeiterLohnausweis(pContextMandantLohn, MAMitarbeiter, false));
                }

                if (pVerarbeitung.InklusivGrundlohndaten) 
                {
                  mitarbeiter.Grundlohndaten = MitarbeiterLA.GetDatenMitarbeiterLA(pContextMandantLohn, pKalenderJahr, MAMitarbeiter, false);
                }

                // QST data needs both the global mandant to have QST active and the flag to be
                // set. If either is missing, QST stays the empty list from the constructor.
                if ((AALGlobal.GLMandantLohn != null) && (AALGlobal.GLMandantLohn.AMAMLQSTAktiv == true) && (pVerarbeitung.InklusivQuellensteuer))
                {
                  bool blnQSTAlleDetails = false;
                  if (pVerarbeitung.InklusivQuellensteuerAlleQSTDetail) 
                  {
                    blnQSTAlleDetails = true;
                  }

                  List<Quellensteuer>? listQuellensteuer = Quellensteuer.GetDatenMitarbeiterQuellensteuer(pContextMandantLohn, MAMitarbeiter, blnQSTAlleDetails, false);
                  // A null result from the builder keeps that empty list, so QST is not set to
                  // null here.
                  if (listQuellensteuer != null)
                  {
                    mitarbeiter.QST = listQuellensteuer;
                  }
                }

                // Versicherungen is filled for every employee, whatever flags are set.
                mitarbeiter.Versicherungen = Versicherungen.GetDatenMitarbeiterVersicherungen(pContextMandantLohn, pKalenderJahr, MAMitarbeiter, false);

                if (pVerarbeitung.InklusivAuszahlungsadressen) 
                {
                  // Only valid payout addresses are requested, and they are built from the
                  // employee already loaded.
                  bool blnNurGueltige = true;
                  bool blnAufDBLesen = false;

                  mitarbeiter.Auszahlungsadressen = MitarbeiterAuszahlungsadresse.GetDatenMitarbeiterAuszahlungsadressen(pContextMandantLohn, MAMitarbeiter, blnNurGueltige, blnAufDBLesen);
                }
                repMitarbeiter.Add(mitarbeiter);
              }
            }
          }
        }
      }
      catch (Exception ex)
      {
        // Whatever was added to repMitarbeiter before the exception is still returned.
        AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true, "");
      }

      return repMitarbeiter;
    }
  }
}
