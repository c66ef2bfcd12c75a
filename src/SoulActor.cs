/*
 * A component with an empty Awake; ExecuteInEditMode also lets it run in the editor.
 */
using UnityEngine;

[ExecuteInEditMode]
public class SoulActor : MonoBehaviour 
{
	protected void Awake()
	{
		
	}
}
