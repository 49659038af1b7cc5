// Stand-in for the Unity engine: scene loading. No scene files: the host creates what a scene holds.
namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;

        public Scene(string name)
        {
            this.name = name;
        }
    }


    public static class SceneManager
    {
        internal static Scene activeScene = new Scene("MainMenu");

        /// <summary>
        /// Drops every object not kept by DontDestroyOnLoad, with its pending Invokes, and makes
        /// the named scene the active one.
        /// </summary>
        public static void LoadScene(string sceneName)
        {
            foreach (var gameObject in GameObject.all.ToArray())
            {
                if (!gameObject.kept)
                {
                    gameObject.destroyed = true;
                    GameObject.all.Remove(gameObject);
                }
            }

            Engine.invokes.RemoveAll(pending => pending.target.gameObject.destroyed);
            activeScene = new Scene(sceneName);
        }

        public static Scene GetActiveScene()
        {
            return activeScene;
        }
    }
}
