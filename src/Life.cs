/*
 * Tracks the player's health and armour and runs death and revival. Damage drains armour first and
 * calls Die once health reaches zero. Die locks the PlayerEngine, starts the explosion effects,
 * detaches the listed colliders under this object while recording each one's pose in history, and
 * then enables the DiedEvent. Respawn refills both values and reruns Start, whose Rebuild puts
 * every detached part back from history and unlocks movement.
 */
using UnityEngine;
using System.Collections;

public class Life : MonoBehaviour {

    public Collider[] removebleColliders;
    public Collider2D[] removebleColliders2D;

    public AudioSource boomAudio;

    public ParticleSystem boom;

    public ParticleEmitter[] boomParts;

    public DiedEvent diedEvent;

    public float maxHeal = 100;
    public float maxArmor = 100;

    public float heal = 100;
    public float armor = 100;

    public bool god;


    /// <summary>
    /// Save history about last detached objects for rebuild after respawn
    /// </summary>
    private class HistoryItem
    {
        public GameObject collider;
        public Transform parent;
        public Vector3 localPosition;
        public Quaternion localRotation;
        public bool wasKinematic;
        public bool wasColliderEnabled;

        /// <summary>
        /// When an object has both a 3D and a 2D body or collider, the 2D value is read last and is
        /// the one kept.
        /// </summary>
        public HistoryItem(GameObject collider, Transform parent, Vector3 localPosition, Quaternion localRotation)
        {
            this.collider = collider;
            this.parent = parent;
            this.localPosition = localPosition;
            this.localRotation = localRotation;

            if (collider.GetComponent<Rigidbody>() != null)
            {
                wasKinematic = collider.GetComponent<Rigidbody>().isKinematic;
            }
            if (collider.GetComponent<Rigidbody2D>() != null)
            {
                wasKinematic = collider.GetComponent<Rigidbody2D>().isKinematic;
            }

            if (collider.GetComponent<Collider>() != null)
            {
                wasColliderEnabled = collider.GetComponent<Collider>().enabled;
            }
            if (collider.GetComponent<Collider2D>() != null)
            {
                wasColliderEnabled = collider.GetComponent<Collider2D>().enabled;
            }
        }
    }

    /// <summary>
    /// Filled by Detach in death order and emptied by Rebuild; each entry is a HistoryItem.
    /// </summary>
    ArrayList history = new ArrayList();
	
	/// <summary>
	/// Guards Die so a second call before Respawn does nothing.
	/// </summary>
	private bool wasDied = false;

	/// <summary>
	/// Respawn calls this again, so it serves both as first setup and as the reset after a death.
	/// </summary>
	void Start ()
	{
		wasDied = false;

		Emit (false);

		Rebuild ();

		PlayerEngine playerEngine = GetComponent<PlayerEngine>();
        if (playerEngine != null)
        {
            playerEngine.Stop();
            playerEngine.SetLock(false);
        }

		if (diedEvent != null)
            diedEvent.enabled = false;

        UpdateGUI();


        DontGoThroughThings dontGoThroughThings = GetComponent<DontGoThroughThings>();
        if (dontGoThroughThings != null)
        {
            dontGoThroughThings.enabled = true;
        }
    }
	
	void Rebuild ()
	{

		// Restores each part's parent first, then its local pose, so the saved local values land
		// relative to the original parent.
		for (int i = 0; i < history.Count; i++) {

			HistoryItem item = (HistoryItem)history[i];

			item.collider.transform.parent = item.parent;

			item.collider.transform.localPosition = item.localPosition;
			item.collider.transform.localRotation = item.localRotation;

			if (item.collider.GetComponent<Rigidbody>() != null) {
				item.collider.GetComponent<Rigidbody>().isKinematic = item.wasKinematic;
			}
			if (item.collider.GetComponent<Rigidbody2D>() != null)
			{
				item.collider.GetComponent<Rigidbody2D>().isKinematic = item.wasKinematic;
			}

			if (item.collider.GetComponent<Collider>() != null)
			{
				item.collider.GetComponent<Collider>().enabled = item.wasColliderEnabled;
			}
			if (item.collider.GetComponent<Collider2D>() != null)
			{
				item.collider.GetComponent<Collider2D>().enabled = item.wasColliderEnabled;
			}
		}


		history.Clear ();
	}
	
	public void Respawn ()
	{
        wasDied = false;

		heal = maxHeal;
		armor = maxArmor;

		Start();

		if (diedEvent != null)
			diedEvent.enabled = false;
	}
	
