/*
 * Shows the stored best score, best jump count and best combo on the ranking screen as sprite
 * digits. It fades the screen in from white and leaves through a fade-out back to whichever scene
 * loaded it. Start loads saved data, mutes audio by preference, caches the per-digit animators and
 * draws the three numbers once. Update then runs a frame-counted state machine: fade-in, an idle
 * state that answers clicks on the share object, and a fade-out that is entered only through
 * buttonDecide.
 */
using UnityEngine;

public class rankingScript : MonoBehaviour
{
    // ステート
    int state = 0;  // 0:IN 1:Main 2:OUT
    Color startColor = new Color(1f, 1f, 1f, 0f);
    Color endColor   = new Color(1f, 1f, 1f, 1f);
    /// <summary>
    /// Counts frames, not seconds, within the current fade, and is reset to 0 on each state change,
    /// so fadeIn and fadeOut are frame counts.
    /// </summary>
    float count;
    GameObject fade;
    GameObject point_base;
    GameObject jump_base;
    GameObject combo_base;
    
    /// <summary>
    /// Six digit animators per number, index 0 being the leftmost (hundred-thousands) digit,
    /// matching the six-character string built in the disp methods.
    /// </summary>
    Animator[] a_score = null;
    Animator[] a_jump = null;
    Animator[] a_combo = null;

    /// <summary>
    /// Audio sources on the SE object in component order; playSE indexes into this array, so index
    /// 1 must exist for the back button.
    /// </summary>
    AudioSource[] se = null;

    // Use this for initialization
    void Start () {
        // Loads saved data once per run; if loading fails, the current values are saved so that a
        // file exists next time.
        if (!dataManager.loaded)
        {
            if (!dataManager.load())
                dataManager.save();
        }

        AudioSource bgmSource = GameObject.Find("bgm").GetComponent <AudioSource>();
        bgmSource.mute = !dataManager.bgmEnable;

        se = GameObject.Find("SE").GetComponents<AudioSource>();
        for (int i = 0; i < se.Length; i++)
        {
            se[i].mute = !dataManager.seEnable;
        }
        
        point_base = GameObject.Find("point");
        jump_base = GameObject.Find("jump");
        combo_base = GameObject.Find("combo");

        // Each new-record marker is visible only when the matching update flag was set by earlier
        // play.
        GameObject.Find("update_point").SetActive(dataManager.updateBestPoint);
        GameObject.Find("update_jump").SetActive(dataManager.updateBestJump);
        GameObject.Find("update_combo").SetActive(dataManager.updateBestCombo);
        
        fade = GameObject.Find("transition");
        // The overlay starts opaque white at the origin, so the fade-in in Update is what reveals
        // the screen.
        fade.transform.position = new Vector3(0, 0, 0);
        fade.GetComponent<Renderer>().material.color = endColor;

        // The back button's decide event is the only way into the fade-out state.
        GameObject.Find("back").GetComponent<button_guide>().onDecide += buttonDecide;

        a_score = new Animator[6];
        for (int n = 0; n < a_score.Length; n++)
        {
            // Names have no padding: "point0" to "point5".
            string obj = "point" + n.ToString("0");
            a_score[n] = GameObject.Find(obj).GetComponent<Animator>();
        }

        a_jump = new Animator[6];
        for (int n = 0; n < a_jump.Length; n++)
        {
            string obj = "jump" + n.ToString("0");
            a_jump[n] = GameObject.Find(obj).GetComponent<Animator>();
        }

        a_combo = new Animator[6];
        for (int n = 0; n < a_combo.Length; n++)
        {
            string obj = "combo" + n.ToString("0");
            a_combo[n] = GameObject.Find(obj).GetComponent<Animator>();
        }
        
        dispScore();
        dispJump();
        dispCombo();
    }

    void playSE(int id)
    {
        se[id].PlayOneShot(se[id].clip);
    }

    public void buttonDecide(GameObject obj)
    {
        // Restarting count makes the fade-out begin from transparent. The overlay must be
        // reactivated because the end of the fade-in disabled it.
        state = 2;
        count = 0;
        fade.SetActive(true);

        playSE(1);
    }

