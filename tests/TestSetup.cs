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
    }
}
