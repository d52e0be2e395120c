// This class will be set with a GameObject to read which button is being pressed
using UnityEngine;
using UnityEngine.EventSystems;

public class UIInputButton : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IPointerExitHandler {

	/// <summary>
	/// True only while a pointer is held down over this object; leaving the object counts as
	/// release.
	/// </summary>
	public bool m_Status;

	public void OnPointerDown(PointerEventData eventData)
    {
        m_Status = true;
	}
	
	public void OnPointerExit(PointerEventData eventData)
    {
        m_Status = false;
	}
	
	public void OnPointerUp(PointerEventData eventData)
    {
        m_Status = false;
	}
}
