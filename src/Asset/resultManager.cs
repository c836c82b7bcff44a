/*
 * Presents the finished round's score, jump count, max combo and perfect/great/good/miss tallies
 * as sprite digits, marks any new personal bests, and animates two cat sprites that hop along the
 * bottom of the screen. Start loads data, applies audio mute settings, caches every digit
 * animator, registers four buttons and draws all numbers once. Update runs the cat animation every
 * frame, then a frame-counted state machine: fade-in, an idle state that answers clicks on the
 * share object, and a fade-out. When the fade-out ends, it loads the scene that buttonDecide chose
 * through the shared next field.
 */
using UnityEngine;

public class resultManager : MonoBehaviour {
    // ステート
    int state = 0;  // 0:IN 1:Main 2:OUT
    /// <summary>
    /// Set by buttonDecide before the fade-out and read when it ends; 4 selects the gallery.
    /// </summary>
    int next = 0;	// 1:retry 2:ranking 3:title
    Color startColor = new Color(1f, 1f, 1f, 0f);
    Color endColor   = new Color(1f, 1f, 1f, 1f);
    float count;
    Animator[] a_score = null;
    Animator[] a_jump = null;
    Animator[] a_combo = null;
    Animator[] a_perfect = null;
    Animator[] a_great = null;
    Animator[] a_good = null;
    Animator[] a_miss = null;

    /// <summary>
    /// Frame counters for each cat's hop; cat2 starts at -10, so its hops lag cat1's by 10 frames.
    /// </summary>
    float cat_count1 = 0;
    float cat_count2 = -10;
    GameObject cat1;
    GameObject cat2;
    /// <summary>
    /// Drawn from 0..2 by decidePattern; selects a branch in moveCat.
    /// </summary>
    int cat_pattern = 0;
    /// <summary>
    /// Hops left for each cat in the current round; both start at 1, so the first round is a single
    /// hop each.
    /// </summary>
    int cat_loop1 = 1;
    int cat_loop2 = 1;

    GameObject point_base;
    GameObject combo_base;
    GameObject jump_base;
    GameObject perfect_base;
    GameObject great_base;
    GameObject good_base;
    GameObject miss_base;

    GameObject fade;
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

        fade = GameObject.Find("transition");
        fade.transform.position = new Vector3(0, 0, 0);
        // Opaque white at the origin, so the scene begins hidden and Update fades it clear.
        fade.GetComponent<Renderer>().material.color = endColor;

        cat1 = GameObject.Find("cat1");
        cat2 = GameObject.Find("cat2");
        point_base = GameObject.Find("point");
        combo_base = GameObject.Find("combo");
        jump_base = GameObject.Find("jump");
        perfect_base = GameObject.Find("perfect");
        great_base = GameObject.Find("great");
        good_base = GameObject.Find("good");
        miss_base = GameObject.Find("miss");

        // Each best marker shows only when its matching update flag is set.
        GameObject.Find("best_point").SetActive(dataManager.updateBestPoint);
        GameObject.Find("best_jump").SetActive(dataManager.updateBestJump);
        GameObject.Find("best_combo").SetActive(dataManager.updateBestCombo);
        GameObject.Find("best_perfect").SetActive(dataManager.updateBestPerfect);
        GameObject.Find("best_great").SetActive(dataManager.updateBestGreat);
        GameObject.Find("best_good").SetActive(dataManager.updateBestGood);
        GameObject.Find("best_miss").SetActive(dataManager.updateBestMiss);

        a_score = new Animator[6];
        for (int n = 0; n < a_score.Length; n++)
        {
            // Names are padded to two digits, "point00" to "point05"; index 0 is the leftmost
            // digit.
            string obj = "point" + n.ToString("00");
            a_score[n] = GameObject.Find(obj).GetComponent<Animator>() ;
        }

        a_jump = new Animator[6];
        for (int n = 0; n < a_jump.Length; n++)
        {
            string obj = "jump" + n.ToString("00");
            a_jump[n] = GameObject.Find(obj).GetComponent<Animator>();
        }

        a_combo = new Animator[6];
        for (int n = 0; n < a_combo.Length; n++)
        {
            string obj = "combo" + n.ToString("00");
            a_combo[n] = GameObject.Find(obj).GetComponent<Animator>();
        }

        // The four tallies use four-digit displays, capped at 9999 in their disp methods.
        a_perfect = new Animator[4];
        for (int n = 0; n < a_perfect.Length; n++)
        {
            string obj = "perfect" + n.ToString("00");
            a_perfect[n] = GameObject.Find(obj).GetComponent<Animator>();
        }

