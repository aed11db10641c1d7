using System;
using System.Collections;

namespace ResourceControl
{
    /// <summary>
    /// Tells which asset bundle holds an asset of an archive ("Resources", "GameText").
    /// This client ships without asset bundles, so no archive lists anything: getPath answers ""
    /// and ResourceManager loads every asset from Resources.
    /// </summary>
    public class ArchiveManager : Singleton<ArchiveManager>
    {
        public void Init()
        {
        }

        /// <summary>
        /// The bundle path of fileName (lower case) in the archive, or "" when no bundle holds it.
        /// </summary>
        public string getPath(string archiveName, string fileName, Type type)
        {
            return "";
        }

        /// <summary>
        /// Loads every bundled asset once, one a frame, to check the bundles; with none listed it
        /// ends at once.
        /// </summary>
        public IEnumerator TestLoadAllAssetUseBundle()
        {
            yield break;
        }
    }
}
