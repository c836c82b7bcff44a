/*
 * Start points dataManager.scrollFolder at the current scene's name and scrollFile at scroll0.txt,
 * then loads the game scene. CompareByIndex orders GameObjects by sibling index, nulls first:
 * indices 2 and 5 give -3.
 */
using System.IO;

using UnityEngine;


public class editManager : MonoBehaviour {

    // Use this for initialization
    void Start () {
        dataManager.scrollFolder = Application.loadedLevelName;
        dataManager.scrollFile = "scroll0.txt";
        sceneManager.loadLevel("game");
    }

    static void WriteGameObject(GameObject obj, StreamWriter writer)
    {

    }


    public static int CompareByIndex(GameObject x, GameObject y)
    {
        if (x == null && y == null)
            return 0;
        else if (x == null)
            return -1;
        else if (y == null)
            return 1;
        else
            return x.transform.GetSiblingIndex() - y.transform.GetSiblingIndex();
    }
	
	// Update is called once per frame
	void Update () {
	
	}
}
