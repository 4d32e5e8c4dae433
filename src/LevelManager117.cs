/*
 * Runs a two-stage level: the player drives truck 0 to the first spot, then continues in truck 1
 * to the second. Other level code sets Truckreached or exereached, and Truckreached is checked
 * first. Update fills the Loading bar at 0.2 per second, and at 0.9, about 4.5 seconds later, it
 * either swaps the trucks or sets GameController.comptri to end the level.
 */
using UnityEngine;

public class LevelManager117 : MonoBehaviour {

	public GameObject[] LevelTrucks;
	public UnityEngine.UI.Image Loading;
	public GameObject[] Reachpos;
	public bool Truckreached;
	public bool exereached;
	public static LevelManager117 _inst;
	// Use this for initialization
	void Start () {
		Truckreached = false;
		_inst = this;
		GameController._instance.Controls[3].SetActive(true);
		GameController._instance.RCCCamera.SetActive(true);
		GameController._instance.Objectivetxt.text = GameController._instance.Objectivelevels [GameController._instance.LevelNo];
		GameController._instance.Panels [4].SetActive (true);
		GameController._instance.Presentvahicle = LevelTrucks [0];
		// The child index comes from LevelTrucks[0]'s child count, so truck 1 needs at least as
		// many children as truck 0.
		LevelTrucks [1].transform.GetChild (LevelTrucks [0].transform.childCount - 1).gameObject.SetActive (false);

	}

	// Update is called once per frame
	void Update () {

		if (Truckreached) {

			if (!Loading.gameObject.activeInHierarchy) {
				Loading.gameObject.SetActive (true);
			}
			Loading.fillAmount += Time.deltaTime * 0.2f;
			if (Loading.fillAmount >= 0.9) {
				
				Truckreached = false;
				GameController._instance.Controls[3].SetActive (false);
				Reachpos [0].SetActive (false);
				Reachpos [1].SetActive (true);
				LevelTrucks [0].SetActive (false);
				LevelTrucks [1].SetActive (true);
				LevelTrucks [2].SetActive (false);
				// Truck 1 takes truck 2's position. The RCC camera and Controls[3] then give way
				// to truck 1's camera child and Controls[0].
				LevelTrucks[1].transform.position = LevelTrucks[2].transform.position;
				GameController._instance.RCCCamera.SetActive (false);
				LevelTrucks[1].transform.GetChild(LevelTrucks[0].transform.childCount - 1).gameObject.SetActive(true);
				GameController._instance.Controls[3].SetActive(false);
				GameController._instance.Controls[0].SetActive(true);
				Loading.gameObject.SetActive (false);

			}
			// Resets the bar once the truck stage ends, so the second stage starts from zero.
			if (!Truckreached) {
				Loading.fillAmount = 0;
			}
		} else if (exereached) {
			if (!Loading.gameObject.activeInHierarchy) {
				Loading.gameObject.SetActive (true);
			}
			Loading.fillAmount += Time.deltaTime * 0.2f;
			if (Loading.fillAmount >= 0.9) {
				
				GameController.comptri = true;
				exereached = false;
				GameController._instance.Controls [3].SetActive (false);
				Reachpos [0].SetActive (false);

				Loading.gameObject.SetActive (false);

			} else if (!exereached) {
				Loading.fillAmount = 0;
			}
		}
	}
	void Complete(){
		GameController.comptri = true;
	}
	/// <summary>
	/// mapinv finds the marker by object name three seconds later; GameObject.Find returns only
	/// active objects.
	/// </summary>
	public void StartGame(){
		
		GameController._instance.Controls [3].SetActive (true);
		GameController._instance.Presentvahicle = GameObject.FindGameObjectWithTag ("Player");
		GameController._instance.RCCCamera.SetActive (true);
		Invoke ("mapinv", 3);
	}
	void mapinv(){
		GameObject.Find ("Reach position truck").GetComponent<bl_MiniMapItem>().enabled=true;
	}
}
