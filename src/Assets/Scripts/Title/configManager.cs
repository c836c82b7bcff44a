/*
 * Runs the settings screen. It fades in, then lets the user toggle BGM, sound effects and the
 * energy side or open a mail draft. When the back button confirms, it fades out and loads the
 * title scene. Start loads saved data through dataManager and plays each setting's current
 * animator state. Update steps through state 0 (fade-in), 1 (input) and 2 (fade-out), and
 * buttonDecide, hooked onto the back button's onDecide, is the only way into state 2.
 */
using UnityEngine;
using System;

/// <summary>
/// Editable in the Inspector; the subject and body are URL-escaped before they go into the mailto
/// link.
/// </summary>
[Serializable]
public class MailData
{
	public string email = "sample@sample.com";
	public string subject = "件名を入力";
	public string body = "本文を入力";
}

[Serializable]
public class configManager : MonoBehaviour
{
	/// <summary>
	/// 0 means fading in, 1 waiting for taps, 2 fading out; it starts at 0 by default.
	/// </summary>
	private int state;
	private float count;

	private GameObject		fade;
	private Animator        bgm_base;
	private Animator        bgm_icon;
	private Animator        se_base;
	private Animator        se_icon;
	private Animator        energy_base;
	private Animator        energy_icon;
    private Animator        cat;
	private AudioSource		audioSource;
	private AudioSource[]	se;
	private Color			startColor = new Color(1.0f, 1.0f, 1.0f, 0.0f);
	private Color			endColor = new Color(1.0f, 1.0f, 1.0f, 1.0f);

	public MailData mailData;

	// Use this for initialization
	void Start ()
	{
		dataManager.setCameraRect (this.GetComponent<Camera> ());

		// セーブデータ読み込み
		if (!dataManager.loaded && !dataManager.load ()) {
			// Writes defaults only when nothing has been loaded yet and the load reports failure.
			dataManager.save ();
		}

		fade = GameObject.Find ("transition");
		// The fade cover starts fully opaque at the origin, so the scene appears from behind it.
		fade.transform.position = new Vector3 (0.0f, 0.0f, 0.0f);
		fade.GetComponent<Renderer> ().material.color = endColor;

		GameObject back = GameObject.Find ("back");
		button_guide bg = back.GetComponent<button_guide> ();
		if (bg != null) {
			bg.onDecide += buttonDecide;
		}

		GameObject bgm_base_object = GameObject.Find ("bgm_base");
		GameObject bgm_icon_object = GameObject.Find ("bgm_icon");
		GameObject se_base_object = GameObject.Find ("se_base");
		GameObject se_icon_object = GameObject.Find ("se_icon");
		GameObject energy_base_object = GameObject.Find ("energy_base");
		GameObject energy_icon_object = GameObject.Find ("energy_icon");
        GameObject cat_object = GameObject.Find("cat");

		bgm_base = bgm_base_object.GetComponent<Animator> ();
		bgm_icon = bgm_icon_object.GetComponent<Animator> ();
		se_base = se_base_object.GetComponent<Animator> ();
		se_icon = se_icon_object.GetComponent<Animator> ();
		energy_base = energy_base_object.GetComponent<Animator> ();
		energy_icon = energy_icon_object.GetComponent<Animator> ();
        cat = cat_object.GetComponent<Animator>();

		audioSource = GameObject.Find ("bgm").GetComponent<AudioSource>();
		// Every AudioSource on the SE object; playSE uses index 0 for taps and 1 for the back
		// button, so there must be at least two.
		se = GameObject.Find ("SE").GetComponents<AudioSource>();

		if (dataManager.bgmEnable) {
			bgm_base.Play ("bgm_on");
			bgm_icon.Play ("bgm_icon_on");
			audioSource.mute = false;
		} else {
			bgm_base.Play ("bgm_off");
			bgm_icon.Play ("bgm_icon_off");
			audioSource.mute = true;
		}

		if (dataManager.seEnable) {
			se_base.Play ("se_on");
			se_icon.Play ("se_icon_on");
		} else {
			se_base.Play ("se_off");
			se_icon.Play ("se_icon_off");
		}

		if (dataManager.energyLeft) {
			energy_base.Play ("energy_l");
			energy_icon.Play ("energy_icon_l");
		} else {
			energy_base.Play ("energy_r");
			energy_icon.Play ("energy_icon_r");
		}

        cat.Play("mail");
	}
	
