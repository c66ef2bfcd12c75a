/*
 * Start swaps the SmoothFollow and SmoothLookAt target for a spawned proxy at the player's
 * position. FixedUpdate then eases that proxy ahead of the original target along the player's
 * Rigidbody2D velocity.
 */
using UnityEngine;

public class CameraLookSmartTarget : MonoBehaviour {
	public SmoothLookAt lookAt;
	public SmoothFollow follow;
	public PlayerEngine engine;
	public float sensetive;
	public float maxDistance;
	private GameObject smartTarget;
	private Transform originTarget;

	void Start () {
		if(follow!=null && follow.target!=null){
			GameObject _target = new GameObject();
			smartTarget = Instantiate (_target,follow.target.transform.position,follow.target.transform.rotation);
			smartTarget.name= "Camera smart lookAt";
			originTarget = follow.target;
			follow.target = smartTarget.transform;
			if(lookAt!=null)lookAt.target = smartTarget.transform;
		}
	}
	
	void FixedUpdate () {
		if(smartTarget!=null && engine!=null){
			var pos = originTarget.position;
			// For example, speed 5 against maxSpeed 10 gives v = 0.5; with maxDistance 0.2 and
			// velocity.x 5, x shifts by 0.5 * 0.2 * 5 = 0.5.
			var v =  engine.GetComponent<Rigidbody2D>().velocity.magnitude/engine.direction .maxSpeed;
			v = Mathf.Min(v,1);// but not more than 1
			pos.x += v*maxDistance*engine.GetComponent<Rigidbody2D>().velocity.x;
			pos.y += v*maxDistance*engine.GetComponent<Rigidbody2D>().velocity.y;
				// The sensetive value is the Lerp fraction per physics step: 0 leaves the proxy
				// still and 1 snaps it to pos.
				smartTarget.transform.position = Vector3.Lerp(	smartTarget.transform.position, pos ,sensetive);
		}
	}

	public Transform GetSmartTargetTransform(){
		return smartTarget.transform;
	}
}
