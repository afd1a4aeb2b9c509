/*
 * A one-finger horizontal drag spins cube around the Y axis, and holding Space turns this object
 * at 20 degrees per second.
 */
using UnityEngine;

public class touch : MonoBehaviour {
	public Transform cube;
    void Update()
    {
        if (Input.touchCount == 1)
        {
            Touch t = Input.GetTouch(0);

            if (t.phase == TouchPhase.Moved)
            {
                cube.Rotate(0f, (t.deltaPosition.x * Time.deltaTime * 3), 0f);
            }
        }

		if (Input.GetKey (KeyCode.Space))
		{
			transform.Rotate (Vector3.up * 20 * Time.deltaTime);

		}
    }
}
