/*
 * Drives the level-select screen. On enable it finds the scene's UI, launch and difficulty
 * managers, collects every LevelSelectButton, dims them and applies the saved unlock and star
 * state. Picking a button calls SelectThisObject, which fills the information panel from
 * TimeManager data and PlayerPrefs and, for unlocked levels, re-applies the highlighted
 * difficulty. LoadSelectedLevel then either opens the comic panel or hands the scene name to the
 * UI manager's loader. The m_NormalLook objects are shown only while the active scene is
 * "LevelSelect", and are restored whenever this component is disabled.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class LevelSelectManager : MonoBehaviour
{
    UIManager manager;
    /// <summary>
    /// Found by type in OnEnable; dificultyManager is read from this object's components.
    /// </summary>
    LaunchController launchController;
    DynamicDifficultyManager dificultyManager;
    /// <summary>
    /// The button last passed to SelectThisObject; it stays null until the player picks one, and
    /// LoadSelectedLevel does nothing without it.
    /// </summary>
    LevelSelectButton m_LevelSelected;
    public GameObject m_InformationPanel, m_PlayButton;
    [SerializeField]
    private GameObject comicPanel;
    public Text m_LevelText, m_MissionText, m_RewardText;
    public Text m_EasyText, m_MediumText, m_HardText;
    public Image m_EasyButton, m_MediumButton, m_HardButton;
    public Sprite m_GreyStar, m_GoldStar;
    public WeaponImageSwap m_RewardImage;
    public GameObject m_CompletedLevel;
    public LevelSelectButton[] levelButton;
    /// <summary>
    /// Screen decorations switched as a group; RateUsOverTake and RateUsEnded index entries 2 to 7,
    /// so the array needs at least eight entries.
    /// </summary>
    public GameObject[] m_NormalLook;
    [SerializeField]
    private DifficultyButtons difficultyButtons;
    [SerializeField]
    private GameObject[] levelSelectElements;
    [SerializeField]
    private bool showComic = true;

    [System.Serializable]
    public struct DifficultyButtons
    {
        public UIDifficultyButton easy;
        public UIDifficultyButton medium;
        public UIDifficultyButton hard;
    }

    void OnEnable()
    {
        if (!launchController)
        {
            launchController = FindObjectOfType<LaunchController>();
        }

        if (!manager)
        {
            manager = FindObjectOfType<UIManager>();
        }

        if (launchController && !dificultyManager)
        {
            dificultyManager = launchController.GetComponent<DynamicDifficultyManager>();
        }

        // The array is rebuilt on every enable, so buttons added to the scene since the last
        // enable are included before dimming and unlocking.
        levelButton = FindObjectsOfType<LevelSelectButton>();
        UnSelectAll();
        LevelUnlock();
        // Outside the "LevelSelect" scene the decorations are hidden; OnDisable turns them all
        // back on.
        if (SceneManager.GetActiveScene().name != "LevelSelect")
        {
            for (int i = 0; i < m_NormalLook.Length; i++){
                m_NormalLook[i].SetActive(false);
            }
        }
        else{
            for (int j = 0; j < m_NormalLook.Length; j++){
                m_NormalLook[j].SetActive(true);
            }
        }
    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            SceneManager.LoadScene("Menu");
        }
    }

    void OnDisable()
    {
        for (int j = 0; j < m_NormalLook.Length; j++){
            m_NormalLook[j].SetActive(true);
        }

    }
    void UnSelectAll()
    {
        foreach (LevelSelectButton level in levelButton)
        {
            // 0.6 grey marks a button as unselected; SelectThisObject sets the chosen one back to
            // white.
            level.GetComponent<Image>().color = new Color(0.6f, 0.6f, 0.6f);
        }
    }
    public void LoadSelectedLevel()
    {
        if (m_LevelSelected && m_LevelSelected.Unlock)
        {
            if (!manager)
            {
                manager = FindObjectOfType<UIManager>();
            }

            if (manager)
            {

                // The comic path does not load anything itself; it only activates comicPanel.
                if (showComic && "LevelSelect" == SceneManager.GetActiveScene().name && "Level1" == m_LevelSelected.LevelSceneName)
                {
                    comicPanel.SetActive(true);
                }
                else
                {
                    manager.Loader.LoadAsync(m_LevelSelected.LevelSceneName);
                }

            }


        }
        // The panel closes even when nothing was loaded, for example when no level is selected or
        // the level is locked.
        m_InformationPanel.SetActive(false);
    }
    public void SelectThisObject(LevelSelectButton levelButton)
    {
        if (m_LevelSelected)
        {
            // Dims the previous selection so that only one button is white at a time.
            m_LevelSelected.GetComponent<Image>().color = new Color(0.6f, 0.6f, 0.6f);
        }

        m_LevelSelected = levelButton;
        m_LevelSelected.GetComponent<Image>().color = new Color(1, 1, 1);
        m_InformationPanel.SetActive(true);
        // Inserts a space after the fifth character, so "Level3" is shown as "Level 3".
        m_LevelText.text = m_LevelSelected.LevelSceneName.Insert(5, " ");

        if (!m_LevelSelected.Unlock)
        {
            m_LevelText.text += " - Locked";
        }
        // Takes the single character at index 5 as the level number, minus one, so "Level3" gives
        // index 2. The same index is used for the enemy count, the reward weapon and the time
        // limit.
        TimeManager.Instance.m_LevelIndex = m_RewardImage.m_Index = int.Parse(m_LevelSelected.LevelSceneName[5].ToString()) - 1;
        m_MissionText.text = "Mission: Defeat " + TimeManager.Instance.m_EnemiesInLevel[TimeManager.Instance.m_LevelIndex] + " enemies";
        // The reward counts as already won only when the "WeaponWon{index}" pref equals 1. A
        // missing key reads as 0.
        m_RewardImage.m_WeaponUnlocked = (PlayerPrefs.GetInt("WeaponWon" + m_RewardImage.m_Index) == 1);
        m_RewardImage.SetWeapon();

        if (m_RewardImage.m_WeaponUnlocked)
            m_RewardText.text = "You have already unlocked the permanent weapon";
        else
            if (TimeManager.Instance.m_SecondsToBeat[m_RewardImage.m_Index] > 9)
                m_RewardText.text = "Finish mission within " + TimeManager.Instance.m_MinutesToBeat[m_RewardImage.m_Index] + ":" + TimeManager.Instance.m_SecondsToBeat[m_RewardImage.m_Index] + " and get this permanent weapon";
            else
                m_RewardText.text = "Finish mission within " + TimeManager.Instance.m_MinutesToBeat[m_RewardImage.m_Index] + ":0" + TimeManager.Instance.m_SecondsToBeat[m_RewardImage.m_Index] + " and get this permanent weapon";

        if (m_LevelSelected.Unlock)
        {
            m_PlayButton.SetActive(true);
            m_EasyButton.gameObject.SetActive(true);
            m_MediumButton.gameObject.SetActive(true);
            m_HardButton.gameObject.SetActive(true);
            // Re-applying the highlighted difficulty also calls DifficultySelected, so opening an
            // unlocked level's panel re-sends that choice to the difficulty manager.
            switch (DynamicDifficultyManager.Instance.GetDifficultyHighlight())
            {
                case DynamicDifficultyManager.Difficulty.EASY:
                    EasyMode();
                    break;
                case DynamicDifficultyManager.Difficulty.MEDIUM:
                    MediumMode();
                    break;
                case DynamicDifficultyManager.Difficulty.HARD:
                    HardMode();
                    break;
            }
        }
        else
        {
            m_PlayButton.SetActive(false);

            m_EasyButton.gameObject.SetActive(false);
            m_MediumButton.gameObject.SetActive(false);
            m_HardButton.gameObject.SetActive(false);
        }

    }
    public void CloseInformationPanel()
    {
        m_InformationPanel.SetActive(false);
        m_PlayButton.SetActive(false);
        if (SceneManager.GetActiveScene().name != "LevelSelect")
        {
            // The completed-level object is shown only when the panel is closed outside the
            // "LevelSelect" scene.
            m_CompletedLevel.SetActive(true);
        }

        for (int i = 0; i < levelSelectElements.Length; i++)
        {
            levelSelectElements[i].SetActive(true);
        }
    }

    public void RateUsOverTake()
    {
        // Hides six decorations, entries 2 through 7, and leaves entries 0 and 1 visible.
        for (int i = 2; i < 8; i++)
        {
            m_NormalLook[i].SetActive(false);
        }
    }

    public void RateUsEnded()
    {
        for (int i = 2; i < 8; i++)
        {
            m_NormalLook[i].SetActive(true);
        }
    }

    public void LevelUnlock()
    {
        // A button whose Index is -1 is skipped and keeps whatever lock state it already had.
        int currentLevelIndex = -1;
        string unlockLevel = string.Empty;
        string starLevel = string.Empty;

        foreach (LevelSelectButton levelButton in this.levelButton)
        {
            if (null == levelButton)
            {
                continue;
            }

            currentLevelIndex = levelButton.Index;

            if (-1 == currentLevelIndex)
            {
                continue;
            }

            unlockLevel = string.Format("levelUnlocked{0}", currentLevelIndex);

            // Level 1 is always unlocked. Any other level is unlocked only when the
            // "levelUnlocked{n}" pref equals 1, and a missing key reads as 0.
            if (1 == PlayerPrefs.GetInt(unlockLevel) || 1 == currentLevelIndex)
            {
                levelButton.SetUnlockMode();
                starLevel = string.Format("levelStars{0}", currentLevelIndex);
                // Only unlocked levels show stars; the star count comes from "levelStars{n}" and
                // defaults to 0.
                levelButton.ActiveStars(PlayerPrefs.GetInt(starLevel), m_GoldStar, m_GreyStar);
            }
            else
            {
                levelButton.SetLockMode();
            }
        }
    }

    public void EasyMode()
    {
        // Falls back to a scene search when OnEnable found no manager on the launch controller.
        if(!dificultyManager)
        {
            dificultyManager = FindObjectOfType<DynamicDifficultyManager>();
        }
        // The difficulty is sent to the manager before the buttons change, and the same order is
        // used in MediumMode and HardMode.
        dificultyManager.DifficultySelected(DynamicDifficultyManager.Difficulty.EASY);
        difficultyButtons.medium.SetUnselected();
        difficultyButtons.hard.SetUnselected();
        difficultyButtons.easy.SetSelected();

    }

    public void MediumMode()
    {
        if (!dificultyManager)
        {
            dificultyManager = FindObjectOfType<DynamicDifficultyManager>();
        }
        dificultyManager.DifficultySelected(DynamicDifficultyManager.Difficulty.MEDIUM);
        difficultyButtons.easy.SetUnselected();
        difficultyButtons.hard.SetUnselected();
        difficultyButtons.medium.SetSelected();
    }

    public void HardMode()
    {
        if (!dificultyManager)
        {
            dificultyManager = FindObjectOfType<DynamicDifficultyManager>();
        }
        dificultyManager.DifficultySelected(DynamicDifficultyManager.Difficulty.HARD);
        difficultyButtons.easy.SetUnselected();
        difficultyButtons.medium.SetUnselected();
        difficultyButtons.hard.SetSelected();
    }
}
