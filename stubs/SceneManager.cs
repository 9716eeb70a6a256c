// Stand-in for the Unity engine's scene manager (see UnityEngine.cs): scenes are not written, so a
// load only makes the scene active, empties the old one and tells the host to build the new one.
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
