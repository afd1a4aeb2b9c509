/*
 * Tracks the player's score during a level and applies speed zones from trigger tags. A
 * "checkpoint" adds 500 and plays the first AudioSource under "Audios". A "speedup" zone forces
 * forward velocity every frame until a "speeddown" zone clears it, with mass raised to 3000 and
 * later set to 1500. coinscollected saves the score as "coins", which MM_Manager adds to
 * "totalcoins" on return to the menu.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayerScript : MonoBehaviour {

	public int coinscounter;

	public GameObject coinparticle;

	public Text levelcoins;

	public static bool speedup;

	public Rigidbody rb;

	public static PlayerScript instance;

	// Use this for initialization
	void Start () {
		instance = this;

		speedup = false;

		rb = gameObject.GetComponent<Rigidbody> ();
	}


	// Update is called once per frame
	void Update () {

		levelcoins.text = coinscounter.ToString ();

		if(speedup)
		{
			print ("speeding up");

			// Replaces the whole velocity each frame with 15 units per second along the facing
			// direction, so any other motion in that frame is overwritten.
			rb.velocity = transform.forward * 15;
		}

	}

	public void OnTriggerEnter(Collider other)
	{
		if (other.gameObject.tag == "checkpoint")
		{
			GameObject.Find ("Audios").transform.GetChild (0).GetComponent<AudioSource> ().Play ();
			coinscounter = coinscounter + 500;

			Destroy (other.gameObject);
		}

		if (other.gameObject.tag == "coins")
		{
			Destroy (other.gameObject);

		}

		if (other.gameObject.tag == "speedup")
		{
			print ("speedup");
			speedup = true;

			rb.mass = 3000;
		}
		if (other.gameObject.tag == "speeddown")
		{
			speedup = false;

			print ("speeddown");

			rb.mass = 1500;

		}


	}


	/// <summary>
	/// Stores the count as it is now, overwriting any earlier "coins" value.
	/// </summary>
	public void coinscollected()
	{
		PlayerPrefs.SetInt("coins", coinscounter);
	}
}
