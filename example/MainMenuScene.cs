// Scene 0, "MainMenu": MainMenus with its nine screens, the garage's six cars, the promo
// banner, the bundle loader and the garage background, every field filled as the scene fills it.
using UnityEngine;
using UnityEngine.UI;
using static Build;

/// <summary>
/// The root stays inactive until every screen and field is set. The music starts only after the
/// root is activated.
/// </summary>
static class MainMenuScene
{
    /// <summary>
    /// The order fixes each screen's index in menu.Screens. The Preview buttons rely on Main being
    /// index 0 and PreviewWindow being index 8.
    /// </summary>
    static readonly string[] ScreenNames = { "Main", "Garage", "Upgrade", "Paint", "Settings", "StageSelection", "PlayerStatus", "Popup", "PreviewWindow" };
    static readonly string[] UpgradeKinds = { "Acceleration", "TopSpeed", "Handling", "Nitro" };
    /// <summary>
    /// These strings line up by index with UpgradeKinds, and each is passed to SetUpgradeMode by
    /// that kind's level buttons.
    /// </summary>
    static readonly string[] UpgradeModes = { "AccUpgradeLevel", "SpeedUpgradeLevel", "HandelUpgradeLevel", "NitroUpgradeLevel" };
    /// <summary>
    /// This order gives the index of each screen in loadingScreens.
    /// </summary>
    static readonly string[] LoadingNames = { "Classic", "Pursuit", "Verses", "Elemination", "Drift" };
    // Two stages a season: mode, track, time limit, opponents, drift target, Verses car.
    static readonly (string mode, int track, float time, int opponents, int drift, int verses)[] Stages =
    {
        ("Classic", 0, 0, 4, 0, 0), ("Verses", 1, 0, 1, 0, 2), ("Elemination", 2, 0, 4, 0, 0), ("Pursuit", 3, 90, 1, 0, 0),
        ("Drift", 4, 40, 0, 1500, 0), ("Classic", 5, 0, 4, 0, 0), ("Pursuit", 6, 45, 1, 0, 0), ("Drift", 7, 30, 0, 2500, 0),
    };

