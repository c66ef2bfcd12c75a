/*
 * Follows a target with smoothed motion and a horizontal look-ahead, keeping the camera's starting
 * Z offset from the target. Calculating the next position and applying it are separate steps, each
 * run in FixedUpdate, Update or LateUpdate according to flags; newPos carries the result between
 * them. When a ProCamera2D component is present, the move goes through its pre- and post-move
 * hooks and MoveCameraInstantlyToPosition; otherwise the transform is set directly.
 */
using UnityEngine;
using Com.LuisPedroFonseca.ProCamera2D;

public class EvilCamera2DFollow : MonoBehaviour
{
	public Transform target;
	public float damping = 0.7f;
	public float lookAheadFactor = 3f;
	public float lookAheadReturnSpeed = 5f;
	public float lookAheadMoveThreshold = 0.04f;
	[Space]
	public bool calcInFixedUpdate = true;
	public bool calcInUpdate;
	public bool calcInLateUpdate;
	[Space]
	public bool updateInFixedUpdate;
	public bool updateInLateUpdate = true;
	public bool updateInUpdate;
	private float m_OffsetZ;
	private UnityEngine.Vector3 m_LastTargetPosition;
	private UnityEngine.Vector3 m_CurrentVelocity;
	private UnityEngine.Vector3 m_LookAheadPos;
	private Com.LuisPedroFonseca.ProCamera2D.ProCamera2D proCamera;
	private Com.LuisPedroFonseca.ProCamera2D.ProCamera2DParallax proParallax;
	private UnityEngine.Vector3 newPos = UnityEngine.Vector3.zero;

	private void Start()
	{
		this.m_LastTargetPosition = this.target.position;
		this.m_OffsetZ = (this.transform.position - this.target.position).z;
		this.proCamera = this.GetComponent<Com.LuisPedroFonseca.ProCamera2D.ProCamera2D>();
		this.proParallax = this.GetComponent<Com.LuisPedroFonseca.ProCamera2D.ProCamera2DParallax>();
		// With no ClearParent component the camera detaches from its parent, so newPos is applied
		// as a world position that no parent moves further.
		if (this.GetComponent<ClearParent>() == null)
		{
			this.transform.parent = null;
		}
	}

	/// <summary>
	/// Keeps at most one flag per group. Checks run in order, so the earliest set flag wins: with
	/// calcInFixedUpdate and calcInLateUpdate both true, the late flag is cleared. With all flags
	/// in a group off, that step never runs.
	/// </summary>
	private void OnValidate()
	{
		if (this.calcInFixedUpdate)
		{
			this.calcInUpdate = false;
			this.calcInLateUpdate = false;
		}
		if (this.calcInUpdate)
		{
			this.calcInFixedUpdate = false;
			this.calcInLateUpdate = false;
		}
		if (this.calcInLateUpdate)
		{
			this.calcInUpdate = false;
			this.calcInFixedUpdate = false;
		}
		if (this.updateInFixedUpdate)
		{
			this.updateInUpdate = false;
			this.updateInLateUpdate = false;
		}
		if (this.updateInUpdate)
		{
			this.updateInFixedUpdate = false;
			this.updateInLateUpdate = false;
		}
		if (this.updateInLateUpdate)
		{
			this.updateInUpdate = false;
			this.updateInFixedUpdate = false;
		}
	}

	private void CalculateCameraPosition()
	{
		float xMoveDelta = (this.target.position - this.m_LastTargetPosition).x;
		// Moving more than the threshold on X snaps the look-ahead to lookAheadFactor units in
		// that direction. Otherwise it decays toward zero at lookAheadReturnSpeed units per
		// second; for example, 3 units at 5 per second takes 0.6 seconds.
		if (Mathf.Abs(xMoveDelta) > this.lookAheadMoveThreshold)
		{
			this.m_LookAheadPos = this.lookAheadFactor * UnityEngine.Vector3.right * Mathf.Sign(xMoveDelta);
		}
		else
		{
			this.m_LookAheadPos = UnityEngine.Vector3.MoveTowards(this.m_LookAheadPos, UnityEngine.Vector3.zero, Time.deltaTime * this.lookAheadReturnSpeed);
		}
		UnityEngine.Vector3 aheadTargetPos = ((this.target.position + this.m_LookAheadPos) + (UnityEngine.Vector3.forward * this.m_OffsetZ));
		// SmoothDamp reaches the target in roughly damping seconds and keeps its velocity in
		// m_CurrentVelocity between calls.
		this.newPos = UnityEngine.Vector3.SmoothDamp(this.transform.position, aheadTargetPos, ref this.m_CurrentVelocity, this.damping);
		// Stored after use so that the next call measures only the target's movement since this
		// one.
		this.m_LastTargetPosition = this.target.position;
	}

	private void UpdatePosition(float deltaTime)
	{
		if (this.proCamera)
		{
			if (this.proCamera.PreMoveUpdate != null)
			{
				// The hooks run only when something has subscribed, before and after the instant
				// move.
				this.proCamera.PreMoveUpdate(deltaTime);
			}
			this.proCamera.MoveCameraInstantlyToPosition(this.newPos);
			if (this.proCamera.PostMoveUpdate != null)
			{
				this.proCamera.PostMoveUpdate(deltaTime);
			}
		}
		else
		{
			this.transform.position = this.newPos;
		}
	}

	private void FixedUpdate()
	{
		if (this.calcInFixedUpdate)
		{
			this.CalculateCameraPosition();
		}
		if (this.updateInFixedUpdate)
		{
			this.UpdatePosition(Time.fixedDeltaTime);
		}
	}

	private void Update()
	{
		if (this.calcInUpdate)
		{
			this.CalculateCameraPosition();
		}
		if (this.updateInUpdate)
		{
			this.UpdatePosition(Time.deltaTime);
		}
	}

	private void LateUpdate()
	{
		if (this.calcInLateUpdate)
		{
			this.CalculateCameraPosition();
		}
		if (this.updateInLateUpdate)
		{
			this.UpdatePosition(Time.deltaTime);
		}
	}
}