        a_great = new Animator[4];
        for (int n = 0; n < a_great.Length; n++)
        {
            string obj = "great" + n.ToString("00");
            a_great[n] = GameObject.Find(obj).GetComponent<Animator>();
        }

        a_good = new Animator[4];
        for (int n = 0; n < a_good.Length; n++)
        {
            string obj = "good" + n.ToString("00");
            a_good[n] = GameObject.Find(obj).GetComponent<Animator>();
        }

        a_miss = new Animator[4];
        for (int n = 0; n < a_miss.Length; n++)
        {
            string obj = "miss" + n.ToString("00");
            a_miss[n] = GameObject.Find(obj).GetComponent<Animator>();
        }

        // All four buttons share one handler, which tells them apart by GameObject name.
        GameObject.Find("button_retry").GetComponent<button_guide>().onDecide += buttonDecide;
        GameObject.Find("button_ranking").GetComponent<button_guide>().onDecide += buttonDecide;
        GameObject.Find("button_title").GetComponent<button_guide>().onDecide += buttonDecide;
        GameObject.Find("button_gallery").GetComponent<button_guide>().onDecide += buttonDecide;

        // The general "update" banner appears when any of the seven records was beaten.
        if (dataManager.updateBestPoint || dataManager.updateBestJump || dataManager.updateBestCombo ||
            dataManager.updateBestPerfect || dataManager.updateBestGreat || dataManager.updateBestGood || dataManager.updateBestMiss)
        {
            GameObject.Find("update").SetActive(true);
        }
        else
        {
            GameObject.Find("update").SetActive(false);
        }

        Vector2 pos;
        pos = cat1.transform.position;
        // Random.value*4-3 gives a starting x between -3 and 1.
        pos.x = Random.value * 4 - 3;
        cat1.transform.position = pos;

        pos = cat2.transform.position;
        pos.x = Random.value * 4 - 3;
        cat2.transform.position = pos;

        dispScore();
        dispJump();
        dispCombo();
        dispPerfect();
        dispGreat();
        dispGood();
        dispMiss();

