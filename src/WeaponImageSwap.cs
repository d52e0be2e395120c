using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows the permanent weapon that level m_Index rewards.
/// </summary>
public class WeaponImageSwap : MonoBehaviour
{
    public int m_Index;
    public bool m_WeaponUnlocked;
    public Sprite[] m_Weapons;

    public void SetWeapon()
    {
        GetComponent<Image>().sprite = m_Weapons[m_Index];
    }
}
