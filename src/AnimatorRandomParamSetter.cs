/*
 * On each entry into its state, sets the float param to a random value between min and max.
 */
using System;
using UnityEngine;

public class AnimatorRandomParamSetter: StateMachineBehaviour {
	public string param;
	public float min, max;

	public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
		animator.SetFloat(param,UnityEngine.Random.Range (min, max));
	}
}
