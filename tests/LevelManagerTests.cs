/*
 * Walks each level manager through its level's steps. The scene is loaded with Level, or, for
 * levels whose objects are built here, with Manager and a setup callback that fills the manager's
 * fields. Commands then go through Program.Run, or the manager's methods and flags are called and
 * set directly, and named objects, the loading bar, cameras and GameController's statics are
 * checked. 'wait' plays 50 frames a second and each Run adds one frame, so the times in the
 * asserts are game seconds, which stand still while Time.timeScale is 0.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static GameplayScene;
using static Play;

public class LevelManagerTests
{
    /// <summary>
    /// Takes the manager's first child as the holder of the pedestrians and returns the movement
    /// script of each of that child's children, in child order.
    /// </summary>
    static pedistriansmovementscript[] Pedestrians(MonoBehaviour m) =>
        m.transform.GetChild(0).Cast<Transform>().Select(t => t.GetComponent<pedistriansmovementscript>()).ToArray();

    /// <summary>
    /// Positions count as equal within 0.1 units, which covers the extra frame each Run plays at
    /// the speeds used here.
    /// </summary>
    static void Near(Vector3 expected, Transform t) => Assert.InRange(Vector3.Distance(expected, t.position), 0, 0.1f);

    [Fact]
    public void LevelManager1ExcavatorLevelFromIntroToEndCamera()
    {
        var gc = Level(0);
        var m = LevelManager1._inst;
        var pedestrians = Pedestrians(m);
        Assert.True(On("Objective panel") && On("Snowfall") && On("Objective view"));
        Assert.Equal(0, Time.timeScale);
        Assert.All(pedestrians, p => Assert.Equal(0, p.speed));

        Program.Run("start");
        Assert.True(On("Drive controls"));
        Assert.False(On("Objective view") || On("RCC camera"));
        Program.Run("wait 4");
        Assert.True(On("Cones") && m.Reachpos[1].GetComponent<bl_MiniMapItem>().enabled);

        // 'reach' stands in for the trigger: with a LevelManager1 present it sets Exareached. The
        // next 3 s must take the loading bar to at least 0.6 and bring up the cutter prompt.
        Program.Run("reach");
        Program.Run("wait 3");
        Assert.True(gc.LoadingBar().fillAmount >= 0.6f && m.LevelTrucks[1].GetComponent<Rigidbody>().isKinematic);
        Assert.True(On("Cutter prompt"));
        Assert.False(On("Excavator reach position") || On("Drive controls"));

        Program.Run("cutter");
        Assert.True(On("Joystick controls") && On("Blade sound") && On("Progress bar panel"));
        Assert.False(On("Drive controls") || On("Cutter prompt") || On("Map"));
        Assert.True(m.cameraNew.GetComponent<Camera>().enabled && !m.cameraOld.GetComponent<Camera>().enabled);
        // These four are called directly. The first pair must switch the blade sound and the dust
        // storm off, and the second pair must switch them back on.
        m.bladeRunFalse();
        m.duststorm();
        Assert.False(On("Blade sound") || On("Dust storm"));
        m.bladeRunTrue();
        m.duststorm1();
        Assert.True(On("Blade sound") && On("Dust storm"));

        // 'done' sets GameController.comptri directly, and on this level that must bring up the
        // end camera.
        Program.Run("done");
        Assert.True(On("End camera"));
    }

    [Fact]
    public void PedestriansWalkTheirPathAndLoopButStandAtSpeedZero_BladeTurnsOnlyOnceTheCutterIsPressed()
    {
        Level(0);
        var walker = Pedestrians(LevelManager1._inst)[0];
        var start = walker.transform.position;
        Program.Run("start");
        Program.Run("wait 2");
        // After 2 s of running game time the walker is still near its start, because its speed is
        // 0.
        Near(start, walker.transform);
        var blade = LevelManager1._inst.blade.transform;
        Assert.Equal(Quaternion.identity, blade.rotation);
        Program.Run("cutter");
        Program.Run("wait 1");
        // The blade keeps the identity rotation until the cutter is pressed, and a second later it
        // has turned.
        Assert.NotEqual(Quaternion.identity, blade.rotation);

        // At speed 2 the walker should be about 2 units along its first leg: 'wait 1' plus Run's
        // frame is 1.02 s, so 2.04 units, which is inside Near's 0.1.
        walker.speed = 2;
        var points = walker.PathToFollow.path_objs;
        Program.Run("wait 1");
        Near(Vector3.MoveTowards(points[0].position, points[1].position, 2), walker.transform);
        Program.Run("wait 2");
        // The waypoint ID is 2 after two more seconds and back to 1 after six more, which shows
        // the walk wraps round the path instead of stopping at its end.
        Assert.Equal(2, walker.CurrentWayPointID);
        Program.Run("wait 6");
        Assert.Equal(1, walker.CurrentWayPointID);
    }

    [Fact]
    public void LevelManager2ExcavatorLevelStartsWithItsControlsAndSilencesTheExcavatorWhenComplete()
    {
        var gc = Level(2);
        Assert.True(On("Objective panel") && On("Progress bar panel"));
        Assert.Equal(gc.Objectivelevels[2], gc.Objectivetxt.text);
        Assert.Same(GameObject.Find("Excavator"), gc.Presentvahicle);
        Program.Run("start");
        Assert.True(On("Joystick controls") && GameController.timestart);
        Program.Run("done");
        Assert.False(On("Excavator sound"));
    }

    [Fact]
    public void LevelManager3TruckAtItsSpotCompletesLevel1AtOnce()
    {
        var gc = Level(1);
        Program.Run("start");
        Assert.True(On("Truck controls") && On("RCC camera"));
        Assert.Same(GameObject.Find("Truck"), gc.Presentvahicle);
        Program.Run("wait 3");
        Assert.True(GameObject.Find("Reach position truck").GetComponent<bl_MiniMapItem>().enabled);
        Program.Run("reach");
        Program.Run("wait 4.5");
        // 4.5 s after reach the bar must be at 0.9 or more. On level 1 the complete flag is
        // already set by then, and the plain truck stays on.
        Assert.True(gc.LoadingBar().fillAmount >= 0.9f);
        Assert.True(GameController.comptri);
        Assert.True(On("Truck") && !On("Loaded truck"));
        Program.Run("wait 2.1");
        Assert.True(On("Complete panel"));
    }

    [Fact]
    public void LevelManager3SwapsTheTrucksAndCompletesThreeSecondsLaterOnLevel3()
    {
        Level(3);
        Program.Run("start");
        Program.Run("reach");
        Program.Run("wait 4.5");
        // On level 3 the same manager swaps in the loaded truck. Completion has not happened after
        // 2.5 s but has happened by 3.5 s, which brackets a three-second delay.
        Assert.True(On("Loaded truck") && !On("Truck") && !On("Truck controls"));
        Program.Run("wait 2.5");
        Assert.False(GameController.comptri);
        Program.Run("wait 1");
        Assert.True(GameController.comptri);
    }

    [Fact]
    public void LevelManager7DeliveredTruckBringsPartTwoWithTheExcavator()
    {
        var gc = Level(6);
        var m = LevelManager7._inst;
        Assert.True(On("Part 1") && On("Cones") && On("Truck") && !On("Storm") && !On("Start cameras"));
        // At load the truck already sits near the second entry of leveltrucks.
        Near(m.leveltrucks[1].transform.position, m.leveltrucks[0].transform);
        Program.Run("start");
        Assert.True(On("Drive controls"));
        Program.Run("wait 2");
        Assert.True(m.Reachpos[0].GetComponent<bl_MiniMapItem>().enabled);
        Program.Run("reach");
        // Part 2 must follow reach within 0.1 s, which is six frames counting Run's own.
        Program.Run("wait 0.1");
        Assert.True(On("Part 2") && On("Joystick controls") && On("Progress bar panel"));
        Assert.False(On("Part 1") || On("Truck") || On("Drive controls"));
        Assert.Same(GameObject.Find("Excavator"), gc.Presentvahicle);
        Program.Run("done");
        Assert.False(On("Excavator sound"));
    }

    [Fact]
    public void LevelManager4CrashIntroThenTruckThenExcavatorCompletesTheLevel()
    {
        var m = Manager<LevelManager4>(3, (m, lv, gc) =>
        {
            PedestriansAndObjectiveView(lv);
            m.StartCameras = Obj("Start cameras", lv, false, "Startcamera");
            m.LevelTrucks = new[] { Vehicle("Truck", lv, false, "Player"), Vehicle("Excavator", lv, false), Obj("Excavator spot", lv) };
            // This spot at (3,0,3) is where the excavator must end up once the truck has arrived.
            m.LevelTrucks[2].transform.position = new Vector3(3, 0, 3);
            m.Cones = Obj("Cones", lv, false);
            Add<bl_MiniMapItem>("Cone marker", m.Cones, false);
            m.Loading = gc.LoadingBar();
            m.Reachpos = Objs(lv, true, "Truck reach position", "Excavator reach position");
            m.ExaCamera = Obj("Excavator view camera", lv, false);
            m.Cranes = Objs(lv, true, "Crane", "Fallen crane");
            m.audiosource = lv.AddComponent<AudioSource>();
            m.Crash = new AudioClip();
        });
        var gc = GameController._instance;
        Assert.True(On("Start cameras") && On("Fallen crane") && On("Skip button") && !On("Crane"));
        // The crash clip must already have played, once, by the end of the first frame.
        Assert.Equal(new[] { m.Crash }, m.audiosource.played);
        var pedestrians = Pedestrians(m);
        Assert.All(pedestrians, p => Assert.NotEqual(0, p.speed));
        Program.Run("wait 3");
        Assert.All(pedestrians, p => Assert.Equal(0, p.speed));
        Assert.False(On("Objective panel"));
        Program.Run("wait 3");
        Assert.True(On("Objective panel") && On("Truck") && On("Objective view"));
        Assert.False(On("Start cameras") || On("Skip button"));
        Assert.Equal(0, Time.timeScale);

        // Time is set back to 1 by hand because a timeScale of 0 makes deltaTime 0 and freezes
        // Time.now, so no Invoke would ever come due. StartGame is then called on the manager
        // itself.
        Time.timeScale = 1;
        m.StartGame();
        Program.Run("wait 4");
        Assert.True(On("Truck controls") && On("Cones") && GameObject.Find("Cone marker").GetComponent<bl_MiniMapItem>().enabled);
        // Program's 'reach' only knows LevelManager1, 3 and 7, so this manager's flags are set
        // directly.
        m.Truckreached = true;
        Program.Run("wait 4.5");
        Assert.True(On("Drive controls") && On("Excavator") && On("Excavator reach position"));
        Assert.False(On("Truck controls") || On("Truck reach position"));
        Near(new Vector3(3, 0, 3), m.LevelTrucks[1].transform);
        Assert.Same(m.LevelTrucks[1], gc.Presentvahicle);
        m.Exareached = true;
        Program.Run("wait 4.5");
        Assert.True(GameController.comptri);
        Program.Run("wait 2.1");
        Assert.True(On("Complete panel"));
        // comptri is cleared again once the Complete panel has come up.
        Assert.False(GameController.comptri);
    }

    [Fact]
    public void LevelManager5ExcavatorLevelStartsWithBothControlSetsAndSilencesTheExcavatorWhenComplete()
    {
        var m = Manager<LevelManager5>(4, (m, lv, gc) =>
        {
            m.Exasound = Obj("Excavator sound", lv);
            Vehicle("Excavator", lv, true, "Exavator");
        });
        var gc = GameController._instance;
        Assert.True(On("Objective panel") && On("Progress bar panel"));
        Assert.Same(GameObject.Find("Excavator"), gc.Presentvahicle);
        m.StartGame();
        Assert.True(On("Joystick controls") && On("Arm controls") && On("HUD"));
        Program.Run("done");
        Assert.False(On("Excavator sound"));
    }

    [Fact]
    public void LevelManager6TruckAtItsSpotCompletesTheLevel()
    {
        var m = Manager<LevelManager6>(5, (m, lv, gc) =>
        {
            m.LevelTrucks = new[] { Vehicle("Truck", lv, true, "Player") };
            m.Loading = gc.LoadingBar();
            Add<bl_MiniMapItem>("Reach position truck", lv, false);
        });
        Assert.True(On("Objective panel") && On("RCC camera"));
        m.StartGame();
        m.Truckreached = true;
        Program.Run("wait 4.5");
        Assert.True(GameController.comptri);
        Assert.False(On("Truck controls"));
        Program.Run("wait 2.1");
        Assert.True(On("Complete panel"));
    }

    [Fact]
    public void LevelManager8StormIntroShowsTheObjectiveAfterFiveSecondsOrByDelayAndStartPutsTheTruckInPlace()
    {
        // A local function, so that a fresh scene can be built twice: once to call Delay at once,
        // and once to let the five-second intro run on its own.
        LevelManager8 Load() => Manager<LevelManager8>(7, (m, lv, gc) =>
        {
            m.LevelTrucks = new[] { Vehicle("Truck", lv, false, "Player"), Obj("Truck start", lv) };
            m.LevelTrucks[1].transform.position = new Vector3(5, 0, 5);
            m.Reachpos = new[] { Add<bl_MiniMapItem>("Truck reach position", lv, false).gameObject };
            m.Storm = Obj("Storm", lv);
            m.StartCamera = Obj("Start camera", lv, false);
        });
        // Calling Delay at once must give the same end state that the intro reaches by itself
        // after 5 s.
        Load().Delay();
        Assert.True(On("Objective panel") && On("Truck") && !On("Storm") && !On("Start camera"));

        var m = Load();
        Assert.True(On("Start camera") && On("Skip button"));
        Program.Run("wait 5");
        Assert.True(On("Objective panel") && On("Truck") && !On("Storm") && !On("Start camera") && !On("Skip button"));
        m.StartGame();
        // StartGame must move the truck onto the 'Truck start' point at (5,0,5).
        Near(new Vector3(5, 0, 5), m.LevelTrucks[0].transform);
        Assert.True(On("Drive controls") && On("Excavator switch"));
        Program.Run("wait 2");
        Assert.True(m.Reachpos[0].GetComponent<bl_MiniMapItem>().enabled);
        Assert.Same(m.LevelTrucks[0], GameController._instance.Presentvahicle);
    }

    [Fact]
    public void LevelManager9TruckAtItsSpotSwapsTheTrucksAndCompletesThreeSecondsLater()
    {
        var m = Manager<LevelManager9>(9, (m, lv, gc) =>
        {
            m.LevelTrucks = new[] { Vehicle("Truck", lv, true, "Player"), Vehicle("Loaded truck", lv, false) };
            m.Loading = gc.LoadingBar();
        });
        Assert.True(On("Objective panel"));
        m.Truckreached = true;
        Program.Run("wait 4.5");
        Assert.True(On("Loaded truck") && !On("Truck"));
        Assert.False(GameController.comptri);
        Program.Run("wait 3");
        Assert.True(GameController.comptri);
    }

    [Fact]
    public void LevelManager117TruckAtItsSpotBringsTheExcavatorWhichCompletesTheLevel()
    {
        var m = Manager<LevelManager117>(8, (m, lv, gc) =>
        {
            m.LevelTrucks = new[] { Vehicle("Truck", lv, true, "Player"), Vehicle("Excavator", lv, false), Obj("Excavator spot", lv) };
            m.LevelTrucks[2].transform.position = new Vector3(3, 0, 3);
            m.Loading = gc.LoadingBar();
            m.Reachpos = Objs(lv, true, "Truck reach position", "Excavator reach position");
        });
        Assert.True(On("Truck controls") && On("Objective panel"));
        m.Truckreached = true;
        Program.Run("wait 4.5");
        Assert.True(On("Excavator") && On("Excavator camera") && On("Excavator reach position") && On("Drive controls"));
        Assert.False(On("Truck") || On("Truck reach position") || On("Truck controls") || On("Excavator spot"));
        Near(new Vector3(3, 0, 3), m.LevelTrucks[1].transform);
        // exereached is set directly. 0.1 s is too soon for completion, and 4.5 s more is enough.
        m.exereached = true;
        Program.Run("wait 0.1");
        Assert.False(GameController.comptri);
        Program.Run("wait 4.5");
        Assert.True(GameController.comptri);
        Program.Run("wait 2.1");
        Assert.True(On("Complete panel"));
        Assert.False(GameController.comptri);
    }
}
