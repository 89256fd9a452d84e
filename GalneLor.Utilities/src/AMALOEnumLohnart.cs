namespace GalneLor.Utilities
{
    // Wage-type kinds the 1040 data upgrade names: time counted in minutes, calculated per working
    // minute. The wage-type model (AMAMOLOLohnart) has no such kind: its groups are 10 to 40 and its
    // calculation types 1 to 14, so these numbers lie past both and the upgrade finds no such wage type.
    public enum AMALOEnumLohnartTyp
    {
        Zeitminute = 50,
    }

    public enum AMALOEnumLohnartBerechnungsarten
    {
        Arbeitsminute = 15,
    }
}
