/*
 * Runs the main menu: switching panels, browsing and buying bikes with coins, choosing and loading
 * levels, and showing banner and interstitial ads unless the "Removeads" pref is 1. Start reads
 * the static flags GameManager.next and GameManager.lvlcomplete, either to return straight to the
 * bike screen or to add the coins earned in the last level. The static lvlnumber and CurrentBike
 * carry the player's choice into the next scene, where Timer_Script reads lvlnumber. Progress is
 * kept in PlayerPrefs under "totalcoins", "coins", "unlock1" to "unlock3", "car", "levels",
 * "Sound" and "bike".
 */
using UnityEngine;
using UnityEngine.UI;
using GoogleMobileAds.Api;
using UnityEngine.Advertisements;
using UnityEngine.EventSystems;

public class MM_Manager : MonoBehaviour {

	public GameObject maincamera;

	public GameObject Mainmenu_panel;
	public GameObject quit_panel;
	public GameObject levels_panel;
	public GameObject levels_panel_2;
	public GameObject loading_panel;
	public GameObject selection_panel;

	public GameObject removeadsbtn;
	public GameObject unlockalllevelsbtn;

	public GameObject levelsObject;

	/// <summary>
	/// Set by levelSelection_btn before the level scene loads. Timer_Script reads it there to pick
	/// the time limit.
	/// </summary>
	public static int lvlnumber;

	public GameObject[] Bikes;

	/// <summary>
	/// Index into Bikes, kept in the range 0 to 3 by the wrap-around in Next and Previous. It is
	/// also the price multiplier.
	/// </summary>
	public static int CurrentBike;
	/// <summary>
	/// The lock overlay is this object's parent, which is what gets shown or hidden. Its child 0,
	/// child 0 holds the price Text.
	/// </summary>
	public GameObject Lock;

	public GameObject nocoins;

	public Text coins;

	public GameObject priceimage;

	/// <summary>
	/// Set to true by watchrewarded and cleared on each Start.
	/// </summary>
	public static bool rewardcoins_bool;

	public static MM_Manager instance;

	/// <summary>
	/// Flipped by closeinapppenal and cleared on each Start.
	/// </summary>
	public static bool inappbool;

	public GameObject unlockalert;


	// Use this for initialization
	void Start () {

		instance = this;

		maincamera.SetActive (true);

		// Resets time scale in case the previous scene left the game paused.
		Time.timeScale = 1;

		// Because CurrentBike is set to 0 here, only the first lock check in the GameManager.next
		// branch below can match, so that branch hides the lock overlay for the free bike.
		CurrentBike = 0;

		rewardcoins_bool = false;

		inappbool = false;

		if (PlayerPrefs.GetInt ("Removeads") == 0)
		{
			AdsManager.Instance.showBanner ();
		}

		if (PlayerPrefs.GetInt ("Removeads") == 1)
			removeadsbtn.SetActive (false);
		
		// A "levels" value of 14 means the loop below enables children 0 to 14, which is all 15
		// level buttons, so the unlock-all button is hidden.
		if (PlayerPrefs.GetInt ("levels") == 14)
			unlockalllevelsbtn.SetActive (false);

		if (GameManager.next)
		{

			if (PlayerPrefs.GetInt ("Removeads") == 0)
			{
				AdsManager.Instance.showBanner ();
			}

			selection_panel.SetActive (true);

			Mainmenu_panel.SetActive (false);

			if (CurrentBike == 0)
			{
				Lock.transform.parent.gameObject.SetActive (false);
				priceimage.SetActive (false);
			}

			if (PlayerPrefs.GetInt ("unlock1") == 1 && CurrentBike == 1)
			{
				Lock.transform.parent.gameObject.SetActive (false);
				priceimage.SetActive (false);
			}

			if (PlayerPrefs.GetInt ("unlock1") == 1 && CurrentBike == 2)
			{
				Lock.transform.parent.gameObject.SetActive (false);
				priceimage.SetActive (false);
			}
			if (PlayerPrefs.GetInt ("unlock1") == 1 && CurrentBike == 3)
			{
				Lock.transform.parent.gameObject.SetActive (false);
				priceimage.SetActive (false);
			}
		}
		// "F0" on an int prints it with no decimals, for example 4500 becomes "4500".
		coins.text = PlayerPrefs.GetInt ("totalcoins").ToString ("F0");

		if (GameManager.lvlcomplete)
		{
			// Adds the coins from the finished level, which PlayerScript.coinscollected saved, to
			// the bank. For example, a total of 2000 plus 1500 coins gives 3500. The flag is then
			// cleared so a later Start does not add the same coins again.
			PlayerPrefs.SetInt ("totalcoins", PlayerPrefs.GetInt ("coins") + PlayerPrefs.GetInt ("totalcoins"));

			coins.text = PlayerPrefs.GetInt ("totalcoins").ToString ("F0");

			GameManager.lvlcomplete = false;
		}

		// The bound is inclusive, so a "levels" value of 0 enables only the first button.
		// levelsObject needs at least "levels"+1 children in level order.
		for (int i = 0; i <= PlayerPrefs.GetInt ("levels"); i++)
		{
			levelsObject.transform.GetChild (i).GetComponent<Button> ().interactable = true;
		}
	}
	
