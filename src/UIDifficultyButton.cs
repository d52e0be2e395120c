using UnityEngine;
using UnityEngine.UI;

public class UIDifficultyButton : MonoBehaviour
{
    public void SetSelected()
    {
        GetComponent<Image>().color = new Color(1, 1, 1);
    }

    public void SetUnselected()
    {
        // The same grey as an unselected level button.
        GetComponent<Image>().color = new Color(0.6f, 0.6f, 0.6f);
    }
}
