/*
 * Counts deaths reported by the first DiedEvent found and opens the dialog once countOfDeath is
 * reached. Reaching any checkpoint resets the count.
 */
using UnityEngine;

public class DeadAds : AdsShower {
	public GameObject dialog;
	private int currentCountOfDeath;
	public int countOfDeath = 5;

	protected override void Start () {
		base.Start ();
		FindObjectOfType<DiedEvent>().onDied+=onDied;
		var cp = FindObjectsOfType<CheckPointTrigger>();
		foreach (var t in cp) {
			t.onNewCheckPoint+=onNewCheckPoint;
		}
	}

	private void onDied(){
		currentCountOfDeath++;
		if(currentCountOfDeath>=countOfDeath){
			// With countOfDeath 5, the fifth death gives 5 - 5 = 0, so counting restarts.
			currentCountOfDeath = countOfDeath-currentCountOfDeath;
			ShowDialog();
		}
	}

	private void onNewCheckPoint(){
		currentCountOfDeath = 0;
	}


	private void ShowDialog(){
		dialog.SetActive(true);
	}
}
