namespace GalneLor.Model;

/// <summary>
/// Where the payroll data screens were opened from. The value is handed on from the overview to the
/// employee detail and to the payslip print, which each read it under their own names, so the
/// names of one origin share a value: from the menu (payroll data window), from the run wizard
/// creating a run, from the run wizard extending a run.
/// </summary>
public enum AMAMOEnumAufrufLohndatenMitarbeiterDetail
{
    Standard = 0,
    MenuLohnverarbeitung = Standard,
    AMAAufrufLohndatenMitarbeiterDetailAusLohndatenMitarbeiter = Standard,

    LohnlaufVerarbeitung = 10,
    LohnlaufWizard = LohnlaufVerarbeitung,
    Erstellung = LohnlaufVerarbeitung,
    AMAAufrufLohndatenMitarbeiterDetailLohnverarbeitungErstellung = LohnlaufVerarbeitung,

    LohnlaufVerarbeitungHinzufuegen = 20,
    Verarbeitung = LohnlaufVerarbeitungHinzufuegen,
    AMAAufrufLohndatenMitarbeiterDetailLohnverarbeitungBerechnung = LohnlaufVerarbeitungHinzufuegen,

    MassenmutationAuswertungen = 30,
    AufrufWindowAuswahlEinzel = 40
}
