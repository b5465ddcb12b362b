/*
 * Holds one level's unlock record with counts for each rarity, and orders records by LevelID so
 * that lists of them sort by level.
 */
using System;

public class XmlUnlock : IComparable<XmlUnlock>
{
    public string ObjectId;
    public DateTime? UpdatedAt;

    public int LevelID;
    public int Common;
    public int Rare;
    public int UltraRare;
    public int LimitedEdition;
    public int BrirezasExclusive;

    public override string ToString()
    {
        return "LEVEL: ObjectId = " + ObjectId + ", UpdatedAt = " + UpdatedAt;
    }

    public virtual int CompareTo(XmlUnlock unlock)
    {
        // Throws if unlock is null, since its LevelID is read directly.
        return LevelID.CompareTo(unlock.LevelID);
    }
}
