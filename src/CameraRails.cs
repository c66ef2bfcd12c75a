/*
 * Points the ProCamera2D camera at one preset transform at a time. Each Set method passes its
 * field to SetPosition and can be wired to a UI button.
 */
using UnityEngine;
using Com.LuisPedroFonseca.ProCamera2D;

public class CameraRails : MonoBehaviour
{
	public Transform Menu;
	public Transform Chapters;
	public Transform Chapter1;
	public Transform Chapter2;
	public Transform Chapter3;

	public void SetPosition (Transform target)
	{
		gameObject.Log ("Camera Focus on " + target.gameObject.name);
		// All existing targets are removed first, so the camera follows only the new target.
		ProCamera2D.Instance.RemoveAllCameraTargets ();
		ProCamera2D.Instance.AddCameraTarget (target, 1, 1);
	}

	public void SetMenu ()
	{
		SetPosition(Menu);
	}

	public void SetChapters ()
	{
		SetPosition(Chapters);
	}

	public void SetChapter1 ()
	{
		SetPosition(Chapter1);
	}

	public void SetChapter2 ()
	{
		SetPosition(Chapter2);
	}

	public void SetChapter3 ()
	{
		SetPosition(Chapter3);
	}
}
