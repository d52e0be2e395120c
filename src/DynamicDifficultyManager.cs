using UnityEngine;

/// <summary>
/// Keeps the difficulty chosen in the level picker in PlayerPrefs.
/// </summary>
public class DynamicDifficultyManager : MonoBehaviour
{
    public static DynamicDifficultyManager Instance;

    public enum Difficulty
    {
        EASY,
        MEDIUM,
        HARD
    }

    void Awake()
    {
        Instance = this;
    }

    public void DifficultySelected(Difficulty difficulty)
    {
        PlayerPrefs.SetInt("Difficulty", (int)difficulty);
    }

    public Difficulty GetDifficultyHighlight()
    {
        return (Difficulty)PlayerPrefs.GetInt("Difficulty");
    }
}
