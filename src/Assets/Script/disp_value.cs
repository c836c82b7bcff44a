/*
 * Shows a number with one child Animator per digit, playing states named "n" plus each character.
 * Start sizes everything from the child count: with 3 children maxValue is 999 and conv_str "000",
 * so disp(int) clamps to 0..999 and zero-pads, e.g. 42 becomes n0, n4, n2. disp(float) writes the
 * invariant-culture string left to right, plays np for the point, fills spare children with n0 and
 * drops characters beyond the last child. Start must run before disp.
 */
using UnityEngine;

public class disp_value : MonoBehaviour
{
    Animator[] anim;
    int maxValue;
    string conv_str;

    // Use this for initialization
    void Start()
    {
        maxValue = 1;
        conv_str = string.Empty;
        anim = new Animator[this.transform.childCount];

        for (int i = 0; i < this.transform.childCount; i++)
        {
            anim[i] = this.transform.GetChild(i).gameObject.GetComponent<Animator>();
            maxValue *= 10;
            conv_str += "0";
        }
        maxValue--;
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void disp(int v)
    {
        // 数字のチェック
        int value = v;

        if (value < 0) value = 0;
        if (value > maxValue) value = maxValue;

        string s_value = value.ToString(conv_str);

        for (int i = 0; i < s_value.Length; i++)
        {
            string anim_name = "n" + s_value[i];
            anim[i].Play(anim_name);
        }
    }

    public void disp(float v)
    {
        string s_value = v.ToString(System.Globalization.CultureInfo.InvariantCulture);

        // 数字のチェック
        for (int i = 0; i < anim.Length; i++)
        {
            if (i < s_value.Length)
            {
                string anim_name = "n" + s_value[i];

                if (anim_name == "n.")
                {
                    anim_name = "np";
                }
                anim[i].Play(anim_name);
            }
            else
            {
                string anim_name = "n0";
                anim[i].Play(anim_name);
            }
        }
    }
}