	// Update is called once per frame
	void Update ()
	{
		if (state == 0) {
			count += 1.0f;

			// With a fadeIn of 30, count 15 gives a lerp of 0.5 and a half-transparent cover; at
			// 30 the cover is hidden and input opens.
			float lerp = count / sceneManager.fadeIn;
			fade.GetComponent<Renderer> ().material.color = Color.Lerp (endColor, startColor, lerp);

			if (count >= sceneManager.fadeIn) {
				state = 1;
				count = 0.0f;
				fade.SetActive (false);
			}
		} else if (state == 1) {
			if (Input.GetMouseButtonDown (0)) {
				Vector3 worldPoint = Camera.main.ScreenToWorldPoint (Input.mousePosition);
				Collider2D col = Physics2D.OverlapPoint (worldPoint);
				if (col != null) {
					GameObject obj = col.transform.gameObject;
					if (obj != null) {
						if (obj.name == "bgm_set")
						{
							dataManager.bgmEnable = !dataManager.bgmEnable;
							if (dataManager.bgmEnable) {
								bgm_base.Play ("bgm_on");
								bgm_icon.Play ("bgm_icon_on");
								audioSource.mute = false;
							} else {
								bgm_base.Play ("bgm_off");
								bgm_icon.Play ("bgm_icon_off");
								audioSource.mute = true;
							}
						}
						else if (obj.name == "se_set")
						{
							dataManager.seEnable = !dataManager.seEnable;
							// Played after the flag flips, so turning effects on plays the tap
							// sound and turning them off stays silent.
							playSE(0);
							if (dataManager.seEnable) {
								se_base.Play ("se_on");
								se_icon.Play ("se_icon_on");
							} else {
								se_base.Play ("se_off");
								se_icon.Play ("se_icon_off");
							}
						}
						else if (obj.name == "energy_set")
						{
							dataManager.energyLeft = !dataManager.energyLeft;
							playSE(0);
							if (dataManager.energyLeft) {
								energy_base.Play ("energy_l");
								energy_icon.Play ("energy_icon_l");
							} else {
								energy_base.Play ("energy_r");
								energy_icon.Play ("energy_icon_r");
							}
						}
						else if (obj.name == "mail")
						{
							playSE(0);

							// EscapeDataString percent-encodes spaces, ampersands and non-ASCII
							// text so they survive inside the query string.
							string body = System.Uri.EscapeDataString (mailData.body);
							string subject = System.Uri.EscapeDataString (mailData.subject);
							Application.OpenURL ("mailto:" + mailData.email + "?subject=" + subject + "&body=" + body);
						}
					}
				}
			}
		} else if (state == 2) {
			count += 1.0f;

			// The reverse of the fade-in: the cover goes from clear to opaque over fadeOut frames
			// before the title scene loads.
			float lerp = count / sceneManager.fadeOut;
			fade.GetComponent<Renderer> ().material.color = Color.Lerp (startColor, endColor, lerp);

			if (count >= sceneManager.fadeOut) {
				state = 0;
				count = 0.0f;
				sceneManager.loadLevel ("title");
			}
		}
	}

	private void playSE(int id)
	{
		// Silent when effects are disabled; expects se to hold the requested index.
		if( !dataManager.seEnable ) return;

		se[id].PlayOneShot( se[id].clip );
	}

	public void buttonDecide(GameObject obj) {
		// Leaves state 1, so taps on the settings stop being handled during the fade-out.
		state = 2;
		count = 0.0f;
		fade.SetActive (true);
		playSE(1);
	}
}
