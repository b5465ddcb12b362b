// One engine for the whole process: the tests run one after another, each on fresh saved data.
using System;
using System.IO;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    public static class TestSetup
    {
        // Starts the host as a first launch would: a fresh, empty save folder.
        public static string FreshStart()
        {
            string dataPath = Path.Combine(Path.GetTempPath(), "callarix-tests", Guid.NewGuid().ToString("N"));
            Host.Boot.Start(dataPath);
            return dataPath;
        }

        // A first launch run on to the Shopville hub: the player closes the information panel.
        public static string BootToHub()
        {
            string dataPath = FreshStart();
            StandIn.Player.Frames(60);
            StandIn.Pointer.Click(Host.Commands.Find("AppInformationCloseButton"));
            StandIn.Player.Frames(120);
            return dataPath;
        }
    }
}
