/*
 * Asks SceneManager.LoadSceneAsync to load the scene the caller names.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class SceneLoader : MonoBehaviour
{
    public void LoadAsync(string sceneName)
    {
        SceneManager.LoadSceneAsync(sceneName);
    }
}
