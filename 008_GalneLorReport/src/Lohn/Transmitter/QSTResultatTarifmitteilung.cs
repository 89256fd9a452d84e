using GalneLor.Datenbank;
using GalneLor.Datenbank.Statistik;
using GalneLor.Global;
using GalneLor.Model;
using GalneLor.Model.Lohn;
using GalneLor.Utilities;
using GalneLor.Validation;
using GalneLor.Validation.Lohn;
using System.CodeDom;
using System.Collections.Generic;
using static GalneLor.Datenbank.ASYDBLand;

namespace GalneLor.Report.Lohn.Transmitter
{
  /// <summary>
  /// Row for a tariff notice on the report; strings start empty so bound fields never show null,
  /// while ListBemerkung stays null until notes are assigned.
  /// </summary>
  public class QSTResultatTarifmitteilung
  {
    public QSTResultatTarifmitteilung()
    {
      GueltigAb = string.Empty;

      QSTKategorieTyp = string.Empty;
      QSTKategorieWert = string.Empty;

      ListBemerkung = null;
    }

    public string GueltigAb { get; set; }

    public string QSTKategorieTyp { get; set; }
    public string QSTKategorieWert { get; set; }

    public List<Hinweis> ListBemerkung { get; set; }
  }
}
