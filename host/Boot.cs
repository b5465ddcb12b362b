// Registers the scene table and loads the first scene, as the Unity player does at launch.
using System;
using System.IO;

namespace Host
{
    public static class Boot
    {
        public static void Start(string dataPath = null)
        {
            StandIn.Player.Reset();
            StandIn.Player.DataPath = dataPath ?? Path.Combine(AppContext.BaseDirectory, "savedata");
            SceneTable.Register();
            StandIn.Player.LoadScene(SceneTable.FirstScene);
        }
    }
}
