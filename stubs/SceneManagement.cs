// A stand-in for the Unity engine's scene loading: the host gives the scenes in build order and how each one's objects are made.
namespace UnityEngine.SceneManagement;

public record struct Scene(int buildIndex, string name);

public static class SceneManager
{
    public static (string name, Action make)[] buildScenes;
    static Scene active;
    static string requested;

    public static Scene GetActiveScene() => active;
    public static void LoadScene(string name) => requested = name;

    // the host calls it at the end of each frame, where Unity carries out a load
    public static void EndFrame() {
        if (requested == null) return;
        int index = Array.FindIndex(buildScenes, s => s.name == requested);
        GameObject.scene.Clear();
        active = new Scene(index, requested);
        requested = null;
        // An unlisted name throws here; Unity only logs an error.
        buildScenes[index].make();
    }
}
