// Stand-in for Unity's scene loading: the host registers what builds a scene (BuildScene),
// and the load takes place at the start of the next frame, as Unity's does.
using System;
using System.Collections.Generic;

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        static int? pending;
        public static Action<int> BuildScene;

        public static void LoadScene(int sceneBuildIndex) => pending = sceneBuildIndex;

        internal static void LoadPending()
        {
            if (pending is not int index) return;
            pending = null;
            objects.Clear();
            EngineLoop.invokes.Clear();
            BuildScene?.Invoke(index);
        }
    }
}
