namespace GalneLor.Model
{
    /// <summary>
    /// Which accumulated bases the wage-after-exit page of the run wizard asks the calculation for:
    /// those of the run after exit (passed where the calculation expects the run type), or the
    /// accumulated year without a separate year selection.
    /// </summary>
    public enum AMAMOEnumAbrechnungsContentFilterTyp
    {
        AusschlussJahrSelektion = 0,
        JahrSelektionNachAustritt = AMAMOLOLohndatenKopf.AMAMOEnumLohnlaufTyp.LohnzahlungNachAustritt,
    }
}
