// Stand-in for the ProCamera2D plugin (Com.LuisPedroFonseca.ProCamera2D): the camera keeps its targets and moves when told to; the parallax keeps its root position.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Com.LuisPedroFonseca.ProCamera2D
{
	public class CameraTarget
	{
		public Transform TargetTransform;
	}

	/// <summary>
	/// Never follows its targets here, unlike the real camera, which moves toward them every
	/// update.
	/// </summary>
	public class ProCamera2D : MonoBehaviour
	{
		static ProCamera2D instance;
		public List<CameraTarget> CameraTargets = new List<CameraTarget>();
		public bool CenterTargetOnStart;
		public Action<float> PreMoveUpdate;
		public Action<float> PostMoveUpdate;

		public static ProCamera2D Instance {
			get {
				if (instance == null) instance = FindObjectOfType<ProCamera2D>();
				return instance;
			}
		}

		void Start()
		{
			if (CenterTargetOnStart && CameraTargets.Count > 0) {
				var center = Vector2.zero;
				foreach (var target in CameraTargets) center += (Vector2)target.TargetTransform.position;
				MoveCameraInstantlyToPosition(center / CameraTargets.Count);
			}
		}

		/// <summary>
		/// Influences ignored here; the real plugin weights targets by them.
		/// </summary>
		public CameraTarget AddCameraTarget(Transform targetTransform, float targetInfluenceH = 1f, float targetInfluenceV = 1f)
		{
			var target = new CameraTarget { TargetTransform = targetTransform };
			CameraTargets.Add(target);
			return target;
		}

		public void RemoveAllCameraTargets()
		{
			CameraTargets.Clear();
		}

		// Keeps the camera's own z.
		public void MoveCameraInstantlyToPosition(Vector2 cameraPos)
		{
			transform.position = new Vector3(cameraPos.x, cameraPos.y, transform.position.z);
		}
	}

	public class ProCamera2DParallax : MonoBehaviour
	{
		public Vector3 RootPosition;
	}
}
