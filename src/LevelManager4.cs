/*
 * Scripts a two-stage level. An intro camera plays, and pedestrians are stopped after three
 * seconds. After six seconds, or at an earlier startwait call, the first truck is shown and the
 * game pauses on the objective panel. StartGame starts the timer and shows the cones four seconds
 * later. In Update, reaching the truck target fills Loading and hands control to LevelTrucks[1];
 * reaching the Exareached target fills it again and raises GameController.comptri. Both stages
 * share the one Loading image.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using Obi;
public class LevelManager4 : MonoBehaviour {

    public GameObject StartCameras,EndCamera;
    public GameObject[] LevelTrucks;
    public GameObject Cones;
    public Image Loading;
    public GameObject[] Reachpos;
    public GameObject ExaCamera;
    public bool Truckreached,Exareached;
    public GameObject[] Cranes;
    public AudioSource audiosource;
    public AudioClip Crash;
    public static LevelManager4 _inst;
    /// <summary>
    /// Makes the body of startwait run once, whether the six-second Invoke or another caller
    /// reaches it first.
    /// </summary>
    bool skipbool;
    void Start()
    {
        Exareached = false;
        Truckreached = false;
        _inst = this;
        StartCameras.SetActive(true);
        Invoke(nameof(StartAnim), 3);
        Invoke("startwait",6f);
        Cranes[0].SetActive(false);
        Cranes[1].SetActive(true);
        audiosource.PlayOneShot(Crash);
        GameController._instance.Skipbtn.SetActive(true);
    }
	void Update ()
    {
		// Stage one runs only while Controls[3] is visible; hiding it on completion below is what
		// keeps this block from running again.
		if(Truckreached && GameController._instance.Controls[3].activeInHierarchy)
        {
            if (!Loading.gameObject.activeInHierarchy)
            {
                Loading.gameObject.SetActive(true);
            }
            Loading.fillAmount += Time.deltaTime * 0.2f;
            if (Loading.fillAmount >= 0.9)
            {
                Loading.gameObject.SetActive(false);
                GameController._instance.Controls[3].SetActive(false);
                GameController._instance.Controls[0].SetActive(true);
                // Truckreached is left set here. If it were cleared, the else below would zero the
                // shared Loading fill every frame, and the Exareached stage could never build up
                // its fill. The first truck is frozen as kinematic, and the Camera on the last
                // child of LevelTrucks[1] is enabled.
                LevelTrucks[0].GetComponent<Rigidbody>().isKinematic = true;
                LevelTrucks[1].transform.GetChild(LevelTrucks[1].transform.childCount - 1).gameObject.GetComponent<Camera>().enabled = true;
                LevelTrucks[1].SetActive(true);
                LevelTrucks[1].transform.position = LevelTrucks[2].transform.position;
                ExaCamera.SetActive(true);
                GameController._instance.Presentvahicle = LevelTrucks[1];
                GameController._instance.RCCCamera.SetActive(false);
                Reachpos[0].SetActive(false);
                Reachpos[1].SetActive(true);
                // Reset so the Exareached stage starts from empty rather than from 0.9.
                Loading.fillAmount = 0f;
                print("Done");
            }
        }
        else
        {
            if(!Truckreached)
                Loading.fillAmount = 0f;
        }
        
        if(Exareached)
        {
            if (!Loading.gameObject.activeInHierarchy)
            {
                Loading.gameObject.SetActive(true);
            }
            Loading.fillAmount += Time.deltaTime * 0.2f;
            if (Loading.fillAmount >= 0.9)
            {
                Loading.gameObject.SetActive(false);
                GameController.comptri = true;
                Exareached = false;
            }
            else
            {
                if (!Exareached)
                    Loading.fillAmount = 0f;
            }
        }
    }
    void StartAnim()
    {
        // Walks every child of this object's first child and sets its pedistriansmovementscript
        // speed to 0; each such child must carry that component.
        for(int i=0;i<= gameObject.transform.GetChild(0).childCount-1;i++)
        {
            gameObject.transform.GetChild(0).GetChild(i).gameObject.GetComponent<pedistriansmovementscript>().speed = 0f;
        }
    }
    public void startwait()
    {
        if(!skipbool)
        { 
        skipbool = true;
        GameController._instance.Skipbtn.SetActive(false);
        GameObject StartCamera = GameObject.FindGameObjectWithTag("Startcamera");
        if (StartCamera!=null)
            StartCamera.SetActive(false);
       
        LevelTrucks[0].SetActive(true);
        GameController._instance.Presentvahicle = LevelTrucks[0];

        gameObject.transform.GetChild(1).gameObject.SetActive(true);
        GameController._instance.Objectivetxt.text = GameController._instance.Objectivelevels[GameController._instance.LevelNo];
        GameController._instance.Panels[4].SetActive(true);
        // A timeScale of 0 pauses physics and any Invoke timers that run on scaled time until
        // something restores it.
        Time.timeScale = 0f;
        }
    }
    public void StartGame()
    {
        GameController._instance.Panels[0].SetActive(true);
        GameController.timestart = true;
        GameController._instance.timecounter = GameController._instance.Leveltime[GameController._instance.LevelNo];
        GameController._instance.Controls[3].SetActive(true);
        GameController._instance.RCCCamera.SetActive(true);
        Invoke(nameof(conesload), 4);
        GameController._instance.Collissionbar.SetActive(true);
    }
    void conesload()
    {
        Cones.SetActive(true);
        Cones.transform.GetChild(Cones.transform.childCount - 1).gameObject.GetComponent<bl_MiniMapItem>().enabled = true;

    }
    void EndLevel()
    {

    }
}
