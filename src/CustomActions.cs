/*
 * Deletes an application folder from the local app data of every profile directory beside the
 * current user's. It splits the current user's local app data path into a profiles root and a
 * relative tail, then joins that tail to each profile directory.
 */
using System;
using System.IO;
using Microsoft.Deployment.WindowsInstaller;

namespace CA2
{
    public class CustomActions
    {
        [CustomAction]
        public static ActionResult CustomAction1(Session session)
        {
            try
            {
                // Any failure is swallowed, so the action always reports Success.
                DeleteAppDataFiles();
            }
            catch
            {
            }

            return ActionResult.Success;
        }
        public static void DeleteAppDataFiles()
        {
            string baseUserFolder;
            string templateForAppDataPath;
            GetAppDataMyFolderPath(out baseUserFolder, out templateForAppDataPath);
            var users = Directory.GetDirectories(baseUserFolder);
            foreach(var user in users)
            {
                try
                {
                    // For example, C:\Users\x plus \AppData\Local plus the folder name.
                    var appFolder = user + templateForAppDataPath + "\\DrumThrash";
                    if (Directory.Exists(appFolder))
                    {
                        Directory.Delete(appFolder, true);
                    }
                }
                catch (Exception) { }
            }
        }

        private static void GetAppDataMyFolderPath(out string baseUserFolder, out string templateForAppDataPath)
        {
            string localAppData = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
            // The search starts at index 5, past a drive prefix; for C:\Users\x\AppData\Local it
            // finds index 8, giving root C:\Users and tail \AppData\Local.
            int i = localAppData.IndexOf("\\", 5, StringComparison.Ordinal);
            baseUserFolder = localAppData.Substring(0, i);
            templateForAppDataPath = localAppData.Substring(localAppData.IndexOf("\\", i + 1, StringComparison.Ordinal));
        }
        
    }

}
