/*
 * Runs a two-part level. Start sets up part one at once: the intro camera and storm are hidden,
 * the first truck takes the pose of LevelTrucks[1], and Part1 and the cones are shown. When
 * partbool is raised, Update switches to Part2 with Controls[1] and the Exavator-tagged object as
 * the current vehicle. Once GameController.comptri is set, Update hides ExaSound.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using Obi;
public class LevelManager7 : MonoBehaviour
{
    public GameObject Part1, Part2;
    public GameObject[] leveltrucks;
    public GameObject ExaSound;
    public GameObject StartCameras,Cones,Storm;
    public GameObject[] Reachpos;
    public bool partbool;
    public static LevelManager7 _inst;
    bool skipbool;
    void Start()
    {
        partbool = false;
        _inst = this;
        print("abc1");
        // Setting skipbool here means later startwait calls only print, since Start has already
        // done the same setup.
        skipbool = true;
        GameController._instance.Skipbtn.SetActive(false);
        StartCameras.SetActive(false);
        Storm.SetActive(false);
        GameController._instance.Objectivetxt.text = GameController._instance.Objectivelevels[GameController._instance.LevelNo];
        GameController._instance.Panels[4].SetActive(true);
        Part1.SetActive(true);
        Cones.SetActive(true);
        // The truck takes both position and rotation from LevelTrucks[1], so it starts facing the
        // same way as that object.
        leveltrucks[0].transform.position = leveltrucks[1].transform.position;
        leveltrucks[0].transform.rotation = leveltrucks[1].transform.rotation;
        leveltrucks[0].SetActive(true);
    }
    void Update()
    {
        // partbool is not cleared here, so while it stays set, this switch and the tag lookup
        // repeat every frame.
        if (partbool)
        {
            GameController._instance.Presentvahicle = GameObject.FindGameObjectWithTag("Exavator");
            GameController._instance.Controls[0].SetActive(false);
            GameController._instance.Controls[1].SetActive(true);
            GameController._instance.Progressbarpanel.SetActive(true);
            Part1.SetActive(false);
            leveltrucks[0].SetActive(false);
            Part2.SetActive(true);
        }
        if (GameController.comptri)
        {
            ExaSound.SetActive(false);
        }
    }
    public void startwait()
    {
        print("abc");
        if (!skipbool)
        {
            print("abc1");
            skipbool = true;
            GameController._instance.Skipbtn.SetActive(false);
            StartCameras.SetActive(false);
            Storm.SetActive(false);
            GameController._instance.Objectivetxt.text = GameController._instance.Objectivelevels[GameController._instance.LevelNo];
            GameController._instance.Panels[4].SetActive(true);
            Part1.SetActive(true);
            Cones.SetActive(true);
            leveltrucks[0].transform.position = leveltrucks[1].transform.position;
            leveltrucks[0].transform.rotation = leveltrucks[1].transform.rotation;
            leveltrucks[0].SetActive(true);
        }
    }
    public void StartGame()
    {
        GameController._instance.Panels[0].SetActive(true);
        GameController.timestart = true;
        GameController._instance.timecounter = GameController._instance.Leveltime[GameController._instance.LevelNo];
        GameController._instance.Controls[0].SetActive(true);
        GameController._instance.Presentvahicle = leveltrucks[0];
        // The first reach marker's minimap item is enabled two seconds after the game starts.
        Invoke(nameof(wait), 2f);
        GameController._instance.Collissionbar.SetActive(true);
    }
    void wait()
    {
        Reachpos[0].GetComponent<bl_MiniMapItem>().enabled = true;
    }
}
