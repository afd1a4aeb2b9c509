using UnityEngine;

public class spidermandance : MonoBehaviour {

	public Animator mmanim;

	// Use this for initialization
	void Start () {
		mmanim = gameObject.GetComponent<Animator> ();

		InvokeRepeating ("animintset", 0, 4);
	}

	// Update is called once per frame
	void Update () {
		
	}


	public void animintset()
	{
		// Picks dance 1 to 18, because the upper bound is excluded, once every 4 seconds.
		mmanim.SetInteger ("dance", Random.Range (1, 19));
	}
}
