/*
 * Sets up an excavator level. Start shows the objective panel, marks the object tagged "Exavator"
 * as the current vehicle and shows the progress bar. StartGame starts the countdown and shows
 * Controls[1], and Update turns off ExaSound once GameController.comptri is set.
 */
using UnityEngine;

public class LevelManager2 : MonoBehaviour {
    public GameObject ExaSound;
    public static LevelManager2 _inst;
	// Use this for initialization
	void Start () {
		_inst = this;
		GameController._instance.Objectivetxt.text = GameController._instance.Objectivelevels[GameController._instance.LevelNo];
		GameController._instance.Panels [4].SetActive (true);
		GameController._instance.Presentvahicle = GameObject.FindGameObjectWithTag ("Exavator");
		GameController._instance.Progressbarpanel.SetActive (true);

	}

	// Update is called once per frame
	void Update () {
		if (GameController.comptri)
        {
            ExaSound.SetActive(false);

        }


    }
	public void StartGame(){
		GameController._instance.Panels [0].SetActive (true);
		GameController.timestart = true;
		GameController._instance.timecounter = GameController._instance.Leveltime [GameController._instance.LevelNo];
		GameController._instance.Controls [1].SetActive (true);
	}
}
