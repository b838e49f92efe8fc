// The game's assets, made once at the start: prefabs kept under an inactive holder, and blank
// placeholder materials, sprites, clips and textures.
using UnityEngine;

/// <summary>
/// Every field here is filled by Make, and the scene builders read them afterwards, so Make has to
/// run before any scene is built. Host.Boot calls it before it registers the two scenes.
/// </summary>
static class Assets
{
    /// <summary>
    /// This is the parent of every prefab built below. It stays inactive, so every prefab under it
    /// is inactive in the hierarchy and its components do not wake up here.
    /// </summary>
    public static Transform Holder;
    public static Material[] BodyMaterials;
    public static Sprite[] PlayerIcons, ControlSprites;
    public static Sprite[] PositionSprites;
    public static Texture[] PositionTextures;
    public static AudioClip MenuMusic, NitroStart, NitroLoop, NitroCatch, Siren, Crash;
    public static AudioClip[] RaceMusic;
    public static GameObject AdsPrefab, NitroPrefab;
    public static GameObject[] PlayerCars, AICars;

    /// <summary>
    /// The order of steps matters. The materials, sprites and clips are made first because
    /// PlayerCar, AICar and CarData read BodyMaterials, PositionTextures and the clip fields. The
    /// Ads and Nitro prefabs come next, and the cars come last.
    /// </summary>
    public static void Make()
    {
        var holder = new GameObject("Assets");
        // The holder is deactivated before any child is added. Children later made with active set
        // to true therefore still never run while they sit here. DontDestroyOnLoad keeps them
        // through scene loads.
        holder.SetActive(false);
        Object.DontDestroyOnLoad(holder);
        Holder = holder.transform;

        // Material i belongs to car index i. The same index picks it in PlayerCar, in CarData and
        // in the garage's car models.
        BodyMaterials = Build.Each(6, i => new Material("CarBody" + i));
        PlayerIcons = Build.Each(4, i => new Sprite { name = "PlayerIcon" + i });
        ControlSprites = Build.Each(2, i => new Sprite { name = "Controls" + i });
        // These names count from 1, so index 0 is named Position1 and index 4 is named Position5.
        PositionSprites = Build.Each(5, i => new Sprite { name = "Position" + (i + 1) });
        PositionTextures = Build.Each(5, i => new Texture { name = "PositionMarker" + (i + 1) });
        MenuMusic = Clip("MenuMusic"); NitroStart = Clip("NitroStart"); NitroLoop = Clip("NitroLoop");
        NitroCatch = Clip("NitroCatch"); Siren = Clip("PoliceSiren"); Crash = Clip("Crash");
        RaceMusic = new[] { Clip("RaceMusic1"), Clip("RaceMusic2") };

        var ads = Build.Obj("Ads", Holder, true, "Ads").AddComponent<Ads>();
        ads.InterstitialAdID = "test-interstitial";
        ads.VideoInterstitialAdID = "test-video";
        ads.NativeAdUnitID = "test-native";
        AdsPrefab = ads.gameObject;

        GameObject nitro = Build.Obj("Nitro", Holder);
        // The nitro pickup has a 2 by 1.5 by 2 trigger collider, so cars pass through it instead
        // of hitting it.
        Build.Box(nitro, 2, 1.5f, 2, true);
        nitro.AddComponent<Nitro>();
        NitroPrefab = nitro;
        // Each passes the indexes 0 to 5, and each index selects that car's body material and
        // upgrade numbers.
        PlayerCars = Build.Each(6, PlayerCar);
        AICars = Build.Each(3, AICar);
    }

    static AudioClip Clip(string name) => new AudioClip { name = name };

    /// <summary>
    /// Both cars' scripts get this empty parent object, which holds a left and a right flame
    /// particle system.
    /// </summary>
    static Transform NitroParticles(Transform car)
    {
        Transform t = Build.Obj("NitroParticles", car).transform;
        Build.Add<ParticleSystem>("FlameLeft", t);
        Build.Add<ParticleSystem>("FlameRight", t);
        return t;
    }

