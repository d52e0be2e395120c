using UnityEngine;

public static class AdNetworkSettingsHelper
{
    /// <summary>
    /// Loads the settings asset by name; the folder and extension only say where the editor keeps
    /// it. An empty instance stands in when there is none.
    /// </summary>
    public static T GetResourceInstance<T>(string folder, string resourcesFolder, string fileName, string extension) where T : ScriptableObject
    {
        T asset = Resources.Load<T>(fileName);
        return asset ? asset : ScriptableObject.CreateInstance<T>();
    }
}
