/*
 * Checks that setting an ObservablePrefInt calls its observer once, and that after a reboot on the
 * same save and MKPlayerPrefs.Init, a new one under the same key reads 12 rather than its default
 * of 5.
 */
using TorvaRa;
using Xunit;

namespace Tests
{
    public class SavedValueTests
    {
        [Fact]
        public void SavedValueIsReadBackAfterRestartAndTellsItsObservers()
        {
            string dataPath = TestSetup.FreshStart();
            var gems = new ObservablePrefInt("test_gems", 5);
            int changes = 0;
            gems.AddObserver(() => changes++);

            gems.Value = 12;

            Assert.Equal(1, changes);
            Host.Boot.Start(dataPath);
            MKPlayerPrefs.Init();
            Assert.Equal(12, (int)new ObservablePrefInt("test_gems", 5));
        }
    }
}
