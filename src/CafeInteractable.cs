/// <summary>
/// Kinds of cafe object; None is zero, the default when unset.
/// </summary>
public enum CafeInteractable
{
    None,
    Brireza,
    Shopkin,
    Chair,
    Bookshelf
}
