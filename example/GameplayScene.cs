// The gameplay scene (build index 1), which the project does not hold, built in code with blank
// placeholders for its art: the GameController with every field it reads, and on the selected level's
// object the manager that GameController's own table (Loaddelay) names for that level.
using System;
using UnityEngine;
using UnityEngine.UI;

public static class GameplayScene
{
    /// <summary>
    /// Ten lines, one per level, in the same order as Levels and Leveltime.
    /// </summary>
    static readonly string[] Objectives =
    {
        "Drive the excavator to its spot and cut through the ice.",
        "Drive the truck to the delivery spot.",
        "Dig the foundation with the excavator.",
        "Drive the truck past the crash site to the delivery spot.",
        "Drive the excavator to its spot and cut through the rock.",
        "Deliver the load with the truck.",
        "Deliver the excavator, then dig with it.",
        "Drive the truck through the storm to the delivery spot.",
        "Drive the excavator to its spot and cut through the wall.",
        "Deliver the excavator, then clear the road with it.",
    };

    /// <summary>
    /// Parents the object before setting its active flag, so an inactive parent still hides it; a
    /// null parent leaves it at the scene root.
    /// </summary>
    public static GameObject Obj(string name, GameObject parent = null, bool active = true, string tag = "Untagged")
    {
        var o = new GameObject(name) { tag = tag };
        o.transform.SetParent(parent?.transform);
        o.SetActive(active);
        return o;
    }

    /// <summary>
    /// Names fill the array slots in order, and GameController's arrays are read by slot, so
    /// reordering the names changes which object each index means.
    /// </summary>
    public static GameObject[] Objs(GameObject parent, bool active, params string[] names) =>
        Array.ConvertAll(names, n => Obj(n, parent, active));

    /// <summary>
    /// A fresh child object carries only T; the Behaviour constraint is what allows setting
    /// enabled.
    /// </summary>
    public static T Add<T>(string name, GameObject parent, bool enabled = true) where T : Behaviour, new()
    {
        var c = Obj(name, parent).AddComponent<T>();
        c.enabled = enabled;
        return c;
    }

    // A vehicle, with its own camera as its last child.
    public static GameObject Vehicle(string name, GameObject parent, bool active, string tag = "Untagged")
    {
        var v = Obj(name, parent, active, tag);
        v.AddComponent<Rigidbody>();
        Add<Camera>(name + " camera", v, false);
        return v;
    }

    // A level's first two children: the pedestrians, walking a path, and the objective view.
    public static void PedestriansAndObjectiveView(GameObject level)
    {
        var people = Obj("Pedestrians", level);
        Obj("Objective view", level, false);
        var path = Obj("Pedestrian path", level).AddComponent<Gizmopathscript>();
        // Three points at (4i, 0, 2(i%2)): i=0 gives (0,0,0), i=1 gives (4,0,2) and i=2 gives
        // (8,0,0), a zigzag.
        for (int i = 0; i < 3; i++)
            Obj("Point " + i, path.gameObject).transform.position = new Vector3(4 * i, 0, 2 * (i % 2));
        for (int i = 0; i < 2; i++)
            Obj("Pedestrian " + i, people).AddComponent<pedistriansmovementscript>().PathToFollow = path;
    }

    public static GameController Controller()
    {
        var gc = Obj("GameController").AddComponent<GameController>();
        // All ten levels are created inactive at the root; Build adds a manager to just the
        // selected one.
        gc.Levels = new GameObject[10];
        for (int i = 0; i < gc.Levels.Length; i++) gc.Levels[i] = Obj("Level " + i, null, false);
        gc.Controls = Objs(null, false, "Drive controls", "Joystick controls", "Arm controls", "Truck controls");
        gc.Panels = Objs(null, false, "HUD", "Complete panel", "Fail panel", "Pause panel", "Objective panel", "Help panel");
        // Sized Controls.Length + 4, that is 4 + 4 = 8 slots, left as nulls here.
        gc.Loadedpanels = new GameObject[gc.Controls.Length + 4];
        gc.Weather = Objs(null, false, "Snow", "Snow fog", "Snow wind", "Rain", "Rain fog", "Clouds");
        gc.Leveltime = new[] { 120, 90, 120, 150, 120, 90, 180, 150, 120, 180 };
        gc.Objectivelevels = Objectives;
        // Text components go straight onto panels by slot: 0 is HUD, 1 Complete panel, 4 Objective
        // panel and 5 Help panel, matching the names passed to Objs.
        gc.TimeTxt = gc.Panels[0].AddComponent<Text>();
        gc.Cashtext = new[] { Add<Text>("Reward", gc.Panels[1]), Add<Text>("Total", gc.Panels[1]) };
        gc.Objectivetxt = gc.Panels[4].AddComponent<Text>();
        gc.Helptxt = gc.Panels[5].AddComponent<Text>();
        gc.Controlexaswitch = Obj("Excavator switch", null, false);
        gc.Controlexaswitchimg = new[] { new Sprite { name = "Steering wheel" }, new Sprite { name = "Steering wheel crossed" } };
        gc.Controlexaswitchbtn = Obj("Driving controls button");
        gc.Controlexaswitchbtn.AddComponent<Image>().sprite = gc.Controlexaswitchimg[0];
        gc.Previouscontrols = gc.Controls[3];
        gc.Map = Obj("Map");
        gc.Loading = Obj("Loading", null, false);
        gc.Loading.AddComponent<Image>();
        gc.Progressbarpanel = Obj("Progress bar panel", null, false);
        gc.Progressbar = gc.Progressbarpanel.AddComponent<Slider>();
        gc.Skipbtn = Obj("Skip button");
        gc.Collissionbar = Obj("Collision bar", null, false);
        gc.Collissiontxt = gc.Collissionbar.AddComponent<Text>();
        gc.RCCCamera = Obj("RCC camera", null, false);
        return gc;
    }

