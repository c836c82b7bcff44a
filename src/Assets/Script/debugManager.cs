/*
 * Drives a debug scene for the gallery flags. Start makes sure save data is in memory, writing a
 * file when loading fails, then sets each of the eighteen cg objects' Renderer to the opposite of
 * its flag. Update checks each left mouse press for a 2D collider under the pointer and acts on
 * the hit object's name: back loads the title scene, data_reset zeroes the stored stats, and a cg
 * object flips both its Renderer and its flag, keeping a visible object paired with a false flag.
 * Nothing here calls save after a change.
 */
using UnityEngine;

public class debugManager : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {
        // loaded stays false after a failed load, so this branch runs whenever the scene starts
        // until a load succeeds. If the file is missing or fails to parse, save writes Data out,
        // creating a default SaveData when Data is still null, which replaces an unreadable file.
        if (!dataManager.loaded)
        {
            if (!dataManager.load())
            {
                dataManager.save();
            }
        }

        // Each name must match an active scene object with a Renderer, or Find or GetComponent
        // yields null and the assignment throws. Only the Renderer is switched off, so the object
        // stays active and any collider on it still counts for OverlapPoint.
        GameObject.Find("cg00_s00").GetComponent<Renderer>().enabled = 
								!dataManager.cg00_s00;
        GameObject.Find("cg00_s01").GetComponent<Renderer>().enabled =
								!dataManager.cg00_s01;
        GameObject.Find("cg00_s02").GetComponent<Renderer>().enabled =
								!dataManager.cg00_s02;
        GameObject.Find("cg00_s10").GetComponent<Renderer>().enabled =
								!dataManager.cg00_s10;
        GameObject.Find("cg00_s11").GetComponent<Renderer>().enabled =
								!dataManager.cg00_s11;
        GameObject.Find("cg00_s12").GetComponent<Renderer>().enabled =
								!dataManager.cg00_s12;
        GameObject.Find("cg00_s20").GetComponent<Renderer>().enabled =
								!dataManager.cg00_s20;
        GameObject.Find("cg00_s21").GetComponent<Renderer>().enabled =
								!dataManager.cg00_s21;
        GameObject.Find("cg00_s22").GetComponent<Renderer>().enabled =
								!dataManager.cg00_s22;
        // The CG01 objects follow the same rule: shown while their flag is false.
        GameObject.Find("cg01_s00").GetComponent<Renderer>().enabled =
								!dataManager.cg01_s00;
        GameObject.Find("cg01_s01").GetComponent<Renderer>().enabled =
								!dataManager.cg01_s01;
        GameObject.Find("cg01_s02").GetComponent<Renderer>().enabled =
								!dataManager.cg01_s02;
        GameObject.Find("cg01_s10").GetComponent<Renderer>().enabled =
								!dataManager.cg01_s10;
        GameObject.Find("cg01_s11").GetComponent<Renderer>().enabled =
								!dataManager.cg01_s11;
        GameObject.Find("cg01_s12").GetComponent<Renderer>().enabled =
								!dataManager.cg01_s12;
        GameObject.Find("cg01_s20").GetComponent<Renderer>().enabled =
								!dataManager.cg01_s20;
        GameObject.Find("cg01_s21").GetComponent<Renderer>().enabled =
								!dataManager.cg01_s21;
        GameObject.Find("cg01_s22").GetComponent<Renderer>().enabled =
								!dataManager.cg01_s22;
    }

    // Update is called once per frame
    void Update()
    {
        // GetMouseButtonDown is true only in the frame the button goes down, so holding it acts
        // once.
        if (Input.GetMouseButtonDown(0))
        {
            // タッチした画面のスクリーン座標をワールド座標に変換する
            Vector3 tapPoint = Camera.main.ScreenToWorldPoint(Input.mousePosition);

            // ワールド座標に変換されたタッチ位置とCollider2Dが接触しているかを判定する
            Collider2D collition = Physics2D.OverlapPoint(tapPoint);

            // OverlapPoint returns at most one collider, null when none covers the point, and uses
            // only the point's x and y.
            if (collition != null)
            {
                // 接触しているオブジェクトのゲームオブジェクトを取得する
                GameObject obj = collition.transform.gameObject;

                if(obj != null)
                {
                    // Names are compared exactly; a renamed object matches no branch and the tap
                    // does nothing.
                    if (obj.name == "back")
                    {
                        sceneManager.loadLevel("title");
                    }
                    else if (obj.name == "data_reset")
                    {
                        // Only Data's stats are zeroed; the cg flags and the shown Renderers keep
                        // their state, and the change stays in memory until something calls save.
                        dataManager.dataReset();
                    }
                    //01
                    else if (obj.name == "cg00_s00")
                    {
                        // The Renderer and the flag flip together, keeping the pairing Start set
                        // up; each later branch does the same for its own object.
                        obj.GetComponent<Renderer>().enabled = 
			                    !obj.GetComponent<Renderer>().enabled;
		                // The property writes straight to Data, so isOpendCG00 and galleryReveal
		                // see the toggle at once, and galleryReveal can set a cleared flag again
		                // when its condition is already met.
		                dataManager.cg00_s00 = !dataManager.cg00_s00;
                    }
                    else if (obj.name == "cg00_s01")
                    {
                        obj.GetComponent<Renderer>().enabled = 
			                    !obj.GetComponent<Renderer>().enabled;
		                dataManager.cg00_s01 = !dataManager.cg00_s01;
                    }
                    else if (obj.name == "cg00_s02")
                    {
                        obj.GetComponent<Renderer>().enabled = 
			                    !obj.GetComponent<Renderer>().enabled;
		                dataManager.cg00_s02 = !dataManager.cg00_s02;
                    }
                    else if (obj.name == "cg00_s10")
                    {
                        obj.GetComponent<Renderer>().enabled = 
			                    !obj.GetComponent<Renderer>().enabled;
		                dataManager.cg00_s10 = !dataManager.cg00_s10;
                    }
                    else if (obj.name == "cg00_s11")
                    {
                        obj.GetComponent<Renderer>().enabled = 
			                    !obj.GetComponent<Renderer>().enabled;
		                dataManager.cg00_s11 = !dataManager.cg00_s11;
                    }
                    else if (obj.name == "cg00_s12")
                    {
                        obj.GetComponent<Renderer>().enabled = 
			                    !obj.GetComponent<Renderer>().enabled;
		                dataManager.cg00_s12 = !dataManager.cg00_s12;
                    }
                    else if (obj.name == "cg00_s20")
                    {
                        obj.GetComponent<Renderer>().enabled = 
			                    !obj.GetComponent<Renderer>().enabled;
		                dataManager.cg00_s20 = !dataManager.cg00_s20;
                    }
                    else if (obj.name == "cg00_s21")
                    {
                        obj.GetComponent<Renderer>().enabled = 
			                    !obj.GetComponent<Renderer>().enabled;
		                dataManager.cg00_s21 = !dataManager.cg00_s21;
                    }
                    else if (obj.name == "cg00_s22")
                    {
                        obj.GetComponent<Renderer>().enabled = 
			                    !obj.GetComponent<Renderer>().enabled;
		                dataManager.cg00_s22 = !dataManager.cg00_s22;
                    }
                    
                    //02
                    else if (obj.name == "cg01_s00")
                    {
                        obj.GetComponent<Renderer>().enabled = 
			                    !obj.GetComponent<Renderer>().enabled;
		                // Clearing a CG01 flag here makes isOpendCG01 false until that flag is set
		                // again.
		                dataManager.cg01_s00 = !dataManager.cg01_s00;
                    }
                    else if (obj.name == "cg01_s01")
                    {
                        obj.GetComponent<Renderer>().enabled = 
			                    !obj.GetComponent<Renderer>().enabled;
		                dataManager.cg01_s01 = !dataManager.cg01_s01;
                    }
                    else if (obj.name == "cg01_s02")
                    {
                        obj.GetComponent<Renderer>().enabled = 
			                    !obj.GetComponent<Renderer>().enabled;
		                dataManager.cg01_s02 = !dataManager.cg01_s02;
                    }
                    else if (obj.name == "cg01_s10")
                    {
                        obj.GetComponent<Renderer>().enabled = 
			                    !obj.GetComponent<Renderer>().enabled;
		                dataManager.cg01_s10 = !dataManager.cg01_s10;
                    }
                    else if (obj.name == "cg01_s11")
                    {
                        obj.GetComponent<Renderer>().enabled = 
			                    !obj.GetComponent<Renderer>().enabled;
		                dataManager.cg01_s11 = !dataManager.cg01_s11;
                    }
                    else if (obj.name == "cg01_s12")
                    {
                        obj.GetComponent<Renderer>().enabled = 
			                    !obj.GetComponent<Renderer>().enabled;
		                dataManager.cg01_s12 = !dataManager.cg01_s12;
                    }
                    else if (obj.name == "cg01_s20")
                    {
                        obj.GetComponent<Renderer>().enabled = 
			                    !obj.GetComponent<Renderer>().enabled;
		                dataManager.cg01_s20 = !dataManager.cg01_s20;
                    }
                    else if (obj.name == "cg01_s21")
                    {
                        obj.GetComponent<Renderer>().enabled = 
			                    !obj.GetComponent<Renderer>().enabled;
		                dataManager.cg01_s21 = !dataManager.cg01_s21;
                    }
                    else if (obj.name == "cg01_s22")
                    {
                        obj.GetComponent<Renderer>().enabled = 
			                    !obj.GetComponent<Renderer>().enabled;
		                dataManager.cg01_s22 = !dataManager.cg01_s22;
                    }
                }
            }
        }
    }
}
