/*
 * Drives the game through Host just as typed lines would. Before each test the constructor wipes
 * PlayerPrefs, which also empties PlayerPrefs.txt, and rebuilds the scenes; Run then feeds lines,
 * and assertions read objects by name through Host.Find. Picker tests seed progress keys such as
 * levelUnlocked3 before opening the picker. Menu tests check the active scene name, the quitting
 * event and console text captured by Output. Ad tests read the unit table from mNectarSettings and
 * the ready state of the MNectar stub.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

// The stand-ins keep static state, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts in the Menu of freshly built scenes, with cleared prefs.
/// </summary>
public abstract class SceneTest
{
    /// <summary>
    /// These are the same literals UIDifficultyButton uses, so struct equality matches exactly.
    /// </summary>
    protected static readonly Color Grey = new Color(0.6f, 0.6f, 0.6f), White = new Color(1, 1, 1);

    /// <summary>
    /// xUnit builds a new instance for each test, so this runs before every test. Prefs are cleared
    /// before Build so that start-up code sees no progress.
    /// </summary>
    protected SceneTest()
    {
        PlayerPrefs.DeleteAll();
        Host.Build();
    }

    /// <summary>
    /// An unknown name makes Find return null, and this throws.
    /// </summary>
    protected static bool Shown(string name)
    {
        return Host.Find(name).activeSelf;
    }

    protected static Image ImageOf(string name)
    {
        return Host.Find(name).GetComponent<Image>();
    }

    protected static string TextOf(string name)
    {
        return Host.Find(name).GetComponent<Text>().text;
    }

    /// <summary>
    /// Each line is one Host.Run frame, with nothing printed.
    /// </summary>
    protected static void Run(params string[] lines)
    {
        Array.ForEach(lines, Host.Run);
    }

    /// <summary>
    /// Console.Out is restored in finally even when an assertion inside action throws. The stub's
    /// Debug.Log writes to Console, so its messages are captured too.
    /// </summary>
    protected static string Output(Action action)
    {
        TextWriter console = Console.Out;
        StringWriter output = new StringWriter();
        Console.SetOut(output);
        try
        {
            action();
        }
        finally
        {
            Console.SetOut(console);
        }
        return output.ToString();
    }
}

public class LevelSelectTests : SceneTest
{
    [Fact]
    public void OpeningThePickerUnlocksLevelsAndShowsTheirStars()
    {
        PlayerPrefs.SetInt("levelUnlocked3", 1);
        // Two stars on a 3-star button: ActiveStars gives gold to i=0 and i=1 (both < 2) and grey
        // to i=2.
        PlayerPrefs.SetInt("levelStars3", 2);
        Assert.False(Shown("NormalLook0"));
        Run("MenuCanvasManager.PlayButton");
        Assert.Equal(Grey, ImageOf("Level3").color);
        Assert.False(Shown("Lock1"));
        Assert.False(Shown("Lock3"));
        // Level 2 has no levelUnlocked2 key, so the test expects its lock to stay shown while
        // Level 1 is open without any key.
        Assert.True(Shown("Lock2"));
        Assert.Equal(new[] { "GoldStar", "GoldStar", "GreyStar" }, new[] { 1, 2, 3 }.Select(j => ImageOf("Level3Star" + j).sprite.name));
        // The locked level's stars never receive a sprite.
        Assert.Null(ImageOf("Level2Star1").sprite);
        Assert.True(Shown("NormalLook0"));
    }

    [Fact]
    public void SelectingALevelFillsTheInformationPanel()
    {
        PlayerPrefs.SetInt("levelUnlocked3", 1);
        Run("MenuCanvasManager.PlayButton", "LevelSelectManager.SelectThisObject Level1", "LevelSelectManager.SelectThisObject Level3");
        Assert.Equal(Grey, ImageOf("Level1").color);
        Assert.Equal(White, ImageOf("Level3").color);
        Assert.True(Shown("InformationPanel"));
        Assert.Equal("Level 3", TextOf("LevelText"));
        // Level3 reads index 2 of the TimeManager tables: 15 enemies, 2 minutes and 45 seconds.
        Assert.Equal("Mission: Defeat 15 enemies", TextOf("MissionText"));
        Assert.Equal("Finish mission within 2:45 and get this permanent weapon", TextOf("RewardText"));
        Assert.Equal("Weapon3", ImageOf("RewardImage").sprite.name);
        Assert.True(Shown("PlayButton") && Shown("EasyButton") && Shown("MediumButton") && Shown("HardButton"));
        // After DeleteAll the stored difficulty reads 0, which is EASY, so Easy is highlighted.
        Assert.Equal(White, ImageOf("EasyButton").color);
    }

    [Fact]
    public void ALockedLevelHidesPlayAndAnIndexMinusOneButtonIsLeftAlone()
    {
        // A button with Index -1 must stay locked and unstarred even though levelUnlocked-1 is
        // set.
        LevelSelectButton skipped = Host.Find("Level5").GetComponent<LevelSelectButton>();
        skipped.Index = -1;
        PlayerPrefs.SetInt("levelUnlocked-1", 1);
        Run("MenuCanvasManager.PlayButton", "LevelSelectManager.SelectThisObject Level4");
        Assert.False(skipped.Unlock);
        Assert.Null(ImageOf("Level5Star1").sprite);
        Assert.Equal("Level 4 - Locked", TextOf("LevelText"));
        Assert.False(Shown("PlayButton") || Shown("EasyButton") || Shown("MediumButton") || Shown("HardButton"));
    }

    [Fact]
    public void RewardTextPadsOneDigitSecondsUnlessTheWeaponIsWon()
    {
        // Weapon keys start at 0, so WeaponWon0 belongs to Level1. Level2 reads index 1: 1 minute
        // and 5 seconds, shown as 1:05.
        PlayerPrefs.SetInt("WeaponWon0", 1);
        Run("MenuCanvasManager.PlayButton", "LevelSelectManager.SelectThisObject Level2");
        Assert.Equal("Finish mission within 1:05 and get this permanent weapon", TextOf("RewardText"));
        Run("LevelSelectManager.SelectThisObject Level1");
        Assert.Equal("You have already unlocked the permanent weapon", TextOf("RewardText"));
    }

    [Fact]
    public void TheChosenDifficultyIsStoredAndHighlightedOnTheNextSelection()
    {
        Run("MenuCanvasManager.PlayButton", "LevelSelectManager.SelectThisObject Level1", "LevelSelectManager.HardMode");
        Assert.Equal(DynamicDifficultyManager.Difficulty.HARD, DynamicDifficultyManager.Instance.GetDifficultyHighlight());
        // Build is called without clearing prefs, so the stored HARD (2) survives the rebuild.
        Host.Build();
        Run("MenuCanvasManager.PlayButton", "LevelSelectManager.SelectThisObject Level1");
        Assert.Equal(new[] { Grey, Grey, White }, new[] { "EasyButton", "MediumButton", "HardButton" }.Select(n => ImageOf(n).color));
    }

    [Fact]
    public void PlayingLevel1FromThePickerOpensTheComic()
    {
        // For Level1, Play is expected to open the comic and stay in LevelSelect.
        Run("MenuCanvasManager.PlayButton", "LevelSelectManager.SelectThisObject Level1", "LevelSelectManager.LoadSelectedLevel");
        Assert.True(Shown("ComicPanel"));
        Assert.False(Shown("InformationPanel"));
        Assert.Equal("LevelSelect", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void OnlyAnUnlockedLevelLoads()
    {
        PlayerPrefs.SetInt("levelUnlocked2", 1);
        Run("MenuCanvasManager.PlayButton", "LevelSelectManager.SelectThisObject Level3", "LevelSelectManager.LoadSelectedLevel");
        Assert.Equal("LevelSelect", SceneManager.GetActiveScene().name);
        Run("LevelSelectManager.RateUsOverTake", "LevelSelectManager.SelectThisObject Level2", "LevelSelectManager.LoadSelectedLevel");
        Assert.Equal("Level2", SceneManager.GetActiveScene().name);
        // Leaving the picker shows the normal look again.
        Assert.True(Shown("NormalLook2"));
    }

    [Fact]
    public void ClosingThePanelShowsTheLevelSelectElements()
    {
        Run("MenuCanvasManager.PlayButton", "LevelSelectManager.SelectThisObject Level1");
        // The elements are hidden directly, so the test can see CloseInformationPanel show them
        // again.
        Host.Find("LevelSelectElements").SetActive(false);
        Run("LevelSelectManager.CloseInformationPanel");
        Assert.False(Shown("InformationPanel") || Shown("PlayButton") || Shown("CompletedLevel"));
        Assert.True(Shown("LevelSelectElements"));
        // Outside the picker the completed level is shown too.
        Run("Escape", "LevelSelectManager.CloseInformationPanel");
        Assert.True(Shown("CompletedLevel"));
    }

    [Fact]
    public void RateUsHidesTheNormalLookFromTwoToSevenUntilItEnds()
    {
        Run("MenuCanvasManager.PlayButton", "LevelSelectManager.RateUsOverTake");
        // The i-th digit is 1 when NormalLook i is shown, so 11000000 means only 0 and 1 remain.
        Assert.Equal("11000000", string.Concat(Enumerable.Range(0, 8).Select(i => Shown("NormalLook" + i) ? 1 : 0)));
        Run("LevelSelectManager.RateUsEnded");
        Assert.All(Enumerable.Range(0, 8), i => Assert.True(Shown("NormalLook" + i)));
    }
}

public class MenuTests : SceneTest
{
    [Fact]
    public void BackKeyLeavesThePickerThenQuitsFromTheMenu()
    {
        bool quit = false;
        Action onQuit = () => quit = true;
        Application.quitting += onQuit;
        Run("MenuCanvasManager.PlayButton", "Escape");
        Assert.Equal("Menu", SceneManager.GetActiveScene().name);
        Assert.False(quit);
        // A second Escape, now in Menu, is expected to call Application.Quit, which raises
        // quitting.
        Run("Escape");
        Application.quitting -= onQuit;
        Assert.True(quit);
    }

    [Fact]
    public void PlayRecordsTheTimeAndOpensThePicker()
    {
        float before = Time.realtimeSinceStartup;
        Run("MenuCanvasManager.PlayButton");
        // The two clock readings bracket the moment Play was pressed.
        Assert.InRange(PowerUp.m_PlayPressedTime, before, Time.realtimeSinceStartup);
        Assert.Equal("LevelSelect", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void CreditsOpensTheCreditsScene()
    {
        Run("MenuCanvasManager.CreditButton");
        Assert.Equal("Credits", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void TheTutorialLoadsOnlyAfterTheMenuStarted()
    {
        // The first LoadTutorial comes before Menu's Start, because Host.Run clicks before sending
        // Start. It is expected to hide the forced-on panel and stay in Menu; the second, after
        // Start, loads Level0.
        Host.Find("TutorialPanel").SetActive(true);
        Run("MenuCanvasManager.LoadTutorial Tutorial");
        Assert.Equal("Menu", SceneManager.GetActiveScene().name);
        Assert.False(Shown("TutorialPanel"));
        Run("MenuCanvasManager.LoadTutorial Tutorial");
        Assert.Equal("Level0", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void BuyingNoAdsIsNotPaid()
    {
        Assert.Contains("Purchase of no_ads was not paid", Output(() => Run("MenuCanvasManager.BuyNoAdsBtn")));
    }

    [Fact]
    public void RestoringFindsNoPaidPurchase()
    {
        Assert.Contains("no paid purchase to restore", Output(() => Run("MenuCanvasManager.RestorePurchases")));
    }

    [Fact]
    public void TutorialButtonsFollowFinishedTutorial()
    {
        Assert.True(Shown("TutorialA"));
        Assert.False(Shown("PlayGame") || Shown("TutorialB"));
        // The pref is set and Build is called again so that start-up code rereads
        // FinishedTutorial.
        PlayerPrefs.SetInt("FinishedTutorial", 2);
        Host.Build();
        Assert.False(Shown("TutorialA"));
        Assert.True(Shown("PlayGame") && Shown("TutorialB"));
    }

    [Fact]
    public void TheHoldButtonIsHeldUntilUpOrExit()
    {
        // The empty line lets Menu's Start run first. OnPointerDown then needs no object name,
        // since its only parameter is PointerEventData, and it reaches Level0's HoldButton, the
        // only active one.
        Run("", "MenuCanvasManager.LoadTutorial Tutorial", "UIInputButton.OnPointerDown");
        UIInputButton hold = UnityEngine.Object.FindObjectOfType<UIInputButton>();
        Assert.True(hold.m_Status);
        Run("UIInputButton.OnPointerUp");
        Assert.False(hold.m_Status);
        Run("UIInputButton.OnPointerDown", "UIInputButton.OnPointerExit");
        Assert.False(hold.m_Status);
    }
}

public class AdTests : SceneTest
{
    /// <summary>
    /// The units come from a shared settings instance, so tests that edit an entry restore it in
    /// finally.
    /// </summary>
    static mNectarSettings.Unit[] Units
    {
        get { return mNectarSettings.Instance.unit; }
    }

    [Fact]
    public void StartUpRequestsEachUnitAsItsKind()
    {
        // This expects one unit per placement name in AdCentral.
        Assert.Equal(2, Units.Length);
        // isInterstitialReady needs the unit both loaded and set up as non-rewarded.
        Assert.All(Units, u => Assert.True(MNectar.isInterstitialReady(u.id)));
    }

    [Fact]
    public void MoreGamesAndTrailersShowTheirUnitAndRequestTheNext()
    {
        string output = Output(() => Run("MenuCanvasManager.MoreGamesButton", "MenuCanvasManager.TrailerButton"));
        Assert.Contains("mNectar onInterstitialShownEvent " + Units[0].id, output);
        Assert.Contains("mNectar onInterstitialShownEvent " + Units[1].id, output);
        // The stub forgets a unit once it is shown, so being ready again means it was requested
        // anew.
        Assert.True(MNectar.isInterstitialReady(Units[1].id));
    }

    [Fact]
    public void PlayAdShowsALoadedAdAndFailsWithoutOne()
    {
        Assert.True(mNectarAdNetwork.PlayAd("Ad4Trailers", false));
        // Unit 0 is set up as an interstitial, so the stub reports a rewarded ad for it as not
        // ready.
        Assert.Contains("mNectar Ad Fail", Output(() => Assert.False(mNectarAdNetwork.PlayRewardedAd(Units[0].id))));
    }

    [Fact]
    public void ARewardedUnitIsSetUpAndShownAsRewarded()
    {
        Units[0].isRewarded = true;
        try
        {
            // Rebuilding reruns start-up, which must now set unit 0 up as rewarded.
            Host.Build();
            Assert.Contains("mNectar onRewardableShouldRewardUser", Output(() => Assert.True(mNectarAdNetwork.PlayAd("Ad3MoreGame", true))));
        }
        finally
        {
            Units[0].isRewarded = false;
        }
    }

    [Fact]
    public void AUnitWithoutAnIdPlaysNothing()
    {
        string id = Units[1].id;
        Units[1].id = null;
        try
        {
            // Nothing reaches the SDK.
            Assert.Equal("", Output(() => Assert.False(mNectarAdNetwork.PlayAd("Ad4Trailers", false))));
        }
        finally
        {
            Units[1].id = id;
        }
    }
}
