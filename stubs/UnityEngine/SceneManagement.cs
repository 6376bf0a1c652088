// Stand-in for UnityEngine.SceneManagement: loading a scene destroys the scene's objects, makes the
// new scene active and raises sceneLoaded, where the host builds that scene's objects.
using System;
using UnityEngine;

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        internal Scene(string name, int buildIndex)
        {
            this.name = name;
            this.buildIndex = buildIndex;
        }

        public string name { get; }

        public int buildIndex { get; }

        public bool IsValid() => name != null;
    }

    public enum LoadSceneMode
    {
        Single,
        Additive
    }

    public static class SceneManager
    {
        private static Scene _active = new Scene("", 0);
        private static string _pending;
        private static AsyncOperation _pendingAsync;
        private static int _nextIndex;

        static SceneManager()
        {
            FrameLoop.EndOfFrame += OnEndOfFrame;
        }

        public static event Action<Scene, LoadSceneMode> sceneLoaded;

        public static Scene GetActiveScene() => _active;

        /// <summary>Takes effect at the end of the frame, as the engine loads it for the next frame.</summary>
        public static void LoadScene(string sceneName) => _pending = sceneName;

        public static void LoadScene(int sceneBuildIndex) => _pending = sceneBuildIndex.ToString();

        /// <summary>
        /// Reports progress up to 0.9 over the frames, then waits for allowSceneActivation. One load
        /// at a time: a new one takes the place of a load still waiting.
        /// </summary>
        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            var op = new AsyncOperation();
            _pendingAsync = op;
            _asyncName = sceneName;
            return op;
        }

        private static string _asyncName;

        /// <summary>Stand-in only: loads a scene at once (the host's boot).</summary>
        public static void LoadSceneNow(string sceneName)
        {
            GameObject.DestroySceneObjects();
            _active = new Scene(sceneName, ++_nextIndex);
            sceneLoaded?.Invoke(_active, LoadSceneMode.Single);
        }

        private static void OnEndOfFrame()
        {
            if (_pendingAsync != null)
            {
                AsyncOperation op = _pendingAsync;
                if (op.progress < 0.9f)
                {
                    op.progress = Math.Min(0.9f, op.progress + 0.3f);
                }
                else if (op.allowSceneActivation)
                {
                    _pendingAsync = null;
                    LoadSceneNow(_asyncName);
                    op.Complete();
                }
            }
            if (_pending != null)
            {
                string name = _pending;
                _pending = null;
                LoadSceneNow(name);
            }
        }
    }
}
