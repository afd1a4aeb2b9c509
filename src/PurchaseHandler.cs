using UnityEngine;

/// <summary>
/// In-app purchases of the menu. A paid purchase is granted through the PlayerPrefs keys that
/// MM_Manager reads; an unpaid one grants nothing and opens the sorry panel.
/// </summary>
public class PurchaseHandler : MonoBehaviour {

	public const string removeadsid = "removeads";

	public const string unlocklevelsid = "unlockalllevels";

	public static PurchaseHandler instance;

	public GameObject sorrypanel;

	// Use this for initialization
	void Start () {
		instance = this;
	}

	public void Purchase(string productid)
	{
		if (!Store.Buy (productid))
		{
			sorrypanel.SetActive (true);
			return;
		}

		if (productid == removeadsid)
		{
			PlayerPrefs.SetInt ("Removeads", 1);
			MM_Manager.instance.removeadsbtn.SetActive (false);
		}

		// 14 enables every level button, indices 0 to 14, at the next menu start.
		if (productid == unlocklevelsid)
		{
			PlayerPrefs.SetInt ("levels", 14);
			MM_Manager.instance.unlockalllevelsbtn.SetActive (false);
		}
	}
}
