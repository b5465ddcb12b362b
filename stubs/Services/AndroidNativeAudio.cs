// Stand-in for the Android Native Audio plugin (AndroidNativeAudio, ANAMusic): keeps which music ids are loaded and playing; no audio output.
using System.Collections.Generic;

public static class AndroidNativeAudio
{
    public static int PoolSize { get; private set; }

    public static void makePool(int maxStreams = 16)
    {
        PoolSize = maxStreams;
        StandIn.ServiceLog.Log("[AndroidNativeAudio] makePool " + maxStreams);
    }

    public static void releasePool()
    {
        PoolSize = 0;
    }
}

public static class ANAMusic
{
    private static readonly Dictionary<int, string> loaded = new Dictionary<int, string>();
    private static readonly HashSet<int> playing = new HashSet<int>();
    private static int lastId;

    /// <summary>Loads a music file (a path under StreamingAssets) and returns its id.</summary>
    public static int load(string audioFile, bool usePersistentDataPath = false, bool loadAsync = true,
        System.Action<int> loadedAction = null, bool applySoundMode = true, bool useMax = true,
        string forKey = null, bool haltOnPause = true)
    {
        int id = ++lastId;
        loaded[id] = audioFile;
        StandIn.ServiceLog.Log("[ANAMusic] load " + audioFile + " -> " + id);
        if (loadedAction != null)
            loadedAction(id);
        return id;
    }

    public static void play(int musicID)
    {
        if (loaded.ContainsKey(musicID))
            playing.Add(musicID);
    }

    public static void pause(int musicID)
    {
        playing.Remove(musicID);
    }

    public static void release(int musicID)
    {
        playing.Remove(musicID);
        loaded.Remove(musicID);
    }

    public static bool isPlaying(int musicID)
    {
        return playing.Contains(musicID);
    }
}
