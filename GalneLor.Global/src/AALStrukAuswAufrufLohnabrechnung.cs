/*
 * Carries one call of the payroll evaluation: its owner window, kind of call and wage data header.
 */
using GalneLor.Model;
using System.Windows;

namespace GalneLor.Global;

public class AALStrukAuswAufrufLohnabrechnung
{
    public Window OwnerWindow { get; set; }
    public AMAMOEnumAufrufLohndatenMitarbeiterDetail AufrufArt { get; set; }
    public AMAMOLOLohndatenKopf LohndatenKopf { get; set; }
}
