using UnityEngine;

/// <summary>
/// Finish trigger for a level.
/// </summary>
public class levelCompleteInvoker : MonoBehaviour {


	public static bool finishedtriggered;

	// Use this for initialization
	void Start () {

		// The flag is static and outlives the scene, so it is cleared at every level start.
		finishedtriggered = false;
	}

	// Update is called once per frame
	void Update () {
		
	}

	public void OnTriggerEnter(Collider other)
	{

		if (other.gameObject.tag == "Player")
		{

			print ("player entered");

			finishedtriggered = true;

			// Completion fires one second after the player enters.
			Invoke ("lvlcompinvoke", 1);
		}
	}
	public void lvlcompinvoke()
	{
		GameManager.instance.levelcomplete_fn ();
	}
}
