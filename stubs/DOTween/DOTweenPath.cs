// Stand-in for DOTween Pro's DOTweenPath component (DG.Tweening): keeps the direction it was last told to play in.
using UnityEngine;

namespace DG.Tweening
{
	public class DOTweenPath : MonoBehaviour
	{
		// Read by tests: true after DOPlayBackwards.
		public bool isPlayingBackwards;

		public void DOPlayBackwards()
		{
			isPlayingBackwards = true;
		}
	}
}
