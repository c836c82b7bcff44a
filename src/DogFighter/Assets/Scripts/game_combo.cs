/*
 * Shows dataManager.Combo as one to three digit sprites taken from this object's children. Start
 * collects the children and their animators, then shows the current value. Other code calls disp
 * again whenever the combo changes. The object needs at least three children, because the digit
 * slots are indexed 0 to 2.
 */
using UnityEngine;

public class game_combo : MonoBehaviour {
	GameObject[] combo;
	Animator[] a_combo;

	void Start () {
		combo = new GameObject[this.gameObject.transform.childCount];
		a_combo = new Animator[this.gameObject.transform.childCount];

		int cnt = 0;
		foreach (Transform child in transform) {
			combo [cnt] = child.gameObject;
			a_combo [cnt] = combo [cnt].GetComponent<Animator>();
			cnt++;
		}
		
		disp ();
	}

	void Update () {
	}

	/// <summary>
	/// Clamps the combo to 0..999 and chooses the layout from the number of digits: one digit
	/// centred on slot 2, two digits at ±0.225, three at -0.45/0/0.45. Each slot's animator plays
	/// "n" plus its digit, so 105 plays "n1", "n0" and "n5", and unused leading slots are hidden.
	/// </summary>
	public void disp(){
		int score = dataManager.Combo;
		if (score < 0) {score = 0;}
		if (score > 999) {score = 999;}
		string str = score.ToString ();
		
		switch (str.Length) {
		case 1:
			combo [2].transform.localPosition = new Vector3 (  -0f, 0.3f, 0);
			combo[0].GetComponent<Renderer>().enabled = false;
			combo[1].GetComponent<Renderer>().enabled = false;
			combo[2].GetComponent<Renderer>().enabled = true;
			a_combo [2].Play ("n" + str [0]);
			break;
		case 2:
			combo [1].transform.localPosition = new Vector3 (-0.225f, 0.3f, 0);
			combo [2].transform.localPosition = new Vector3 (0.225f, 0.3f, 0);
			combo[0].GetComponent<Renderer>().enabled = false;
			combo[1].GetComponent<Renderer>().enabled = true;
			combo[2].GetComponent<Renderer>().enabled = true;
			a_combo [1].Play ("n" + str [0]);
			a_combo [2].Play ("n" + str [1]);
			break;
		case 3:
			combo [0].transform.localPosition = new Vector3 (-0.45f, 0.3f, 0);
			combo [1].transform.localPosition = new Vector3 (0, 0.3f, 0);
			combo [2].transform.localPosition = new Vector3 (0.45f, 0.3f, 0);
			combo[0].GetComponent<Renderer>().enabled = true;
			combo[1].GetComponent<Renderer>().enabled = true;
			combo[2].GetComponent<Renderer>().enabled = true;
			a_combo [0].Play ("n" + str [0]);
			a_combo [1].Play ("n" + str [1]);
			a_combo [2].Play ("n" + str [2]);
			break;
		}
	}
}
