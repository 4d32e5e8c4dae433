// The start: does the engine's part for the gameplay scene. Typed commands, one a line, stand for the
// player's buttons and for what the scene's physics would do; after each, one frame plays and what a
// player would see is printed.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Program
{
    static bool ended;

    public static void Main(string[] args)
    {
        Load(args.Length > 0 ? int.Parse(args[0]) : 0);
        Show();
        string line;
        while (!ended && (line = Console.ReadLine()) != null) Run(line);
    }

    // As the level menu does: select the level and load the gameplay scene.
    public static void Load(int level)
    {
        PlayerPrefs.SetInt("LevelSelected", level);
        SceneManager.BuildScene = index =>
        {
            if (index == 1) GameplayScene.Build();
            else { Console.WriteLine("Scene " + index + " (the main menu) is not in the project."); ended = true; }
        };
        SceneManager.LoadScene(1);
        EngineLoop.Frame();
    }

    public static void Run(string line)
    {
        var gc = GameController._instance;
        var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        try
        {
            switch (words.FirstOrDefault())
            {
                case "start": gc.StartGame(); break;
                case "skip": gc.Skipanim(); break;
                case "help": gc.Help(); break;
                case "continue": gc.Helpcontinue(); break;
                case "pause": gc.Pause(); break;
                case "resume": gc.Resume(); break;
                case "restart": gc.Restart(); break;
                case "menu": gc.MainMenu(); break;
                case "next": gc.Next(); break;
                case "switch": gc.DrivingControls(); break;
                case "cutter": GameObject.FindObjectOfType<LevelManager1>().cutternButton(); break;
                case "reach": Reach(); break;
                case "done": GameController.comptri = true; break;
                case "wait": EngineLoop.Play(float.Parse(words[1])); break;
                default: Console.WriteLine("Unknown command: " + line); return;
            }
        }
        catch (Exception e) { Console.WriteLine(e); }
        EngineLoop.Frame();
        if (!ended) Show();
    }

    // The vehicle arrives at its spot: the trigger in the scene sets the running manager's flag.
    static void Reach()
    {
        var lm1 = GameObject.FindObjectOfType<LevelManager1>();
        var lm3 = GameObject.FindObjectOfType<LevelManager3>();
        var lm7 = GameObject.FindObjectOfType<LevelManager7>();
        if (lm1 != null) lm1.Exareached = true;
        else if (lm3 != null) lm3.Truckreached = true;
        else if (lm7 != null) lm7.partbool = true;
        else Console.WriteLine("Nothing to reach on this level.");
    }

    static void Show()
    {
        var gc = GameController._instance;
        Console.WriteLine("active: " + string.Join(", ", GameObject.FindObjectsOfType<Transform>().Select(t => t.gameObject.name)));
        foreach (var text in new[] { gc.TimeTxt, gc.Objectivetxt, gc.Helptxt, gc.Cashtext[0], gc.Cashtext[1] })
            if (text.gameObject.activeInHierarchy && text.text != "")
                Console.WriteLine(text.gameObject.name + ": " + text.text.Replace('\n', ' '));
        Console.WriteLine("loading: " + gc.Loading.GetComponent<Image>().fillAmount.ToString("0.00")
            + "; driving controls button: " + gc.Controlexaswitchbtn.GetComponent<Image>().overrideSprite.name
            + "; coins " + PlayerPrefs.GetInt("coins") + ", Levelunlocked " + PlayerPrefs.GetInt("Levelunlocked")
            + ", LevelSelected " + PlayerPrefs.GetInt("LevelSelected"));
        Console.WriteLine();
    }
}
