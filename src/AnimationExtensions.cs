/*
 * Plays a legacy Animation clip and, when asked to ignore time scale, steps it by hand using real
 * time and then runs a callback. Play only starts a coroutine on this component, so the component
 * must be active and enabled, and the coroutine ends if the component is disabled or destroyed.
 */
using System;
using System.Collections;

using UnityEngine;

public class AnimationExtensions : MonoBehaviour 
{ 
	public void Play( Animation animation, string clipName, bool useTimeScale, System.Action onComplete ) 
	{
        StartCoroutine(PlayAnimation(animation, clipName, useTimeScale, onComplete));
	}

	/// <summary>
	/// Without useTimeScale, steps the clip by real time, so it advances even when Time.timeScale is zero.
	/// </summary>
	private IEnumerator PlayAnimation( Animation animation, string clipName, bool useTimeScale, System.Action onComplete )
    {
        if(!useTimeScale)
        {
            // The clip must exist on the Animation component. Its state is driven by hand below
            // instead of by the engine clock.
            AnimationState _currState = animation[clipName];

            bool isPlaying = true;
            float _progressTime = 0.0F;
            float _timeAtLastFrame = 0.0F;
            float _timeAtCurrentFrame = 0.0F;
            float deltaTime = 0.0F;

            animation.Play(clipName);

            // The start time is taken before the loop so the first frame's delta is near zero
            // rather than the whole time since startup.
            _timeAtLastFrame = Time.realtimeSinceStartup;

            while (isPlaying) {
                _timeAtCurrentFrame = Time.realtimeSinceStartup;
                deltaTime = _timeAtCurrentFrame - _timeAtLastFrame;
                _timeAtLastFrame = _timeAtCurrentFrame;

                _progressTime += deltaTime;
                // For example, with a 2 second clip and 0.5 seconds of progress, normalizedTime is
                // 0.25. Sample then applies that pose right away.
                _currState.normalizedTime = _progressTime / _currState.length;

                animation.Sample();

                if (_progressTime >= _currState.length) 
                {
                    // A looping clip resets its progress to zero and never leaves the loop, so
                    // onComplete runs only for clips that do not loop.
                    if (_currState.wrapMode != WrapMode.Loop)
                    {
                        isPlaying = false;
                    }
                    else
                    {
                        _progressTime = 0.0f;
                    }
                }

                yield return new WaitForEndOfFrame();
            }
            yield return null;

            if (onComplete != null)
            {
                // Time.timeScale is set back to 1 just before the callback, and only when a
                // callback was given.
                Time.timeScale = 1f;
                onComplete();
            }
        }
        else
        {
            // With useTimeScale set, the clip plays on the normal clock and onComplete is not
            // invoked.
            animation.Play(clipName);
        }
	}
} 
