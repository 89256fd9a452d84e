/*
 * Data holder for one QST tariff notification result, holding the validity start as text, the
 * category type and value, and a list of Hinweis remarks that starts as null, not empty.
 */
using GalneLor.Datenbank;
using GalneLor.Global;
using GalneLor.Model;
using GalneLor.Utilities;
using System.CodeDom;
using System.Collections.Generic;

namespace GalneLor.Report.Lohn.Transmitter
{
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
