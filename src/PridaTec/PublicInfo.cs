using System;
using UnityEngine;

namespace PridaTec
{
    /// <summary>
    /// What the launcher and the game share: the data folders, the launcher's strings and the icon
    /// setters that UI code outside the game reaches through UIManager.
    /// </summary>
    public static class PublicInfo
    {
        /// <summary>
        /// Downloaded asset bundles and files that take the place of packaged ones.
        /// </summary>
        public static string ClientABsPersistentDataPath
        {
            get { return Application.persistentDataPath + "/ABs"; }
        }

        /// <summary>
        /// The player's own files (user.txt, chat cache, notices).
        /// </summary>
        public static string ClientUserPersistentDataPath
        {
            get { return Application.persistentDataPath + "/User"; }
        }

        /// <summary>
        /// The iOS review build: set by the launcher, off otherwise.
        /// </summary>
        public static bool mIOSFake = false;

        /// <summary>
        /// Looks up a launcher string by id (the start-up progress tips). The launcher that owns the
        /// strings sets it; until then the tips are empty.
        /// </summary>
        public static Func<uint, string> GetLauncherStrHandle = delegate(uint id) { return ""; };

        public static Action<UISprite, string> SetIconTwoParamHandle;
        public static Action<UISprite, string, string> SetIconThreeParamHandle;
    }
}
