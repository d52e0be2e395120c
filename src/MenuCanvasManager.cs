/*
 * Main-menu button handlers. Escape quits the application, buttons load the "LevelSelect" or
 * "Credits" scene, purchases go through the Soomla store, and ad placements go through AdCentral.
 * The UI manager is looked up once in Start.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Soomla.Store;
using Soomla.Store.Example;

public class MenuCanvasManager : MonoBehaviour
{
    UIManager manager;

    void Start()
    {
        manager = FindObjectOfType<UIManager>();

    }
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            Application.Quit();
        }
    }
    public void RestorePurchases() {
        SoomlaStore.RefreshInventory();
    }
    public void BuyNoAdsBtn()
    {
        StoreInventory.BuyItem (GameStoreAssets.VirtualItemIds.no_ads.ToString());
    }

    public void MoreGamesButton()
    {
        AdCentral.ShowAd("Ad3MoreGame");
    }

    public void PlayButton()
    {
		// PowerUp.WaitedForPlay is called before the scene change, while the menu scene is still
		// loaded.
		PowerUp.WaitedForPlay();
        SceneManager.LoadScene("LevelSelect");
    }

    public void TrailerButton()
    {
        AdCentral.ShowAd("Ad4Trailers");
    }

    public void CreditButton()
    {
        SceneManager.LoadScene("Credits");
    }

    public void LoadTutorial(LevelSelectManager _mngr)
    {
        // Level0 loads only when a UIManager was found in Start, but the given manager's
        // information panel is hidden in every case.
        if (manager)
        {
            manager.Loader.LoadAsync("Level0");
        }

        _mngr.m_InformationPanel.SetActive(false);
    }
}
