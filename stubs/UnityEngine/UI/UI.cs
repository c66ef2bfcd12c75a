// Stand-in for the Unity engine: UnityEngine.UI (graphics, Text, Image, Button, layout; state only, nothing is drawn).
using System.Collections.Generic;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
	public class VertexHelper
	{
		List<Vector3> positions = new List<Vector3>();

		public int currentVertCount { get { return positions.Count; } }
		/// <summary>
		/// Only the position is kept here, and the color and uv0 are dropped, whereas Unity's
		/// VertexHelper stores them with the vertex.
		/// </summary>
		public void AddVert(Vector3 position, Color color, Vector2 uv0) { positions.Add(position); }
		public void Clear() { positions.Clear(); }
	}

	public abstract class Graphic : UIBehaviour
	{
		public Color color = Color.white;

		public virtual void SetMaterialDirty() { }
		public virtual void SetVerticesDirty() { }

		// Fills the mesh the graphic draws: as in Unity, a quad over its rect (the stand-in never draws it).
		protected virtual void OnPopulateMesh(VertexHelper vh)
		{
			vh.Clear();
			Vector2 size = transform is RectTransform rect ? rect.sizeDelta : Vector2.zero;
			foreach (var corner in new[] { Vector2.zero, Vector2.up, Vector2.one, Vector2.right })
				vh.AddVert(new Vector3((corner.x - 0.5f) * size.x, (corner.y - 0.5f) * size.y, 0), color, corner);
		}
	}

	public abstract class MaskableGraphic : Graphic
	{
	}

	public class Text : MaskableGraphic
	{
		public string text = "";
	}

	public class Image : MaskableGraphic
	{
		public Sprite sprite;
		public float fillAmount = 1f;
	}

	public class Selectable : UIBehaviour
	{
		public bool interactable = true;

		public virtual bool IsInteractable() { return interactable; }
		public virtual void OnPointerDown(PointerEventData eventData) { }
		public virtual void OnPointerUp(PointerEventData eventData) { }
	}

	public class Button : Selectable
	{
		[System.Serializable]
		public class ButtonClickedEvent : UnityEvent { }

		public ButtonClickedEvent onClick = new ButtonClickedEvent();

		/// <summary>
		/// eventData is ignored here, whereas Unity's Button reacts only to a left-button click.
		/// </summary>
		public virtual void OnPointerClick(PointerEventData eventData) { Press(); }
		public virtual void OnSubmit(BaseEventData eventData) { Press(); }

		void Press()
		{
			if (IsActive() && IsInteractable()) onClick.Invoke();
		}
	}

	public class HorizontalLayoutGroup : UIBehaviour
	{
	}
}
