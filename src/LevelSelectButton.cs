using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One button of the level picker: its level, its lock and its stars.
/// </summary>
public class LevelSelectButton : MonoBehaviour
{
    public int Index;
    public string LevelSceneName;
    public GameObject m_Lock;
    public Image[] m_Stars;

    public bool Unlock { get; private set; }

    public void SetUnlockMode()
    {
        Unlock = true;
        m_Lock.SetActive(false);
    }

    public void SetLockMode()
    {
        Unlock = false;
        m_Lock.SetActive(true);
    }

    public void ActiveStars(int stars, Sprite gold, Sprite grey)
    {
        for (int i = 0; i < m_Stars.Length; i++)
        {
            m_Stars[i].sprite = i < stars ? gold : grey;
        }
    }
}
