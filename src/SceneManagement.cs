using UnityEngine.SceneManagement;

/// <summary>
/// Short names for the active scene and for loading another one.
/// </summary>
public static class SceneManagement
{
    public static string Name
    {
        get { return SceneManager.GetActiveScene().name; }
    }

    public static void Load(string sceneName)
    {
        SceneManager.LoadScene(sceneName);
    }
}
