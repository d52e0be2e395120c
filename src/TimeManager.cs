using UnityEngine;

/// <summary>
/// Per level, the enemies to defeat and the time to beat for the permanent weapon.
/// </summary>
public class TimeManager : MonoBehaviour
{
    public static TimeManager Instance;
    public int m_LevelIndex;
    public int[] m_EnemiesInLevel, m_MinutesToBeat, m_SecondsToBeat;

    void Awake()
    {
        Instance = this;
    }
}
