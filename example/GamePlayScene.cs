// Scene 1, "GamePlay": GamePlayManager with six straight tracks along +z on one road, the
// circuit, the cars' prefabs, the HUD, and the pause, game-over and loading screens.
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.Utility;
using static Build;

/// <summary>
/// Everything is built under one root that stays inactive until the end of Build. Every field is
/// therefore set before any component on it wakes up.
/// </summary>
static class GamePlayScene
{
    /// <summary>
    /// Grey is the colour Dim gives to the star and stunt icons.
    /// </summary>
    const float RoadLength = 2000, CircuitLength = 5000, Grey = 0.3f;
    /// <summary>
    /// The order of these names matters. The tuple assignments further down hand rows[0] to rows[8]
    /// to the scoring fields by index.
    /// </summary>
    static readonly string[] StuntRows = { "CleanDriving", "Drift", "DriftTime", "InAir", "Knockouts", "NoWreck", "Ramps", "NitroCollected", "NitroTime" };

    public static void Build()
    {
        var root = new GameObject("GamePlay");
        root.SetActive(false);
        Transform r = root.transform;
        var gm = Add<GamePlayManager>("GamePlayManager", r);
        var scoring = Add<InGameScoring>("InGameScoring", r);

        var cam = Add<Camera>("MainCamera", r);
        // This one FlareLayer is passed to each road's weather zone.
        FlareLayer flares = cam.gameObject.AddComponent<FlareLayer>();
        cam.gameObject.AddComponent<RCC_Camera>().enabled = false;
        gm.MainCamera = cam.gameObject;
        var map = Add<Camera>("MapCamera", r);
        // The map camera sits 100 units above the origin.
        map.transform.localPosition = new Vector3(0, 100, 0);
        map.gameObject.AddComponent<MapFollowCamera>().thisCamera = map;

        // Index 0 is the 2000-long straight road and index 1 is the 5000-long circuit. Road
        // creates both inactive.
        gm.RoadTypes = new[] { Road("StraightRoad", r, RoadLength, flares), Road("Circuit", r, CircuitLength, flares) };
        // The finish line is a child of the straight road, so it shows only with that road. It
        // sits at the far end, z 2000, and its trigger is 18 wide to span the walls at x ±9.
        GameObject finish = At("FinishLine", gm.RoadTypes[0].transform, 0, 0, RoadLength);
        finish.tag = "FinishLine";
        Box(finish, 18, 4, 1, true);

        // Six tracks on the straight road: start slots (the player's last), waypoints and ramps.
        gm.InitialPositions = Each(6, i => Slots("Track" + i + "Start", r, 5));
        gm.PursuitInitialPoints = Each(6, i => Slots("Track" + i + "PursuitStart", r, 2));
        gm.CircuitInitialPositions = Each(6, i => Slots("Track" + i + "CircuitStart", r, 1));
        gm.WayPoints = Each(6, i => Waypoints("Track" + i + "Waypoints", r, RoadLength));
        // Seven ramp sets are built. For i from 0 to 5 the ramps sit at 300 + 100i and 1200 + 50i,
        // so set 2 has ramps at 500 and 1300. The seventh set, i = 6, has ramps at 500 and 2500.
        gm.RampObjects = Each(7, i => Ramps("Ramps" + i, r, i < 6 ? 300 + 100 * i : 500, i < 6 ? 1200 + 50 * i : 2500));
        gm.CircuitWaypoints = Waypoints("CircuitWaypoints", r, CircuitLength);
        gm.ElemInitialPositions = Slots("EliminationStart", r, 5);
        gm.Rings = Obj("Rings", r, false);
        // Ten rings hang 3 units up, at z 200, 500 and so on to 2900. Their parent Rings is
        // inactive.
        for (int i = 0; i < 10; i++) At("Ring" + i, gm.Rings.transform, 0, 3, 200 + 300 * i);
        gm.WaypointsContainerNitro = Obj("NitroPoints", r);
        // Nitro points are placed every 20 units from 100 to 4980, which gives 245 points under an
        // active container.
        for (float z = 100; z < CircuitLength; z += 20) At("NitroPoint", gm.WaypointsContainerNitro.transform, 0, 0, z);
        gm.nitroPrefab = Assets.NitroPrefab;
        // Both fields hold the same array object.
        gm.carsPrefabs = gm.PlayerPoliceCars = Assets.PlayerCars;
        gm.AICarsPrefabs = Assets.AICars;

        // The HUD
        gm.goText = Label("Go", r, "GO!").gameObject;
        gm.gameTimeText = Label("GameTime", r);
        gm.gamePlayPlayerPositionText = Label("Position", r);
        gm.driftScoreText = Label("DriftScore", r, "0", false);
        gm.wrongwayObject = Label("WrongWay", r, "Wrong Way!", false).gameObject;
        gm.EleminatedText = Label("Eliminated", r, "", false);
        gm.EleminatedText.gameObject.AddComponent<autoDisabler>();
        gm.EleminationTimeText = Label("EliminationTime", r, "", false);
        gm.PlayerControlsUI = Obj("PlayerControls", r);
        Transform controls = gm.PlayerControlsUI.transform;
        gm._UIButtons = controls.gameObject.AddComponent<UIButtons>();
        gm._UIButtons.NOSButton = Img("NOS", controls).gameObject.AddComponent<UIButtonInput>();
        gm._UIButtons.nitroFill = Img("NitroFill", controls);
        // The Pause button sits directly under the controls, so it hides together with
        // PlayerControlsUI.
        Btn("Pause", controls, gm.pauseGame);

        gm.pauseScreen = Obj("PauseScreen", r, false);
        Btn("Resume", gm.pauseScreen.transform, gm.resumeGame);
        Btn("PauseRestart", gm.pauseScreen.transform, gm.restartGame);
        Btn("PauseMenu", gm.pauseScreen.transform, gm.backToMenu);
        gm.loadingScreen = Label("LoadingScreen", r, "Loading...", false).gameObject;

        // The game-over screen, with the other racers' rows and the stunt results
        gm.gameOverScreen = Obj("GameOverScreen", r, false);
        Transform over = gm.gameOverScreen.transform;
        gm.playerIconImage = Img("ResultPlayerIcon", over);
        gm.playerNameText = Label("ResultPlayerName", over);
        gm.playerTimeText = Label("ResultPlayerTime", over);
        gm.playerPositionImage = Img("ResultPosition", over);
        // All five stars start dimmed to grey.
        gm.playerStars = Each(5, i => Dim(Img("Star" + i, over)));
        gm.CashAward = Label("CashAward", over);
        gm.otherPlayerStatus = Obj("OtherRacers", over);
        gm.AIPlayerIconImages = Each(5, i => Img("RacerIcon" + i, gm.otherPlayerStatus.transform));
        gm.AIPlayerNameTexts = Each(5, i => Label("RacerName" + i, gm.otherPlayerStatus.transform));
        gm.AIPlayerTimeTexts = Each(5, i => Label("RacerTime" + i, gm.otherPlayerStatus.transform));
        gm.EleminatedTitle = Label("EliminatedTitle", over, "Eliminated!", false).gameObject;
        gm.driftScoreStatusText = Label("DriftScoreStatus", over, "", false);
        gm.driftScoreGameOverText = Label("DriftScoreResult", over, "", false);
        gm.PursuitRaceStatus = Label("PursuitStatus", over, "", false);
        Transform stunts = Obj("Stunts", over).transform;
        Text[] rows = Each(StuntRows.Length, i => Label(StuntRows[i], stunts));
        (scoring.CleanSelectionScoreText, scoring.DriftScoreText, scoring.DriftTimeText, scoring.InAirScoreText, scoring.KnockOutScoreText) = (rows[0], rows[1], rows[2], rows[3], rows[4]);
        (scoring.NoWreckScoreText, scoring.RampsJumpedScoreText, scoring.NitroCollectedText, scoring.NitroBoostDurationText) = (rows[5], rows[6], rows[7], rows[8]);
        scoring.Icons = Each(StuntRows.Length, i => Dim(Img(StuntRows[i] + "Icon", stunts)));
        scoring.PlayerIcon = Img("StuntsPlayerIcon", stunts);
        scoring.PlayerName = Label("StuntsPlayerName", stunts);
        scoring.RaceTime = Label("StuntsRaceTime", stunts);
        scoring.CashReward = Label("StuntsCash", stunts);
        scoring.PositionSprite = Img("StuntsPosition", stunts);
        Btn("Restart", over, gm.restartGame);
        Btn("Menu", over, gm.backToMenu);
        Btn("Continue", over, gm.continueToLevelSelection);

        gm.playerIconSprites = Assets.PlayerIcons;
        gm.positionSprites = Assets.PositionSprites;
        gm.playerNames = new[] { "Blaze", "Viper", "Ghost", "Nova", "Rex", "Storm" };
        gm.MusicAudioSource = Add<AudioSource>("Music", r);
        gm.MusicClips = Assets.RaceMusic;

        // Smoke at the start that clears, leaving its sparks; a car on the nav mesh beside the road.
        var smoke = Add<TimedObjectDestructor>("StartSmoke", r);
        Serialized(smoke, "m_TimeOut", 3f);
        Serialized(smoke, "m_DetachChildren", true);
        Add<ParticleSystem>("Sparks", smoke.transform);
        // This car stands at x 20, outside the road's walls at x ±9. Its four route points run at
        // x 20 along z 40, 80, 120 and 160.
        GameObject traffic = At("TrafficCar", r, 20, 0, 0);
        traffic.AddComponent<UnityEngine.AI.NavMeshAgent>().speed = 10;
        var route = traffic.AddComponent<NewAICarSystem>();
        route.Waypoints = Obj("TrafficRoute", r).transform;
        for (int i = 0; i < 4; i++) At("RoutePoint" + i, route.Waypoints, 20, 0, 40 * (i + 1));

        // Activating the root here wakes every component built above in one step.
        root.SetActive(true);
    }

