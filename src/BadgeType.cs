/*
 * The badge a shop item can show on its corner.
 */
public enum BadgeType
{
    None,
    BestValue,
    UltraRare,
    LimitedEdition
}
