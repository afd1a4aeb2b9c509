/*
 * Counts down a time limit for each level, chosen in Start from MM_Manager.lvlnumber, and shows it
 * as minutes and seconds. When the whole seconds reach zero before
 * levelCompleteInvoker.finishedtriggered is set, it calls GameManager's level fail. Count is
 * static, so a lvlnumber outside 1 to 15 keeps whatever value was last set.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Timer_Script : MonoBehaviour
{
	public Text timer;

	private int secondsleft;

	public static float Count;

	public static float Zero;

	public static bool islvlfail;


	void Start()
	{
		islvlfail = false;



		Zero = 0;

		if (MM_Manager.lvlnumber == 1)
		{
			Count = 125;
		}

		if (MM_Manager.lvlnumber == 2)
		{
			Count = 125;
		}

		if (MM_Manager.lvlnumber == 3)
		{
			Count = 185;
		}

		if (MM_Manager.lvlnumber == 4)
		{
			Count = 185;
		}

		if (MM_Manager.lvlnumber == 5)
		{
			Count = 155;
		}

		if (MM_Manager.lvlnumber == 6)
		{
			Count = 215;
		}

		if (MM_Manager.lvlnumber == 7)
		{
			Count = 130;
		}

		if (MM_Manager.lvlnumber == 8)
		{
			Count = 175;
		}

		if (MM_Manager.lvlnumber == 9)
		{
			Count = 175;
		}

		if (MM_Manager.lvlnumber == 10)
		{
			Count = 325;
		}

		if (MM_Manager.lvlnumber == 11)
		{
			Count = 335;
		}

		if (MM_Manager.lvlnumber == 12)
		{
			Count = 205;
		}
		if (MM_Manager.lvlnumber == 13)
		{
			Count = 400;
		}

		if (MM_Manager.lvlnumber == 14)
		{
			Count = 320;
		}

		if (MM_Manager.lvlnumber == 15)
		{
			Count = 420;
		}





	}

	void Update()
	{
		TimerStart();
	}

	public void TimerStart()
	{
		Count -= Time.deltaTime;
		// The cast truncates toward zero, so a Count of 125.4 shows "2:05", and 0.7 already counts
		// as 0, which ends the level with under a second left.
		secondsleft = (int)Count;
		timer.text = string.Format("{0}:{1:00}", secondsleft / 60, secondsleft % 60);

		// The check runs in every Update, so while time is out and the finish has not been
		// triggered, levelfail_fn is called each frame.
		if (secondsleft <= 0f && !levelCompleteInvoker.finishedtriggered)
		{
			timer.text = Zero.ToString ();
			GameManager.instance.levelfail_fn ();
		}
	}
}
