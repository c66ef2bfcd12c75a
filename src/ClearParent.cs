/*
 * On Awake, can detach the object to the scene root and set a ProCamera2D parallax component's
 * root position from the object's position.
 */
using UnityEngine;

using Com.LuisPedroFonseca.ProCamera2D;

public class ClearParent : MonoBehaviour
{
    public bool cleanOffset;
    public bool cleanParallax = true;

    void Awake()
    {
		Vector3 position = transform.position;
		
		if(cleanOffset)
        {
            if (transform.parent)
            {
    			// The parallax root becomes the offset from the old parent. For example, an object
    			// at (5,0) under a parent at (3,0) gives a root of (2,0).
    			position -= transform.parent.position;
            }
			transform.SetParent(null);
		}

		if(cleanParallax)
        {
			ProCamera2DParallax parallax = GetComponent<ProCamera2DParallax>();
			if(parallax)
            {
				parallax.RootPosition = position;
			}
		}
    }
}
