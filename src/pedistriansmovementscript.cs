/*
 * Moves the object along the path's points in turn at a fixed speed, stepping to the next point
 * within 0.01 and wrapping after the last.
 */
using UnityEngine;

public class pedistriansmovementscript : MonoBehaviour {

	public Gizmopathscript PathToFollow;
	public int CurrentWayPointID = 0;
	public float speed = 2f;

	// Update is called once per frame
	void Update () {
		Vector3 target = PathToFollow.path_objs [CurrentWayPointID].position;
		transform.position = Vector3.MoveTowards (transform.position, target, speed * Time.deltaTime);
		if (Vector3.Distance (transform.position, target) < 0.01f) {
			CurrentWayPointID = (CurrentWayPointID + 1) % PathToFollow.path_objs.Count;
		}
	}
}
