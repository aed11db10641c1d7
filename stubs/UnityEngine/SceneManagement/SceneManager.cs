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

        internal Scene(string name) { mName = name; }

        public string name { get { return mName ?? ""; } }
    }

    public static class SceneManager
    {
        static Scene sActive = new Scene("");
        static Scene? sPending;

        public static event UnityAction<Scene, LoadSceneMode> sceneLoaded;

        public static Scene GetActiveScene() { return sActive; }

        public static void LoadScene(string sceneName) { sPending = new Scene(sceneName); }

        public static void LoadScene(int sceneBuildIndex) { sPending = new Scene("Scene" + sceneBuildIndex); }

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
    public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);
}
