/*
 * Runs a truck level. Start shows the objective panel. StartGame starts the timer, shows the
 * driving controls and RCC camera, and enables the minimap target after three seconds. When
 * Truckreached is set, Update fills Loading; at 0.9 it replaces the first truck with the second
 * and raises the completion flag three seconds later.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using Obi;
public class LevelManager9 : MonoBehaviour {

    public GameObject[] LevelTrucks;
    public Image Loading;
    public bool Truckreached;
	public static LevelManager9 _inst;
	void Start ()
    {
        Truckreached = false;
        _inst = this;
        GameController._instance.Objectivetxt.text = GameController._instance.Objectivelevels[GameController._instance.LevelNo];
        GameController._instance.Panels[4].SetActive(true);
    }

    // Update is called once per frame
    void Update ()
    {

        if (Truckreached)
        {
            if (!Loading.gameObject.activeInHierarchy)
            {
                Loading.gameObject.SetActive(true);
            }
            // Starting from 0, the fill crosses 0.9 after about 4.5 seconds at 0.2 per second.
            Loading.fillAmount += Time.deltaTime * 0.2f;
            if (Loading.fillAmount >= 0.9)
            {
                Invoke(nameof(Complete), 3);
                // Cleared at once so the three-second Invoke is not scheduled again on the next
                // frame. The fill is left near 0.9 when the bar is hidden.
                Truckreached = false;
                GameController._instance.Controls[3].SetActive(false);
                LevelTrucks[0].SetActive(false);
                LevelTrucks[1].SetActive(true);
                Loading.gameObject.SetActive(false);
            }
            else
            {
                if (!Truckreached)
                    Loading.fillAmount = 0f;
            }
        }
        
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
        GameController._instance.Controls[3].SetActive(true);
        GameController._instance.Presentvahicle = GameObject.FindGameObjectWithTag("Player");
        GameController._instance.RCCCamera.SetActive(true);
        Invoke(nameof(mapinv), 3f);
        GameController._instance.Collissionbar.SetActive(true);
    }
    void mapinv()
    {
        GameObject.Find("Reach position truck").GetComponent<bl_MiniMapItem>().enabled = true;
    }
}