    static Image Dim(Image i)
    {
        i.color = new Color(Grey, Grey, Grey);
        return i;
    }

    // The scene's saved value of a script's private serialized field.
    static void Serialized(object component, string field, object value) =>
        component.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(component, value);

    // A road along +z: a scrolling surface, walls on both sides and a zone that clears the weather.
    static GameObject Road(string name, Transform parent, float length, FlareLayer flares)
    {
        // The road starts inactive. Its walls, weather zone and rain are all its children.
        GameObject road = Obj(name, parent, false);
        var surface = Add<MeshRenderer>("Surface", road.transform);
        surface.sharedMaterial = new Material("Road");
        surface.gameObject.AddComponent<TextureScroll>();
        foreach (float x in new[] { -9f, 9f })
        {
            // Each wall is centred at half the length and is as deep as the road. On the straight
            // road it is centred at z 1000 and covers z 0 to 2000.
            GameObject wall = At(x < 0 ? "WallLeft" : "WallRight", road.transform, x, 0, length / 2);
            wall.tag = "Wall";
            Box(wall, 1, 3, length);
        }
        // The weather zone sits a quarter of the way along, at z 500 on the straight road and z
        // 1250 on the circuit. Its trigger is 18 wide, the same as the road.
        var zone = At("WeatherZone", road.transform, 0, 0, length / 4).AddComponent<ParticleDecable>();
        Box(zone.gameObject, 18, 4, 2, true);
        // The rain is a sibling of the zone under the road, not a child of the zone.
        zone.partical = Add<ParticleSystem>("Rain", road.transform).gameObject;
        zone.flayer = flares;
        return road;
    }

