/*
 * Shows a combo count as up to three digit sprites, with four character sprites that slide in,
 * hold and slide back out. play restarts the "blow_start" animation, calls disp to lay out the
 * digits and activate the characters, and arms frame countdowns. Update runs those countdowns
 * down, hiding the digits after 60 frames and each character when its own countdown reaches zero.
 * Start must run before play, because it fills the child arrays and finds the characters by scene
 * name.
 */
using UnityEngine;

public class game_blow : MonoBehaviour {
	GameObject[] combo;
	Renderer[] r_combo;
	Animator[] a_combo;
	/// <summary>
	/// Frames left before the three digit renderers are hidden; zero means no popup is showing.
	/// </summary>
	int count;

	/// <summary>
	/// Each character gets 0 to 20 extra frames. dogMove clamps its offset while a countdown is
	/// above 60, so the extra frames become a random wait before that character slides in.
	/// </summary>
	private float dog_delay = 20;
	private GameObject dogL1, dogL2, dogR1, dogR2;
	private Vector3 dogL1_Appear = new Vector3 (-1.24f, 1.37f, 1);
	private Vector3 dogL2_Appear = new Vector3 (-2.28f, -0.9f, 1);
	private Vector3 dogR1_Appear = new Vector3 (1.69f, 1.23f, 1);
	private Vector3 dogR2_Appear = new Vector3 (2.96f, -0.98f, 1);
	/// <summary>
	/// Offsets added to each Appear position at the start and end of the slide.
	/// </summary>
	private Vector3 dogL_Move = new Vector3 (-3, -2.5f, 1);
	private Vector3 dogR_Move = new Vector3 (3, -2.5f, 1);
	private int dcount1, dcount2, dcount3, dcount4;

	void Start () {
		// disp and Update index children 0 to 2 directly, so this object needs at least three
		// digit children.
		combo = new GameObject[this.gameObject.transform.childCount];
		r_combo = new Renderer[this.gameObject.transform.childCount];
		a_combo = new Animator[this.gameObject.transform.childCount];

		int cnt = 0;
		foreach (Transform child in transform) {
			combo [cnt] = child.gameObject;
			r_combo [cnt] = combo [cnt].GetComponent<Renderer>();
			r_combo[cnt].enabled = false;
			a_combo [cnt] = combo [cnt].GetComponent<Animator>();
			cnt++;
		}

		dogL1 = GameObject.Find ("blow_chara_L1");
		dogL2 = GameObject.Find ("blow_chara_L2");
		dogR1 = GameObject.Find ("blow_chara_R1");
		dogR2 = GameObject.Find ("blow_chara_R2");
		dogL1.SetActive (false);
		dogL2.SetActive (false);
		dogR1.SetActive (false);
		dogR2.SetActive (false);
	}

	void Update () {
		if (count > 0) {
			count--;
			if (count == 0) {
				combo[0].GetComponent<Renderer>().enabled = false;
				combo[1].GetComponent<Renderer>().enabled = false;
				combo[2].GetComponent<Renderer>().enabled = false;
			}
		}

		if (dcount1 > 0) {
			// dogMove sees the countdown before it is decremented, so it gets every value from the
			// starting count down to 1.
			dogMove(dogL1, dogL1_Appear, dogL_Move, dcount1);
			dcount1--;
			if (dcount1 == 0) {
				dogL1.SetActive(false);
			}
		}
		if (dcount2 > 0) {
			dogMove(dogL2, dogL2_Appear, dogL_Move, dcount2);
			dcount2--;
			if (dcount2 == 0) {
				dogL2.SetActive(false);
			}
		}
		if (dcount3 > 0) {
			dogMove(dogR1, dogR1_Appear, dogR_Move, dcount3);
			dcount3--;
			if (dcount3 == 0) {
				dogR1.SetActive(false);
			}
		}
		if (dcount4 > 0) {
			dogMove(dogR2, dogR2_Appear, dogR_Move, dcount4);
			dcount4--;
			if (dcount4 == 0) {
				dogR2.SetActive(false);
			}
		}
	}

	public void play(int n){
		GetComponent<Animator>().Play("blow_start",-1,0f);
		disp (n);
		count = 60;

		// With Random.value 0.5 this gives 60 + 10 = 70, so the character waits until 60 and
		// finishes its slide-out at 1.
		dcount1 = 60 + (int)(Random.value*dog_delay);
		dcount2 = 60 + (int)(Random.value*dog_delay);
		dcount3 = 60 + (int)(Random.value*dog_delay);
		dcount4 = 60 + (int)(Random.value*dog_delay);
	}

	/// <summary>
	/// Clamps n to 0..999, and its digit count picks the layout: one digit sits centred on child 2,
	/// two digits at ±0.225, three at -0.45/0/0.45. Each digit animator plays "n" plus that digit,
	/// so 47 sets child 1 to "n4" and child 2 to "n7" and hides child 0.
	/// </summary>
	public void disp(int n){
		int num = n;
		if (num < 0) {num = 0;}
		if (num > 999) {num = 999;}
		string str = num.ToString ();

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

		dogL1.SetActive(true);
		dogL2.SetActive(true);
		dogR1.SetActive(true);
		dogR2.SetActive(true);
	}

	/// <summary>
	/// c in 60..50 slides in with t=(c-50)/10, so 60 puts the character at pos+mov and 50 puts it
	/// at pos. It holds at pos from 49 to 10. Below 10 it slides out with t=c/10, so 9 gives
	/// pos+0.1·mov and 1 gives pos+0.9·mov. Vector3.Lerp clamps t, so counts above 60 stay at
	/// pos+mov.
	/// </summary>
	private void dogMove(GameObject obj, Vector3 pos, Vector3 mov, int c){
		if (c >= 10 && c < 50) {
		} else if (c < 10) {
			float val = c/10.0f;
			Vector3 p = obj.transform.position;
			p = pos + Vector3.Lerp(mov, Vector3.zero, val);
			obj.transform.position = p;
		} else {
			float val = (c-50)/10.0f;
			Vector3 p = obj.transform.position;
			p = pos + Vector3.Lerp(Vector3.zero, mov, val);
			obj.transform.position = p;
		}
	}
}
