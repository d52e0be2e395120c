using UnityEngine;

public static class PowerUp
{
    /// <summary>
    /// Seconds since start-up at which Play was pressed in the menu, for the power-up timing.
    /// </summary>
    public static float m_PlayPressedTime;

    public static void WaitedForPlay()
    {
        m_PlayPressedTime = Time.realtimeSinceStartup;
    }
}
