/** CafeObjectType
 * Enumeration for the cafe object publisher
 * 
 **/
public enum CafeObjectType
{
    /// <summary>
    /// None is zero, so an unset CafeObjectType field reads as None.
    /// </summary>
    None,
    Table,
    Chair,
    Couch,
    ArmChair,
    CoffeeTable,
    TV,
    Rug,
    Decoration,
    Brireza,
    Shopkin
}
