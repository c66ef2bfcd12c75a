// Stand-in for the HeavyDutyInspector plugin: its inspector attributes, which only drive editor drawers and do nothing at run time.
using System;

namespace HeavyDutyInspector
{
	public class ReorderableArrayAttribute : Attribute
	{
		public ReorderableArrayAttribute(bool useDefaultComponentDrawer = false) { }
	}

	public class ReorderableListAttribute : Attribute
	{
		public ReorderableListAttribute(bool doubleClickToEdit = false) { }
	}

	public class ButtonAttribute : Attribute
	{
		public ButtonAttribute(string buttonText, string buttonFunction, bool hideVariable = false) { }
	}

	public class HideConditionalAttribute : Attribute
	{
		public HideConditionalAttribute(bool isHidden, string conditionVariableName, bool visibleState) { }
	}
}
