using System;
using System.IO;
using UnityEngine;

/// <summary>
/// Each test starts from a reset engine with PlayerPrefs and saved files in a fresh folder.
/// </summary>
public abstract class EngineTest : IDisposable
{
	protected readonly string dataPath = Path.Combine (Path.GetTempPath (), "game-tests-" + Guid.NewGuid ().ToString ("N"));

	protected EngineTest ()
	{
		Directory.CreateDirectory (dataPath);
		Environment.SetEnvironmentVariable ("PERSISTENT_DATA_PATH", dataPath);
		Engine.Reset ();
	}

	public virtual void Dispose ()
	{
		Engine.Reset ();
		try {
			Directory.Delete (dataPath, true);
		} catch (IOException) {
		}
	}

	/// <summary>
	/// Builds an object as a loaded scene holds it: inactive while its components are added and set up,
	/// then activated, which is when Awake and OnEnable run.
	/// </summary>
	protected static GameObject Make (string name, Action<GameObject> setUp = null, Transform parent = null)
	{
		GameObject gameObject = new GameObject (name);
		gameObject.SetActive (false);
		if (parent != null) {
			gameObject.transform.SetParent (parent, false);
		}
		if (setUp != null) {
			setUp (gameObject);
		}
		gameObject.SetActive (true);
		return gameObject;
	}

	protected static T Add<T> (GameObject gameObject, Action<T> setUp = null) where T : Component
	{
		T component = gameObject.AddComponent<T> ();
		if (setUp != null) {
			setUp (component);
		}
		return component;
	}

	/// <summary>Runs frames of the given length until the given time has passed.</summary>
	protected static void Run (float seconds, float frame = 0.02f)
	{
		for (float t = 0; t < seconds - 0.0001f; t += frame) {
			Engine.Frame (frame);
		}
	}
}