    // Start slots: one ahead in the lane of the last, so a car that starts behind can ram it. The
    // nitro pickups lie in the middle lane; the pursuit runs beside it.
    static GameObject Slots(string name, Transform parent, int count)
    {
        GameObject slots = Obj(name, parent);
        // count chooses the layout. One slot sits at the origin, two slots stand 60 apart in the x
        // 4 lane, and five slots take the staggered grid. In the grid, slot 0 is at z 40 in the
        // middle lane and slot 4 is at z 0 directly behind it.
        Vector3[] at = count == 1 ? new[] { new Vector3(0, 0, 0) }
            : count == 2 ? new[] { new Vector3(4, 0, 60), new Vector3(4, 0, 0) }
            : new[] { new Vector3(0, 0, 40), new Vector3(-4, 0, 25), new Vector3(4, 0, 25), new Vector3(-4, 0, 10), new Vector3(0, 0, 0) };
        for (int i = 0; i < count; i++) At("Slot" + i, slots.transform, at[i].x, at[i].y, at[i].z);
        return slots;
    }

    static GameObject Waypoints(string name, Transform parent, float length)
    {
        GameObject points = Obj(name, parent, false);
        // Waypoints start at z 80 and follow every 25 units while below the length. That gives 77
        // waypoints on the 2000 road, from 80 to 1980, and 197 on the circuit, from 80 to 4980.
        // Each is a trigger 40 wide.
        for (float z = 80; z < length; z += 25)
        {
            GameObject p = At("Waypoint", points.transform, 0, 0, z);
            Box(p, 40, 4, 1, true);
            p.AddComponent<Waypoint>();
        }
        return points;
    }

    static GameObject Ramps(string name, Transform parent, float first, float second)
    {
        GameObject ramps = Obj(name, parent, false);
        // Each set holds exactly two ramps, one at first and one at second.
        foreach (float z in new[] { first, second })
        {
            GameObject ramp = At("Ramp", ramps.transform, 0, 0, z);
            Box(ramp, 18, 2, 4, true);
            ramp.AddComponent<Ramp>();
        }
        return ramps;
    }
}