    public static void Build()
    {
        var root = new GameObject("MainMenu");
        root.SetActive(false);
        Transform r = root.transform;
        var menu = Add<MainMenus>("MainMenus", r);
        menu.gameObject.AddComponent<SoundManager>();

        menu.StillCam = Add<Camera>("StillCam", r).gameObject;
        menu.rotatingCam = Add<Camera>("RotatingCam", r, false).gameObject;
        menu.MusicAudioSource = Add<AudioSource>("Music", r);
        menu.MusicAudioSource.clip = Assets.MenuMusic;
        menu.MusicAudioSource.loop = true;
        menu.AdsPrefab = Assets.AdsPrefab;
        menu.CarBodyMaterials = Assets.BodyMaterials;
        // There are six colours, and the Paint loop makes one button for each.
        menu.carPaintColors = new[] { Color.white, new Color(1, 0, 0), new Color(0, 0.3f, 1), new Color(0, 0.6f, 0), new Color(1, 0.8f, 0), Color.black };
        menu.numberOfLevels = Stages.Length;
        menu.playerIconSprites = Assets.PlayerIcons;
        menu.controlButtonsSprites = Assets.ControlSprites;

        // The garage's cars wait behind the camera; child 1 holds the four wheels.
        menu.carModels = Each(6, i =>
        {
            // Body is added before Wheels, which is why Wheels is child index 1.
            GameObject car = At("Car" + i, r, 0, 0, -55, false);
            // CarData gives the garage car the same upgrade numbers as the race car of index i.
            Assets.CarData(car, i);
            Add<MeshRenderer>("Body", car.transform).sharedMaterial = Assets.BodyMaterials[i];
            Transform wheels = Obj("Wheels", car.transform).transform;
            for (int w = 0; w < 4; w++) Obj("Wheel" + w, wheels);
            return car;
        });
        Add<GaradgeMover>("GarageBackground", r);

        // Only Main, index 0, starts active.
        menu.Screens = Each(ScreenNames.Length, i => Obj(ScreenNames[i], r, i == 0));
        Transform main = menu.Screens[0].transform, garage = menu.Screens[1].transform, upgrade = menu.Screens[2].transform,
            paint = menu.Screens[3].transform, settings = menu.Screens[4].transform, stages = menu.Screens[5].transform,
            status = menu.Screens[6].transform, quit = menu.Screens[7].transform, preview = menu.Screens[8].transform;

        // Main
        menu.AvailableCash = new[] { Label("Cash", main), Label("GarageCash", garage), Label("UpgradeCash", upgrade) };
        menu.PlayerStars = Label("Stars", main);
        Btn("Garage", main, () => menu.ChangeScreenTo("Garage"));
        Btn("Settings", main, () => menu.ChangeScreenTo("Settings"));
        Btn("PlayerStatus", main, () => menu.ChangeScreenTo("PlayerStatus"));
        // Preview switches the two cameras and screens 0 and 8 itself, then records the new screen
        // name. PreviewBack switches the cameras back before returning to Main.
        Btn("Preview", main, () =>
        {
            menu.StillCam.SetActive(false);
            menu.rotatingCam.SetActive(true);
            menu.Screens[0].SetActive(false);
            menu.Screens[8].SetActive(true);
            menu.changeScreenName("PreviewWindow");
        });
        Btn("RewardVideo", main, menu.showRewardVideo);
        Btn("RateUs", main, menu.RateUs);
        Btn("Quit", main, () => menu.ChangeScreenTo("Popup"));
        GameObject banner = Obj("PromoBanner", main);
        banner.AddComponent<RawImage>();
        var loader = banner.AddComponent<AdsLoader>();
        banner.AddComponent<Button>().onClick.AddListener(loader.onImageClick);

        // Garage
        menu.GarageDetailsSliders = Each(4, i => Img(UpgradeKinds[i] + "Bar", garage));
        Btn("NextCar", garage, () => menu.gurageNextBackCar(true));
        Btn("BackCar", garage, () => menu.gurageNextBackCar(false));
        menu.upgradeButton = Btn("Upgrade", garage, () => menu.ChangeScreenTo("Upgrade"));
        menu.carPaintButton = Btn("Paint", garage, () => menu.ChangeScreenTo("Paint"));
        // Index 0 is Buy, which starts inactive with the label "0". Index 1 is Select, which picks
        // the car and goes on to stage selection.
        menu.SelectBuyButtons = new[]
        {
            Btn("Buy", garage, () => menu.buyCar(0), "0", false).gameObject,
            Btn("Select", garage, () => { menu.selectCar(); menu.ChangeScreenTo("StageSelection"); }).gameObject,
        };
        Btn("GarageBack", garage, () => menu.ChangeScreenTo("Main"));

        // Upgrade: the button at the car's current level buys the next; the last is complete.
        menu.UpgradeDetailsSliders = Each(4, i => Img("Upgrade" + UpgradeKinds[i] + "Bar", upgrade));
        // upgrades[k][level] is a 4 by 4 grid. For k 1 and level 0 the button is TopSpeedLevel1,
        // which calls SetUpgradeMode("SpeedUpgradeLevel") and then buyCarUpdate(1). The level 3
        // button has no listener.
        Button[][] upgrades = Each(4, k => Each(4, level =>
        {
            if (level == 3) return Btn(UpgradeKinds[k] + "Complete", upgrade, null, "Upgrade Complete");
            string mode = UpgradeModes[k];
            return Btn(UpgradeKinds[k] + "Level" + (level + 1), upgrade, () => { menu.SetUpgradeMode(mode); menu.buyCarUpdate(level + 1); });
        }));
        menu.AcclerationUpgradeButtons = upgrades[0];
        menu.TopSpeedUpgradeButtons = upgrades[1];
        menu.HandelingUpgradeButtons = upgrades[2];
        menu.NitroUpgradeButtons = upgrades[3];
        Btn("UpgradeBack", upgrade, () => menu.ChangeScreenTo("Garage"));

        // Paint
        for (int i = 0; i < menu.carPaintColors.Length; i++)
        {
            // C# shares one for-loop variable across iterations. Without this copy, every button
            // would pass the final value, 6.
            int index = i;
            Btn("Paint" + i, paint, () => menu.ChangeCarPaint(index));
        }
        Btn("PaintBack", paint, () => menu.ChangeScreenTo("Garage"));

        // Settings
        Slider master = Add<Slider>("MasterVolume", settings), effects = Add<Slider>("EffectsVolume", settings), music = Add<Slider>("MusicVolume", settings);
        // The sliders are set to 1 before their listeners are added, so this does not call the
        // menu's volume handlers.
        master.value = effects.value = music.value = 1;
        // Each listener ignores the new value and hands over the slider itself.
        master.onValueChanged.AddListener(v => menu.VolumeSliderValue(master));
        effects.onValueChanged.AddListener(v => menu.SFXVolumeValue(effects));
        music.onValueChanged.AddListener(v => menu.MusicVolumeValue(music));
        // Index 0, the Buttons button, calls changeControls(1). Index 1, the Tilt button, calls
        // changeControls(0).
        menu.controlButtons = new[]
        {
            Btn("ControlsButtons", settings, () => menu.changeControls(1)).GetComponent<Image>(),
            Btn("ControlsTilt", settings, () => menu.changeControls(0)).GetComponent<Image>(),
        };
        Btn("SettingsBack", settings, () => menu.ChangeScreenTo("Main"));

        // Stage selection: four seasons of two stages, and their loading screens.
        menu.StagesScrollbar = Add<Scrollbar>("StagesScrollbar", stages);
        menu.StagesScrollbar.onValueChanged.AddListener(v => menu.onScrollValueChange());
        menu.SeasonText = Label("SeasonText", stages, "The Grean Land");
        // There is one dot per season, four in all.
        menu.scrollbarDots = Each(4, i => Img("Dot" + i, stages));
        Btn("StagesNext", stages, () => menu.scrollStages(true));
        Btn("StagesBack", stages, () => menu.scrollStages(false));
        Btn("StagesNextStep", stages, () => menu.scrollStagesNew(true));
        Btn("StagesBackStep", stages, () => menu.scrollStagesNew(false));
        for (int i = 0; i < Stages.Length; i++)
        {
            // The stage button is labelled with its mode. For example, stage 3 becomes a Pursuit
            // on track 3 with a 90 limit and one opponent.
            var stage = Btn("Stage" + i, stages, null, Stages[i].mode).gameObject.AddComponent<StageButton>();
            stage.mainMenus = menu;
            (stage.selectGameType, stage.selectedTrack, stage.TimeLimit, stage.NumberOfOpponents, stage.DriftTargetScore, stage.VersesAICarIndex) = Stages[i];
            stage.GetComponent<Button>().onClick.AddListener(stage.selectStage);
        }
        Btn("StageSelectionBack", stages, () => menu.ChangeScreenTo("Garage"));
        // The loading screens sit under the root, outside Screens, and start inactive.
        menu.loadingScreens = Each(5, i => Label("Loading" + LoadingNames[i], r, "Loading " + LoadingNames[i] + "...", false).gameObject);

        // Player status and profile
        string[] statusNames = { "TimePlayed", "RacesStarted", "RacesFinished", "RacesWon", "StarsEarned", "CashEarned", "UpgradesPurchased" };
        menu.playerStatus = Each(statusNames.Length, i => Label(statusNames[i], status));
        menu.playerNameTextInStatus = Label("PlayerName", status);
        menu.playerIconImage = new[] { Img("PlayerIcon", main), Img("StatusIcon", status) };
        // savePlayerName receives the Text object itself, so it reads whatever text the field
        // holds at the moment of the click.
        Text nameField = Label("NameField", status);
        Btn("SaveName", status, () => menu.savePlayerName(nameField));
        for (int i = 0; i < Assets.PlayerIcons.Length; i++)
        {
            int index = i;
            Btn("Icon" + i, status, () => menu.playerIcon(index));
        }
        Btn("StatusBack", status, () => menu.ChangeScreenTo("Main"));

        // The quit popup, the preview window and the message popup
        Label("QuitQuestion", quit, "Do you want to quit?");
        Btn("QuitYes", quit, menu.quit);
        Btn("QuitNo", quit, () => menu.ChangeScreenTo("Main"));
        Btn("PreviewBack", preview, () =>
        {
            menu.rotatingCam.SetActive(false);
            menu.StillCam.SetActive(true);
            menu.ChangeScreenTo("Main");
        });
        // The message popup is not one of Screens. Only its OK button hides it again.
        menu.popup = Obj("MessagePopup", r, false);
        menu.popupMessageText = Label("PopupMessage", menu.popup.transform);
        Btn("PopupOK", menu.popup.transform, () => menu.popup.SetActive(false));

        // A prop from an asset bundle
        var prop = Add<CachingLoadExample>("PropLoader", r);
        prop.BundleURL = "https://assets.example/bundles/props.bundle";
        prop.AssetName = "TrafficCone";
        prop.version = 1;
        // The loaded prop's spot is at (4, 0, 2) under the root.
        prop.objTrans = At("PropSpot", r, 4, 0, 2).transform;

        root.SetActive(true);
        // Play comes after activation because an AudioSource on an inactive object does not play.
        menu.MusicAudioSource.Play();
    }
}
