/*
 * Shows or hides a set of objects one at a time at random intervals. StartAppearing runs on each
 * enable. It can rebuild the set from the children, sets every object to the opposite of isShow
 * and queues them all. Update waits until unscaled time passes nextActivationDelay, then takes the
 * next queued object and sets it to isShow. When Completed returns true, the component disables
 * itself.
 */
using HeavyDutyInspector;
using System.Collections.Generic;
using UnityEngine;

public class ObjectsAppearing : MonoBehaviour
{
	[ReorderableList(true)]
	public List<GameObject> objects;
	public float minDelay;
	public float maxDelay;
	public bool randomQueue = true;
	public bool revertQueue;
	[Space]
	public bool workJustWithChildren;
	[Space]
	public bool workJustWithFirstOne;
	/// <summary>
	/// This is an absolute unscaled time, not a duration, and StartAppearing does not reset it.
	/// </summary>
	public float nextActivationDelay = 5;
	List<GameObject> listObjects = new List<GameObject>();

	public bool isShow = true;

	void OnEnable()
	{
		StartAppearing();
	}

	public void SetShow(bool value)
	{
		this.isShow = value;
	}

	public void SetRevertQueue(bool value)
	{
		this.revertQueue = value;
	}

	public void StartAppearing()
	{
		enabled = true;

		if(workJustWithChildren)
		{
			GenerateListOfChildren();
		}

		// Each start begins from an empty queue. Each object is first set to the opposite of isShow,
		// so every later step visibly flips one.
		listObjects.Clear();
		foreach (GameObject gameObject in objects) 
		{
			gameObject.SetActive(!isShow);
			listObjects.Add(gameObject);
		}
	}

	void GenerateListOfChildren()
	{
		objects.Clear();

		for (int child = 0; child < transform.childCount; child++) 
		{
			objects.Add(transform.GetChild(child).gameObject);
		}
	}

	void Update()
	{
		bool canActivateObject = nextActivationDelay < Time.unscaledTime;

		if(canActivateObject)
		{
			// The next deadline is the current time plus a random delay; at time 10 with delays
			// 1–3 it falls between 11 and 13.
			nextActivationDelay = CalcActivationDelay();

			if(!Completed())
			{
				// The index is random, the last item or the first. The integer Random.Range
				// excludes its max, so it stays within 0..Count-1.
				int randomIndex = randomQueue ? Random.Range(0, listObjects.Count) : revertQueue ? listObjects.Count - 1 : 0;
				GameObject newObjectToActivate = getFromList(randomIndex);

				if(newObjectToActivate != null)
				{
					newObjectToActivate.SetActive(isShow);
				}
			}
			else
			{
				// Update stops until OnEnable or StartAppearing sets enabled again.
				enabled = false;
			}
		}
	}

	public bool Completed()
	{
		if(workJustWithFirstOne)
		{
			// Becomes true after the first removal (for example 3 < 4), so only one object is
			// flipped.
			return listObjects.Count < objects.Count;
		}
		else
		{
			return listObjects.Count == 0;
		}
	}

	GameObject getFromList(int index)
	{
		GameObject gameObject = listObjects[index];
		listObjects.RemoveAt(index);

		return gameObject;
	}

	float CalcActivationDelay()
	{
		return Time.unscaledTime + Random.Range(minDelay, maxDelay);
	}
}
