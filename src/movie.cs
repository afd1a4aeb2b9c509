using UnityEngine;

public class movie : MonoBehaviour {


	// Use this for initialization
	void Start () {
		

	}
	
	// Update is called once per frame
	void Update () {
		
	}

	/// <summary>
	/// Currently does nothing.
	/// </summary>
	public void repeatmovie()
	{
	}
}
