/*
 * Moves a bonus sprite across the screen on a wavy path and runs a growing, fading heart when it
 * is collected. appear resets all counters and picks a random side, random end heights and random
 * wave shapes, then counts the appearance in dataManager.Data. Update moves the sprite over 300
 * frames until it crosses or rises above height 8. cure turns off the collider, places the
 * "bonus_heart" object below the sprite and counts the pickup. Start must run first, since it
 * finds that heart and hides everything.
 */
using UnityEngine;

public class game_bonus : MonoBehaviour {
	private float Time = 300;
	private float HeartCount = 60;
	private float Fade = 60;
	/// <summary>
	/// Per-frame growth of FloatingPower after cure, so lift is quadratic: after n frames Floating
	/// is 0.00275·n(n+1)/2, about 2.5 at n=42.
	/// </summary>
	private float FloatingForce = 0.00275f;
	
	private Vector3 heartPos = new Vector3 (0, -1.75f, 0);
	private Vector3 scaleStart = new Vector3 (1, 1, 1);
	private Vector3 scaleEnd = new Vector3 (4, 4, 1);
	private Color colorStart = new Color (1, 1, 1, 1);
	private Color colorEnd   = new Color (1, 1, 1, 0);
	
	private float Count;
	private bool  Cure;
	private float Floating;
	private float FloatingPower;
	
	private float height;
	
	private Vector3  startPos;
	private Vector3  endPos;
	private GameObject obj;
	private Renderer rnd;
	private BoxCollider2D col;

	// Use this for initialization
	void Start () {
		obj = GameObject.Find ("bonus_heart");
		obj.SetActive (false);

		rnd = GetComponent<Renderer>();
		rnd.enabled = false;

		col = GetComponent<BoxCollider2D>();
		col.enabled = false;

	}


	private float Amp1 = 1;
	private float Cycle1 = 30;
	private float Phase1 = 1;
	private float Amp2 = 1;
	private float Cycle2 = 30;
	private float Phase2 = 1;

	// Update is called once per frame
	void Update () {

		// The heart grows from scale 1 to 4 and fades to clear over 60 frames, then is
		// deactivated. Floating keeps growing while Cure stays set, and that lift carries the
		// sprite upward until the height check below hides it.
		if (Cure) {
			HeartCount++;
			float val = HeartCount/Fade;
			if(val >= 1){
				obj.SetActive(false);
			}
			obj.transform.localScale = Vector3.Lerp(scaleStart, scaleEnd, val);
			obj.GetComponent<Renderer>().material.color = Color.Lerp(colorStart, colorEnd, val);
			
			FloatingPower += FloatingForce;
			Floating += FloatingPower;
		}

		if (!rnd.enabled) {return;}
		
		Count ++;
		float a = Count / Time;
		// Ends the pass either when it has crossed or when the post-cure lift has carried it above
		// 8.
		if (a >= 1 || height > 8) {
			rnd.enabled = false;
			col.enabled = false;
		} else {
			// Cycle1 equals Time, so wave 1 completes one full sine period per crossing.
			Phase1 += 1/Cycle1;
			if (Phase1>=1){
				Phase1=0;
			}
			float h1 = Mathf.Sin (Phase1 * 3.141592f * 2) * Amp1;

			Phase2 += 1/Cycle2;
			// Wrapping at 2 lands on a whole sine period, so the wave has no jump.
			if (Phase2>=2){
				Phase2=0;
			}
			float h2 = Mathf.Sin (Phase2 * 3.141592f * 2) * Amp2;
			
			Vector3 p = Vector3.Lerp(startPos, endPos, a);
			p.y += h1;
			p.y += h2;
			p.y += Floating;
			height	    = p.y;

			transform.localPosition = p;
		}
	}

	public void appear(){
		if (rnd.enabled) {return;}
		
		rnd.enabled = true;
		col.enabled = true;

		Count    = 0;
		HeartCount = 0;
		Floating = 0;
		FloatingPower = 0;
		height   = 0;
		Cure   = false;

		float val = UnityEngine.Random.value;
		if (val < 0.5) {
			// Right-to-left pass; both ends get a height in 0.5..3.0.
			startPos = new Vector3 (+5.25f, (UnityEngine.Random.value*2.5f) + 0.5f, 1);
			endPos   = new Vector3 (-5.25f, (UnityEngine.Random.value*2.5f) + 0.5f, 1);
		} else {
			startPos = new Vector3 (-5.25f, (UnityEngine.Random.value*2.5f) + 0.5f, 1);
			endPos   = new Vector3 (+5.25f, (UnityEngine.Random.value*2.5f) + 0.5f, 1);
		}

		Cycle1 = Time;
		// 2 to 6 times the crossing length, so wave 2 covers only 1/6 to 1/2 of a period per pass.
		Cycle2 = Time * ((UnityEngine.Random.value*4)+2);
		Amp1   = (UnityEngine.Random.value*1.5f) + 0.25f;
		Amp2   = (UnityEngine.Random.value*1.5f) + 0.25f;


		dataManager.Data.HeartAppear ++;
	}

	public void cure(){
		col.enabled = false;
		Cure = true;

		obj.SetActive (true);
		obj.transform.position = transform.position + heartPos;

		dataManager.Data.HeartGet ++;
	}

	public void disable(){
		col.enabled = false;
	}

	public void reset(){
		transform.localPosition = startPos;
		rnd.enabled = false;
		col.enabled = false;
	}
}
