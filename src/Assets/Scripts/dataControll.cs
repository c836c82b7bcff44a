/*
 * Declares an empty MonoBehaviour and the serializable SaveData record of play statistics, unlock
 * flags and audio and scroll settings. The SaveData defaults describe a fresh save: zero counts,
 * every flag false and the three settings on.
 */
using UnityEngine;

public class dataControll : MonoBehaviour {
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}

[System.Serializable]
public class SaveData
{
	/// <summary>
	/// Range limits the Inspector slider to 0–999999; it does not clamp values assigned from code.
	/// </summary>
	[Tooltip( "プレイ回数" )][Range( 0, 999999 )] public int     PlayCount = 0;
    /// <summary>
    /// Per-mode play counts, labelled normal and hard in their tooltips.
    /// </summary>
    [Tooltip("プレイ回数(のーまる)")][Range( 0, 999999 )] public int PlayCountN = 0;
    [Tooltip("プレイ回数(はーど)")][Range( 0, 999999 )] public int PlayCountH = 0;
	[Tooltip( "最高ポイント" )]   [Range( 0, 999999 )] public int     BestPoint = 0;
	[Tooltip( "最高ジャンプ回数")][Range( 0, 999999 )] public int     BestJump = 0;
	[Tooltip( "最高コンボ数" )]   [Range( 0, 999999 )] public int     BestCombo = 0;
	[Tooltip( "最高パーフェクト回数" )][Range( 0, 999999 )] public int     BestPerfect = 0;
	[Tooltip( "最高グレイト回数" )][Range( 0, 999999 )] public int     BestGreat = 0;
	[Tooltip( "最高グッド回数" )]  [Range( 0, 999999 )] public int     BestGood = 0;
	[Tooltip( "最高ミス回数" )]    [Range( 0, 999999 )] public int     BestMiss = 0;
	[Tooltip( "通算パーフェクト数" )]              [Range( 0, 999999 )] public int     PerfectCount = 0;
	[Tooltip( "通算グレイト数" )]                  [Range( 0, 999999 )] public int     GreatCount = 0;
	[Tooltip( "通算グッド数" )]                    [Range( 0, 999999 )] public int     GoodCount = 0;
	[Tooltip( "通算ミス数" )]                      [Range( 0, 999999 )] public int     MissCount = 0;
	/// <summary>
	/// Running totals get a wider range of 0–99999999, which still fits in an int.
	/// </summary>
	[Tooltip( "累計ポイント" )]                    [Range( 0, 99999999 )] public int    TotalPoint = 0;
	[Tooltip( "累計ジャンプ数" )]                  [Range( 0, 99999999 )] public int    TotalJump = 0;
	[Tooltip( "ハート出現数" )]                    [Range( 0, 99999999 )] public int    HeartAppear = 0;
	[Tooltip( "ハート取得数" )]                    [Range( 0, 99999999 )] public int    HeartGet = 0;

	/// <summary>
	/// Eighteen flags in two groups, cg00 and cg01, each with suffixes s00 through s22 over the
	/// digits 0–2.
	/// </summary>
	public bool cg00_s00 = false;
	public bool cg00_s01 = false;
	public bool cg00_s02 = false;
	public bool cg00_s10 = false;
	public bool cg00_s11 = false;
	public bool cg00_s12 = false;
	public bool cg00_s20 = false;
	public bool cg00_s21 = false;
	public bool cg00_s22 = false;
	public bool cg01_s00 = false;
	public bool cg01_s01 = false;
	public bool cg01_s02 = false;
	public bool cg01_s10 = false;
	public bool cg01_s11 = false;
	public bool cg01_s12 = false;
	public bool cg01_s20 = false;
	public bool cg01_s21 = false;
	public bool cg01_s22 = false;

	/// <summary>
	/// The tooltips mark these as BGM on, SE on, and scroll flow from left to right; all three
	/// default to true.
	/// </summary>
	[Tooltip( "BGM有効" )]                         public bool          BgmEnable = true;
	[Tooltip( "SE有効" )]                          public bool          SeEnable = true;
	[Tooltip( "スクロールの流れ(左→右)" )]        public bool          EnergyLeft = true;
}