    public static void Build()
    {
        var gc = Controller();
        // GetInt gives 0 for a missing key, so level 0 is built by default; values outside 0 to 9
        // throw on the Levels index.
        int level = PlayerPrefs.GetInt("LevelSelected");
        var lv = gc.Levels[level];
        var loading = gc.Loading.GetComponent<Image>();
        // Levels 0, 4 and 8 get LevelManager1, 2 gets LevelManager2, 6 and 9 get LevelManager7,
        // and 1, 3, 5 and 7 fall to LevelManager3.
        if (level == 0 || level == 4 || level == 8)
        {
            var m = lv.AddComponent<LevelManager1>();
            // Called before any other object is parented to lv, so the pedestrians and the
            // objective view become its first two children.
            PedestriansAndObjectiveView(lv);
            // Order matters: slot 0 is the truck and slot 1 the excavator, both inactive.
            m.LevelTrucks = new[] { Vehicle("Truck", lv, false, "Player"), Vehicle("Excavator", lv, false, "Exavator") };
            m.LevelsSnow = Obj("Level snow", lv);
            Obj("Snowfall", m.LevelsSnow, false);
            m.Cones = Obj("Cones", lv, false);
            m.Loading = loading;
            m.Reachpos = Objs(lv, false, "Start position", "Excavator reach position", "Cutter prompt");
            m.Reachpos[1].AddComponent<bl_MiniMapItem>().enabled = false;
            m.Exacamera = m.cameraOld = Add<Camera>("Excavator view camera", lv).gameObject;
            m.cameraNew = Add<Camera>("Cutter camera", lv, false).gameObject;
            m.EndCamera = Obj("End camera", lv, false);
            m.DustStorm = Obj("Dust storm", lv);
            // The blade's ObjectRotation starts disabled, so the blade does not spin until it is
            // enabled.
            m.blade = Add<ObjectRotation>("Cutter blade", lv, false).gameObject;
            m.bladeStart = Obj("Blade sound", lv, false);
        }
        else if (level == 2)
        {
            lv.AddComponent<LevelManager2>().ExaSound = Obj("Excavator sound", lv);
            // LevelManager2 holds no reference to this excavator, which is active from the start.
            Vehicle("Excavator", lv, true, "Exavator");
        }
        else if (level == 6 || level == 9)
        {
            var m = lv.AddComponent<LevelManager7>();
            m.Part1 = Obj("Part 1", lv, false);
            m.Part2 = Obj("Part 2", lv, false);
            // Its own flag is active, but under the inactive Part 2 it stays hidden until Part 2
            // is turned on.
            Vehicle("Excavator", m.Part2, true, "Exavator");
            // Slot 1 is a bare marker object, not a vehicle, placed at (10, 0, 5).
            m.leveltrucks = new[] { Vehicle("Truck", lv, false, "Player"), Obj("Truck start", lv) };
            m.leveltrucks[1].transform.position = new Vector3(10, 0, 5);
            m.ExaSound = Obj("Excavator sound", lv);
            m.StartCameras = Obj("Start cameras", lv);
            m.Cones = Obj("Cones", lv, false);
            m.Storm = Obj("Storm", lv);
            m.Reachpos = new[] { Add<bl_MiniMapItem>("Truck reach position", m.Part1, false).gameObject };
        }
        else
        {
            var m = lv.AddComponent<LevelManager3>();
            // Only the first truck is active; the loaded truck keeps the default tag.
            m.LevelTrucks = new[] { Vehicle("Truck", lv, true, "Player"), Vehicle("Loaded truck", lv, false) };
            m.Loading = loading;
            // This reach position is not stored on the manager; its minimap component starts
            // disabled.
            Add<bl_MiniMapItem>("Reach position truck", lv, false);
        }
    }
}
