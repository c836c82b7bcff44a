/*
 * Holds Inspector-tuned scroll settings, a base value and a Loop value each for speed, score and
 * jump speed, and has no behaviour of its own.
 */
using UnityEngine;

public class GameScrollStatus : MonoBehaviour
{
/* ##### Editor プロパティ用 変数定義 ##### */
    public float                 Speed                  = 1.0f;
    public float                 Score                  = 1.0f;
    public float                 JumpSpeed              = 1.0f;

    public float                 LoopSpeed              = 1.0f;
    public float                 LoopScore              = 1.0f;
    public float                 LoopJumpSpeed          = 1.0f;

/* ##### プロパティ値の変更チェック（constraints） ##### */
    void OnValidate () {
        // Only Speed and JumpSpeed are clamped to at least 0; Score and the Loop values stay as
        // entered.
        Speed               = Mathf.Max( 0.0f, Speed );
        JumpSpeed           = Mathf.Max( 0.0f, JumpSpeed );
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
}
