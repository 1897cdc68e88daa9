/*
 * Runs the uninstall cleanup against a temporary tree of fake user profiles. Each test builds the
 * tree with MakeProfiles, which also points XDG_DATA_HOME into bob's profile, then checks which
 * folders remain. CustomAction1 must report Success whether DeleteAppDataFiles succeeds or throws.
 */
using System;
using System.IO;
using Microsoft.Deployment.WindowsInstaller;
using Xunit;

namespace CA2
{
    public class CustomActionsTests
    {
        // Profiles ann (app folder with a file, and a sibling), bob (empty app folder) and cy
        // (none); Mono reads LocalApplicationData from XDG_DATA_HOME.
        private static string MakeProfiles()
        {
            var users = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(users + "/ann/AppData/Local/Other");
            Directory.CreateDirectory(users + "/ann/AppData/Local/DrumThrash");
            File.WriteAllText(users + "/ann/AppData/Local/DrumThrash/a.log", "a");
            Directory.CreateDirectory(users + "/bob/AppData/Local/DrumThrash");
            Directory.CreateDirectory(users + "/cy");
            // The backslashes matter: the second test sets forward slashes instead, and then
            // DeleteAppDataFiles is expected to throw.
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", users + "\\bob\\AppData\\Local");
            return users;
        }

        [Fact]
        public void DeleteAppDataFilesRemovesTheAppFolderFromEveryProfile()
        {
            var users = MakeProfiles();

            CustomActions.DeleteAppDataFiles();

            Assert.False(Directory.Exists(users + "/ann/AppData/Local/DrumThrash"));
            Assert.False(Directory.Exists(users + "/bob/AppData/Local/DrumThrash"));
            // These two checks show that the cleanup removes only the DrumThrash folders and still
            // succeeds when a profile has no AppData.
            Assert.True(Directory.Exists(users + "/ann/AppData/Local/Other"));
            Assert.True(Directory.Exists(users + "/cy"));
        }

        [Fact]
        public void CustomAction1ReturnsSuccessAlsoWhenTheCleanupThrows()
        {
            var users = MakeProfiles();
            Assert.Equal(ActionResult.Success, CustomActions.CustomAction1(null));
            Assert.False(Directory.Exists(users + "/ann/AppData/Local/DrumThrash"));

            // Once the path uses forward slashes, the direct call throws
            // ArgumentOutOfRangeException, but CustomAction1 still returns Success.
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", users + "/bob/AppData/Local");
            Assert.Throws<ArgumentOutOfRangeException>(() => CustomActions.DeleteAppDataFiles());
            Assert.Equal(ActionResult.Success, CustomActions.CustomAction1(null));
        }
    }
}
