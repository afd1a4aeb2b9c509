using UnityEngine;

public class wheelrotate : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		// Spins 1000 degrees per second around the local X axis, independent of frame rate.
		transform.Rotate (Time.deltaTime * 1000, 0, 0);
	}
}
