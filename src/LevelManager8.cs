/*
 * Opens a storm level on an intro camera for five seconds, or until startwait is called sooner,
 * then shows the objective and the first truck. StartGame starts the timer, shows the driving and
 * switch controls, and moves the truck to the position of LevelTrucks[1]. Two seconds later the
 * Player-tagged object becomes the current vehicle and the first reach marker appears on the
 * minimap.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using Obi;
public class LevelManager8 : MonoBehaviour {

    public GameObject[] LevelTrucks;
    public Image Loading;
    public GameObject[] Reachpos;
    public bool Truckreached,exereached;
    public int Doneval;
    public GameObject Storm,StartCamera;
    public static LevelManager8 _inst;
    bool skipbool;
    void Start()
    {
        Doneval = 0;
        exereached = false;
        Truckreached = false;
        _inst = this;
        StartCamera.SetActive(true);
        Invoke(nameof(startwait), 5f);
        GameController._instance.Skipbtn.SetActive(true);
    }    
    /// <summary>
    /// Repeats the intro teardown of startwait without checking or setting skipbool, so a later
    /// startwait call still runs its own copy.
    /// </summary>
    public void Delay()
    {
        Storm.SetActive(false);
        GameController._instance.Objectivetxt.text = GameController._instance.Objectivelevels[GameController._instance.LevelNo];
        GameController._instance.Skipbtn.SetActive(false);
        GameController._instance.Panels[4].SetActive(true);
        StartCamera.SetActive(false);
        LevelTrucks[0].SetActive(true);
    }

    public void startwait()
    {
        // skipbool lets only the first of the timed Invoke and any other call perform the
        // teardown.
        if (!skipbool)
        {
            skipbool = true;
            GameController._instance.Skipbtn.SetActive(false);
            StartCamera.SetActive(false);
            Storm.SetActive(false);
            GameController._instance.Objectivetxt.text = GameController._instance.Objectivelevels[GameController._instance.LevelNo];
            GameController._instance.Panels[4].SetActive(true);
            LevelTrucks[0].SetActive(true);
        }
    }
    // Update is called once per frame
    void Update ()
    {
        
        
    }
    void Complete()
    {
        GameController.comptri = true;
    }
    public void StartGame()
    {
        GameController._instance.Panels[0].SetActive(true);
        GameController.timestart = true;
        GameController._instance.timecounter = GameController._instance.Leveltime[GameController._instance.LevelNo];
        GameController._instance.Controls[0].SetActive(true);
        GameController._instance.Controlexaswitch.SetActive(true);
        LevelTrucks[0].SetActive(true);
        LevelTrucks[0].transform.position = LevelTrucks[1].transform.position;
        Invoke(nameof(mapinv), 2f);
        GameController._instance.Collissionbar.SetActive(true);
    }
    void mapinv()
    {
        // The vehicle lookup waits for this delayed call, so Presentvahicle is not updated during
        // the first two seconds after StartGame.
        GameController._instance.Presentvahicle = GameObject.FindGameObjectWithTag("Player");
        Reachpos[0].GetComponent<bl_MiniMapItem>().enabled = true;
    }
}