	// Update is called once per frame
	void Update ()
	{
		// Refreshed every frame so the total stays current after purchases or rewards.
		coins.text = PlayerPrefs.GetInt ("totalcoins").ToString ();

		// Set by the "sound" button: 2 pauses all audio. A value of 3 first pauses and then, in
		// the next check, unpauses, so the net result is sound on. The default of 0 leaves the
		// listener as it is.
		if (PlayerPrefs.GetInt ("Sound", 0) >= 2)
		{
			AudioListener.pause = true;
		}
		if (PlayerPrefs.GetInt ("Sound", 0) >= 3)
		{
			AudioListener.pause = false;
		}
		// Escape, which is the Android back button, toggles only between the main menu and the
		// quit panel. On any other panel it does nothing.
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			if (Mainmenu_panel.activeSelf)
			{
				
				Mainmenu_panel.SetActive (false);
				quit_panel.SetActive (true);
                if (PlayerPrefs.GetInt("Removeads") == 0) {
					AdsManager.Instance.showBanner ();
					AdsManager.Instance.Levelquit ();
                }

			}

			else if (quit_panel.activeSelf)
			{
				quit_panel.SetActive (false);

				Mainmenu_panel.SetActive (true);
			}
		}
	}


	public void watchrewarded()
	{
		rewardcoins_bool = true;
	}
	public void closeerror()
	{
		// Hides the object the EventSystem currently has selected, which is the UI element that
		// was just clicked.
		EventSystem.current.currentSelectedGameObject.SetActive (false);
	}

	public void closeinapppenal()
	{
		// Flips the flag on each call and hides the clicked element.
		inappbool = !inappbool;

		EventSystem.current.currentSelectedGameObject.SetActive (false);
	}



	/// <summary>
	/// Called from UI buttons, with the string naming the action. Each name is checked on its own,
	/// and any unknown name does nothing.
	/// </summary>
	public void MM_Buttons(string name)
	{

		if (name == "play")
		{
			if (PlayerPrefs.GetInt ("Removeads") == 0)
			{
				AdsManager.Instance.showBanner();
			}
			selection_panel.SetActive (true);

			Mainmenu_panel.SetActive (false);

			// These checks only hide the lock overlay for an unlocked bike. They never show it, so
			// a locked bike keeps whatever state the overlay already had.
			if (CurrentBike == 0)
			{
				Lock.transform.parent.gameObject.SetActive (false);
				priceimage.SetActive (false);
			}

			if (PlayerPrefs.GetInt ("unlock1") == 1 && CurrentBike == 1)
			{
				Lock.transform.parent.gameObject.SetActive (false);
				priceimage.SetActive (false);
			}

			if (PlayerPrefs.GetInt ("unlock2") == 1 && CurrentBike == 2)
			{
				Lock.transform.parent.gameObject.SetActive (false);
				priceimage.SetActive (false);
			}
			if (PlayerPrefs.GetInt ("unlock3") == 1 && CurrentBike == 3)
			{
				Lock.transform.parent.gameObject.SetActive (false);
				priceimage.SetActive (false);
			}
		}

		if (name == "selectionplay")
		{
			if (PlayerPrefs.GetInt ("Removeads") == 0)
			{
			}

			// Turns the menu camera off while the level panels are open. "levelsback" turns it on
			// again.
			maincamera.SetActive (false);

			selection_panel.SetActive (false);

			levels_panel.SetActive (true);
			levels_panel_2.SetActive (true);


		}

		if (name == "selectionback")
		{
			if (PlayerPrefs.GetInt ("Removeads") == 0)
			{
				AdsManager.Instance.showBanner();
			}

            Mainmenu_panel.SetActive (true);

			selection_panel.SetActive (false);
		}

		if (name == "levelsback")
		{
			if (PlayerPrefs.GetInt ("Removeads") == 0)
			{
				AdsManager.Instance.showBanner();
			}

            maincamera.SetActive (true);

			levels_panel.SetActive (false);
			levels_panel_2.SetActive (false);

			selection_panel.SetActive (true);

		}

		if (name == "rateus")
		{
			// Opens the game's store page in the platform browser or store app.
			Application.OpenURL ("https://play.google.com/store/apps/details?id=com.impossible.gtcarstunt.racing");
		}

		if (name == "more")
		{
			Application.OpenURL ("https://play.google.com/store/apps/developer?id=Sample+Studio");

		}

		if (name == "quit")
		{
			Mainmenu_panel.SetActive (false);
			quit_panel.SetActive (true);
            // Shows the quit ad 0.2 seconds after the quit panel opens. levelquit_Ads checks
            // "Removeads" itself.
            Invoke("levelquit_Ads", 0.2f);
		}
		if (name == "yes")
		{
			Application.Quit ();
		}
		if (name == "no")
		{
			Mainmenu_panel.SetActive (true);
			quit_panel.SetActive (false);
		}
		if (name == "share")
		{
			SocialNetworks.ShareURL ("GT Stunt Driver",
				"https://play.google.com/store/apps/details?id=com.impossible.gtcarstunt.racing");

		}

		if (name == "sound")
		{
			// Finds the object named "Sound" by name, so exactly that name must exist in the
			// scene. Toggle on stores 2, which pauses audio in Update, and off stores 3, which
			// resumes it.
			bool isOn = GameObject.Find ("Sound").GetComponent<Toggle> ().isOn;
			if (isOn)
			{
				PlayerPrefs.SetInt ("Sound", 2);
			}
			if (!isOn)
			{
				PlayerPrefs.SetInt ("Sound", 3);
			}
		}
	}

	/// <summary>
	/// Levels 4, 8 and 12 need the "car" count, which is the number of bikes bought, to be at least
	/// 1, 2 and 3. If not, the unlock alert is shown instead. Each accepted level shows the loading
	/// panel and loads after 3 seconds. lvlnumber is stored even for numbers outside 1 to 15, which
	/// otherwise do nothing.
	/// </summary>
	public void levelSelection_btn(int levelnumber)
	{
		lvlnumber = levelnumber;
		print (lvlnumber);


		if (lvlnumber == 1)
		{
			if (PlayerPrefs.GetInt ("Removeads") == 0)
			{
				AdsManager.Instance.showBanner ();
                AdsManager.Instance.ShowInterstitail();
            }



			loading_panel.SetActive (true);

			// The 3-second delay keeps the loading panel up, and the interstitial visible, before
			// the scene switch.
			Invoke ("loadlevels", 3);


		}

		if (lvlnumber == 2)
		{
			if (PlayerPrefs.GetInt ("Removeads") == 0)
			{
				AdsManager.Instance.showBanner ();
                AdsManager.Instance.ShowInterstitail();
            }


			loading_panel.SetActive (true);

			Invoke ("loadlevels", 3);

		}

		if (lvlnumber == 3)
		{
			if (PlayerPrefs.GetInt ("Removeads") == 0)
			{
				AdsManager.Instance.showBanner ();
                AdsManager.Instance.ShowInterstitail();
            }



			loading_panel.SetActive (true);

			Invoke ("loadlevels", 3);

		}

		if (lvlnumber == 4)
		{
			// "car" is only raised by PurchasBike, so this level opens after the first bike
			// purchase.
			if (PlayerPrefs.GetInt ("car") >= 1)
			{
				if (PlayerPrefs.GetInt ("Removeads") == 0)
				{
					AdsManager.Instance.showBanner ();
                    AdsManager.Instance.ShowInterstitail();
                }



				loading_panel.SetActive (true);

				Invoke ("loadlevels", 3);
			}
			else
			{
				unlockalert.SetActive (true);
			}


		}

		if (lvlnumber == 5)
		{
			if (PlayerPrefs.GetInt ("Removeads") == 0)
			{
				AdsManager.Instance.showBanner ();
                AdsManager.Instance.ShowInterstitail();
            }



			loading_panel.SetActive (true);

			Invoke ("loadlevels", 3);

		}

		if (lvlnumber == 6)
		{
			if (PlayerPrefs.GetInt ("Removeads") == 0)
			{
				AdsManager.Instance.showBanner ();
                AdsManager.Instance.ShowInterstitail();
            }



			loading_panel.SetActive (true);

			Invoke ("loadlevels", 3);

		}

		if (lvlnumber == 7)
		{
			if (PlayerPrefs.GetInt ("Removeads") == 0)
			{
				AdsManager.Instance.showBanner ();
                AdsManager.Instance.ShowInterstitail();
            }



			loading_panel.SetActive (true);

			Invoke ("loadlevels", 3);

		}

		if (lvlnumber == 8)
		{
			if (PlayerPrefs.GetInt ("car") >= 2)
			{
				if (PlayerPrefs.GetInt ("Removeads") == 0)
				{
					AdsManager.Instance.showBanner ();
                    AdsManager.Instance.ShowInterstitail();
                }


				loading_panel.SetActive (true);

				Invoke ("loadlevels", 3);
			}
			else
			{
				unlockalert.SetActive (true);

			}


		}

		if (lvlnumber == 9)
		{
			if (PlayerPrefs.GetInt ("Removeads") == 0)
			{
				AdsManager.Instance.showBanner ();
                AdsManager.Instance.ShowInterstitail();
            }



			loading_panel.SetActive (true);

			Invoke ("loadlevels", 3);

		}

		if (lvlnumber == 10)
		{
			if (PlayerPrefs.GetInt ("Removeads") == 0)
			{
				AdsManager.Instance.showBanner ();
                AdsManager.Instance.ShowInterstitail();
            }

			loading_panel.SetActive (true);

			Invoke ("loadlevels", 3);

		}

		if (lvlnumber == 11)
		{
			if (PlayerPrefs.GetInt ("Removeads") == 0)
			{
				AdsManager.Instance.showBanner ();
                AdsManager.Instance.ShowInterstitail();
            }

			loading_panel.SetActive (true);

			Invoke ("loadlevels", 3);

		}

		if (lvlnumber == 12)
		{
			if (PlayerPrefs.GetInt ("car") >= 3)
			{
				if (PlayerPrefs.GetInt ("Removeads") == 0)
				{
					AdsManager.Instance.showBanner ();
                    AdsManager.Instance.ShowInterstitail();
                }

				loading_panel.SetActive (true);

				Invoke ("loadlevels", 3);
			}
			else
			{
				unlockalert.SetActive (true);
			}
		}

		if (lvlnumber == 13)
		{
			if (PlayerPrefs.GetInt ("Removeads") == 0)
			{
				AdsManager.Instance.showBanner ();
                AdsManager.Instance.ShowInterstitail();
            }

			loading_panel.SetActive (true);

			Invoke ("loadlevels", 3);

		}

		if (lvlnumber == 14)
		{
			if (PlayerPrefs.GetInt ("Removeads") == 0)
			{
				AdsManager.Instance.showBanner ();
                AdsManager.Instance.ShowInterstitail();
            }

			loading_panel.SetActive (true);

			Invoke ("loadlevels", 3);

		}

		if (lvlnumber == 15)
		{
			if (PlayerPrefs.GetInt ("Removeads") == 0)
			{
				AdsManager.Instance.showBanner ();
                AdsManager.Instance.ShowInterstitail();
            }

			loading_panel.SetActive (true);

			Invoke ("loadlevels", 3);

		}




	}

	/// <summary>
	/// Always loads the scene after the current one in build order. Which level is played is
	/// decided in that scene from lvlnumber, not here.
	/// </summary>
	public void loadlevels()
	{
		Application.LoadLevel (Application.loadedLevel + 1);
	}

	/// <summary>
	/// Steps forward through the bikes, wrapping from 3 to 0, and shows only the selected model. It
	/// saves the index as "bike" and sets the price label to index × 3000. For example, bike 2
	/// shows "6000 $", matching PurchasBike. The lock overlay is then shown for bikes 1 to 3 that
	/// are still locked and hidden for bike 0 or any unlocked bike.
	/// </summary>
	public void Next()
	{
		CurrentBike++;



		if (CurrentBike > 3)
			CurrentBike = 0;

		foreach (GameObject b in Bikes)
		{
			b.SetActive (false);
		}

		// Bikes must hold at least 4 entries, indices 0 to 3.
		Bikes [CurrentBike].SetActive (true);

		PlayerPrefs.SetInt ("bike", CurrentBike);

		int lockcoins = CurrentBike * 3000;

		Lock.transform.GetChild (0).GetChild (0).GetComponent<Text> ().text = lockcoins.ToString () + " $";

		if (CurrentBike == 0)
		{
			Lock.transform.parent.gameObject.SetActive (false);
			priceimage.SetActive (false);
		}

		if (PlayerPrefs.GetInt ("unlock1") == 1)
		{
			if (CurrentBike == 1)
			{
				Lock.transform.parent.gameObject.SetActive (false);
				priceimage.SetActive (false);
			}
		}
		else
		{
			if (CurrentBike == 1)
			{
				Lock.transform.parent.gameObject.SetActive (true);
				priceimage.SetActive (true);
			}
		}

		if (PlayerPrefs.GetInt ("unlock2") == 1)
		{
			if (CurrentBike == 2)
			{


				Lock.transform.parent.gameObject.SetActive (false);
				priceimage.SetActive (false);
			}
		}
		else
		{
			if (CurrentBike == 2)
			{
				Lock.transform.parent.gameObject.SetActive (true);
				priceimage.SetActive (true);
			}
		}


		if (PlayerPrefs.GetInt ("unlock3") == 1)
		{
			if (CurrentBike == 3)
			{


				Lock.transform.parent.gameObject.SetActive (false);
				priceimage.SetActive (false);
			}
		}
		else
		{
			if (CurrentBike == 3)
			{
				Lock.transform.parent.gameObject.SetActive (true);
				priceimage.SetActive (true);
			}
		}



	}

	/// <summary>
	/// Mirrors Next but steps backward, wrapping from 0 to 3. It applies the same price label and
	/// lock rules.
	/// </summary>
	public void Previous()
	{
		CurrentBike--;

		if (CurrentBike < 0)
			CurrentBike = 3;

		foreach (GameObject b in Bikes)
		{
			b.SetActive (false);
		}

		Bikes [CurrentBike].SetActive (true);

		PlayerPrefs.SetInt ("bike", CurrentBike);

		int lockcoins = CurrentBike * 3000;

		Lock.transform.GetChild (0).GetChild (0).GetComponent<Text> ().text = lockcoins.ToString () + " $";

		if (CurrentBike == 0)
		{
			Lock.transform.parent.gameObject.SetActive (false);
			priceimage.SetActive (false);
		}

		if (PlayerPrefs.GetInt ("unlock1") == 1)
		{
			if (CurrentBike == 1)
			{
				Lock.transform.parent.gameObject.SetActive (false);
				priceimage.SetActive (false);
			}
		}
		else
		{
			if (CurrentBike == 1)
			{
				Lock.transform.parent.gameObject.SetActive (true);
				priceimage.SetActive (true);
			}
		}

		if (PlayerPrefs.GetInt ("unlock2") == 1)
		{
			if (CurrentBike == 2)
			{


				Lock.transform.parent.gameObject.SetActive (false);
				priceimage.SetActive (false);
			}
		}
		else
		{
			if (CurrentBike == 2)
			{
				Lock.transform.parent.gameObject.SetActive (true);
				priceimage.SetActive (true);
			}
		}

		if (PlayerPrefs.GetInt ("unlock3") == 1)
		{
			if (CurrentBike == 3)
			{


				Lock.transform.parent.gameObject.SetActive (false);
				priceimage.SetActive (false);
			}
		}
		else
		{
			if (CurrentBike == 3)
			{
				Lock.transform.parent.gameObject.SetActive (true);
				priceimage.SetActive (true);
			}
		}




	}

	public void close()
	{
		// Hides the "not enough coins" popup that PurchasBike shows.
		nocoins.SetActive (false);
	}

	/// <summary>
	/// Buys the shown bike for index × 3000 coins. It deducts the price, sets that bike's "unlockN"
	/// key, adds 1 to "car" and hides the lock overlay. For example, with 7000 coins bike 2 leaves
	/// 1000. If there are too few coins, the no-coins popup appears and nothing is saved. Bike 0
	/// changes nothing apart from refreshing the label.
	/// </summary>
	public void PurchasBike()
	{

		if (CurrentBike == 1)
		{
			if (PlayerPrefs.GetInt ("totalcoins") >= 3000)
			{
				PlayerPrefs.SetInt ("totalcoins", PlayerPrefs.GetInt ("totalcoins") - 3000);
				PlayerPrefs.SetInt ("unlock1", 1);
                PlayerPrefs.SetInt("car", PlayerPrefs.GetInt("car", 0) + 1);
				Lock.transform.parent.gameObject.SetActive (false);
				priceimage.SetActive (false);
			}
			else
			{
				nocoins.SetActive (true);
			}

		}
		else if (CurrentBike == 2)
		{
			if (PlayerPrefs.GetInt ("totalcoins") >= 6000)
			{
				PlayerPrefs.SetInt ("totalcoins", PlayerPrefs.GetInt ("totalcoins") - 6000);
                PlayerPrefs.SetInt("car", PlayerPrefs.GetInt("car", 0) + 1);
                PlayerPrefs.SetInt ("unlock2", 1);
				Lock.transform.parent.gameObject.SetActive (false);
				priceimage.SetActive (false);
			}
			else
			{
				nocoins.SetActive (true);
			}

		}
		else if (CurrentBike == 3)
		{
			if (PlayerPrefs.GetInt ("totalcoins") >= 9000)
			{
				PlayerPrefs.SetInt ("totalcoins", PlayerPrefs.GetInt ("totalcoins") - 9000);
                PlayerPrefs.SetInt("car", PlayerPrefs.GetInt("car", 0) + 1);
                PlayerPrefs.SetInt ("unlock3", 1);
				Lock.transform.parent.gameObject.SetActive (false);
				priceimage.SetActive (false);
			}
			else
			{
				nocoins.SetActive (true);
			}

		}

		coins.text = PlayerPrefs.GetInt ("totalcoins").ToString ();
	}
    /// <summary>
    /// Shows the quit ad only when ads are not removed. It is called through Invoke from the "quit"
    /// case.
    /// </summary>
    public void levelquit_Ads()
    {
		if (PlayerPrefs.GetInt ("Removeads") == 0)
		{
			AdsManager.Instance.Levelquit ();
		}
    }

	public void closesorrypanle()
	{
		// Same as closeerror: hides the clicked UI element.
		EventSystem.current.currentSelectedGameObject.SetActive (false);
	}

	public void removeadsfn()
	{
		// Hands the purchase to PurchaseHandler using its remove-ads product id.
		PurchaseHandler.instance.Purchase (PurchaseHandler.removeadsid);
	}

	public void unlockalllevelsfn()
	{
		// Hands the purchase to PurchaseHandler using its unlock-levels product id.
		PurchaseHandler.instance.Purchase (PurchaseHandler.unlocklevelsid);
	}

}
