/*
 * A component whose Start and Update bodies are both empty.
 */
using UnityEngine;

public class galleryCondition : MonoBehaviour {
	
	void Start () {
	}
	
	void Update () {
	}
}
