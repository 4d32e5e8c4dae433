using UnityEngine;

public class ObjectRotation : MonoBehaviour {

	public Vector3 axis = Vector3.up;
	public float speed = 360f;

	// Update is called once per frame
	void Update () {
		transform.Rotate (axis, speed * Time.deltaTime);
	}
}
