/*
 * Runs a timed fever effect through Off, Start, Stable, Finish and back to Off, advanced one frame
 * per Update, with step0, step1 and step2 as the frame lengths of the last three states. start10
 * shows only the fever10 particles: 30 frames to Stable, off after 60 more, then 300 frames of
 * Finish. start50 also shows the fever50 and comment sprites, fading them in over 60 frames,
 * holding 180 and fading out over 60. finish cancels at once. Start must run first, because it
 * finds these objects by name.
 */
using UnityEngine;

public class game_fever : MonoBehaviour {
	private enum FeverState{
		Off    = 0,
		Start  = 1,
		Stable = 2,
		Finish = 3
	}
	private FeverState State;
	private float count;
	private float step0 = 100;
	private float step1 = 100;
	private float step2 = 100;

	private GameObject fever10;
	private GameObject fever50;
	private GameObject comment;

	private ParticleSystem particle10;
	private Renderer render50;
	private Renderer renderCm;

	private Color startColor = new Color (1, 1, 1, 1);
	private Color endColor   = new Color (1, 1, 1, 0);

	private float offset;

	void Start () {
		transform.localPosition = Vector3.zero;

		fever10 = GameObject.Find ("fever10");
		fever50 = GameObject.Find ("fever50");
		comment = GameObject.Find ("comment");

		particle10 = fever10.GetComponent<ParticleSystem>();
		particle10.randomSeed = 0;

		render50   = fever50.GetComponent<Renderer>();
		renderCm   = comment.GetComponent<Renderer>();

		fever10.SetActive (false);
		render50.enabled = false;
		renderCm.enabled = false;
	}

	void Update () {
		float val = 0;
		switch (State) {
		case FeverState.Off:
			break;
		case FeverState.Start:
			count ++;
			val = count/step0;
			if (val>=1){
				// Colour fades only touch the sprites when start50 enabled them; under start10
				// these states just count frames.
				if(render50.enabled){
					render50.material.color = startColor;
					renderCm.material.color = startColor;
				}
				State = FeverState.Stable;
				count = 0;
			}else{
				if(render50.enabled){
					render50.material.color = Color.Lerp (endColor, startColor, val);
					renderCm.material.color = Color.Lerp (endColor, startColor, val);
				}
			}
			break;
		case FeverState.Stable:
			count ++;
			val = count/step1;
			if (val>=1){
				// Particles stop when Stable ends, before any fade-out.
				fever10.SetActive(false);
				State = FeverState.Finish;
				count = 0;
			}
			break;
		case FeverState.Finish:
			count ++;
			val = count/step2;
			if (val>=1){
				if(render50.enabled){
					render50.material.color = endColor;
					render50.enabled = false;
					renderCm.material.color = endColor;
					renderCm.enabled = false;
				}
				State = FeverState.Off;
				count = 0;
			}else{
				if(render50.enabled){
					render50.material.color = Color.Lerp (startColor, endColor, val);
					renderCm.material.color = Color.Lerp (startColor, endColor, val);
				}
			}
			break;
		default:
			break;
		}

		// Runs after the fade has set the colour, and replaces the green channel with offset.
		// offset starts at 0 and drops by 0.005 every frame.
		if (State!=FeverState.Off && render50.enabled) {
			Color col = render50.material.color;
			offset -= 0.005f;
			col.g = offset;
			render50.material.color = col;
		}

	}

	public void start10(){
		step0 = 30;
		step1 = 60;
		step2 = 300;

		render50.enabled = false;
		renderCm.enabled = false;

		State = FeverState.Start;
		count = 0;
		offset = 0;

		fever10.SetActive (true);
	}

	public void start50(){
		step0 = 60;
		step1 = 180;
		step2 = 60;

		render50.enabled = true;
		renderCm.enabled = true;
		
		State = FeverState.Start;
		count = 0;
		offset = 0;

		fever10.SetActive (true);
	}

	public void finish(){
		State = FeverState.Off;
		count = 0;
		offset = 0;

		fever10.SetActive (false);
		render50.enabled = false;
		renderCm.enabled = false;
	}
}
