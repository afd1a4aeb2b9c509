using UnityEngine;

/// <summary>
/// Level controller. It shows the vehicle chosen in the menu and ends the level as complete or
/// failed; the menu reads the static flags when it loads.
/// </summary>
public class GameManager : MonoBehaviour {

	public static GameManager instance;

	// next reopens vehicle selection in the menu, and lvlcomplete makes the menu add the level's
	// coins. Both are static, so they outlive the scene.
	public static bool next;

	public static bool lvlcomplete;

	public GameObject lightspanel;

	public GameObject levelcompletepanel;

	public GameObject levelfailpanel;

	// The same four vehicles as the menu's Bikes, in the same order.
	public GameObject[] Bikes;

	// Use this for initialization
	void Start () {

		instance = this;

		foreach (GameObject b in Bikes)
		{
			b.SetActive (false);
		}

		Bikes [PlayerPrefs.GetInt ("bike")].SetActive (true);
	}

	public void levelcomplete_fn()
	{
		Bikes [PlayerPrefs.GetInt ("bike")].GetComponent<PlayerScript> ().coinscollected ();

		lvlcomplete = true;

		// Level n enables button index n, the next level's. Level 15 has no next, so "levels"
		// stays at most 14.
		if (MM_Manager.lvlnumber < 15 && PlayerPrefs.GetInt ("levels") < MM_Manager.lvlnumber)
		{
			PlayerPrefs.SetInt ("levels", MM_Manager.lvlnumber);
		}

		levelcompletepanel.SetActive (true);

		Time.timeScale = 0;
	}

	public void levelfail_fn()
	{
		levelfailpanel.SetActive (true);

		Time.timeScale = 0;
	}

	public void home_fn()
	{
		next = false;

		Application.LoadLevel (0);
	}

	public void next_fn()
	{
		next = true;

		Application.LoadLevel (0);
	}
}
