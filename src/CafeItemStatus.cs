/** CafeItemStatus
 * Enumeration for the cafe object publisher
 * 
 **/
public enum CafeItemStatus
{
    /// <summary>
    /// Being first, Locked is zero and so the default value of an unset field.
    /// </summary>
    Locked,
    NotOwned,
    Owned
}