    // A car of the race: tag Player, driven by the player through RCC.
    static GameObject PlayerCar(int index)
    {
        GameObject car = Build.Obj("PlayerCar" + index, Holder, true, "Player");
        Build.Box(car, 2, 1.5f, 4);
        car.AddComponent<Rigidbody>().mass = 1500;
        var rcc = car.AddComponent<RCC_CarControllerV3>();
        car.AddComponent<RCC_CameraConfig>();
        // The race car starts at upgrade level 0. For index 2, engineTorque is 2000 + 600 = 2600,
        // maxspeed is 150 + 20 = 170, and brakeTorque is 3 × 2600 = 7800.
        CarUpgradeData data = CarData(car, index);
        rcc.engineTorque = data.AcclerationUpgrades[0];
        rcc.maxspeed = data.TopSpeedUpgrades[0];
        rcc.brakeTorque = rcc.engineTorque * 3;
        var p = car.AddComponent<playerSetupControlls>();
        var chassis = Build.Add<MeshRenderer>("Chassis", car.transform);
        chassis.sharedMaterial = BodyMaterials[index];
        p.Chassis = chassis.transform;
        p.NitroParticleTransform = NitroParticles(car.transform);
        p.nitroEffects = new[] { Build.Add<ParticleSystem>("NitroCatchEffect", car.transform) };
        p.NitroWindEffect = Build.Add<MeshRenderer>("NitroWind", car.transform);
        // The wind material's colour has alpha 0.
        p.NitroWindEffect.sharedMaterial = new Material("NitroWind") { color = new Color(1, 1, 1, 0) };
        // The police lights are made inactive. Their two flares are children, so they stay hidden
        // until the lights object is switched on.
        var lights = Build.Add<PoliceLights>("PoliceLights", car.transform, false);
        lights.mat1 = Build.Add<LensFlare>("RedFlare", lights.transform);
        lights.mat2 = Build.Add<LensFlare>("BlueFlare", lights.transform);
        p.policeLights = lights.gameObject;
        p.Explo = Build.Add<ParticleSystem>("Explosion", car.transform);
        p.extraSoundsAudioSource = car.AddComponent<AudioSource>();
        p.NitroBoostStartSound = NitroStart; p.NitroBoostLoopSound = NitroLoop; p.NitroCylenderCatchSound = NitroCatch; p.PoliceSiren = Siren;
        return car;
    }

    // A computer car: tag AIPlayer, its collider on a child.
    static GameObject AICar(int index)
    {
        // Unlike the player's car, this car's box collider sits on the child Body. The root holds
        // the Rigidbody with 0.5 drag.
        GameObject car = Build.Obj("AICar" + index, Holder, true, "AIPlayer");
        var body = car.AddComponent<Rigidbody>();
        body.mass = 1500;
        body.drag = 0.5f;
        Build.Box(Build.Obj("Body", car.transform), 2, 1.5f, 4);
        car.AddComponent<AudioSource>();
        car.AddComponent<CarAI>().crashSound = Crash;
        car.AddComponent<RCC_AICarController>();
        var ai = car.AddComponent<AIControll>();
        var chassis = Build.Add<MeshRenderer>("Chassis", car.transform);
        // Each AI car gets a material of its own, not one of the shared BodyMaterials.
        chassis.sharedMaterial = new Material("AIBody" + index);
        ai.Chassis = chassis.transform;
        ai.NitroParticleTransform = NitroParticles(car.transform);
        ai.nitroEffects = new[] { Build.Add<ParticleSystem>("NitroCatchEffect", car.transform) };
        ai.positionMeshRenderer = Build.Add<MeshRenderer>("PositionMarker", car.transform);
        ai.positionMeshRenderer.sharedMaterial = new Material("PositionMarker");
        // All AI cars share the single PositionTextures array made in Make.
        ai.positionSprites = PositionTextures;
        ai.extraSoundsAudioSource = Build.Add<AudioSource>("ExtraSounds", car.transform);
        ai.NitroBoostStartSound = NitroStart; ai.NitroBoostLoopSound = NitroLoop; ai.NitroCylenderCatchSound = NitroCatch;
        // Power is active, but its parent PowerBar is created inactive, so the bar is hidden until
        // PowerBar is turned on.
        ai.powerObject = Build.Obj("Power", Build.Obj("PowerBar", car.transform, false).transform).transform;
        ai.carPower = 100;
        return car;
    }

    // The same upgrade data for the menu's car and the race's car of that index.
    public static CarUpgradeData CarData(GameObject car, int index)
    {
        // Every call adds a new CarUpgradeData. The garage's car model and the race car of the
        // same index each get their own copy with equal numbers.
        var data = car.AddComponent<CarUpgradeData>();
        data.carIndex = index;
        data.BodyMaterial = BodyMaterials[index];
        // The level l runs from 0 to 3. For car 5 at level 3, acceleration is 2000 + 1500 + 1800 =
        // 5300, top speed is 150 + 50 + 60 = 260, and handling is 0.4 + 0.25 + 0.3 = 0.95.
        data.AcclerationUpgrades = Build.Each(4, l => 2000f + 300f * index + 600f * l);
        data.TopSpeedUpgrades = Build.Each(4, l => 150f + 10f * index + 20f * l);
        data.HandlingUpgrades = Build.Each(4, l => 0.4f + 0.05f * index + 0.1f * l);
        // Nitro does not depend on the car index. Every car gets 10, 12, 14 and 16.
        data.NitroUpgrades = Build.Each(4, l => 10f + 2f * l);
        // Car 0 costs 0, and each later car costs 2000 more, up to 10000 for car 5.
        data.price = index * 2000;
        return data;
    }
}
