namespace GalneLor.Global
{
    /// <summary>
    /// Sort key of the nodes in the ELM result tree: the answer itself first, then its warnings,
    /// then its infos (the same numbers the tree sets directly elsewhere).
    /// </summary>
    public enum AOEnumNodeSort
    {
        NichtDefiniert = 0,
        Ebene_1 = 10,
        Ebene_2_Warning = 20,
        Ebene_2_Info = 30,
    }
}
