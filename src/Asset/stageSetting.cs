using UnityEngine;

/// <summary>
/// Per-stage scoring and speed tuning. Inspector values replace these defaults.
/// </summary>
public class stageSetting : MonoBehaviour {

    public int PointPerfect = 7;
	public int PointGreat = 3;
	public int PointGood = 1;
	public float TimingPerfect = 2.0f;
	public float TimingGreat = 5.0f;
	public float TimingGood = 15.0f;
    public float StageSpeed = 1.0f;
    public float FixedStageSpeed = 1.0f;
    public float LevelUpCount = 180;
    public float LevelUpRate = 1.2f;

    // Use this for initialization
    void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
