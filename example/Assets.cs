// The game's assets, made once at the start: prefabs kept under an inactive holder, and blank
// placeholder materials, sprites, clips and textures.
using UnityEngine;

static class Assets
{
    public static Transform Holder;
    public static Material[] BodyMaterials;
    public static Sprite[] PlayerIcons, ControlSprites;
    public static AudioClip MenuMusic;
    public static GameObject AdsPrefab;

    public static void Make()
    {
        var holder = new GameObject("Assets");
        holder.SetActive(false);
        Object.DontDestroyOnLoad(holder);
        Holder = holder.transform;

        BodyMaterials = Build.Each(6, i => new Material("CarBody" + i));
        PlayerIcons = Build.Each(4, i => new Sprite { name = "PlayerIcon" + i });
        ControlSprites = Build.Each(2, i => new Sprite { name = "Controls" + i });
        MenuMusic = new AudioClip { name = "MenuMusic" };

        var ads = Build.Obj("Ads", Holder, true, "Ads").AddComponent<Ads>();
        ads.InterstitialAdID = "test-interstitial";
        ads.VideoInterstitialAdID = "test-video";
        ads.NativeAdUnitID = "test-native";
        AdsPrefab = ads.gameObject;
    }

    // The same upgrade data for the menu's car and the race's car of that index.
    public static CarUpgradeData CarData(GameObject car, int index)
    {
        var data = car.AddComponent<CarUpgradeData>();
        data.carIndex = index;
        data.BodyMaterial = BodyMaterials[index];
        data.AcclerationUpgrades = Build.Each(4, l => 2000f + 300f * index + 600f * l);
        data.TopSpeedUpgrades = Build.Each(4, l => 150f + 10f * index + 20f * l);
        data.HandlingUpgrades = Build.Each(4, l => 0.4f + 0.05f * index + 0.1f * l);
        data.NitroUpgrades = Build.Each(4, l => 10f + 2f * l);
        data.price = index * 2000;
        return data;
    }
}
