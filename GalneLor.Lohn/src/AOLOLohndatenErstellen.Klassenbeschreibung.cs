using GalneLor.Datenbank;
using GalneLor.Global;
using GalneLor.Model;
using GalneLor.Utilities;
using System.Data.Common;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Windows;
using System.Windows.Forms;

namespace GalneLor.Lohn
{
  /// <summary>
  /// Enthält die Methoden zum erstellen der Lohndaten
  /// </summary>
  public static partial class AOLOLohndatenErstellen
  {
  }
}
