// Stand-in for the Unity engine (UnityEngine.SceneManagement). Scenes have no content here: loading
// one, at the end of the frame as in the engine, destroys every root object not kept by
// DontDestroyOnLoad, makes the new scene the active one and raises sceneLoaded.
using System;
using UnityEngine.Events;

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode
    {
        Single = 0,
        Additive = 1,
    }

    public struct Scene
    {
        string mName;
        int mBuildIndex;

        internal Scene(string name, int buildIndex)
        {
            mName = name;
            mBuildIndex = buildIndex;
        }

        public string name { get { return mName ?? ""; } }

        public int buildIndex { get { return mBuildIndex; } }

        public bool isLoaded { get { return mName != null; } }
    }

    public static class SceneManager
    {
        static Scene sActive = new Scene("", 0);
        static Scene? sPending;

        public static event UnityAction<Scene, LoadSceneMode> sceneLoaded;

        public static Scene GetActiveScene() { return sActive; }

        public static void LoadScene(string sceneName) { sPending = new Scene(sceneName, -1); }

        public static void LoadScene(int sceneBuildIndex) { sPending = new Scene("Scene" + sceneBuildIndex, sceneBuildIndex); }

        internal static void FinishLoad()
        {
            if (!sPending.HasValue) return;
            Scene scene = sPending.Value;
            sPending = null;
            SceneGraph.DestroySceneObjects();
            sActive = scene;
            UnityAction<Scene, LoadSceneMode> handler = sceneLoaded;
            if (handler != null)
            {
                try
                {
                    handler(scene, LoadSceneMode.Single);
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                }
            }
        }
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);
}
