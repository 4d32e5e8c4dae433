/*
 * Draws a path through this object's direct children in the Scene view. On each gizmo pass the
 * children are collected again into path_objs in hierarchy order. Each child is joined to the one
 * before it by a line in raycolor, and every point after the first gets a 0.3 wire sphere.
 */
using System.Collections.Generic;
using UnityEngine;

public class Gizmopathscript : MonoBehaviour {

	private Transform theArray;
	public Color raycolor = Color.blue;

	public List<Transform> path_objs = new List<Transform >();


	void OnDrawGizmos()
	{

		Gizmos.color = raycolor;

		theArray = GetComponentInChildren<Transform>();

		path_objs.Clear();


		foreach (Transform path in theArray)
		{
			if (path != transform)
			{
				path_objs.Add(path);
			}
		}

		for (int i = 0; i <= path_objs.Count - 1; i++)
		{



			Vector3 pos = path_objs[i].position;

			if (i > 0)
			{
				Vector3 previous = path_objs[i - 1].position;
				Gizmos.DrawLine(previous, pos);
				Gizmos.DrawWireSphere(pos, 0.3f);
			}

		}


	}



	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
