// Stand-in for UnityEngine.SceneManagement and AsyncOperation: loads go through the host's scene
// table at the end of the frame; an async load reaches 0.9 and switches once activation is allowed.
namespace UnityEngine
{
    public class AsyncOperation
    {
        internal int buildIndex;
        public float progress;
        public bool isDone;
        public bool allowSceneActivation = true;
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        readonly string sceneName;
        readonly int index;

        public Scene(string name, int buildIndex)
        {
            sceneName = name;
            index = buildIndex;
        }

        public string name { get { return sceneName ?? ""; } }
        public int buildIndex { get { return index; } }
    }

    public static class SceneManager
    {
        public static Scene GetActiveScene()
        {
            return Engine.activeScene;
        }

        public static void LoadScene(int sceneBuildIndex)
        {
            // Unlike Unity, which logs an error for an index not in the build settings, this stub
            // queues any index.
            Engine.requestedScene = sceneBuildIndex;
        }

        public static void LoadScene(string sceneName)
        {
            int index = Engine.SceneIndex(sceneName);
            if (index < 0)
            {
                Debug.LogError("Scene '" + sceneName + "' couldn't be loaded: it is not in the build settings.");
                return;
            }
            LoadScene(index);
        }

        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex)
        {
            AsyncOperation op = new AsyncOperation();
            op.buildIndex = sceneBuildIndex;
            Engine.asyncLoads.Add(op);
            return op;
        }
    }
}
