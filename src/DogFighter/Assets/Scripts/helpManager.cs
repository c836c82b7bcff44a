/*
 * Runs a three-page help screen with a state machine in Update: state 0 fades in, state 1 reads
 * input, state 2 slides between pages and state 3 fades out before loading "title". Start loads
 * saved settings or writes them if none load, applies the music and sound mute flags, hooks the
 * back button to buttonDecide and sets the arrows for page 0.
 */
using UnityEngine;

public class helpManager : MonoBehaviour {
	private Color startColor = new Color (1.0f,1.0f,1.0f,0.0f);
	private Color endColor   = new Color (1.0f,1.0f,1.0f,1.0f);

	private int state;
	private float count;

	private GameObject fade;
	private AudioSource[] se;

	private int page;
	private GameObject help;
	private GameObject arrow_l;
	private GameObject arrow_r;

	private tapManager TapManager;

	void Start () {
		dataManager.setCameraRect (GetComponent<Camera>());

		// Loads once per session; if loading fails, saving right away creates a save from the
		// current data.
		if (!dataManager.loaded) {
			if (!dataManager.load()) {
				dataManager.save();
			}
		}

		AudioSource bgm = GameObject.Find ("bgm").GetComponent<AudioSource> ();
		bgm.mute = !dataManager.bgmEnable;

		se = GameObject.Find ("SE").GetComponents<AudioSource> ();
		for (int i=0; i<se.Length; i++) {
			se[i].mute = !dataManager.seEnable;
		}

		fade = GameObject.Find ("transition");
		fade.transform.position = new Vector3 (0, 0, 0);
		fade.GetComponent<Renderer> ().material.color = endColor;
		
		help = GameObject.Find ("help");

		GameObject obj = GameObject.Find ("back");
		button_guide bg = obj.GetComponent<button_guide>();
		if (bg != null) {
			bg.onDecide += new button_guide.onDecideDelegate(this.buttonDecide);
		}

		TapManager = GameObject.Find ("tap_manager").GetComponent<tapManager>();

		// Set arrows
		arrow_l = GameObject.Find ("arrow_l");
		arrow_r = GameObject.Find ("arrow_r");
		Animator a_l = arrow_l.GetComponent<Animator> ();
		Animator a_r = arrow_r.GetComponent<Animator> ();
		a_l.Play("arrow_l");
		a_r.Play("arrow_r");
		setArrowState ();
	}

	void Update () {
		if (state == 0) {
			count ++;
			// Fades the cover from opaque to clear over sceneManager.fadeIn frames, then
			// deactivates it so input can start.
			float a = count/sceneManager.fadeIn;
			fade.GetComponent<Renderer>().material.color = Color.Lerp (endColor, startColor, a);
			if (count >= sceneManager.fadeIn) {
				state = 1;
				count = 0;
				fade.SetActive(false);
			}

			return;
		}else if (state == 1) {
			// A click on an arrow takes priority. Otherwise a right flick goes back a page and a
			// left flick goes forward.
			if (Input.GetMouseButtonDown (0)) {
				Vector3 down = Camera.main.ScreenToWorldPoint (Input.mousePosition);
				
				Collider2D col = Physics2D.OverlapPoint (down);
				if (col != null) {
					GameObject obj = col.transform.gameObject;
					Debug.Log(obj.name);
					if (obj != null) {
						if (obj.name == "arrow_l"){
							pageDown ();
						}else if (obj.name == "arrow_r"){
							pageUp ();
						}
					}
				}
			} else if (TapManager.flickR) {
				pageDown ();
			} else if (TapManager.flickL) {
				pageUp ();
			}
		}else if (state == 2) {
			// The slide lasts 30 frames, and input is ignored until it ends. Each frame moves help
			// 30% of the remaining way to x = -page·6.4, so page 1 targets -6.4.
			count ++;
			if(count >= 30){
				state = 1;
				count = 0;
				setArrowState ();
			}

			Vector3 pos_c = help.transform.position;
			Vector3 pos_t = new Vector3 (-page*6.4f, 0, 0);
			help.transform.position = Vector3.Lerp (pos_c, pos_t, 0.3f);

		}else if (state == 3) {
			count ++;
			float a = count/sceneManager.fadeOut;
			fade.GetComponent<Renderer>().material.color = Color.Lerp (startColor, endColor, a);
			
			if (count >= sceneManager.fadeOut) {
				state = 0;
				count = 0;
				sceneManager.loadLevel ("title");
			}
		
		}
	}

	private void pageDown(){
		if (page > 0) {
			page--;
			state = 2;
			count = 0;
			playSE (0);
		}
	}
	
	private void pageUp(){
		// Page 2 is the last of three pages, numbered 0 to 2.
		if (page < 2) {
			page ++;
			state = 2;
			count = 0;
			playSE(0);
		}
	}

	private void setArrowState(){
		if (page == 0) {
			arrow_l.GetComponent<Renderer>().enabled = false;
			arrow_r.GetComponent<Renderer>().enabled = true;
		} else if (page == 2) {
			arrow_l.GetComponent<Renderer>().enabled = true;
			arrow_r.GetComponent<Renderer>().enabled = false;
		} else {
			arrow_l.GetComponent<Renderer>().enabled = true;
			arrow_r.GetComponent<Renderer>().enabled = true;
		}
	}

	private void playSE(int id){
		// The code uses index 0 for page turns and index 1 for the back button.
		se[id].PlayOneShot (se[id].clip);
	}
	
	/// <summary>
	/// Called from the back button's onDecide event. It starts the fade-out, and the title scene
	/// loads when that fade finishes.
	/// </summary>
	public void buttonDecide(GameObject obj){
		state = 3;
		count = 0;
		fade.SetActive(true);
		playSE(1);
	}
}
