namespace GalneLor.Model
{
    /// <summary>
    /// Copy contract of the model and structure classes: Clone is the shallow copy (MemberwiseClone),
    /// DeepClone the independent copy through AOUtilities.CloneObject.
    /// </summary>
    public interface IAOCloneable
    {
        TItem Clone<TItem>();

        TItem DeepClone<TItem>();
    }
}
