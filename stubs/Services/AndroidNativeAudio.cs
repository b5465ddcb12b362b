// Stand-in for the Android Native Audio plugin (AndroidNativeAudio, ANAMusic): logs the music loaded; no audio output.
public static class AndroidNativeAudio
{
    public static void makePool(int maxStreams = 16)
    {
        StandIn.ServiceLog.Log("[AndroidNativeAudio] makePool " + maxStreams);
    }
}

public static class ANAMusic
{
    private static int lastId;

    /// <summary>Loads a music file (a path under StreamingAssets) and returns its id.</summary>
    public static int load(string audioFile, bool usePersistentDataPath = false, bool loadAsync = true,
        System.Action<int> loadedAction = null, bool applySoundMode = true, bool useMax = true,
        string forKey = null, bool haltOnPause = true)
    {
        int id = ++lastId;
        StandIn.ServiceLog.Log("[ANAMusic] load " + audioFile + " -> " + id);
        if (loadedAction != null)
            loadedAction(id);
        return id;
    }

    public static void play(int musicID) { }

    public static void pause(int musicID) { }

    public static void release(int musicID) { }
}
