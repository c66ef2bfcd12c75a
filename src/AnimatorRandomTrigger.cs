/*
 * On each state entry, fires one randomly chosen trigger. Integer Random.Range excludes Length, so
 * the index stays valid, and an empty array sets nothing.
 */
using System;
using UnityEngine;
using HeavyDutyInspector;

public class AnimatorRandomTrigger: StateMachineBehaviour {
	[ReorderableArray(true)]
	public string[] triggers;

	public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
		if(triggers.Length>0)animator.SetTrigger(triggers[UnityEngine.Random.Range(0,triggers.Length)]);
	}
}
