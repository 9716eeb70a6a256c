// Stand-in for Unity's scene manager: a load empties the scene and asks the host to build the new one.
using System;

namespace UnityEngine.SceneManagement;

public struct Scene
{
    public string name;
}

public static class SceneManager
{
    static Scene active;
    static string pending;

    public static event Action<Scene> sceneLoaded;

    public static Scene GetActiveScene() => active;

    // As in Unity, the load takes effect at the next frame.
    public static void LoadScene(string sceneName) => pending = sceneName;

    internal static void LoadPending()
    {
        if (pending != null)
        {
            Engine.objects.Clear();
            Engine.invokes.Clear();
            active = new Scene { name = pending };
            pending = null;
            sceneLoaded?.Invoke(active);
        }
    }
}
