/*
 * Drives a TV character's Animator from saved PlayerPrefs values and button clicks. Each enable
 * subscribes four buttons, then plays the first greeting only when the saved load count is zero
 * and the second one otherwise. It then increments that count. Clicking the moon, gramophone or
 * flower pot saves a flag, after which the TV button plays the second screen monologue instead of
 * the first. OnDisable removes the listeners. The trigger names must match the Animator's
 * parameters.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Animator))]
public class PlanetMenuTVActor : MonoBehaviour 
{
	const string COUNT_OF_LOADING_TV_OBJECT = "cound_of_loading_tv_object";
	const string START_GREETINGS_0 = "Start greatings 0";
	const string START_GREETINGS_1 = "Start greatings 1";
	const string SCREEN_MONOLOGUE_0 = "Screen monologue 0";
	const string SCREEN_MONOLOGUE_1 = "Screen monologue 1";
	const string MONOLOGUE_MOON = "Monologue moon";
	const string MONOLOGUE_GRAMOPHONE = "Monologue gramophone";
	const string MONOLOGUE_FLOWER_POT = "Monologue flower pot";
	const string BUY_BUTTON_CLICKED = "buy_button_clicked";

	public Button tv;
	public Button moon;
	public Button gramophone;
	public Button flowetPot;
	Animator animator;

	void OnEnable()
	{
		animator = GetComponent<Animator>();
		tv.onClick.AddListener(OnTvButton);
		moon.onClick.AddListener(OnMoonButton);
		gramophone.onClick.AddListener(OnGramophoneButton);
		flowetPot.onClick.AddListener(OnFlowerPotButton);

		// The check runs before the increment below, so the first enable sees 0 and later ones see
		// 1, 2 and so on.
		if(IsStartGreetings0())
		{
			PlayerPrefs.SetInt(START_GREETINGS_0, 1);
			animator.SetTrigger(START_GREETINGS_0);
		}
		else
		{
			animator.SetTrigger(START_GREETINGS_1);
		}

		PlayerPrefs.SetInt(COUNT_OF_LOADING_TV_OBJECT, PlayerPrefs.GetInt(COUNT_OF_LOADING_TV_OBJECT, 0) + 1);
	}

	bool IsStartGreetings0()
	{
		return PlayerPrefs.GetInt(COUNT_OF_LOADING_TV_OBJECT, 0) == 0;
	}

	void OnTvButton()
	{
		if(PlayerPrefs.GetInt(BUY_BUTTON_CLICKED, 0) == 1)
		{
			animator.SetTrigger(SCREEN_MONOLOGUE_1);
		}
		else
		{
			animator.SetTrigger(SCREEN_MONOLOGUE_0);
		}
	}

	void OnMoonButton()
	{
		PlayerPrefs.SetInt(BUY_BUTTON_CLICKED, 1);
		animator.SetTrigger(MONOLOGUE_MOON);
	}

	void OnGramophoneButton()
	{
		PlayerPrefs.SetInt(BUY_BUTTON_CLICKED, 1);
		animator.SetTrigger(MONOLOGUE_GRAMOPHONE);
	}

	void OnFlowerPotButton()
	{
		PlayerPrefs.SetInt(BUY_BUTTON_CLICKED, 1);
		animator.SetTrigger(MONOLOGUE_FLOWER_POT);
	}

	/// <summary>
	/// Removing the same handlers keeps a re-enable from adding duplicate listeners.
	/// </summary>
	void OnDisable()
	{
		tv.onClick.RemoveListener(OnTvButton);
		moon.onClick.RemoveListener(OnMoonButton);
		gramophone.onClick.RemoveListener(OnGramophoneButton);
		flowetPot.onClick.RemoveListener(OnFlowerPotButton);
	}
}
