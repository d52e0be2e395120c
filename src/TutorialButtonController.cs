/*
 * On enable, reads the "FinishedTutorial" pref, where a missing key counts as not finished. It
 * shows the play object and tutorialGameObjectB once the tutorial is finished, and
 * tutorialGameObjectA before that.
 */
using UnityEngine;

public class TutorialButtonController : MonoBehaviour
{
    [SerializeField]
    private GameObject playGameObject;

    [SerializeField]
    private GameObject tutorialGameObjectA;

    [SerializeField]
    private GameObject tutorialGameObjectB;

    void OnEnable()
    {
        bool finishedTutorial = (0 != PlayerPrefs.GetInt("FinishedTutorial", 0));
        playGameObject.SetActive(finishedTutorial);
        tutorialGameObjectA.SetActive(!finishedTutorial);
        tutorialGameObjectB.SetActive(finishedTutorial);
    }
}