	/// <summary>
	/// Armour absorbs damage first and any excess spills into health: armour 10, heal 100 and
	/// damage 25 give armour -15, so heal becomes 85 and armour 0. Damage that arrives with armour
	/// already at 0 goes straight to health.
	/// </summary>
	public void Damage (float damage)
	{
        if (!god)
        {
            if (armor > 0)
            {
                armor -= damage;
                if (armor < 0)
                {
                    heal += armor;
                    armor = 0;
                }
            }
            else
            {
                heal -= damage;
            }
        }

		// Checked even in god mode, where Die returns early.
		if (heal <= 0)
		{
			Die();
		} else {
            UpdateGUI();
        }
	}

	 	
	/// <summary>
	/// Zero break limits make the joint break under any force, freeing the part. The pose is saved
	/// before reparenting, so Rebuild can restore the original parent and local position.
	/// </summary>
	void Detach (Collider removebleCollider)
	{

		Joint joint = removebleCollider.GetComponent<HingeJoint>();
		
		if (joint == null)
			joint = removebleCollider.gameObject.GetComponent<Joint>();
		if (joint != null)
		{
			joint.breakForce = 0;
			joint.breakTorque = 0;
		}

		history.Add (new HistoryItem(removebleCollider.gameObject, removebleCollider.gameObject.transform.parent, removebleCollider.gameObject.transform.localPosition, removebleCollider.gameObject.transform.localRotation));

		removebleCollider.gameObject.transform.parent = gameObject.transform;
		
		// The part must carry a Rigidbody; once detached it falls under gravity as a loose piece.
		removebleCollider.GetComponent<Rigidbody>().useGravity = true;
		removebleCollider.GetComponent<Rigidbody>().isKinematic = false;
		removebleCollider.enabled = true;
	}

	void Detach(Collider2D removebleCollider)
	{
		history.Add(new HistoryItem(removebleCollider.gameObject, removebleCollider.gameObject.transform.parent, removebleCollider.gameObject.transform.localPosition, removebleCollider.gameObject.transform.localRotation));

		removebleCollider.gameObject.transform.parent = gameObject.transform;
		removebleCollider.GetComponent<Rigidbody2D>().isKinematic = false;
		removebleCollider.enabled = true;
	}



	void Emit (bool value)
	{
		foreach (ParticleEmitter emitter in boomParts)
		{
			emitter.emit = value;
		}
	}


	
	/// <summary>
	/// wasDied is set first so repeated calls from Damage stop here. boom is cleared at the end, so
	/// later deaths skip the particle system while the sound still plays.
	/// </summary>
	public void Die ()
	{
		if (god || wasDied) {
			return;
		}

		wasDied = true;

        DontGoThroughThings dontGoThroughThings = GetComponent<DontGoThroughThings>();
        if (dontGoThroughThings != null)
        {
            dontGoThroughThings.enabled = false;
        }


        armor = 0;
		heal = 0;
		UpdateGUI();
		
		// Detach objects
		foreach (Collider removebleCollider in removebleColliders)
		{
			Detach(removebleCollider);
		}

		foreach (Collider2D removebleCollider in removebleColliders2D)
		{
			Detach(removebleCollider);
		}

		if (boom != null)
		{
			boom.Play();
		}
		if (boomAudio != null)
		{
			boomAudio.Play ();
		}
	
		// Disable motion
		PlayerEngine playerEngine = GetComponent<PlayerEngine>();
		if (playerEngine != null)
		{
			playerEngine.Stop();
			playerEngine.SetLock(true);
		}
			
		// Emitters stay on until Start calls Emit(false) during respawn.
		Emit (true);
			
		boom = null;

		if (diedEvent != null)
			diedEvent.enabled = true;
	}
	
	void UpdateGUI ()
	{
	}


    /// <summary>
    /// Zero counts as dead, matching the Damage threshold.
    /// </summary>
    public bool IsAlive ()
	{
		return heal > 0;
	}
		
	/// <summary>
	/// Example: heal 90, maxHeal 100 and newHeal 30 give heal 120 and an overflow of 20; heal is
	/// capped at 100, and armour rises by 20 up to maxArmor.
	/// </summary>
	public void AddHeal (float newHeal)
	{
		heal += newHeal;
		newHeal = heal - maxHeal;
		if (heal > maxHeal)
		{
			heal = maxHeal;
		}
		
		// newHeal now holds only the overflow; if heal did not overflow it is not above zero, so
		// armour stays as it was.
		if (newHeal > 0)
		{
			armor += newHeal;
			armor = Mathf.Min(armor, maxArmor);
		}
		
		UpdateGUI();
	}
}
