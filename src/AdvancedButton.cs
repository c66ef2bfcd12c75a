using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class AdvancedButton : AnalyticsButton
{
	public ButtonClickedEvent onDown;
	public ButtonClickedEvent onUp;
	
	protected override void Awake ()
	{
		base.Awake ();

		ValidateUtils.Validate (gameObject, onDown);
		ValidateUtils.Validate (gameObject, onClick);
		ValidateUtils.Validate (gameObject, onUp);
	}

	/// <summary>
	/// The base click handling is replaced, so only onClick runs here, and only while the button is
	/// active and interactable, as in the base button.
	/// </summary>
	public override void OnPointerClick (PointerEventData eventData)
	{
		if (onClick != null && IsActive () && IsInteractable ()) {
			onClick.Invoke();
		}
	}

	public override void OnPointerDown (PointerEventData eventData)
	{
		if (onDown != null) {
			onDown.Invoke();
		}
	}
	
	public override void OnPointerUp (PointerEventData eventData)
	{
		if (onUp != null) {
			onUp.Invoke();
		}
	}
}
