/*
 * Drives the main menu end to end on the stubbed engine. Each test seeds PlayerPrefs, calls
 * Host.Boot, feeds Play scripted steps (click, key, wait, slide, type), and then checks
 * Host.Show's text, MainMenus fields, PlayerPrefs and printed output. Prefs set before Boot act as
 * a profile saved by an earlier run. A second Boot inside a test checks what survives a relaunch.
 * Waits advance game time, so tweens, ad timers and the play-time counter are checked at exact
 * seconds.
 */
using System.IO;
using System.Linq;
using Stubs;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class MenuTests : WorldTest
{
    /// <summary>
    /// Looked up on every use, so it finds whichever MainMenus is live after each Host.Boot rather
    /// than one from an earlier run.
    /// </summary>
    static MainMenus Menu => Object.FindObjectOfType<MainMenus>();

    [Fact]
    public void OpeningTheMenuShowsWhatWasSavedAndDrivesTheSelectedCarIn()
    {
        // Stars: 5 below is Level0Stars 3 plus Level4Stars 2.
        PlayerPrefs.SetInt("cash", 1234); PlayerPrefs.SetInt("Level0Stars", 3); PlayerPrefs.SetInt("Level4Stars", 2);
        PlayerPrefs.SetInt("playerIconID", 2); PlayerPrefs.SetString("playerName", "Ann"); PlayerPrefs.SetInt("selectedCar", 1);
        PlayerPrefs.SetInt("Car1SpeedUpgradeLevel", 2); PlayerPrefs.SetInt("racesWon", 4);
        Host.Boot();
        string screen = Host.Show();
        Assert.Contains("Cash: 1234", screen);
        Assert.Contains("Stars: 5", screen);
        Assert.Contains("image PlayerIcon PlayerIcon2", screen);
        Assert.Equal("Ann", Menu.playerNameTextInStatus.text);
        Assert.Equal("4", Menu.playerStatus[3].text);
        // Car 1 at speed upgrade level 2 must fill 200 of 320 on its top-speed bar, 0.625 to three
        // places.
        Assert.Equal(200f / 320, Menu.GarageDetailsSliders[1].fillAmount, 3);
        GameObject car = Menu.carModels[1];
        Assert.True(car.activeSelf);
        // The selected car starts behind the stage (z below -40) and has driven in to z 0 after
        // 3.2 seconds.
        Assert.True(car.transform.position.z < -40);
        Play("wait 3.2");
        Assert.Equal(0f, car.transform.position.z, 1);
    }

    [Fact]
    public void ButtonsAndEscapeMoveBetweenTheScreens()
    {
        Host.Boot();
        // Escape on the main screen opens the quit prompt; the later Escapes must take Upgrade
        // back to Screens[1] and Preview and PlayerStatus back to Screens[0].
        Play("key Escape");
        Assert.Contains("Do you want to quit?", Host.Show());
        Play("click QuitNo", "click Settings");
        Assert.Contains("slider MusicVolume", Host.Show());
        Play("key Escape", "click Garage", "click Upgrade", "key Escape");
        Assert.True(Menu.Screens[1].activeSelf);
        Play("key Escape", "click Preview");
        // Preview swaps the still camera for the rotating one, and leaving it must swap them back.
        Assert.True(Menu.Screens[8].activeSelf && Menu.rotatingCam.activeSelf);
        Play("key Escape");
        Assert.True(Menu.Screens[0].activeSelf && Menu.StillCam.activeSelf && !Menu.rotatingCam.activeSelf);
        Play("click PlayerStatus", "key Escape");
        Assert.True(Menu.Screens[0].activeSelf);
    }

    [Fact]
    public void TheGarageSlidesCarsAndALockedCarShowsItsPrice()
    {
        Host.Boot();
        // The second NextCar comes while car 1 is still sliding in and must change nothing: car 2
        // stays hidden and the 2000 shown is car 1's price, the car the buy test pays for.
        Play("click Garage", "click NextCar", "click NextCar");
        string screen = Host.Show();
        Assert.Contains("[Buy] 2000", screen);
        Assert.Contains("[Upgrade] Upgrade (disabled)", screen);
        Assert.Contains("[Paint] Paint (disabled)", screen);
        Play("wait 3.2");
        Assert.False(Menu.carModels[0].activeSelf);
        Assert.Equal(0f, Menu.carModels[1].transform.position.z, 1);
        Assert.False(Menu.carModels[2].activeSelf);
        Play("click BackCar", "wait 3.2");
        screen = Host.Show();
        Assert.Contains("[Select]", screen);
        // The newline makes sure Upgrade is not followed by (disabled) for the owned car 0.
        Assert.Contains("[Upgrade] Upgrade\n", screen);
        Assert.True(Menu.carModels[0].activeSelf && !Menu.carModels[1].activeSelf);
    }

    [Fact]
    public void BuyingACarNeedsMoreCashThanItsPrice()
    {
        // Cash equal to the 2000 price is refused; at 2500 the buy goes through and leaves 2500 -
        // 2000 = 500.
        PlayerPrefs.SetInt("cash", 2000);
        Host.Boot();
        Play("click Garage", "click NextCar", "click Buy");
        Assert.Contains("insufficient Cash", Host.Show());
        Assert.Equal(0, PlayerPrefs.GetInt("CarLockedStatus1"));
        // Cash is raised in PlayerPrefs between clicks, so the game must read the saved cash when
        // Buy is clicked.
        PlayerPrefs.SetInt("cash", 2500);
        Play("click PopupOK", "click Buy");
        Assert.Contains("Vehicle has been unlocked", Host.Show());
        Assert.Equal(500, PlayerPrefs.GetInt("cash"));
        Assert.Equal(1, PlayerPrefs.GetInt("CarLockedStatus1"));
        Assert.Contains("[Select]", Host.Show());
        Assert.True(Menu.upgradeButton.interactable);
    }

    [Fact]
    public void UpgradesCostByLevelAndTheBarsFollow()
    {
        // 7001 pays 2000 for top speed level 1 (5001 left) and 5000 for level 2 (1 left), too
        // little for nitro level 1.
        PlayerPrefs.SetInt("cash", 7001);
        Host.Boot();
        Play("click Garage", "click Upgrade", "click TopSpeedLevel1");
        Assert.Equal(5001, PlayerPrefs.GetInt("cash"));
        Assert.Equal(1, PlayerPrefs.GetInt("Car0SpeedUpgradeLevel"));
        Assert.Equal(170f / 320, Menu.UpgradeDetailsSliders[1].fillAmount, 3);
        Assert.Equal(Menu.UpgradeDetailsSliders[1].fillAmount, Menu.GarageDetailsSliders[1].fillAmount);
        Play("click PopupOK", "click TopSpeedLevel2");
        Assert.Equal(1, PlayerPrefs.GetInt("cash"));
        Play("click PopupOK", "click NitroLevel1");
        Assert.Contains("insufficient Cash", Host.Show());
        Assert.Equal(0, PlayerPrefs.GetInt("Car0NitroUpgradeLevel"));
        // Only the two paid upgrades count; the refused nitro one does not.
        Assert.Equal(2, PlayerPrefs.GetInt("upgradePurchased"));
        Assert.Contains("[TopSpeedLevel3]", Host.Show());
    }

    [Fact]
    public void APaintIsThereAgainAtTheNextLaunch()
    {
        Host.Boot();
        Play("click Garage", "click Paint", "click Paint2");
        Color red = Menu.carPaintColors[2];
        // Material.GetColor in the stub gives white for a property never set, so this passes only
        // if the game set _DiffuseColor to the chosen paint.
        Assert.Equal(red, Menu.carModels[0].GetComponent<CarUpgradeData>().BodyMaterial.GetColor("_DiffuseColor"));
        Host.Boot();
        // After the relaunch the colour is read through Material.color, which is the _Color
        // property, so the saved paint has to be put back there.
        Assert.Equal(red, Menu.carModels[0].GetComponent<CarUpgradeData>().BodyMaterial.color);
    }

    [Fact]
    public void AStageStoresItsSettingsShowsItsLoadingScreenAndLoadsTheRace()
    {
        Host.Boot();
        Play("click Garage", "click Select");
        Find("Stage4").GetComponent<UnityEngine.UI.Button>().onClick.Invoke();
        Assert.True(Menu.loadingScreens[4].activeSelf);
        // Scene loads wait for the end of the frame, so one Engine.Frame must run before the
        // active scene reads 1; the loading screen is already up before it.
        Engine.Frame();
        Assert.Equal("Drift", PlayerPrefs.GetString("selectGameType"));
        Assert.Equal(4, PlayerPrefs.GetInt("selectedTrack"));
        Assert.Equal(40f, PlayerPrefs.GetFloat("TimeLimit"));
        Assert.Equal(1500, PlayerPrefs.GetInt("DriftTargetScore"));
        // The -1 default tells an unset key apart from a stored car 0.
        Assert.Equal(0, PlayerPrefs.GetInt("selectedCar", -1));
        Assert.Equal(1, SceneManager.GetActiveScene().buildIndex);
    }

    [Fact]
    public void SettingsStoreTheVolumesAndTheControlType()
    {
        Host.Boot();
        // Music volume goes to the menu's AudioSource, effects volume to the global
        // AudioListener.volume and master volume only to the Volume key; ControlsButtons stores
        // ControlType 1 and shows the tilt button instead.
        Play("click Settings", "slide MusicVolume 0.4", "slide EffectsVolume 0.5", "slide MasterVolume 0.6", "click ControlsButtons");
        Assert.Equal(0.4f, Menu.MusicAudioSource.volume);
        Assert.Equal(0.5f, AudioListener.volume);
        Assert.Equal(0.6f, PlayerPrefs.GetFloat("Volume"));
        Assert.Equal(1, PlayerPrefs.GetInt("ControlType"));
        Assert.Contains("[ControlsTilt]", Host.Show());
        Host.Boot();
        Assert.Equal(0.4f, Menu.MusicAudioSource.volume);
        Assert.False(Menu.controlButtons[0].gameObject.activeSelf);
    }

    [Fact]
    public void TheProfileSavesTheNameAndIcon()
    {
        Host.Boot();
        // The type step puts the rest of the line, space included, into NameField.
        Play("click PlayerStatus", "type NameField Road Runner", "click SaveName", "click Icon3");
        Assert.Equal("Road Runner", PlayerPrefs.GetString("playerName"));
        Assert.Equal(3, PlayerPrefs.GetInt("playerIconID"));
        Assert.Contains("image StatusIcon PlayerIcon3", Host.Show());
    }

    [Fact]
    public void TheStageListScrollsInFourStopsAndTheTitleFollows()
    {
        Host.Boot();
        Menu.ChangeScreenTo("StageSelection");
        Play("click StagesBack");
        // Each StagesBack or StagesNext moves the scrollbar one of four stops, and the season
        // title and highlighted dot follow the stop reached.
        Assert.Contains("scrollbar StagesScrollbar 0.95", Host.Show());
        Assert.Contains("SeasonText: The Air port", Host.Show());
        Play("click StagesBack", "click StagesBack");
        Assert.Contains("SeasonText: Season 2 - Skyline", Host.Show());
        Play("click StagesNext");
        Assert.Contains("SeasonText: Mountain Hills", Host.Show());
        Assert.Equal(new Color(0, 0.5f, 1), Menu.scrollbarDots[2].color);
        Play("slide StagesScrollbar 0", "click StagesNextStep");
        Assert.Equal(0.3125f, Menu.StagesScrollbar.value, 4);
        // Sliding the bar directly must update the title too, not only the step buttons.
        Play("slide StagesScrollbar 0.25");
        Assert.Contains("SeasonText: Season 2 - Skyline", Host.Show());
    }

    [Fact]
    public void PlayTimeCountsInTenSecondSteps()
    {
        // After 19 seconds only one ten-second step has passed: 7480 + 10 = 7490. Two more seconds
        // make 21 and 7500 seconds, which is 2 hours (7200) and 5 minutes (300).
        PlayerPrefs.SetFloat("totalTimePlayed", 7480);
        Host.Boot();
        Play("wait 19");
        Assert.Equal(7490f, PlayerPrefs.GetFloat("totalTimePlayed"));
        Play("wait 2");
        Assert.Equal("2   Hours     5   Mins", Menu.playerStatus[0].text);
    }

    [Fact]
    public void ARewardVideoPays300AndAnAdThatIsNotLoadedShowsThePopup()
    {
        Host.Boot();
        // The first click comes before the ad is ready, and a NullReferenceException is expected
        // in the output; after 2.1 seconds the video shows.
        Play("click RewardVideo");
        Assert.Contains("NullReferenceException", Out.ToString());
        Play("wait 2.1", "click RewardVideo");
        Assert.Contains("Interstitial ad test-video shown", Out.ToString());
        // Only 300 was earned, so a balance of 600 means it held 300 before the reward.
        Assert.Equal(600, PlayerPrefs.GetInt("cash"));
        Assert.Equal(300, PlayerPrefs.GetInt("totalCashEarned"));
        Assert.Contains("Cash: 600", Host.Show());
        Play("click PopupOK", "click RewardVideo");
        Assert.Contains("PopupMessage: Video Ad not available, try again later.", Host.Show());
        Assert.Equal(600, PlayerPrefs.GetInt("cash"));
    }

    [Fact]
    public void AnInterstitialShowsSixSecondsAfterLaunchOnly()
    {
        Host.Boot();
        // 5.9 seconds is too early and 6.1 is past six; ten seconds later exactly one output line
        // names the interstitial, so it shows only once.
        Play("wait 5.9");
        Assert.DoesNotContain("test-interstitial shown", Out.ToString());
        Play("wait 0.2");
        Assert.Contains("Interstitial ad test-interstitial shown", Out.ToString());
        Play("wait 10");
        Assert.Single(Out.ToString().Split('\n'), l => l.Contains("test-interstitial"));
    }

    [Fact]
    public void ThePromoBannerShowsAnotherGameAndOpensItsStorePage()
    {
        Host.Boot();
        Play("wait 0.1");
        Assert.Contains("raw image PromoBanner promo.png", Host.Show());
        Play("click PromoBanner");
        Assert.Contains("Application.OpenURL: https://play.google.com/store/apps/details?id=com.example.zombiesurvival.freeactiongames", Out.ToString());
        // Engine.Identifier is static and shared with later tests, so finally restores it even
        // when an assertion fails; under the promoted game's own identifier the banner is left
        // out.
        Engine.Identifier = "com.example.zombiesurvival.freeactiongames";
        try
        {
            Host.Boot();
            Play("wait 0.1");
            Assert.DoesNotContain("PromoBanner", Host.Show());
        }
        finally { Engine.Identifier = "com.example.policeracing"; }
    }

    [Fact]
    public void RateUsOpensTheStorePageAndQuitEndsTheRun()
    {
        Host.Boot();
        Play("click RateUs");
        // The stub's Application.OpenURL prints the address, which the test reads back from Out.
        Assert.Contains("Application.OpenURL: https://play.google.com/store/apps/details?id=com.example.policeracing", Out.ToString());
        Play("click Quit", "click QuitYes");
        // Among the code here, only the stub's Application.Quit sets QuitRequested.
        Assert.True(Engine.QuitRequested);
    }

    [Fact]
    public void ABundleVersionIsServedFromTheCacheOnTheNextLoad()
    {
        Host.Boot();
        Play("wait 0.1");
        Transform spot = Find("PropSpot").transform;
        Assert.Equal("TrafficCone(Clone)", spot.GetChild(0).name);
        Assert.Equal(spot.position, spot.GetChild(0).position);
        string webRoot = Engine.WebRoot;
        // With the web root moved, the second load is expected to come from the copy
        // LoadFromCacheOrDownload wrote under the data folder's Cache; a child count of 1 shows
        // the prop was not added twice.
        Engine.WebRoot = Path.Combine(Engine.DataPath, "offline");
        try
        {
            Host.Boot();
            Play("wait 0.1");
            Assert.Equal(1, Find("PropSpot").transform.childCount);
        }
        finally { Engine.WebRoot = webRoot; }
    }

    [Fact]
    public void TheGarageBackgroundSlidesAndStartsAgain()
    {
        Host.Boot();
        Transform background = Find("GarageBackground").transform;
        Play("wait 7.5");
        // At 7.5 seconds the background is at z -80 to whole units; by 15.1 seconds it is back
        // above -10, so the slide has started over.
        Assert.Equal(-80f, background.position.z, 0);
        Play("wait 7.6");
        Assert.True(background.position.z > -10f);
    }
}
