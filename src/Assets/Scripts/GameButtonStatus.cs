/*
 * Picks and applies the sprite for a directional button, and holds per-channel motion settings
 * that are kept in range while being edited in the Inspector. SetTexture loads each of the five
 * button textures from Resources into a static sprite the first time that sprite is missing. It
 * then puts the sprite that matches Type on this object's SpriteRenderer. ExecuteInEditMode makes
 * these callbacks run in the editor too.
 */
using UnityEngine;

// スプライトリスト
[ExecuteInEditMode]
public class GameButtonStatus : MonoBehaviour
{
/* ##### Editor プロパティ用 列挙型定義 ##### */
    public enum ButtonType
    {
        /// <summary>
        /// Each value picks one cached sprite in SetTexture; None uses the single-button texture.
        /// </summary>
        None,   // なにもない
        Up,     // 上
        Down,   // 下
        Left,   // 左
        Right,  // 右
    };

    public enum MoveType
    {
        Fix,    // 固定
        Linear, // 線形
        Sign,   // 正弦波
    };

/* ##### Editor プロパティ用 変数定義 ##### */
    public ButtonType       Type;
    /// <summary>
    /// Each of the four channels has one MoveType, plus Amp, Cycle, Init and Linear fields with the
    /// same letter suffix.
    /// </summary>
    public MoveType         xType;
    public MoveType         yType;
    public MoveType         sType;
    public MoveType         aType;

    public float            AmpX = 1.0f;
    public float            CycleX = 30.0f;
    public float            InitX = 1.0f;
    public float            LinearX = 0.0f;

    public float            AmpY = 1.0f;
    public float            CycleY = 30.0f;
    public float            InitY = 1.0f;
    public float            LinearY = 0.0f;

    public float            AmpS = 1.0f;
    public float            CycleS = 30.0f;
    public float            InitS = 1.0f;
    public float            LinearS = 0.0f;

    public float            AmpA = 1.0f;
    public float            CycleA = 30.0f;
    public float            InitA = 1.0f;
    public float            LinearA = 0.0f;

/* ##### プロパティ値の変更チェック（constraints） ##### */
    void OnValidate () {
        // Amp and Init are raised to at least 1 and Cycle to at least 0, so an AmpX of 0.5 becomes
        // 1 and a CycleX of -5 becomes 0. The Linear values keep whatever is entered.
        AmpX    = Mathf.Max( 1.0f, AmpX );
        CycleX  = Mathf.Max( 0.0f, CycleX );
        InitX   = Mathf.Max( 1.0f, InitX );

        AmpY    = Mathf.Max( 1.0f, AmpY );
        CycleY  = Mathf.Max( 0.0f, CycleY );
        InitY   = Mathf.Max( 1.0f, InitY );

        AmpS    = Mathf.Max( 1.0f, AmpS );
        CycleS  = Mathf.Max( 0.0f, CycleS );
        InitS   = Mathf.Max( 1.0f, InitS );

        AmpA    = Mathf.Max( 1.0f, AmpA );
        CycleA  = Mathf.Max( 0.0f, CycleA );
        InitA   = Mathf.Max( 1.0f, InitA );
    }

/* ##### 起動時に１度だけ通る ##### */
    void Awake()
    {
    }

/* ##### 起動時に１度だけ通る ##### */
    void Start()
    {
    }

/* ##### 処理開始される毎に通る ##### */
    void Update()
    {
    }

    /// <summary>
    /// These are static, so one cache serves every button and outlives any single instance.
    /// </summary>
    public static Sprite NoneSprite;
    public static Sprite UpSprite;
    public static Sprite DownSprite;
    public static Sprite LeftSprite;
    public static Sprite RightSprite;

    public void SetTexture()
    {
        // Each sprite is built only while its field is still null, so repeated calls don't reload
        // it.
        if( NoneSprite == null ){
            NoneSprite = createSprite("Texture/button_single@2x");
        }
        if( UpSprite == null ){
            UpSprite = createSprite("Texture/button_above@2x");
        }
        if( DownSprite == null ){
            DownSprite = createSprite("Texture/button_below@2x");
        }
        if( LeftSprite == null ){
            LeftSprite = createSprite("Texture/button_left@2x");
        }
        if( RightSprite == null ){
            RightSprite = createSprite("Texture/button_right@2x");
        }

        GameObject tgtObj = this.transform.gameObject;
        // Needs a SpriteRenderer on the same GameObject; a Type of Left, for example, assigns
        // LeftSprite.
        SpriteRenderer mySpriteRenderer = tgtObj.GetComponent<SpriteRenderer>(); 
        switch( Type ) {
            case ButtonType.None : mySpriteRenderer.sprite = NoneSprite; break;
            case ButtonType.Up : mySpriteRenderer.sprite = UpSprite; break;
            case ButtonType.Down : mySpriteRenderer.sprite = DownSprite; break;
            case ButtonType.Left : mySpriteRenderer.sprite = LeftSprite; break;
            case ButtonType.Right : mySpriteRenderer.sprite = RightSprite; break;
        }
    }
    public Sprite createSprite(string file){ 
        Texture2D texture = Resources.Load<Texture2D>(file);
        // The rect spans the whole texture, and the pivot (0.5, 0.5) centres the sprite on the
        // object's position.
        Sprite sprite = Sprite.Create(texture, new Rect(0.0f, 0.0f, texture.width, texture.height), new Vector2(0.5f, 0.5f));
        return sprite;
    }
}
