using UnityEngine;

public class levelfailInvoker : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}

	// Update is called once per frame
	void Update () {
		
	}

	public void OnTriggerEnter(Collider other)
	{

		if (other.gameObject.tag == "Player")
		{
			// Fails the level immediately on contact, whatever time remains.
			GameManager.instance.levelfail_fn ();
		}
	}
}
