// Small working replacement for the OtherLoader mod: the asset bundles registered for loading, in the order the game loads them.
using System;
using System.Collections.Generic;
using System.IO;

namespace OtherLoader
{
    public class OtherLoader
    {
        public static readonly List<string> BundlePaths = new List<string>();

        public static void RegisterDirectLoad(string folderPath, string guid, string dependancies, string loadFirst, string loadAny, string loadLast)
        {
            foreach (string name in string.Join(",", loadFirst, loadAny, loadLast).Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
                BundlePaths.Add(Path.Combine(folderPath, name));
        }
    }
}
