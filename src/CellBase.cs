/// <summary>
/// A list cell that shows one item of type T.
/// </summary>
public abstract class CellBase<T> : Common_Init
{
    public abstract void SetCell(T item);
}
