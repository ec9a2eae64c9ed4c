// Stands in for Unity's scene manager: not Unity; the host lists a builder for each scene, as the build settings list scenes.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public int buildIndex { get; internal set; }

        public GameObject[] GetRootGameObjects() => Engine.objects.Where(o => o.inScene && !o.transform.parent).ToArray();
    }

    public static class SceneManager
    {
        public static readonly List<Action> buildSettings = new List<Action>();
        static int activeScene;

        public static Scene GetActiveScene() => new Scene { buildIndex = activeScene };

        public static void LoadScene(int sceneBuildIndex)
        {
            Engine.Clear();
            activeScene = sceneBuildIndex;
            buildSettings[sceneBuildIndex]();
        }
    }
}
