/*
 * Shows a tap ring that grows from scale 0.01 to 1.5 and fades out over 15 frames. Calling hit
 * restarts the ring from the beginning, even if it is already playing.
 */
using UnityEngine;

public class game_tap_effect : MonoBehaviour {
	private float Time = 15;
	
	private Color startColor = new Color (1, 1, 1, 1);
	private Color endColor = new Color (1, 1, 1, 0);
	
	private Vector3 startScale = new Vector3 (0.01f, 0.01f, 1);
	private Vector3 endScale   = new Vector3 (1.5f, 1.5f, 1);

	private float Count;
	private Renderer rnd;
	
	void Start () {
		rnd = GetComponent<Renderer>();
		rnd.enabled = false;
	}

	void Update () {
		if (!rnd.enabled) {return;}

		Count ++;
		float a = Count / Time;
		
		if (a >= 1) {
			rnd.enabled = false;
		} else {
			transform.localScale = Vector3.Lerp (startScale, endScale, a);
			rnd.material.color = Color.Lerp (startColor, endColor, a);
		}
	}

	public void hit(){
		rnd.enabled = true;
		Count = 0;
	}
}