        // Picks the first pattern; moveCat picks again each time both cats finish their round of
        // hops.
        decidePattern();
    }

    void decidePattern()
    {
        // Splits 0..1 into three near-equal bands: below 0.33 gives 0, below 0.66 gives 1,
        // anything else gives 2.
        float p = Random.value;

        if (p < 0.33f)
            cat_pattern = 0;
        else if (p < 0.66f)
            cat_pattern = 1;
        else
            cat_pattern = 2;
    }
	
	// Update is called once per frame
    void Update()
    {
        // Runs before the state check, so the cats keep moving during both fades.
        moveCat();

        // IN
        if (state == 0)
        {
            count++;

            // Frame-counted: with fadeIn 60, the overlay alpha falls by 1/60 per frame, and the
            // overlay is disabled on frame 60.
            float rate = count / sceneManager.fadeIn;
            fade.GetComponent<Renderer>().material.color = Color.Lerp(endColor, startColor, rate);

            if (count >= sceneManager.fadeIn)
            {
                state = 1;
                count = 0;
                fade.SetActive(false);
            }
        }
        // MAIN
        else if (state == 1)
        {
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
                        // The share text uses the current round's score; any scrollFolder other
                        // than "edit_normal" is reported as Hard mode.
                        string text = "I got " + dataManager.Score.ToString() + " points in ";
                        if (dataManager.scrollFolder == "edit_normal") {
                            text += "Normal mode!";
                        }
                        else {
                            text += "Hard mode!";
                        }
                        text += " Everyone let's Moe Jump! #MoeJump #solritec #melnovo";

                        Application.OpenURL("https://twitter.com/intent/tweet?text=" + WWW.EscapeURL(text));
                    }
                }
            }
        }
        // OUT
        else if (state == 2)
        {
            count++;

            float rate = count / sceneManager.fadeOut;
            fade.GetComponent<Renderer>().material.color = Color.Lerp(startColor, endColor, rate);

            if (count >= sceneManager.fadeOut)
            {
                state = 0;
                count = 0;

                // loadLevel records this scene as past, so a scene that later calls pastScene,
                // such as the ranking screen, returns here.
                if (next == 1)
                	sceneManager.loadLevel("game");
				else if (next == 2)
					sceneManager.loadLevel("ranking");
				else if (next == 3)
					sceneManager.loadLevel("title");
				else if (next == 4)
					sceneManager.loadLevel("gallery");
            }
        }
    }

    void dispScore()
    {
        int num = dataManager.Score;
        if (num < 0) num = 0;
        if (num > 999999) num = 999999;

        string str = num.ToString("000000");

        bool zero = true;
        float position = 0;
        for (int i = 0; i < str.Length; i++)
        {
            string name = "n" + str[i];

            // Leading zeros are hidden, but the last digit always shows. Example: score 507 gives
            // "000507"; three animators are hidden, position ends at 0.6 and the base x becomes
            // -0.94.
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

            a_score[i].Play(name);
        }

        Vector2 pos = point_base.transform.position;
        pos.x = -1.54f + position;
        point_base.transform.position = pos;

    }

    // ジャンプ数
    void dispJump()
    {
        // Counts jumps as every judged hit, perfect plus great plus good; misses are not included.
        int num = dataManager.EvalPerfect + dataManager.EvalGreat + dataManager.EvalGood;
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
        pos.x = -1.54f + position;
        jump_base.transform.position = pos;
    }

    // コンボ数
    void dispCombo()
    {
        // Shows the longest combo, with the same clamp and layout as the score.
        int num = dataManager.ComboMax;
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
        pos.x = -1.54f + position;
        combo_base.transform.position = pos;
    }

    // パーフェクト数
    void dispPerfect()
    {
        int num = dataManager.EvalPerfect;
        if (num < 0) num = 0;
        // Capped at 9999 to fit the four animators.
        if (num > 9999) num = 9999;

        string str = num.ToString("0000");

        bool zero = true;
        float position = 0;
        for (int i = 0; i < str.Length; i++)
        {
            string name = "n" + str[i];

            // Same zero-hiding rule with a 0.15 step. Example: 42 gives "0042"; two animators are
            // hidden, position ends at 0.3 and the base x becomes -2.95.
            if ((zero == true) && (str[i] == '0') && (i < str.Length - 1))
            {
                a_perfect[i].GetComponent<Renderer>().enabled = false;
            }
            else
            {
                a_perfect[i].GetComponent<Renderer>().enabled = true;
                zero = false;
                position += 0.15f;
            }

            a_perfect[i].Play(name);
        }

        Vector2 pos = perfect_base.transform.position;
        pos.x = -3.25f + position;
        perfect_base.transform.position = pos;
    }

    // グレート数
    void dispGreat()
    {
        int num = dataManager.EvalGreat;
        if (num < 0) num = 0;
        if (num > 9999) num = 9999;

        string str = num.ToString("0000");

        bool zero = true;
        float position = 0;
        for (int i = 0; i < str.Length; i++)
        {
            string name = "n" + str[i];

            if ((zero == true) && (str[i] == '0') && (i < str.Length - 1))
            {
                a_great[i].GetComponent<Renderer>().enabled = false;
            }
            else
            {
                a_great[i].GetComponent<Renderer>().enabled = true;
                zero = false;
                position += 0.15f;
            }

            a_great[i].Play(name);
        }

        Vector2 pos = great_base.transform.position;
        // Same layout as dispPerfect; only the base offset differs for each tally.
        pos.x = -1.59f + position;
        great_base.transform.position = pos;
    }

    // グッド数
    void dispGood()
    {
        int num = dataManager.EvalGood;
        if (num < 0) num = 0;
        if (num > 9999) num = 9999;

        string str = num.ToString("0000");

        bool zero = true;
        float position = 0;
        for (int i = 0; i < str.Length; i++)
        {
            string name = "n" + str[i];

            if ((zero == true) && (str[i] == '0') && (i < str.Length - 1))
            {
                a_good[i].GetComponent<Renderer>().enabled = false;
            }
            else
            {
                a_good[i].GetComponent<Renderer>().enabled = true;
                zero = false;
                position += 0.15f;
            }

            a_good[i].Play(name);
        }

        Vector2 pos = good_base.transform.position;
        pos.x = -0.100000024f + position;
        good_base.transform.position = pos;
    }

    // ミス数
    void dispMiss()
    {
        int num = dataManager.EvalMiss;
        if (num < 0) num = 0;
        if (num > 9999) num = 9999;

        string str = num.ToString("0000");

        bool zero = true;
        float position = 0;
        for (int i = 0; i < str.Length; i++)
        {
            string name = "n" + str[i];

            if ((zero == true) && (str[i] == '0') && (i < str.Length - 1))
            {
                a_miss[i].GetComponent<Renderer>().enabled = false;
            }
            else
            {
                a_miss[i].GetComponent<Renderer>().enabled = true;
                zero = false;
                position += 0.15f;
            }

            a_miss[i].Play(name);
        }

        Vector2 pos = miss_base.transform.position;
        pos.x = 1.27f + position;
        miss_base.transform.position = pos;
    }

    // 猫のアニメーション
    void moveCat()
    {
        // Both counters advance every frame. When one reaches 120, it resets, moves that cat to a
        // new x, uses up one hop and plays SE 2.
        cat_count1++;
        cat_count2++;

        if (cat_count1 >= 120)
        {
            cat_count1 = 0;

            Vector2 pos;
            pos = cat1.transform.position;

            if (cat_pattern == 0)
            {
                // cat1 lands at an x between -1 and 0.
                pos.x = Random.value * 1f - 1f;
            }
            else if (cat_pattern == 1)
            {
                pos.x = Random.value * 1f - 1f;
            }
            else
            {
                pos.x = Random.value * 1f - 1f;
            }

            cat1.transform.position = pos;
            cat_loop1--;

            playSE(2);
        }

        if (cat_count2 >= 120)
        {
            cat_count2 = 0;

            Vector2 pos;
            pos = cat2.transform.position;

            if (cat_pattern == 0)
            {
                // cat2 lands between 2.5 and 3.5, mirrored to the left side when its remaining hop
                // count is even, so it changes sides from hop to hop.
                pos.x = Random.value * 1.0f + 2.5f;
                if ((cat_loop2 % 2) == 0) pos.x *= -1;
            }
            else if (cat_pattern == 1)
            {
                pos.x = Random.value * 1.0f + 2.5f;
                if ((cat_loop2 % 2) == 0) pos.x *= -1;
            }
            else
            {
                pos.x = Random.value * 1.0f + 2.5f;
                if ((cat_loop2 % 2) == 0) pos.x *= -1;
            }

            cat2.transform.position = pos;
            cat_loop2--;

            playSE(2);
        }

        // Once both cats finish their hops, a new pattern is drawn and both get the same fresh hop
        // count; truncating Random.value*4+2 gives at least 2.
        if (cat_loop1 == 0 && cat_loop2 == 0)
        {
            decidePattern();

            cat_loop1 = (int)(Random.value * 4 + 2);
            cat_loop2 = cat_loop1;
        }

        // While hops remain, y traces half a sine period across the 120 frames: -8 at frame 0,
        // near -2.5 at frame 60 and back near -8 at 120. With no hops left, the cat keeps its last
        // height.
        if (cat_loop1 > 0)
        {
            float y = Mathf.Sin(cat_count1 / 120.0f * 3.14f) * 5.5f - 8;
            Vector2 pos;
            pos = cat1.transform.position;
            pos.y = y;
            cat1.transform.position = pos;
        }
        
        if (cat_loop2 > 0)
        {
            float y = Mathf.Sin(cat_count2 / 120.0f * 3.14f) * 5.5f - 8;
            Vector2 pos;
            pos = cat2.transform.position;
            pos.y = y;
            cat2.transform.position = pos;
        }
    }

    /// <summary>
    /// Plays the clip on the indexed source without stopping sounds already playing; index 2 must
    /// exist for the cat hops.
    /// </summary>
    void playSE(int id)
    {
        se[id].PlayOneShot(se[id].clip);
    }

    /// <summary>
    /// Every branch starts the fade-out from count 0 and re-enables the overlay that the fade-in
    /// disabled; the scene loads only when the fade ends.
    /// </summary>
    public void buttonDecide(GameObject obj)
    {
        if (obj.name == "button_retry")
        {
            state = 2;
            count = 0;
            next = 1;
            fade.SetActive(true);
            
            playSE(0);
            
            // Only retry calls dataManager.Clear, before the new game is loaded.
            dataManager.Clear();
            
        }
        else if (obj.name == "button_ranking")
        {
            state = 2;
            count = 0;
            next = 2;
            fade.SetActive(true);
            
            playSE(0);
        }
        else if (obj.name == "button_title")
        {
            state = 2;
            count = 0;
            next = 3;
            fade.SetActive(true);

            // Title uses SE 1; the other buttons use SE 0.
            playSE(1);
        }
        else if (obj.name == "button_gallery")
        {
            state = 2;
            count = 0;
            next = 4;
            fade.SetActive(true);
            
            playSE(0);
        }
    }
}
