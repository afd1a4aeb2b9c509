/*
 * Walks this object toward target at 2.5 units per second. Entering a "climb" trigger stops the
 * walk, sets the Animator's "walk" integer to 1 and moves upward at 0.7 units per second for 4.5
 * seconds. walk and climb are static, so every instance shares them.
 */
using UnityEngine;

public class spidermanmove : MonoBehaviour {

	public Animator smanimator;

	public static bool walk;

	public static bool climb;

	public GameObject target;

	// Use this for initialization
	void Start () {

		walk = true;
		climb = false;

		smanimator = gameObject.GetComponent<Animator> ();
	}

	// Update is called once per frame
	void Update () {
		if (walk)
		{
			gameObject.transform.position = Vector3.MoveTowards (gameObject.transform.position, target.transform.position, 2.5f * Time.deltaTime);
		}

		if (climb)
		{
			gameObject.transform.Translate (Vector3.up * 0.7f * Time.deltaTime);
		}


	}

	public void OnTriggerEnter(Collider other)
	{
		if (other.gameObject.tag == "climb")
		{
			walk = false;
			climb = true;

			Invoke ("climbfalse", 4.5f);

			print ("triggered");

			smanimator.SetInteger ("walk", 1);
		}
	}


	public void climbfalse()
	{
		climb = false;
	}
}
