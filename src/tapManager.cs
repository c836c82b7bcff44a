/*
 * Turns left mouse button presses into one-frame gesture flags. Each Update clears the flags,
 * records the press position, counts the frames the button is held, and sorts the movement on
 * release into a tap or a flick along one of four directions. action reports whether any flag is
 * set.
 */
using System;
using UnityEngine;

[Serializable]
public class tapManager : MonoBehaviour {

    [Tooltip("有効時間"), Range(1.0f,1000.0f)]
    public int EnableCount = 60;

    [Tooltip("タップ範囲"), Range(1.0f, 10000.0f)]
    public float TapRange = 100.0f;

    [Tooltip("フリック範囲"), Range(1.0f, 10000.0f)]
    public float FlickRange = 100.0f;

    [Tooltip("フリック範囲(角度)"), Range(0.0f, 1.0f)]
    public float DirectionRange = 0.5f;

    private Vector3 DownPos;
    private Vector3 UpPos;
    private int Count;

    public Vector3 downPos {
        get { return DownPos; }
    }

    private bool Tap;
    public bool tap {
        get { return Tap; }
    }

    private bool FlickU;
    public bool flickU {
        get { return FlickU; }
    }

    private bool FlickD;
    public bool flickD {
        get { return FlickD; }
    }

    private bool FlickL;
    public bool flickL {
        get { return FlickL; }
    }

    private bool FlickR;
    public bool flickR {
        get { return FlickR; }
    }

    // Use this for initialization
    void Start() {

    }

    // Update is called once per frame
    void Update() {

        // Flags stay set only for the frame of the release.
        Tap = false;
        FlickU = false;
        FlickD = false;
        FlickL = false;
        FlickR = false;

        if (Input.GetMouseButtonDown(0)) {
            Count = 0;
            DownPos = Input.mousePosition;
        }

        if (Input.GetMouseButtonUp(0)) {
            UpPos = Input.mousePosition;
            // Count is still 0 when press and release fall in the same frame, because it is
            // incremented after this check, so such clicks are ignored. Holds of EnableCount
            // frames or more are ignored too.
            if ((Count > 0) && (Count < EnableCount)) {
                var v = DownPos - UpPos;
                // This is the squared distance, so a TapRange of 100 means under 10 pixels.
                // Movements between TapRange and FlickRange set nothing.
                var m = v.sqrMagnitude;

                if (m < TapRange) {
                    Tap = true;

                } else if (m > FlickRange) {

                    v.Normalize();

                    // v points from the release back to the press, so an upward drag points down
                    // and sets FlickU. A DirectionRange of 0.5 allows 60 degrees, so a 45 degree
                    // diagonal (dot 0.707) sets two flags.
                    var d = Vector3.Dot(v, Vector3.down);
                    if (d >= DirectionRange) {

                        FlickU = true;
                    }

                    d = Vector3.Dot(v, Vector3.up);
                    if (d >= DirectionRange) {

                        FlickD = true;
                    }

                    d = Vector3.Dot(v, Vector3.right);
                    if (d >= DirectionRange) {

                        FlickL = true;
                    }

                    d = Vector3.Dot(v, Vector3.left);
                    if (d >= DirectionRange) {

                        FlickR = true;
                    }

                }
            }
        }

        if (Input.GetMouseButton(0)) {
            Count++;
        }
    }

    public bool action {
        get {
            return Tap || FlickU || FlickD || FlickL || FlickR;
        }
    }

}
