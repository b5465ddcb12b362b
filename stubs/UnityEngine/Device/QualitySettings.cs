// Stand-in for UnityEngine.QualitySettings (Unity engine): keeps the level and vSync count set; renders nothing.
namespace UnityEngine
{
    public static class QualitySettings
    {
        // Quality levels 0 (lowest) to 5, as in Unity's default list.
        const int LevelCount = 6;
        static int s_Level = 3;

        public static int vSyncCount { get; set; } = 1;

        public static int GetQualityLevel() => s_Level;

        public static void SetQualityLevel(int index) => s_Level = Mathf.Clamp(index, 0, LevelCount - 1);
    }
}
