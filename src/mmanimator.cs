using UnityEngine;

public class mmanimator : MonoBehaviour {

	public Animator mmanim;

	// Use this for initialization
	void Start () {
		mmanim = gameObject.GetComponent<Animator> ();

		InvokeRepeating ("animintset", 0, 2);
	}

	// Update is called once per frame
	void Update () {
		
	}


	public void animintset()
	{
		// The integer version of Random.Range excludes the upper bound, so the value is 1 or 2,
		// picked every 2 seconds.
		mmanim.SetInteger ("animint", Random.Range (1, 3));
	}
}
