// Stand-in for Unity's scene manager: it only names the active scene; the host swaps the scenes'
// objects when the name changes.
namespace UnityEngine.SceneManagement;

public struct Scene
{
    public string name;
}

public static class SceneManager
{
    static Scene active;

    public static Scene GetActiveScene()
    {
        return active;
    }

    public static void LoadScene(string sceneName)
    {
        active.name = sceneName;
        Debug.Log("Scene loaded: " + sceneName);
    }

    public static void LoadSceneAsync(string sceneName)
    {
        LoadScene(sceneName);
    }
}
