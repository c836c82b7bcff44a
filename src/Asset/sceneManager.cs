/*
 * Holds fade lengths in frames and the names of the current and previous scene as static state
 * shared across scenes; loadLevel and pastScene update that pair before loading.
 */
using UnityEngine;

public class sceneManager : MonoBehaviour {
	
	// フェード
    public static float fadeIn  = 60;
    public static float fadeOut = 60;
	public static bool CancelCount; // キャンセル処理をしたか
	public static bool BaseScroll;
    
	// シーン制御
    public static string current = "title";
    public static string past    = "title";
	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public static void loadLevel(string scn)
    {
        past = current;
        current = scn;
        
        Debug.Log("sceneManager.loadLevel : " + current);
        
        Application.LoadLevel(current);
    }

    /// <summary>
    /// Swapping rather than copying means two calls in a row bounce between the same two scenes.
    /// </summary>
    public static void pastScene()
    {
        // 入れ替え
        string temp;
        temp = past;
        past = current;
        current = temp;
        
        Debug.Log("sceneManager.pastScene : " + current);
        
        Application.LoadLevel(current);
    }
}
