// Stand-in for the Unity engine: scenes in build order, each built by the host's builder.
using System;
using System.Collections.Generic;

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
    }

    public static class SceneManager
    {
        static readonly List<(string name, Action build)> scenes = new List<(string, Action)>();
        static Scene active;
        static int? pending;

        public static int sceneCountInBuildSettings => scenes.Count;

        // The host's part: the next scene in build order and the builder that lays it out.
        public static void AddToBuild(string name, Action build)
        {
            scenes.Add((name, build));
        }

        public static Scene GetActiveScene()
        {
            return active;
        }

        public static void LoadScene(string sceneName)
        {
            LoadScene(scenes.FindIndex(scene => scene.name == sceneName));
        }

        // Takes effect after the current frame, or at once between frames.
        public static void LoadScene(int sceneBuildIndex)
        {
            pending = sceneBuildIndex;
            if (!Engine.InFrame)
            {
                LoadPending();
            }
        }

        internal static void LoadPending()
        {
            if (pending is int index)
            {
                pending = null;
                Engine.Clear();
                active = new Scene { name = scenes[index].name };
                scenes[index].build();
            }
        }
    }
}
