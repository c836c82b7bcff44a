/*
 * Cycles the background through three looks by playing named states on four animators: the base
 * pair shows the current look and the transition pair holds the next one. A frame countdown
 * starting at Stable + Trans runs only while the static Play flag is true. During its last Trans
 * frames the transition pair fades in over the base, and when it drops below zero the step
 * advances 0→1→2→0, the pairs are reassigned and the overlay hidden. restart sets Play and returns
 * to step 0.
 */
using UnityEngine;

[System.Serializable]
public class BgData
{
	/// <summary>
	/// Frame counts for how long a look holds before fading and how long the fade takes.
	/// </summary>
	public int Stable = 300;
	public int Trans = 120;
}

[System.Serializable]
public class gameBg : MonoBehaviour
{
	private GameObject bg;
	private GameObject bg_built;
	private GameObject bg_trans;
	private GameObject bg_built_trans;

	private Animator a_bg;
	private Animator a_bg_built;
	private Animator a_bg_trans;
	private Animator a_bg_built_trans;

	private int stat;
	private float count;

	/// <summary>
	/// Static, so it gates Update in every gameBg instance; only restart sets it true here.
	/// </summary>
	public static bool Play = false;
	public BgData data;

	private static Color colorStart = new Color (1f, 1f, 1f, 1f);
	private static Color colorEnd = new Color (1f, 1f, 1f, 0f);

	void Start ()
	{
		//背景関連設定
		bg = GameObject.Find ("bg");
		bg_built = GameObject.Find ("bg_built");
		bg_trans = GameObject.Find ("bg_transition");
		bg_built_trans = GameObject.Find ("bg_built_transition");

		a_bg = bg.GetComponent<Animator> ();
		a_bg_built = bg_built.GetComponent<Animator> ();
		a_bg_trans = bg_trans.GetComponent<Animator> ();
		a_bg_built_trans = bg_built_trans.GetComponent<Animator> ();

		a_bg.Play ("bg01");
		a_bg_built.Play ("bg_built01");
		a_bg_trans.Play ("bg02");
		a_bg_built_trans.Play ("bg_built02");
		
		count = data.Stable + data.Trans;
		
		bg_trans.GetComponent<Renderer>().enabled = false;
		bg_built_trans.GetComponent<Renderer>().enabled = false;
	}

	void Update ()
	{
		if (!Play) {
			return;
		}

		count--;

		// With the defaults, count starts at 420 and only the base shows until it drops under 120;
		// below 0 the step advances and the countdown restarts.
		if (count < 0) {
			stat++;
			if (stat > 2) {
				stat = 0;
			}
			
			switch (stat) {
			case 0:
				a_bg.Play("bg01");
				a_bg_built.Play("bg_built01");
				a_bg_trans.Play("bg02");
				a_bg_built_trans.Play("bg_built02");
				break;
			case 1:
				a_bg.Play("bg02");
				a_bg_built.Play("bg_built02");
				a_bg_trans.Play("bg03");
				a_bg_built_trans.Play("bg_built03");
				break;
			case 2:
				a_bg.Play("bg03");
				a_bg_built.Play("bg_built03");
				a_bg_trans.Play("bg01");
				a_bg_built_trans.Play("bg_built01");
				break;
			}
			
			count = data.Stable + data.Trans;
			
			bg_trans.GetComponent<Renderer>().enabled = false;
			bg_built_trans.GetComponent<Renderer>().enabled = false;
		} else if (count < data.Trans) {
		
			if (!bg_trans.GetComponent<Renderer>().enabled) {
				bg_trans.GetComponent<Renderer>().enabled = true;
				bg_built_trans.GetComponent<Renderer>().enabled = true;
			}
		
			// t rises from 0 toward 1 as count falls from Trans to 0; count 60 of 120 gives t =
			// 0.5, a half-opaque overlay.
			float t = 1f - (count / data.Trans);
			bg_trans.GetComponent<Renderer>().material.color = Color.Lerp (colorEnd, colorStart, t);
			bg_built_trans.GetComponent<Renderer>().material.color = Color.Lerp (colorEnd, colorStart, t);
		}
	}

	public void restart()
	{
		// Also returns to step 0 with its states and a full countdown, so the cycle starts over.
		Play = true;
		
		stat = 0;
		a_bg.Play ("bg01");
		a_bg_built.Play ("bg_built01");
		a_bg_trans.Play ("bg02");
		a_bg_built_trans.Play ("bg_built02");
		
		count = data.Stable + data.Trans;
		
		bg_trans.GetComponent<Renderer>().enabled = false;
		bg_built_trans.GetComponent<Renderer>().enabled = false;
	}
}
