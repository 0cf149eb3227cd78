// Stand-in for UnityEngine.SceneManagement.SceneManager: scene changes without scene files (the new scene starts empty, DontDestroyOnLoad objects stay, sceneLoaded is raised at the next frame).
using System;
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        sealed class PendingLoad
        {
            public string name;
            public AsyncOperation operation;
        }

        static readonly List<SceneData> s_Loaded = new List<SceneData>();
        static readonly List<string> s_BuildNames = new List<string>();
        static readonly List<PendingLoad> s_Pending = new List<PendingLoad>();
        static SceneData s_Active;
        static SceneData s_DontDestroy;
        static int s_NextHandle = 1;

        public static event UnityAction<Scene, LoadSceneMode> sceneLoaded;

        internal static SceneData ActiveSceneData
        {
            get
            {
                if (s_Active == null)
                {
                    s_Active = NewScene("");
                    s_Loaded.Add(s_Active);
                }
                return s_Active;
            }
        }

        public static int sceneCount
        {
            get
            {
                SceneData unused = ActiveSceneData;
                return s_Loaded.Count;
            }
        }

        public static Scene GetActiveScene()
        {
            return new Scene(ActiveSceneData);
        }

        public static Scene GetSceneAt(int index)
        {
            SceneData unused = ActiveSceneData;
            if (index < 0 || index >= s_Loaded.Count)
                throw new ArgumentException("Invalid scene index " + index);
            return new Scene(s_Loaded[index]);
        }

        /// <summary>
        /// Only an exact name match is found here, while Unity also accepts a scene path; in both,
        /// an unmatched name gives the invalid default Scene.
        /// </summary>
        public static Scene GetSceneByName(string name)
        {
            foreach (SceneData s in s_Loaded)
                if (s.m_Name == name)
                    return new Scene(s);
            return default(Scene);
        }

        public static void LoadScene(string sceneName)
        {
            s_Pending.Add(new PendingLoad { name = sceneName });
        }

        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            AsyncOperation op = new AsyncOperation();
            // Progress is 0.9 from the start, and the operation completes at the next
            // ProcessPendingLoads, whereas Unity raises progress as loading goes on.
            op.SetProgress(0.9f);
            s_Pending.Add(new PendingLoad { name = sceneName, operation = op });
            return op;
        }

        static int IndexOfName(string name)
        {
            int i = s_BuildNames.IndexOf(name);
            if (i < 0)
            {
                s_BuildNames.Add(name);
                i = s_BuildNames.Count - 1;
            }
            return i;
        }

        static SceneData NewScene(string name)
        {
            SceneData s = new SceneData();
            s.m_Handle = s_NextHandle++;
            s.m_Name = name;
            // Build indices are handed out in the order names are first loaded, so any name loads;
            // Unity takes the index from the Build Settings list and refuses names not in it.
            s.m_BuildIndex = name.Length == 0 ? -1 : IndexOfName(name);
            s.m_IsLoaded = true;
            return s;
        }

        // Runs the loads asked for since the last frame (called at the start of a frame).
        internal static void ProcessPendingLoads()
        {
            while (s_Pending.Count > 0)
            {
                PendingLoad p = s_Pending[0];
                s_Pending.RemoveAt(0);
                Load(p);
            }
        }

        // The old scenes' objects go (but DontDestroyOnLoad ones); the new scene starts empty.
        static void Load(PendingLoad p)
        {
            SceneData scene = NewScene(p.name ?? "");
            foreach (SceneData old in s_Loaded.ToArray())
            {
                foreach (Transform t in old.m_RootTransforms.ToArray())
                    if (!t.m_GameObject.m_Destroyed)
                        t.m_GameObject.DestroyNow();
                old.m_IsLoaded = false;
                s_Loaded.Remove(old);
            }
            s_Loaded.Add(scene);
            s_Active = scene;
            Time.LevelLoaded();
            if (p.operation != null)
                p.operation.Complete();
            if (sceneLoaded != null)
                sceneLoaded(new Scene(scene), LoadSceneMode.Single);
            foreach (Object o in EngineLoop.EnumerateLiveObjects(typeof(MonoBehaviour), false))
                MessageCache.Call(o, "OnLevelWasLoaded", scene.m_BuildIndex);
        }

        internal static void MoveToDontDestroyOnLoad(GameObject root)
        {
            if (s_DontDestroy == null)
            {
                s_DontDestroy = new SceneData();
                s_DontDestroy.m_Handle = s_NextHandle++;
                s_DontDestroy.m_Name = "DontDestroyOnLoad";
                s_DontDestroy.m_BuildIndex = -1;
                s_DontDestroy.m_IsLoaded = true;
            }
            if (root.m_Scene == s_DontDestroy)
                return;
            RemoveRoot(root);
            AddRoot(s_DontDestroy, root);
        }

        internal static void AddRoot(SceneData scene, GameObject go)
        {
            go.m_Scene = scene;
            scene.m_RootTransforms.Add(go.m_Transform);
        }

        internal static void RemoveRoot(GameObject go)
        {
            if (go.m_Scene != null)
                go.m_Scene.m_RootTransforms.Remove(go.m_Transform);
            go.m_Scene = null;
        }

        internal static void ResetScenes()
        {
            s_Loaded.Clear();
            s_Pending.Clear();
            s_Active = null;
            s_DontDestroy = null;
        }
    }
}
