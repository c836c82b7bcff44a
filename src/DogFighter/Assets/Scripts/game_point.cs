/*
 * Shows dataManager.Score as six zero-padded digit sprites, clamped to 0..999999. Leading zeros
 * are drawn half transparent, and the last digit is always drawn full.
 */
using UnityEngine;

public class game_point : MonoBehaviour {
	public GameObject[] point;
	public Animator[] a_point;
	
	private Color colorFull = new Color (1, 1, 1, 1);
	private Color colorHalf = new Color (1, 1, 1, 0.5f);

	void Start () {
		point = new GameObject[this.gameObject.transform.childCount];
		a_point = new Animator[this.gameObject.transform.childCount];

		int cnt = 0;
		foreach (Transform child in transform) {
			point [cnt] = child.gameObject;
			a_point [cnt] = point [cnt].GetComponent<Animator>();
			cnt++;
		}

		disp ();
	}

	void Update () {
	}

	public void disp(){
		int score = dataManager.Score;
		if (score < 0) {score = 0;}
		if (score > 999999) {score = 999999;}
		string str = score.ToString ("000000");

		bool comp = true;
		for (int i = 0; i < str.Length; i++) {
			string bname = "n" + str [i];
			// comp stays true only through the run of leading zeros. For 1200, formatted as
			// "001200", slots 0 and 1 are half transparent and slots 2 to 5 are full.
			if(comp && str[i]=='0' && i<str.Length-1){
				point[i].GetComponent<Renderer>().material.color = colorHalf;
			}else{
				point[i].GetComponent<Renderer>().material.color = colorFull;
				comp = false;
			}
			a_point[i].Play(bname);
		}
	}
}