    // Update is called once per frame
    void Update () {
        // IN
        if (state == 0)
        {
            count++;

            // Example: with fadeIn 60, on frame 30 rate is 0.5 and the overlay alpha is 0.5; at
            // frame 60 it is fully clear and the overlay is switched off.
            float rate = count / sceneManager.fadeIn;
            fade.GetComponent<Renderer>().material.color = Color.Lerp(endColor, startColor, rate);

            if (count >= sceneManager.fadeIn) {
                state = 1;
                count = 0;
                fade.SetActive(false);
            }
        }
        else if (state == 1)
        {
            // MAIN
            if (Input.GetMouseButtonDown(0))
            {
                // Converts the click to world space and picks the 2D collider under it; only an
                // object named "twitter" reacts.
                Vector3 p = Camera.main.ScreenToWorldPoint(Input.mousePosition);
                Collider2D c = Physics2D.OverlapPoint(p);
                 
                if (c != null)
                {
                    GameObject obj = c.transform.gameObject;
                    if (obj != null && obj.name == "twitter")
                    {
                        string text = string.Empty;
                        text += "My high score is " + dataManager.bestPoint.ToString() + " points!. Everyone let's Moe Jump!! #MoeJump #solritec #melnovo";
                        // Opens a tweet page with the best score escaped into the query string;
                        // the scene itself does not change.
                        Application.OpenURL("https://twitter.com/intent/tweet?text=" + WWW.EscapeURL(text));
                    }
                }
            }
        }
        else if (state == 2)
        {
            // OUT
            count++;

            float rate = count / sceneManager.fadeOut;
            fade.GetComponent<Renderer>().material.color = Color.Lerp(startColor, endColor, rate);

            if (count >= sceneManager.fadeOut)
            {
                state = 0;
                count = 0;
                // pastScene swaps current and past, so this returns to the scene that opened the
                // ranking.
                sceneManager.pastScene();
            }
        }
    }

    void dispScore()
    {
        int num = dataManager.bestPoint;
        Debug.Log("bestPoint = " + num);
        // Clamped to 0..999999 so the value always fits six digits.
        if (num < 0) num = 0;
        if (num > 999999) num = 999999;

        string str = num.ToString("000000");

        bool zero = true;
        float position = 0;
        for (int i = 0; i < str.Length; i++)
        {
            string name = "n" + str[i];

            // Leading zeros are hidden until the first non-zero digit, but the last digit always
            // shows, so 0 displays as a single "0". Example: 1234 gives "001234"; two animators
            // are hidden, four show, position ends at 0.8 and the base x becomes -2.6.
            if ((zero == true) && (str[i] == '0') && (i < str.Length - 1))
            {
                a_score[i].GetComponent<Renderer>().enabled = false;
            }
            else
            {
                a_score[i].GetComponent<Renderer>().enabled = true;
                zero = false;
                position += 0.2f;
            }

            // Hidden digits still play their state, so every animator holds a valid digit frame;
            // state names are "n" plus the digit character.
            a_score[i].Play(name);
        }

        Vector2 pos = point_base.transform.position;
        // Moves the group right by 0.2 per visible digit, so shorter numbers sit further left.
        pos.x = position - 3.4f;
        point_base.transform.position = pos;
    }

    void dispJump()
    {
        int num = dataManager.bestJump;
        Debug.Log("bestJump = " + num);
        if (num < 0) num = 0;
        if (num > 999999) num = 999999;

        string str = num.ToString("000000");

        bool zero = true;
        float position = 0;
        for (int i = 0; i < str.Length; i++)
        {
            string name = "n" + str[i];

            if ((zero == true) && (str[i] == '0') && (i < str.Length - 1))
            {
                a_jump[i].GetComponent<Renderer>().enabled = false;
            }
            else
            {
                a_jump[i].GetComponent<Renderer>().enabled = true;
                zero = false;
                position += 0.2f;
            }

            a_jump[i].Play(name);
        }

        Vector2 pos = jump_base.transform.position;
        // Same digit layout as dispScore, with the group offset from 1.8 instead of -3.4.
        pos.x = position + 1.8f;
        jump_base.transform.position = pos;
    }

    void dispCombo()
    {
        int num = dataManager.bestCombo;
        Debug.Log("bestCombo = " + num);
        if (num < 0) num = 0;
        if (num > 999999) num = 999999;

        string str = num.ToString("000000");

        bool zero = true;
        float position = 0;
        for (int i = 0; i < str.Length; i++)
        {
            string name = "n" + str[i];

            if ((zero == true) && (str[i] == '0') && (i < str.Length - 1))
            {
                a_combo[i].GetComponent<Renderer>().enabled = false;
            }
            else
            {
                a_combo[i].GetComponent<Renderer>().enabled = true;
                zero = false;
                position += 0.2f;
            }

            a_combo[i].Play(name);
        }

        Vector2 pos = combo_base.transform.position;
        // Same layout and offset as dispJump.
        pos.x = position + 1.8f;
        combo_base.transform.position = pos;
    }
}
