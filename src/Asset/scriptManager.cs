/*
 * Plays the opening logo sequence: it fades the "logo" object in, holds it, then fades the "White"
 * object in over it and loads the title scene. Each step is counted in frames using step0, step1
 * and step2 in turn, with count reset between steps.
 */
using UnityEngine;

public class scriptManager : MonoBehaviour {

    // ステート
    int state = 0;  // 0:IN 1:STOP 2:OUT
    float step0 = 60;
    float step1 = 120;
    float step2 = 60;

    Color startColor = new Color(1f, 1f, 1f, 0f);
    Color endColor   = new Color(1f, 1f, 1f, 1f);
    float count;
    GameObject logo1;
    GameObject logo2;

    // Use this for initialization
    void Start () {
		state = 0;
        count = 0;

        // ロゴのすげ変え
        logo1 = GameObject.Find("logo");
        logo2 = GameObject.Find("White");
        // Both objects start transparent, so nothing shows before the first fade.
        logo1.GetComponent<Renderer>().material.color = startColor;
        logo2.GetComponent<Renderer>().material.color = startColor;
    }
	
	// Update is called once per frame
	void Update () {
        count++;

        switch(state)
        {
            // ドット絵フェードイン
            case 0:
                float rate = count / step0;
                logo1.GetComponent<Renderer>().material.color = Color.Lerp(startColor, endColor, rate);
                
                // With step0 at 60, count is incremented before use, so rate reaches 1 on frame 60
                // and the hold begins.
                if (rate >= 1.0f)
                {
                    count = 0;
                    state++;
                }

            break;

            // 停止
            case 1:
                if (count >= step1)
                {
                    count = 0;
                    state++;
                }

            break;

            // ホワイトアウト
            case 2:
                rate = count / step2;
                logo2.GetComponent<Renderer>().material.color = Color.Lerp(startColor, endColor, rate);
                
                // loadLevel records this scene as past before loading the title.
                if (rate >= 1.0f)
                    sceneManager.loadLevel("title");

            break;
        }
	}
}
