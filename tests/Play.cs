using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

// The engine and the scripts keep their state in statics, as Unity does: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

static class Play
{
    static void Fresh()
    {
        PlayerPrefs.DeleteAll();
        // Time scale is static, and a panel in the last test may have left it at 0.
        Time.timeScale = 1;
    }

    // A level of GameController's table, in the example's own scene.
    public static GameController Level(int level)
    {
        Fresh();
        Program.Load(level);
        return GameController._instance;
    }

    // A manager the table does not name, put on the level's object with the fields it reads.
    public static T Manager<T>(int level, Action<T, GameObject, GameController> fill) where T : MonoBehaviour, new()
    {
        Fresh();
        // Set after Fresh, which empties PlayerPrefs.
        PlayerPrefs.SetInt("LevelSelected", level);
        T m = null;
        SceneManager.BuildScene = _ =>
        {
            var gc = GameplayScene.Controller();
            m = gc.Levels[level].AddComponent<T>();
            fill(m, gc.Levels[level], gc);
        };
        SceneManager.LoadScene(1);
        // One frame performs the load and runs Start, so m is set and started on return.
        EngineLoop.Frame();
        return m;
    }

    public static bool On(string name) => GameObject.Find(name) != null;
    public static Image LoadingBar(this GameController gc) => gc.Loading.GetComponent<Image>();
}
