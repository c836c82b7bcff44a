/*
 * Animates a clickable sprite button through press, hold, release and confirm states from mouse or
 * touch input. Each frame, Update hit-tests the pointer with Physics2D and picks a state through
 * switchState. It then advances a frame counter that drives the scale, the tint and a blinking
 * first child used as a highlight. Releasing over the button enters Decide and calls the onDecide
 * subscribers, and reset returns the button to Off from outside.
 */
using UnityEngine;

public class button_guide : MonoBehaviour {
	public delegate void onDecideDelegate(GameObject obj);

	public onDecideDelegate onDecide;

	public enum State{
		Off,
		Pick,
		Idle,
		Release,
		Decide
	}

	private State stat;
	/// <summary>
	/// Frames since the last state change; switchState zeroes it and Update adds 1 each frame.
	/// </summary>
	private float count;

	private static Vector3 startScale = new Vector3(1.0f, 1.0f, 1.0f);
	private static Vector3 endScale = new Vector3(1.15f, 1.15f, 1.15f);
	private static Vector3 decideScale = new Vector3(1.3f, 1.3f, 1.3f);
	private static Color normalColor = new Color(1.0f, 1.0f, 1.0f);
	private static Color decideColor = new Color(0.7f, 0.7f, 0.7f);

	private GameObject back;
	private Renderer rend;

	/// <summary>
	/// Number of frames a grow, shrink or confirm animation takes; blinkCount sets the half-period
	/// of the blink.
	/// </summary>
	private static readonly float scaleCount = 5.0f;
	private static readonly float blinkCount = 30.0f;

	// Use this for initialization
	void Start () {
		if (transform.childCount > 0) {
			back = transform.GetChild (0).gameObject;
			rend = back.GetComponent<Renderer> ();
			rend.enabled = false;
		}
		stat = State.Off;
	}

	// Update is called once per frame
	void Update () {
		// 決定中のスケールは上書きしない
		if (stat != State.Decide) {
			if (Input.GetMouseButtonUp (0)) {
				Vector3 worldPoint = Camera.main.ScreenToWorldPoint (Input.mousePosition);
				Collider2D col = Physics2D.OverlapPoint (worldPoint);
				if (col != null) {
					GameObject obj = col.transform.gameObject;
					// Matching is by GameObject name, so the hit collider must sit on an object
					// with the same name as this one.
					if (obj.name == name) {
						switchState (State.Decide);
						if (onDecide != null) {
							onDecide (obj);
						}
					}
				}
			} else if (Input.GetMouseButton (0)) {
				Vector3 worldPoint = Camera.main.ScreenToWorldPoint (Input.mousePosition);
				Collider2D col = Physics2D.OverlapPoint (worldPoint);
				if (col != null) {
					GameObject obj = col.transform.gameObject;
					if (obj.name == name) {
						// A button already held in Idle is not sent back to Pick, so the grow
						// animation does not restart.
						if (stat != State.Idle) {
							switchState (State.Pick);
						}
					} else if(stat != State.Off) {
						switchState (State.Release);
					}
				} else if(stat != State.Off) {
					switchState (State.Release);
				}
			} else if (stat != State.Off && stat != State.Decide) {
				switchState (State.Release);
			}
		}

		// Counted after any state switch, so the first animated frame uses count 1. In Pick, toBig
		// then lerps by 1/5 = 0.2, and Idle follows at count 5.
		count += 1.0f;

		switch (stat) {
		case State.Off:
			break;
		case State.Pick:
			blink ();
			toBig ();
			if (count >= scaleCount) {
				switchState (State.Idle);
			}
			break;
		case State.Idle:
			blink ();
			break;
		case State.Release:
			blink ();
			toSmall ();
			if (count >= scaleCount) {
				switchState (State.Off);
			}
			break;
		case State.Decide:
			blink ();
			// Update has no way out of Decide; the confirm scale stops growing after scaleCount
			// frames and the state holds until reset.
			if (count < scaleCount) {
				toDecide ();
			}
			break;
		}
	}

	public void switchState(State s) {
		// Asking for the current state returns early, so count keeps running.
		if (s == stat) {
			return;
		}
		stat = s;
		switch (stat) {
			case State.Off:
				count = 0;
				transform.localScale = startScale;
				GetComponent<Renderer> ().material.color = normalColor;
				if (rend != null) {
					rend.enabled = false;
				}
				break;
			case State.Pick:
				count = 0;
				if (back != null) {
					back.SetActive(true);
				}
				if (rend != null) {
					rend.enabled = true;
				}
				break;
			case State.Idle:
				count = 0;
				GetComponent<Renderer> ().material.color = decideColor;
				transform.localScale = endScale;
				break;
			case State.Release:
				count = 0;
				if (back != null) {
					back.SetActive(false);
				}
				if (rend != null) {
					rend.enabled = false;
				}
				break;
			case State.Decide:
				count = 0;
				if (back != null) {
					back.SetActive(true);
				}
				if (rend != null) {
					rend.enabled = true;
				}
				break;
		} 
	}

	public void blink() {
		if (back == null) {
			return;
		}

		Color backAlpha = back.GetComponent<Renderer> ().material.color;
		// Alpha follows cos(count/30·π)·0.25+0.25, which is 0.5 at count 0, about 0 at count 30
		// and back to 0.5 at 60.
		backAlpha.a = Mathf.Cos (count / blinkCount * 3.14f) * 0.25f + 0.25f;

		back.GetComponent<Renderer> ().material.color = backAlpha;
	}

	public void toBig() {
		float lerp = count / scaleCount;
		transform.localScale = Vector3.Lerp (startScale, endScale, lerp);
		GetComponent<Renderer> ().material.color = Color.Lerp (normalColor, decideColor, lerp);
	}

	public void toSmall() {
		// Runs the grow lerp backwards, so the scale reaches startScale when count hits
		// scaleCount.
		float lerp = 1.0f - (count / scaleCount);
		transform.localScale = Vector3.Lerp (startScale, endScale, lerp);
	}

	public void toDecide() {
		float lerp = count / scaleCount;
		transform.localScale = Vector3.Lerp (endScale, decideScale, lerp);
	}

	/// <summary>
	/// Sets the fields directly instead of calling switchState, so it still applies when stat is
	/// already Off.
	/// </summary>
	public void reset() {
		stat = State.Off;
		count = 0;
		transform.localScale = startScale;
		GetComponent<Renderer> ().material.color = normalColor;
		if (back != null) {
			back.SetActive(false);
		}
		if (rend != null) {
			rend.enabled = false;
		}
	}
}
