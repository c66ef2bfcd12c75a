/*
 * Plain data that pairs a name with a Progress object.
 */
using UnityEngine;
using System;

public class SceneEntity
{
	public string name;
	public Progress progress;
}
