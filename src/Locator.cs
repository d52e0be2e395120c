using UnityEngine;

/// <summary>
/// Finds the game's services, such as UIManager and LaunchController, among the live objects.
/// </summary>
public static class Locator
{
    public static T Get<T>() where T : Object
    {
        return Object.FindObjectOfType<T>();
    }
}
