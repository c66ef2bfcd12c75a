/*
 * Each frame, rotates this object about axis by the angle between world up and the stooponator's
 * Up vector.
 */
using UnityEngine;

public class StooponatorRotation : MonoBehaviour
{
	public Stooponator stooponator;

	public Vector3 axis = new Vector3(0,0,1);

	void Update () 
	{
		Vector3 up = stooponator.Up();
		var angle = Vector3.Angle(Vector3.up, up);

		// Vector3.Angle is unsigned (0–180), so the sign comes from x: up = (1,1,0) gives -45.
		if(up.x > 0)
		{
			angle *= -1;
		}

		transform.localRotation = Quaternion.AngleAxis(angle, axis);
	}
}
