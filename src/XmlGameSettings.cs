/*
 * Plain settings record for coin thresholds, spawn counts and chances, round time, tag and data
 * version; ToString shows only Tag.
 */
using System.Collections.Generic;

public class XmlGameSettings
{
    public List<int> CoinScoreThresholds;

    public List<int> CoinSpawnCount;

    public int RoundTime;

    public List<float> CoinChances;

    public string Tag;

    public string DataVersion;

    public override string ToString()
    {
        return string.Format("[XmlGameSettings]: Tag: {0}", Tag);
    }
}
