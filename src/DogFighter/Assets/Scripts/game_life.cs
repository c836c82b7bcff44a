/*
 * Shows life icons as child objects and toggles the one at index dataManager.Heart. lost and cure
 * read that index when called, so Heart must be within 0 to Life.Length-1 at that moment. restart
 * shows all the icons again.
 */
using UnityEngine;

public class game_life : MonoBehaviour {
	public GameObject[] Life;

	void Start () {
		Life = new GameObject[this.gameObject.transform.childCount];
		
		int cnt = 0;
		foreach (Transform child in transform) {
			Life [cnt] = child.gameObject;
			cnt++;
		}
	}

	void Update () {
	}

	public void lost(){
		Life [dataManager.Heart].GetComponent<Renderer>().enabled = false;
	}

	public void cure(){
		Life [dataManager.Heart].GetComponent<Renderer>().enabled = true;
	}

	public void restart(){
		for (int i=0; i<Life.Length; i++) {
			Life [i].GetComponent<Renderer>().enabled = true;
		}
	}
}
