/*
 * Drives whole races of each stage through the test host and checks the on-screen texts, the saved
 * player prefs and the objects in the world. Race boots the game and clicks through the garage and
 * stage menus to start a stage, then returns the stage's GamePlayManager. Its isGamePlay flag is
 * what DriveUntil and the test loops watch to tell that a race is over. The Player, Controls,
 * Computers and Scoring lookups search the live world on every use, so they see the new race after
 * Race is called again within a test.
 */
using System.Linq;
using System.Reflection;
using Stubs;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class RaceTests : WorldTest
{
    // Stages: 0 Classic, 1 Verses, 2 Elemination, 3 Pursuit (90 s), 4 Drift (40 s, target 1500),
    // 7 Drift (30 s, target 2500).
    static GamePlayManager Race(int stage)
    {
        Host.Boot();
        // The stage is picked by clicking the button named Stage plus the number, e.g. Stage3 for
        // Pursuit. The short wait runs the first frames of the race before the manager is looked
        // up.
        Play("click Garage", "click Select", "click Stage" + stage, "wait 0.1");
        return Object.FindObjectOfType<GamePlayManager>();
    }

    static GameObject Player => GameObject.FindWithTag("Player");
    static playerSetupControlls Controls => Player.GetComponent<playerSetupControlls>();
    /// <summary>
    /// Only active objects with AIControll count, so a computer car that has been eliminated and
    /// deactivated drops out of this array.
    /// </summary>
    static AIControll[] Computers => Engine.AllActive().Select(g => g.GetComponent<AIControll>()).Where(a => a != null).ToArray();
    static InGameScoring Scoring => Object.FindObjectOfType<InGameScoring>();
    /// <summary>
    /// Throws if no object has that name, which is why the tests use Find to check that a text has
    /// gone.
    /// </summary>
    static string Text(string name) => Find(name).GetComponent<UnityEngine.UI.Text>().text;

    // The results show the place, and pay 500 for first down to 100 for fifth, with the stunts.
    static void AssertPaidFor(GamePlayManager gm, int place)
    {
        Assert.Equal("Position" + place, gm.playerPositionImage.sprite.name);
        // Place 1 pays 600 - 100 = 500 and place 5 pays 100, with the stunt cash added on top. For
        // example, third place with 40 stunt cash shows 340.
        Assert.Equal((600 - 100 * place + Scoring.StuntsCash).ToString(), Text("CashAward"));
    }

    // Holds the keys, as a player holds them together, until done or the race is over.
    static void DriveUntil(GamePlayManager gm, System.Func<bool> done, params KeyCode[] keys)
    {
        // With no keys given, the car just accelerates.
        if (keys.Length == 0) keys = new[] { KeyCode.UpArrow };
        foreach (KeyCode k in keys) Input.Press(k);
        // The drive is capped at 2000 steps of 0.1 s, which is 200 s of game time. It stops early
        // once the manager leaves play, so done can be () => false to drive to the race's end.
        for (int i = 0; i < 2000 && gm.isGamePlay && !done(); i++) Play("wait 0.1");
        foreach (KeyCode k in keys) Input.Release(k);
        // The short wait lets the release take effect before the caller asserts.
        Play("wait 0.02");
    }

    [Fact]
    public void ClassicPaysTheWinnerAndComputerCarsFillTheResultRows()
    {
        PlayerPrefs.SetString("playerName", "Ann");
        GamePlayManager gm = Race(0);
        // Classic has four computer cars, making five racers.
        Assert.Equal(4, Computers.Length);
        // Holding shift as well fires nitro. Just past 10 s of game time, the clock text begins
        // with 0:10:.
        DriveUntil(gm, () => Time.time > 10.5f, KeyCode.UpArrow, KeyCode.LeftShift);
        Assert.StartsWith("0:10:", Text("GameTime"));
        Assert.Matches("^POS: [1-5]/5$", Text("Position"));
        // Drives to the finish, where the player is expected to have won.
        DriveUntil(gm, () => false, KeyCode.UpArrow, KeyCode.LeftShift);
        Assert.Equal("You", Text("RacerName0"));
        Assert.Equal("Ann", Text("ResultPlayerName"));
        Assert.Equal("POS: 1/5", Text("Position"));
        int award = 500 + Scoring.StuntsCash;
        Assert.Equal(award.ToString(), Text("CashAward"));
        // Cash is 300 plus the award, while totalCashEarned counts only the award.
        Assert.Equal(300 + award, PlayerPrefs.GetInt("cash"));
        Assert.Equal(award, PlayerPrefs.GetInt("totalCashEarned"));
        // Stars are 6 minus the place, so a win gives five.
        Assert.Equal(5, PlayerPrefs.GetInt("Level0Stars"));
        Assert.Equal((1, 1, 1), (PlayerPrefs.GetInt("racesStarted"), PlayerPrefs.GetInt("racesFinished"), PlayerPrefs.GetInt("racesWon")));
        // Counts whole output lines: two interstitial ads are expected by the time the results
        // show.
        Assert.Equal(2, Out.ToString().Split('\n').Count(l => l == "Interstitial ad test-interstitial shown"));
        // The wait after the player finishes lets the computer cars finish, filling their names
        // and times into the result rows.
        Play("wait 20");
        Assert.Contains(gm.AIPlayerNameTexts[1].text, gm.playerNames);
        Assert.NotEqual("", gm.AIPlayerTimeTexts[1].text);
    }

    [Fact]
    public void AFinishBehindTheOthersPaysByPlaceAndKeepsTheBetterStars()
    {
        // Seeds a five-star record so the test can check that a worse finish does not lower it.
        PlayerPrefs.SetInt("Level0Stars", 5);
        GamePlayManager gm = Race(0);
        // Standing still for 80 s lets all four computer cars post result rows before the player
        // drives.
        Play("wait 80");
        Assert.All(Enumerable.Range(0, 4), i => Assert.NotEqual("", gm.AIPlayerNameTexts[i].text));
        DriveUntil(gm, () => false);
        Assert.Equal("You", Text("RacerName4"));
        // The place is the number after Position in the sprite name, e.g. Position4 gives 4.
        int place = int.Parse(gm.playerPositionImage.sprite.name.Substring("Position".Length));
        Assert.True(place > 2);
        AssertPaidFor(gm, place);
        Assert.Equal(5, PlayerPrefs.GetInt("Level0Stars"));
        Assert.Equal(0, PlayerPrefs.GetInt("racesWon"));
        // Index 5 - place is the last lit star and 6 - place the first grey one. For example,
        // place 4 lights stars 0 and 1 and greys star 2.
        Assert.Equal(Color.white, gm.playerStars[5 - place].color);
        Assert.Equal(new Color(0.3f, 0.3f, 0.3f), gm.playerStars[6 - place].color);
    }

    [Fact]
    public void VersesRanksTwoCarsAndPaysByPlace()
    {
        GamePlayManager gm = Race(1);
        // Verses has one computer car.
        Assert.Single(Computers);
        Play("wait 10");
        // Without driving, the player is behind after 10 s.
        Assert.Equal("POS: 2/2", Text("Position"));
        DriveUntil(gm, () => false, KeyCode.UpArrow, KeyCode.LeftShift);
        // Index 5 is the digit after "POS: ", so "POS: 2/2" gives 2.
        int place = Text("Position")[5] - '0';
        AssertPaidFor(gm, place);
        // Either place is accepted, but the stars must match it.
        Assert.Equal(6 - place, PlayerPrefs.GetInt("Level1Stars"));
    }

    [Fact]
    public void EleminationRemovesTheLastComputerCarAt30SecondsThenEvery20()
    {
        GamePlayManager gm = Race(2);
        DriveUntil(gm, () => Time.time > 21);
        // At 21 s the countdown shows 9, so the first elimination falls at 30 s.
        Assert.Equal("9", Text("EliminationTime"));
        // The car with the least distance travelled is the last one, and it should be the one
        // removed.
        AIControll last = Computers.OrderBy(a => a.distanceTravelled).First();
        DriveUntil(gm, () => Time.time > 30.5f);
        Assert.False(last.gameObject.activeSelf);
        Assert.Contains("Eliminated!", Text("Eliminated"));
        // The banner is expected to be gone about 2 s after it appears.
        Play("wait 2.1");
        Assert.Null(Find("Eliminated"));
        DriveUntil(gm, () => Time.time > 50.5f);
        // After the second elimination at 50 s, two of the four computer cars remain.
        Assert.Equal(2, Computers.Length);
        Assert.True(gm.isGamePlay);
        DriveUntil(gm, () => false);
        // The race is expected to end at the third removal, at 70 s, paying the player for first
        // place.
        Assert.InRange(Time.time, 70, 71);
        AssertPaidFor(gm, 1);
        Assert.Equal(1, PlayerPrefs.GetInt("racesWon"));
    }

    [Fact]
    public void APlayerInLastPlaceIsEliminated()
    {
        GamePlayManager gm = Race(2);
        // Without driving, the player is last just before the first elimination at 30 s, so the
        // player is the one removed.
        Play("wait 29.5");
        Assert.True(gm.isGamePlay);
        Assert.Equal("POS: 5/5", Text("Position"));
        Play("wait 1");
        Assert.False(gm.isGamePlay);
        Assert.Equal("Eliminated!", Text("EliminatedTitle"));
        AssertPaidFor(gm, 5);
        // Fifth place earns one star.
        Assert.Equal(1, PlayerPrefs.GetInt("Level2Stars"));
    }

    [Fact]
    public void APlayerLastOfTheRacersStillInIsEliminatedAtTheNextElimination()
    {
        GamePlayManager gm = Race(2);
        // Drives on until the first elimination leaves three computer cars.
        DriveUntil(gm, () => Computers.Length == 3);
        // Reversing drops the player behind the cars still racing. At the 50 s elimination the
        // player is fourth of four, so the player is removed and paid for fourth place.
        DriveUntil(gm, () => false, KeyCode.DownArrow);
        Assert.InRange(Time.time, 50, 53);
        Assert.False(gm.isGamePlay);
        Assert.Equal("Eliminated!", Text("EliminatedTitle"));
        AssertPaidFor(gm, 4);
    }

    [Fact]
    public void PursuitRamsTheRacerToAStopAndAWinAfterALossGivesFiveStars()
    {
        GamePlayManager gm = Race(3);
        // In Pursuit the player car shows police lights and a dark chassis colour.
        Assert.True(Controls.policeLights.activeSelf);
        Assert.Equal(new Color(0.1f, 0.1f, 0.1f), Controls.Chassis.GetComponent<MeshRenderer>().material.GetColor("_DiffuseColor"));
        Play("wait 1");
        Assert.Contains("sound PoliceSiren", Host.Show());
        // Letting the 90 s pass without stopping the racer ends with the racer escaping, which
        // pays 150 plus stunts and two stars.
        Play("wait 90");
        Assert.StartsWith("Racer Escaped!", Text("PursuitStatus"));
        Assert.Equal((150 + Scoring.StuntsCash).ToString(), Text("CashAward"));
        Assert.Equal(2, PlayerPrefs.GetInt("Level3Stars"));

        // The second pursuit rams the racer until the race ends.
        gm = Race(3);
        AIControll racer = Computers.Single();
        Transform power = racer.powerObject;
        RCC_CarControllerV3 car = Player.GetComponent<RCC_CarControllerV3>();
        while (gm.isGamePlay)
        {
            // Each round drives ahead until the racer is 3 m behind in z. It then brakes until the
            // racer is 3 m ahead or the player's speed falls below 100, so the two cars keep
            // meeting.
            DriveUntil(gm, () => racer.transform.position.z < Player.transform.position.z - 3, KeyCode.UpArrow, KeyCode.LeftShift);
            // A knock pushes the racer 1 m/s away from the player, wherever on the road it is hit.
            Assert.True(racer.GetComponent<Rigidbody>().velocity.magnitude < racer.GetComponent<CarAI>().topSpeed / 3.6f + 1);
            DriveUntil(gm, () => racer.transform.position.z > Player.transform.position.z + 3 || car.speed < 100, KeyCode.DownArrow);
        }
        // A stopped racer has its power bar under half size, its power below 1 and its AI driver
        // component removed.
        Assert.True(power.localScale.x < 0.5f);
        Assert.True(racer.carPower < 1);
        Assert.Null(racer.GetComponent<RCC_AICarController>());
        Assert.Equal("Racer Stopped!", Text("PursuitStatus"));
        // Five stars after the earlier two-star loss shows that the better result replaces the old
        // one.
        Assert.Equal(5, PlayerPrefs.GetInt("Level3Stars"));
    }

    [Fact]
    public void DriftScoresSlidesAndEveryLossStillPays()
    {
        // The stage 7 drift lasts 30 s, so waiting 31 s without driving ends it with a zero score,
        // which still pays 200 plus stunts.
        GamePlayManager gm = Race(7);
        Play("wait 31");
        Assert.Equal("0", Text("DriftScoreResult"));
        Assert.Equal((200 + Scoring.StuntsCash).ToString(), Text("CashAward"));
        int cash = PlayerPrefs.GetInt("cash");
        gm = Race(7);
        Play("wait 31");
        // The second loss pays again, adding to the saved cash.
        Assert.Equal(cash + 200 + Scoring.StuntsCash, PlayerPrefs.GetInt("cash"));
        Assert.Equal((200 + Scoring.StuntsCash).ToString(), Text("CashAward"));
        Assert.Equal(2, PlayerPrefs.GetInt("Level7Stars"));

        // Stage 4 has a 1500 target, and weaving left and right at speed has to build a score over
        // it.
        gm = Race(4);
        Input.Press(KeyCode.UpArrow);
        Play("wait 4");
        // Six rounds of half a second each way make 6 s of steering.
        for (int i = 0; i < 6; i++) Play("key LeftArrow 0.5", "key RightArrow 0.5");
        Input.Release(KeyCode.UpArrow);
        Assert.True(Scoring.DriftScore > 1500);
        Assert.Equal(Scoring.DriftScore.ToString(), Text("DriftScore"));
        Play("wait 40");
        // Beating the target gives five stars and 700 plus stunts.
        Assert.Equal(5, PlayerPrefs.GetInt("Level4Stars"));
        Assert.Equal((700 + Scoring.StuntsCash).ToString(), Text("CashAward"));
    }

    [Fact]
    public void NitroIsPickedUpComesBackAndBoostsFromShiftOrTheNosButton()
    {
        GamePlayManager gm = Race(4);
        RCC_CarControllerV3 car = Player.GetComponent<RCC_CarControllerV3>();
        // The base torque is kept to check that nitro multiplies it by 1.4 and restores it
        // exactly.
        float torque = car.engineTorque;
        Play("key UpArrow 1");
        Input.Press(KeyCode.LeftShift);
        Play("wait 0.1");
        Assert.True(Controls.isNitroActive);
        Assert.Equal(torque * 1.4f, car.engineTorque, 1);
        Play("wait 2");
        Input.Release(KeyCode.LeftShift);
        Play("wait 0.1");
        // About 2 s of shift nitro leaves the gauge between 0.75 and 0.8 of full.
        Assert.InRange(gm._UIButtons.nitroFill.fillAmount, 0.75f, 0.8f);
        Assert.Equal(torque, car.engineTorque);
        // Holding the on-screen NOS button for 2 s drains about as much again, down to 0.55 to
        // 0.6, and nitro is off once it is let go.
        Play("hold NOS 2");
        Assert.InRange(gm._UIButtons.nitroFill.fillAmount, 0.55f, 0.6f);
        Assert.False(Controls.isNitroActive);
        // Pickups are known by their z position, so the one collected is the one missing from a
        // later list.
        float[] pickups = Pickups();
        DriveUntil(gm, () => Scoring.NitroCollected > 0);
        Assert.Equal(1f, gm._UIButtons.nitroFill.fillAmount);
        float taken = pickups.Except(Pickups()).Single();
        // The collected pickup is still gone 2.5 s later and back by 3.1 s.
        Play("wait 2.5");
        Assert.DoesNotContain(taken, Pickups());
        Play("wait 0.6");
        Assert.Contains(taken, Pickups());

        // A computer car's boost from a pickup runs out, and its top speed comes back.
        gm = Race(0);
        Play("wait 1");
        AIControll[] cars = Computers;
        float[] tops = cars.Select(a => a.GetComponent<CarAI>().topSpeed).ToArray();
        // Waits up to 60 s for any computer car to start a boost.
        for (int i = 0; i < 600 && !cars.Any(a => a.isNitroActive); i++) Play("wait 0.1");
        AIControll boosted = cars.First(a => a.isNitroActive);
        for (int i = 0; i < 600 && boosted.isNitroActive; i++) Play("wait 0.1");
        Assert.True(gm.isGamePlay);
        // The array taken before the boost pairs each car with the top speed it had then.
        Assert.Equal(tops[System.Array.IndexOf(cars, boosted)], boosted.GetComponent<CarAI>().topSpeed);
    }

    [Fact]
    public void ABoostOfSecondsPaysTheNitroTimeRow()
    {
        Race(7);
        Play("key UpArrow+LeftShift 4", "wait 30");
        // Four seconds of holding up and shift gives 4 s of boost, shown as 4.00X10.
        Assert.Equal(4f, Scoring.NitroBoostDuration, 2);
        Assert.StartsWith("4.00X10", Text("NitroTime"));
    }

    [Fact]
    public void AnUpgradedCarKeepsItsUpgradesAfterABoost()
    {
        // Car 0 gets upgrade levels of 1 for acceleration, 2 for speed and 3 for nitro.
        PlayerPrefs.SetInt("Car0AccUpgradeLevel", 1); PlayerPrefs.SetInt("Car0SpeedUpgradeLevel", 2); PlayerPrefs.SetInt("Car0NitroUpgradeLevel", 3);
        Race(4);
        Play("key UpArrow+LeftShift 2");
        RCC_CarControllerV3 car = Player.GetComponent<RCC_CarControllerV3>();
        CarUpgradeData data = Player.GetComponent<CarUpgradeData>();
        Assert.False(Controls.isNitroActive);
        // After the 2 s boost, torque and top speed are back to the upgraded values from the car's
        // tables. The nitro reserve is the level-3 amount less the 2 s used.
        Assert.Equal((data.AcclerationUpgrades[1], data.TopSpeedUpgrades[2]), (car.engineTorque, car.maxspeed));
        Assert.Equal(data.NitroUpgrades[3] - 2, Controls.NitroBoostAvailable, 1);
    }

    /// <summary>
    /// Lists the active Nitro pickups by their z positions.
    /// </summary>
    static float[] Pickups() => Engine.AllActive().Where(g => g.GetComponent<Nitro>()).Select(g => g.transform.position.z).ToArray();

    [Fact]
    public void StuntsShowOnTheResultsAndAKnockoutSlowsTheGame()
    {
        GamePlayManager gm = Race(0);
        // Drives until the player knocks out a car, after which time runs at under a fifth of
        // normal.
        DriveUntil(gm, () => Scoring.KnockOutScore > 0);
        Play("wait 0.5");
        Assert.True(Time.timeScale < 0.2f);
        DriveUntil(gm, () => false);
        // One knockout and two ramps are expected, each paid at 10.
        Assert.Equal("1X10      10", Text("Knockouts"));
        Assert.Equal("2X10      20", Text("Ramps"));
        Assert.StartsWith(Scoring.NitroCollected + "X10", Text("NitroCollected"));
        Assert.Equal(Color.white, Scoring.Icons[4].color);
    }

    [Fact]
    public void DrivingBackThroughTheWaypointsShowsTheWrongWaySign()
    {
        Race(0);
        // Eight seconds forward passes the waypoints with no sign. Reversing, turning and driving
        // on then heads back through them.
        Play("key UpArrow 8");
        Assert.Null(Find("WrongWay"));
        Play("key DownArrow 1.5", "key LeftArrow 3", "key UpArrow 3");
        Assert.NotNull(Find("WrongWay"));
    }

    [Fact]
    public void HittingAWallCostsTheNoWreckBonus()
    {
        Race(0);
        Play("key UpArrow 3", "key RightArrow 1.5", "key UpArrow 2");
        // A NoWreckScore of 1 marks a wreck, and the no-wreck row then pays nothing.
        Assert.Equal(1, Scoring.NoWreckScore);
    }

    [Fact]
    public void PauseResumeRestartMenuAndContinue()
    {
        GamePlayManager gm = Race(0);
        // Escape pauses the game, and game time then stands still.
        Play("wait 7", "key Escape");
        Assert.NotNull(Find("PauseScreen"));
        float t = Time.time;
        Play("wait 2");
        Assert.Equal(t, Time.time);
        Play("key Escape");
        Assert.Null(Find("PauseScreen"));
        // Restarting from the pause menu counts as a new race start and shows another
        // interstitial.
        Play("click Pause", "click PauseRestart", "wait 0.1");
        Assert.Equal(2, PlayerPrefs.GetInt("racesStarted"));
        Assert.Equal(2, Out.ToString().Split('\n').Count(l => l.Contains("test-interstitial shown")));
        Play("click Pause", "click PauseMenu");
        // Choosing menu from the pause screen returns to build scene 0.
        Assert.Equal(0, SceneManager.GetActiveScene().buildIndex);
        Assert.NotNull(Find("Main"));
        gm = Race(1);
        DriveUntil(gm, () => false);
        // Continue on the results screen goes back to stage selection with the time scale at 1.
        Play("click Continue");
        Assert.NotNull(Find("StageSelection"));
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void ComputerCarsWearTheirOwnColourAndPositionMarker()
    {
        Race(0);
        Play("wait 10");
        AIControll[] cars = Computers;
        foreach (AIControll c in cars)
        {
            Material m = c.Chassis.GetComponent<MeshRenderer>().material;
            Assert.Contains(m.GetColor("_DiffuseColor"), c.ColorCollection);
            // Each computer car's colour comes from its own ColorCollection. Its marker texture
            // shows its place, taking carPosition as zero-based.
            Assert.Equal("PositionMarker" + (c.carPosition + 1), c.positionMeshRenderer.material.mainTexture.name);
        }
        // Each car has a material of its own.
        Assert.Equal(cars.Length, cars.Select(c => c.Chassis.GetComponent<MeshRenderer>().material).Distinct().Count());
        Race(3);
        Play("wait 0.1");
        AIControll racer = Computers.Single();
        // In Pursuit the racer hides its place marker and shows its power bar instead.
        Assert.False(racer.positionMeshRenderer.gameObject.activeSelf);
        Assert.True(racer.powerObject.parent.gameObject.activeSelf);
    }

    [Fact]
    public void TheMapCameraFollowsThePlayer()
    {
        Race(0);
        Play("key UpArrow 3", "key RightArrow 0.3");
        Transform map = Find("MapCamera").transform;
        // The map camera stays over the player at a height of 100.
        Assert.Equal(Player.transform.position.z, map.position.z, 3);
        Assert.Equal(Player.transform.position.x, map.position.x, 3);
        Assert.Equal(100f, map.position.y);
    }

    [Fact]
    public void PoliceLightsFlashAndTheRoadTextureScrolls()
    {
        Race(3);
        PoliceLights lights = Controls.policeLights.GetComponent<PoliceLights>();
        Play("wait 0.1");
        float red = lights.mat1.color.r;
        Play("wait 0.1");
        Assert.NotEqual(red, lights.mat1.color.r);
        // The colour changes within 0.1 s, and mat1's red and mat2's blue add up to 1.
        Assert.Equal(1f, lights.mat1.color.r + lights.mat2.color.b, 3);
        Renderer road = Find("Surface").GetComponent<Renderer>();
        // The road texture offset moves 0.5 per second of game time.
        Assert.Equal(Time.time * 0.5f, road.material.GetTextureOffset("_MainTex").x, 3);
    }

    [Fact]
    public void TheStartSmokeClearsLeavingItsSparks()
    {
        Race(0);
        Assert.NotNull(Find("StartSmoke"));
        Play("wait 3");
        Assert.Null(Find("StartSmoke"));
        // Sparks stays behind after the smoke is gone, with no parent.
        Assert.Null(Find("Sparks").transform.parent);
    }

    [Fact]
    public void TheWeatherZoneTurnsRainAndFlaresOffThenOnAgain()
    {
        // Zeroes the private static counter so the zone starts from a known state. The static
        // value carries over between races, which the test relies on: the first pass beyond z 510
        // turns rain and flares off, and the second turns them on.
        typeof(ParticleDecable).GetField("counter", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, 0);
        GamePlayManager gm = Race(0);
        DriveUntil(gm, () => Player.transform.position.z > 510);
        Assert.Null(Find("Rain"));
        Assert.False(Find("MainCamera").GetComponent<FlareLayer>().enabled);
        gm = Race(0);
        DriveUntil(gm, () => Player.transform.position.z > 510);
        Assert.NotNull(Find("Rain"));
        Assert.True(Find("MainCamera").GetComponent<FlareLayer>().enabled);
    }

    [Fact]
    public void ATrafficCarFollowsItsRouteToTheLastPoint()
    {
        Race(0);
        Play("wait 20");
        Vector3 at = Find("TrafficCar").transform.position;
        // After 20 s the traffic car rests at its last route point, at z 160.
        Assert.Equal(160f, at.z, 1);
    }
}
