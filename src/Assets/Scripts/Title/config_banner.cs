/*
 * Opens the Android store link when a tap lands on a collider whose GameObject has this object's
 * name, but only if that link is set.
 */
using UnityEngine;

public class config_banner : MonoBehaviour {
	public string url_ios;
	public string url_android;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		if (Input.GetMouseButtonDown (0)) {
			Vector3 worldPoint = Camera.main.ScreenToWorldPoint (Input.mousePosition);
			Collider2D col = Physics2D.OverlapPoint (worldPoint);
			if (col != null) {
				GameObject obj = col.transform.gameObject;
				if (obj.name == name && !string.IsNullOrEmpty (url_android)) {
					Application.OpenURL (url_android);
				}
			}
		}
	}
}
