/*
 * Sets up a level driven by the Exavator-tagged object. Start shows the objective, makes that
 * object the current vehicle and shows the progress bar panel. StartGame starts the timer and
 * shows Controls[1] and Controls[2]. Update hides Exasound once GameController.comptri is raised.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using Obi;
public class LevelManager5 : MonoBehaviour {

    public GameObject Exasound;
    public AudioSource audiosource;
    public AudioClip Dropwoodsound;
    public static LevelManager5 _inst;
    void Start()
    {
        _inst = this;
        GameController._instance.Objectivetxt.text = GameController._instance.Objectivelevels[GameController._instance.LevelNo];
        GameController._instance.Panels[4].SetActive(true);
        GameController._instance.Presentvahicle = GameObject.FindGameObjectWithTag("Exavator");
        GameController._instance.Progressbarpanel.SetActive(true);
        // Replaces any AudioSource assigned in the Inspector with the one on this object.
        audiosource = gameObject.GetComponent<AudioSource>();
    }
    void Update()
    {
        if(GameController.comptri)
        {
            Exasound.SetActive(false);
        }
    }
    public void StartGame()
    {
        GameController._instance.Panels[0].SetActive(true);
        GameController.timestart = true;
        GameController._instance.timecounter = GameController._instance.Leveltime[GameController._instance.LevelNo];
        GameController._instance.Controls[1].SetActive(true);
        GameController._instance.Controls[2].SetActive(true);
    }
}
