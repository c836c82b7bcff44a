/*
 * Holds five public bool fields; Start and Update are empty.
 */
using UnityEngine;

public class debugControl : MonoBehaviour {
	public bool DebugEnable;
	public bool CancelCount;
	public bool BaseScroll;
	public bool StartScroll;
	public bool B1;

	void Start () {
	}
	
	void Update () {
	}
}
