/*
 * Runs the levels GameController hands to it, level numbers 0, 4 and 8. startwait, reached from
 * Start or from Skipanim, freezes time behind the objective panel, and GameController.StartGame
 * then calls StartGame here to start the timer and the driving controls. Once Exareached is set,
 * Update fills the Loading bar and moves the objective from Reachpos[1] to Reachpos[2].
 * cutternButton then starts the blade and switches cameras.
 */
using UnityEngine;

public class LevelManager1 : MonoBehaviour {

	public GameObject StartCameras; 
	public GameObject EndCamera;
	public GameObject[] LevelTrucks;
	public GameObject LevelsSnow;
	public GameObject LevelsSnow1;
	public GameObject Cones;
	public UnityEngine.UI.Image Loading;
	public GameObject[] Reachpos;
	public GameObject Exacamera;    public bool Truckreached;
	public bool Exareached;
	public GameObject DustStorm;
	public GameObject blade;
	public GameObject cameraNew;
	public GameObject cameraOld;
	public GameObject bladeStart;
	private bool skipbool;
	public static LevelManager1 _inst;
	int i;
	// Use this for initialization
	void Start () {
        print("abcabc");
		i = 0;
		Exareached = false;
		Truckreached = false;
		_inst = this;
		FindObjectOfType<GameController>().Skipanim();
		LevelTrucks[1].SetActive(true);
		// The truck's last child is switched off while its Camera component is enabled, so the
		// camera renders as soon as that child is activated.
		LevelTrucks[1].transform.GetChild(LevelTrucks[1].transform.childCount - 1).gameObject.SetActive(false);
		LevelTrucks[1].transform.GetChild(LevelTrucks[1].transform.childCount - 1).gameObject.GetComponent<Camera>().enabled = true;
		Exacamera.SetActive(true);
		GameController._instance.Presentvahicle = LevelTrucks[1];
		Reachpos[0].SetActive(false);
		Reachpos[1].SetActive(true);

		GameController._instance.Collissionbar.SetActive(true);
		
		print("abcabc 1");
		
		// Level 0 reaches startwait through Skipanim; levels 4 and 8 have no handler there, so
		// they call it here.
		if (GameController._instance.LevelNo == 4 || GameController._instance.LevelNo == 8)
		{
			startwait();
		}
		
	}
	void Update() {
		if (Exareached)
		{
			LevelTrucks[1].GetComponent<Rigidbody>().isKinematic = true;
			if (!Loading.gameObject.activeInHierarchy)
			{
				Loading.gameObject.SetActive(true);
			}
			// At 0.2 per second the bar reaches 0.6 three seconds after Exareached is set. The
			// counter i keeps the objective switch and joystickOff to a single run.
			Loading.fillAmount += Time.deltaTime * 0.2f;
			if (Loading.fillAmount >= 0.6)
			{
				Loading.gameObject.SetActive(false);
				if (i == 0)
				{
					Reachpos[2].SetActive(true);
					Reachpos[1].SetActive(false);
					FindObjectOfType<GameController>().joystickOff();
					i++;
				}
			}
			else if (!Exareached)
			{
				Loading.fillAmount = 0;
			}
		}
	}
	public void cutternButton()
	{
		Reachpos[2].SetActive(false);
		FindObjectOfType<GameController>().joystickOn();
		blade.GetComponent<ObjectRotation>().enabled = true;
		bladeStart.SetActive(true);
		cameraNew.GetComponent<Camera>().enabled = true;
		cameraOld.GetComponent<Camera>().enabled = false;

		GameController._instance.Progressbarpanel.SetActive(true);
		GameController._instance.Map.SetActive(false);

	}
	public void bladeRunFalse()
	{
		bladeStart.SetActive(false);
	}
	public void bladeRunTrue()
	{
		bladeStart.SetActive(true);
	}
	public void duststorm()
	{
		DustStorm.SetActive(false);
	}
	public void duststorm1()
	{
		DustStorm.SetActive(true);
	}
	void StartAnim(){
		LevelsSnow.transform.GetChild (0).gameObject.SetActive (true);
		for (int i = 0; i <= gameObject.transform.GetChild (0).childCount - 1; i++) {
			gameObject.transform.GetChild (0).GetChild (i).gameObject.GetComponent<pedistriansmovementscript> ().speed = 0;
		}
	}
	/// <summary>
	/// skipbool lets this run only once, whether it is reached from Start or from Skipanim. It
	/// leaves timeScale at 0 behind objective panel Panels[4] until GameController.StartGame
	/// restores it. It also halts every pedestrian under child 0 by setting its speed to zero.
	/// </summary>
	public void startwait(){
		if (!skipbool) {
			skipbool = true;
		GameController._instance.Skipbtn.SetActive(false);
     

        // FindGameObjectWithTag finds only active objects, so a camera that is already off yields
        // null.
        GameObject StartCamera = GameObject.FindGameObjectWithTag("Startcamera");
		if (StartCamera != null)
		{
			StartCamera.SetActive(false);
		}
		
			LevelTrucks [1].SetActive (true);
			GameController._instance.Presentvahicle = LevelTrucks [1];
		gameObject.transform.GetChild (1).gameObject.SetActive (true);

		GameController._instance.Objectivetxt.text = GameController._instance.Objectivelevels [GameController._instance.LevelNo];
		GameController._instance.Panels [4].SetActive (true);
		Time.timeScale = 0;
		LevelsSnow.transform.GetChild (0).gameObject.SetActive (true);
		for (int i = 0; i <= gameObject.transform.GetChild (0).childCount - 1; i++) {
			gameObject.transform.GetChild (0).GetChild (i).gameObject.GetComponent<pedistriansmovementscript> ().speed = 0;

			}
		}
	}

	/// <summary>
	/// Starts the countdown from Leveltime[LevelNo] and hands control to Controls[0] in place of
	/// Controls[3] and the RCC camera. It also hides child 1, which startwait showed. The cones and
	/// the minimap marker follow four game-time seconds later.
	/// </summary>
	public void StartGame(){
		GameController._instance.Panels [0].SetActive (true);
		GameController._instance.Controls[0].SetActive (true);
		GameController.timestart = true;
		GameController._instance.timecounter = GameController._instance.Leveltime [GameController._instance.LevelNo];
		gameObject.transform.GetChild (1).gameObject.SetActive (false);
		GameController._instance.Controls [3].SetActive (false);
		GameController._instance.RCCCamera.SetActive (false);
		GameController._instance.Collissionbar.SetActive (true);
		Invoke ("conesload", 4);
	}
	void conesload(){
		Cones.SetActive (true);
		Reachpos [1].gameObject.GetComponent<bl_MiniMapItem> ().enabled = true;
	}
	/// <summary>
	/// Reached by name through GameController.EndLevel's SendMessage when this component is on the
	/// level object.
	/// </summary>
	void EndLevel(){
		EndCamera.SetActive (true);
	}
}
