/*
 * Runs one level of the gameplay scene. Start reads the chosen level from PlayerPrefs and
 * activates its object, and the level's LevelManager script then drives play through the static
 * _instance, while this class owns the HUD, the countdown and the result screens. A level script
 * sets the static comptri or failtri flag, and Update answers by showing an interstitial ad and
 * opening the complete or fail screen two seconds later. Pause and Help hide whatever is showing
 * and record it so that Resume or Helpcontinue can restore it. Progress carries between scenes in
 * the PlayerPrefs keys "LevelSelected", "Levelunlocked" and "coins".
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
public class GameController : MonoBehaviour {
	public GameObject[] Levels;
	public GameObject[] Controls;
	public GameObject Controlexaswitch;
	public GameObject[] Panels;
	/// <summary>
	/// Snapshot written by Pause and Help: slots 0 to Controls.Length-1 mirror Controls, followed
	/// by Panels[0], Loading, Map and Progressbarpanel, so it needs at least Controls.Length+4
	/// entries.
	/// </summary>
	public GameObject[] Loadedpanels;
	public GameObject RCCCamera;
	public GameObject Map;
	public int[] Leveltime;
	public GameObject Presentvahicle;
	public GameObject Loading;
	public GameObject Previouscontrols;
	public GameObject Controlexaswitchbtn;
	public Sprite[] Controlexaswitchimg;
	public GameObject Progressbarpanel;
	public GameObject Skipbtn;
	public GameObject[] Weather;
	public Slider Progressbar;
	public int LevelNo;
	public string LevelManager; 
	public string[] Objectivelevels;
	public Text Objectivetxt;
	public Text Helptxt;
	public Text TimeTxt;
	public GameObject Collissionbar;
	public Text Collissiontxt;
	public float timecounter;
	public static bool timestart;
	public static bool comptri;
	public static bool failtri;
	public static GameController _instance;
	public Text[] Cashtext;
    int cont;
    void Start()
    {
		Skipbtn.SetActive(false);
		Panels [0].SetActive (false);
		// _instance is set before the level object is activated below, so a level script started
		// by that activation can already use it.
		_instance = this;
		PlayerPrefs.SetFloat ("x", 0f);
		PlayerPrefs.SetFloat ("y", 0f);
		PlayerPrefs.SetFloat ("x1", 0f);
		PlayerPrefs.SetFloat ("y1", 0f);
		// Used unchecked as an index into Levels, Objectivelevels and Leveltime.
		LevelNo = PlayerPrefs.GetInt ("LevelSelected");
		comptri = false;
		failtri = false;
		timestart = false;
		Levels [LevelNo].SetActive (true);
		LevelManager = "LevelManager" + LevelNo;
		Map.SetActive (false);
	}
    // Update is called once per frame
    void Update()
    {
		// The IsInvoking guard keeps Update from scheduling again on every frame of the 2-second
		// wait, until Complete clears comptri. EndLevel is queued with no delay so the level
		// reacts at once.
		if (comptri && !IsInvoking ("Complete")) {
			Panels [0].SetActive (false);
			AdsTest._ShowAdmobIntertitial ();

			Invoke ("Complete", 2);
			Invoke ("EndLevel", 0);
		}
		if (!comptri || !failtri) {
			
			// The label truncates, so at 0.9 seconds it shows 0 and the check below fails the
			// level.
			if (timestart) {
				timecounter -= Time.deltaTime;
				TimeTxt.text = "Time Left\n" + (int)timecounter;
				if (timecounter < 1) {
					failtri = true;
					timestart = false;
				}
			}
		}
		// Fail clears failtri when it runs two seconds later, which stops the ad and the schedule
		// from repeating.
		if (failtri && !IsInvoking ("Fail")) {
			
			AdsTest._ShowAdmobIntertitial ();
			Invoke ("Fail", 2);
		}
	}
	/// <summary>
	/// Only levels 0, 3, 6 and 7 have a skip handler here. LevelManager1 also calls this from its
	/// own Start.
	/// </summary>
	public void Skipanim(){
		if (LevelNo == 0) {
			LevelManager1._inst.startwait ();
		}
		else if (LevelNo == 3) {
			LevelManager4._inst.startwait ();
		} 
		else if (LevelNo == 6) {
			LevelManager7._inst.startwait ();
		} 
        else if (LevelNo == 7)
        {
            LevelManager8._inst.startwait();
        }
        
	}
	/// <summary>
	/// Undoes the pause set by the level's startwait and swaps objective panel Panels[4] for HUD
	/// Panels[0]. It then starts the level through Loaddelay.
	/// </summary>
	public void StartGame(){
		Map.SetActive (true);
		Time.timeScale = 1;
 		Panels [0].SetActive (true);
		Panels[4].SetActive (false);
		Invoke ("Loaddelay", 0);
	}
	/// <summary>
	/// Maps each level number to a manager and a weather set. Weather 0–2 go with LevelManager1 and
	/// LevelManager7, and Weather 3–5 go with LevelManager3. Level 2 gets no weather, and numbers
	/// above 9 start nothing.
	/// </summary>
	void Loaddelay(){
		if (LevelNo == 0) {
			LevelManager1._inst.StartGame ();
			Weather [0].SetActive (true);
			Weather [1].SetActive (true);
			Weather [2].SetActive (true);
        }
        else if (LevelNo == 1) {
			LevelManager3._inst.StartGame ();
			Weather [3].SetActive (true);
			Weather [4].SetActive (true);
			Weather [5].SetActive (true);
		}
		else if (LevelNo == 2) {
			LevelManager2._inst.StartGame ();
		}
		else if (LevelNo == 3) {
			LevelManager3._inst.StartGame ();
			Weather [3].SetActive (true);
			Weather [4].SetActive (true);
			Weather [5].SetActive (true);
        }
		else if (LevelNo==4) {
			print ("hello4");
			LevelManager1._inst.StartGame ();
			Weather [0].SetActive (true);
			Weather [1].SetActive (true);
			Weather [2].SetActive (true);
		}
		else if (LevelNo==5) {
			LevelManager3._inst.StartGame ();
			Weather [3].SetActive (true);
			Weather [4].SetActive (true);
			Weather [5].SetActive (true);
		}
		else if (LevelNo==6) {
			print ("hello6");
			print ("hello5");
			LevelManager7._inst.StartGame ();
			Weather [0].SetActive (true);
			Weather [1].SetActive (true);
			Weather [2].SetActive (true);		
		}
		else if (LevelNo==7) {
			LevelManager3._inst.StartGame ();
			Weather [3].SetActive (true);
			Weather [4].SetActive (true);
			Weather [5].SetActive (true);
		}
		else if (LevelNo==8) {
			LevelManager1._inst.StartGame ();
			Weather [0].SetActive (true);
			Weather [1].SetActive (true);
			Weather [2].SetActive (true);		
		}
		else if (LevelNo==9) {
			LevelManager7._inst.StartGame ();
			Weather [0].SetActive (true);
			Weather [1].SetActive (true);
			Weather [2].SetActive (true);		
		}
		
	}
	/// <summary>
	/// Takes the same snapshot as Pause, but opens help panel Panels[5] with the level's objective
	/// text instead.
	/// </summary>
	public void Help(){
		Helptxt.text = Objectivelevels[LevelNo];
		Panels [5].SetActive (true);
        for (int i = 0; i <= Controls.Length - 1; i++)
        {
			if (Controls [i].activeInHierarchy) {
				Loadedpanels [i] = Controls [i];
				Controls [i].SetActive (false);
			} else {
				Loadedpanels [i] = null;
			}
		}
		Loadedpanels[Controls.Length] = Panels [0];
		Panels [0].SetActive (false);
		if (Loading.activeInHierarchy) {
			Loadedpanels[Controls.Length+1] = Loading;
			Loading.SetActive (false);
		}
		if (Map.activeInHierarchy) {
			Loadedpanels[Controls.Length+2] = Map;
			Map.SetActive (false);
		}
		if (Progressbarpanel.activeInHierarchy) {
			Loadedpanels[Controls.Length+3] = Progressbarpanel;
			Progressbarpanel.SetActive (false);
		}
		Time.timeScale = 0;

	}
	
	public void joystickOn()
	{
		Controls[0].SetActive(false);
		Controls[1].SetActive(true);

	}
	public void joystickOff()
	{
		Controls[0].SetActive(false);
	}
	public void Helpcontinue(){
		Panels [5].SetActive (false);
		Time.timeScale = 1;
		for (int i = 0; i <= Loadedpanels.Length-1; i++) {
			if (Loadedpanels [i] != null) {
				Loadedpanels [i].SetActive (true);
			}
		}
			

	}
	/// <summary>
	/// The reward is Random.Range(100, 300), an integer from 100 to 299, multiplied by the level
	/// number plus one; for LevelSelected 2 that is 300 to 897 coins. The unlock counter rises only
	/// when the finished level is the highest unlocked one, so replaying an earlier level does not
	/// advance it.
	/// </summary>
	public void Complete(){
		comptri = false;
		Loading.SetActive (false);
		Progressbarpanel.SetActive (false);
		Controls[0].SetActive (false);
		Controls[1].SetActive (false);
		Controls[2].SetActive (false);
		Controls[3].SetActive (false);
		Map.SetActive (false);
		Time.timeScale = 0;
		Panels [1].SetActive (true);
		Panels [0].SetActive (false);
		int TaskComplitionMoney = UnityEngine.Random.Range (100, 300) * (PlayerPrefs.GetInt("LevelSelected",0)+1);
		PlayerPrefs.SetInt ("coins", PlayerPrefs.GetInt ("coins") + TaskComplitionMoney);
		int chequebookMoney = PlayerPrefs.GetInt ("coins");
		Cashtext [0].text = TaskComplitionMoney.ToString ();
		Cashtext [1].text = chequebookMoney.ToString ();
		if (PlayerPrefs.GetInt ("Levelunlocked") == PlayerPrefs.GetInt ("LevelSelected")) {
			PlayerPrefs.SetInt ("Levelunlocked",PlayerPrefs.GetInt ("Levelunlocked")+1);
		}
		Map.SetActive (false);
	}
	/// <summary>
	/// DontRequireReceiver makes this do nothing when no component on the level object has an
	/// EndLevel method.
	/// </summary>
	void EndLevel(){
		Levels [LevelNo].SendMessage ("EndLevel", SendMessageOptions.DontRequireReceiver);
	}
	public void Fail(){
		failtri = false;
		Progressbarpanel.SetActive (false);
		Loading.SetActive (false);
		Time.timeScale = 0;
		Panels [0].SetActive (false);
		Controls[0].SetActive (false);
		Controls[1].SetActive (false);
		Controls[2].SetActive (false);
		Controls[3].SetActive (false);
		Map.SetActive (false);
		Panels [2].SetActive (true);
		Map.SetActive (false);
	}
	/// <summary>
	/// Records each visible control and overlay in Loadedpanels before hiding it, so Resume shows
	/// exactly those again. It then freezes time under pause panel Panels[3].
	/// </summary>
	public void Pause(){
		for (int i = 0; i <= Controls.Length-1; i++) {
			if (Controls [i].activeInHierarchy) {
				Loadedpanels [i] = Controls [i];
				Controls [i].SetActive (false);
			} else {
				Loadedpanels [i] = null;
			}
		}
		Loadedpanels[Controls.Length] = Panels [0];
		Panels [0].SetActive (false);
		if (Loading.activeInHierarchy) {
			Loadedpanels[Controls.Length+1] = Loading;
			Loading.SetActive (false);
		}
		if (Map.activeInHierarchy) {
			Loadedpanels[Controls.Length+2] = Map;
			Map.SetActive (false);
		}
		if (Progressbarpanel.activeInHierarchy) {
			Loadedpanels[Controls.Length+3] = Progressbarpanel;
			Progressbarpanel.SetActive (false);
		}
		Time.timeScale = 0;
		Panels [3].SetActive (true);
	}
	public void Resume(){
		for (int i = 0; i <= Loadedpanels.Length-1; i++) {
			if (Loadedpanels [i] != null) {
				Loadedpanels [i].SetActive (true);
			}
		}
		Time.timeScale = 1;
		Panels [3].SetActive (false);
	}
	/// <summary>
	/// timeScale is reset before loading because it carries over into the next scene, and the
	/// result screens leave it at 0. Scene 1 is the gameplay scene, which Next also reloads.
	/// </summary>
	public void Restart(){
		Time.timeScale = 1;
        SceneManager.LoadScene(1);
		Map.SetActive (false);
	}
	public void MainMenu(){
		Time.timeScale = 1;
        SceneManager.LoadScene(0);
		Map.SetActive (false);
	}
	/// <summary>
	/// After the reload, Start reads the raised value back and activates that entry of Levels.
	/// </summary>
	public void Next(){
        PlayerPrefs.SetInt ("LevelSelected",PlayerPrefs.GetInt ("LevelSelected")+1);
		Skipbtn.SetActive (false);
        SceneManager.LoadScene(1);
    }
	/// <summary>
	/// Toggles by matching the button's override sprite name against Controlexaswitchimg; a sprite
	/// that matches neither changes nothing. Switching off stores the active control, Controls[0]
	/// or else Controls[3], in Previouscontrols, so switching on shows the same one again.
	/// </summary>
	public void DrivingControls(){
		if (Controlexaswitchbtn.GetComponent<Image> ().overrideSprite.name == Controlexaswitchimg [0].name) {
			Controlexaswitchbtn.GetComponent<Image> ().overrideSprite = Controlexaswitchimg [1];
			Previouscontrols.SetActive (true);
			Controlexaswitch.SetActive (false);
		}
		else if (Controlexaswitchbtn.GetComponent<Image> ().overrideSprite.name == Controlexaswitchimg [1].name) {
			if (Controls [0].activeInHierarchy) {
				Previouscontrols = Controls [0];
			}
				else if (Controls [3].activeInHierarchy) {
				Previouscontrols = Controls [3];
			}
			Previouscontrols.SetActive (false);
			Controlexaswitch.SetActive (false);
			Controlexaswitchbtn.GetComponent<Image> ().overrideSprite = Controlexaswitchimg [0];
		}

	}
}
