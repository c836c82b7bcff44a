/*
 * Runs one play session of a scrolling tap-and-flick game as a per-frame state machine: Intro
 * fade, countdown, Play, Pause, Over, Result fade and Outro fade. Start finds scene objects by
 * name and fills three scroll slots with buttons named button01…, button21… and button41…. It then
 * reads a settings file, a play list and the first layout from Resources. In Play, each frame
 * moves the active slots, fades out buttons that pass the edge, loads the next layout when a slot
 * nears its end, and judges taps by how far a button is from world x 0. Score, combo and hearts
 * are kept in dataManager, and the helper components are told when to redisplay.
 */
using UnityEngine;
using System.Collections.Generic;

public class gameManager : MonoBehaviour {

	/// <summary>
	/// Full-screen transition overlay. Its material colour is lerped between endColor (opaque) and
	/// startColor (transparent) for the intro, result and outro fades.
	/// </summary>
	GameObject fade;
	GameObject ret;
	/// <summary>
	/// Countdown object shown during the Count state; a_ret plays its animation from the start.
	/// </summary>
	GameObject ret_count;

	GameObject pause_menu;
	GameObject pause_resume;
	GameObject pause_retry;
	GameObject pause_title;
	
	GameObject ef_select;

	Animator a_ret;
	Animator a_eval;
	Animator a_chara;

	/// <summary>
	/// Sound sources on the "SE" object, indexed by playSE: 0–3 are the evaluations, 4 pause, 5
	/// menu choice, 6 play start, 7 game over, 8 combo fanfare and 9 heart cure.
	/// </summary>
	AudioSource[] se;

	//流れてくるボタン
	public class GameButton {
		public enum Direction {
			None = 0,
			Up,
			Down,
			Left,
			Right
		}
		/// <summary>
		/// Fix leaves a channel alone. Linear adds the Linear value every frame. Sign sets the
		/// channel to base plus a sine offset, with the phase advancing 1/Cycle per frame.
		/// </summary>
		public enum MoveType {
			Fix = 0,
			Linear,
			Sign
		}
		public GameObject obj;
		public Animator anm;
		public Renderer rnd;
		public Direction dir;
		public string name;
		/// <summary>
		/// A value of 0 means the button is live. fadeStart sets it to 1, after which move counts
		/// it up each frame and runs the fade-out in place of the channel motion.
		/// </summary>
		public float fade;
		public bool hit;
		/// <summary>
		/// Picks the gray clip set in setDir and grayOut. It stays set until grayOut(false).
		/// </summary>
		public bool gray;

		public MoveType xType;
		public float AmpX = 1.0f;
		public float CycleX = 30.0f;	//[frame]
		/// <summary>
		/// Copied into PhaseX by initPos, so a layout can start the sine part-way through its
		/// cycle.
		/// </summary>
		public float InitX = 1.0f;
		public float PhaseX = 1.0f;
		public float LinearX;
		/// <summary>
		/// Centre of the Sign motion on x. setPos and initPos refresh it.
		/// </summary>
		public float baseX;

		public MoveType yType;
		public float AmpY = 1.0f;
		public float CycleY = 30.0f;	//[frame]
		public float InitY = 1.0f;
		public float PhaseY = 1.0f;
		public float LinearY;
		public float baseY;

		public MoveType sType;
		public float AmpS = 1.0f;
		public float CycleS = 30.0f;	//[frame]
		public float InitS = 1.0f;
		public float PhaseS = 1.0f;
		public float LinearS;
		public float baseS = 1.0f;

		public MoveType aType;
		public float AmpA = 1.0f;
		public float CycleA = 30.0f;	//[frame]
		public float InitA = 1.0f;
		public float PhaseA = 1.0f;
		public float LinearA;
		public float baseA = 1.0f;

		/// <summary>
		/// Caches the components and the object name. loadScroll matches layout "name" entries
		/// against that name.
		/// </summary>
		public GameButton( GameObject o ) {
			this.obj = o;
			this.anm = obj.GetComponent<Animator>();
			this.rnd = obj.GetComponent<Renderer>();
			this.dir = Direction.None;
			this.name = this.obj.name;
			Vector2 pos = this.obj.transform.position;
			this.baseX = pos.x;
			this.baseY = pos.y;
		}
		/// <summary>
		/// Resets the button to unit scale and opaque white, clears fade and restarts every phase.
		/// It then takes the current local position, scale and alpha as the new bases for Sign
		/// motion.
		/// </summary>
		public void initPos( ) {
			this.obj.transform.localScale = scaleStart;
			this.rnd.material.color = colorStart;
			this.fade = 0;

			this.PhaseX = InitX;
			this.PhaseY = InitY;
			this.PhaseS = InitS;
			this.PhaseA = InitA;

			this.baseX = this.obj.transform.localPosition.x;
			this.baseY = this.obj.transform.localPosition.y;
			this.baseS = this.obj.transform.localScale.x;
			this.baseA = this.rnd.material.color.a;
		}
		/// <summary>
		/// Shows the button and plays the clip for its direction, using the gray variant while gray
		/// is set. Because it ends with initPos, any scale or alpha set before it is undone, so a
		/// layout's "type" entry must come before that button's "scale" and "alpha" entries.
		/// </summary>
		public void setDir( Direction d ) {
			this.rnd.enabled = true;
			this.dir = d;
			if ( this.gray ) {
				switch ( this.dir ) {
				case Direction.None: this.anm.Play( "tap_gray" ); break;
				case Direction.Up: this.anm.Play( "flick_u_gray" ); break;
				case Direction.Down: this.anm.Play( "flick_d_gray" ); break;
				case Direction.Left: this.anm.Play( "flick_l_gray" ); break;
				case Direction.Right: this.anm.Play( "flick_r_gray" ); break;
				}
			} else {
				switch ( this.dir ) {
				case Direction.None: this.anm.Play( "tap" ); break;
				case Direction.Up: this.anm.Play( "flick_u" ); break;
				case Direction.Down: this.anm.Play( "flick_d" ); break;
				case Direction.Left: this.anm.Play( "flick_l" ); break;
				case Direction.Right: this.anm.Play( "flick_r" ); break;
				}
			}
			initPos();
		}
		/// <summary>
		/// Also rebases Sign scale motion, so the oscillation centres on the new size.
		/// </summary>
		public void setScl( float s ) {
			Vector3 scl = this.obj.transform.localScale;
			scl.x = s;
			scl.y = s;
			this.obj.transform.localScale = scl;
			this.baseS = this.obj.transform.localScale.x;
		}
		/// <summary>
		/// Works in local coordinates and moves the Sign centre with the button.
		/// </summary>
		public void setPos( float x, float y ) {
			Vector2 pos = this.obj.transform.localPosition;
			pos.x = x;
			pos.y = y;
			this.obj.transform.localPosition = pos;
			this.baseX = x;
			this.baseY = y;
		}
		/// <summary>
		/// Called once per frame. While fading, a hit grows from scale 1 to 2 over 30 frames and
		/// drifts by speed every frame. A miss shrinks quadratically to 0 over 45 frames and drifts
		/// by speed times p. For example, a hit at fade 15 gives p 0.5 and scale 1.5. Lerp clamps p
		/// past 1, and the renderer is hidden from then on. Returns true while fading and false
		/// otherwise.
		/// </summary>
		public bool move( float speed ) {
			bool flag = false;
			if ( this.fade > 0 ) {
				this.fade++;
				float p = 1.0f;
				if ( this.hit ) {
					p = this.fade / 30.0f;
					this.obj.transform.localScale = Vector3.Lerp( scaleStart, scaleEnd, p );
					Vector2 pos = this.obj.transform.position;
					pos.x -= speed;
					this.obj.transform.position = pos;
				} else {
					p = this.fade / 45.0f;
					this.obj.transform.localScale = Vector3.Lerp( scaleStart, Vector3.zero, p*p );
					Vector2 pos = this.obj.transform.position;
					pos.x -= speed * p;
					this.obj.transform.position = pos;
				}
				this.rnd.material.color = Color.Lerp( colorStart, colorEnd, p );
				if ( p >= 1.0f ) {
					this.rnd.enabled = false;
				}
				return true;
			}

			switch ( xType )
			{
			case MoveType.Fix: break;
			case MoveType.Linear:
				{
					Vector2 pos = this.obj.transform.localPosition;
					pos.x += this.LinearX;
					this.obj.transform.localPosition = pos;
				} break;
			case MoveType.Sign:
				{
					Vector2 pos = this.obj.transform.localPosition;
					// With CycleX 30 the phase steps by 1/30. At phase 0.25 the offset is +AmpX,
					// and at 0.75 it is −AmpX. The phase wraps to 0 on reaching 1.
					PhaseX += 1.0f / CycleX;
					if ( PhaseX >= 1.0f ) {
						PhaseX = 0.0f;
					}
					float ofs = (Mathf.Sin ( PhaseX * 3.141592f * 2.0f )) * AmpX;
					pos.x = baseX + ofs;
					this.obj.transform.localPosition = pos;
				} break;
			}

			switch ( yType )
			{
			case MoveType.Fix: break;
			case MoveType.Linear:
				{
					Vector2 pos = this.obj.transform.localPosition;
					pos.y += this.LinearY;
					this.obj.transform.localPosition = pos;
				} break;
			case MoveType.Sign:
				{
					Vector2 pos = this.obj.transform.localPosition;
					PhaseY += 1.0f / CycleY;
					if ( PhaseY >= 1.0f ) {
						PhaseY = 0.0f;
					}
					float ofs = (Mathf.Sin ( PhaseY * 3.141592f * 2.0f )) * AmpY;
					pos.y = baseY + ofs;
					this.obj.transform.localPosition = pos;
				} break;
			}

			switch ( sType )
			{
			case MoveType.Fix: break;
			case MoveType.Linear:
				{
					Vector3 scl = this.obj.transform.localScale;
					scl.x += this.LinearS;
					scl.y += this.LinearS;
					this.obj.transform.localScale = scl;
				} break;
			case MoveType.Sign:
				{
					Vector3 scl = this.obj.transform.localScale;
					PhaseS += 1.0f / CycleS;
					if ( PhaseS >= 1.0f ) {
						PhaseS = 0.0f;
					}
					float ofs = (Mathf.Sin ( PhaseS * 3.141592f * 2.0f )) * AmpS;
					scl.x = baseS + ofs;
					scl.y = baseS + ofs;
					this.obj.transform.localScale = scl;
				} break;
			}

			switch ( aType )
			{
			case MoveType.Fix: break;
			case MoveType.Linear:
				{
					// A Linear alpha keeps adding, so it is clamped to [0,1] every frame.
					Color col = this.rnd.material.color;
					col.a += this.LinearA;
					col.a = Mathf.Max ( 0.0f, col.a );
					col.a = Mathf.Min ( 1.0f, col.a );
					this.rnd.material.color = col;
				} break;
			case MoveType.Sign:
				{
					Color col = this.rnd.material.color;
					PhaseA += 1.0f / CycleA;
					if ( PhaseA >= 1.0f ) {
						PhaseA = 0.0f;
					}
					float ofs = (Mathf.Sin ( PhaseA * 3.141592f * 2.0f )) * AmpA;
					// baseA comes from initPos and is 1 after a reset, so a Sign alpha swings
					// below full opacity only.
					col.a = baseA + ofs;
					col.a = Mathf.Max ( 0.0f, col.a );
					col.a = Mathf.Min ( 1.0f, col.a );
					this.rnd.material.color = col;
				} break;
			}

			return flag;
		}
		public bool isFade() {
			return this.fade > 0.0f;
		}
		/// <summary>
		/// h is true for a successful hit (grow fade) and false for a button that went off-screen
		/// (shrink fade).
		/// </summary>
		public void fadeStart( bool h ) {
			this.fade = 1.0f;
			this.hit = h;
		}
		/// <summary>
		/// Only swaps the clip set. Unlike setDir, it keeps position, phases and fade as they are.
		/// </summary>
		public void grayOut( bool flag ) {
			this.gray = flag;
			if ( flag ) {
				switch ( this.dir ) {
				case Direction.None: this.anm.Play( "tap_gray" ); break;
				case Direction.Up: this.anm.Play( "flick_u_gray" ); break;
				case Direction.Down: this.anm.Play( "flick_d_gray" ); break;
				case Direction.Left: this.anm.Play( "flick_l_gray" ); break;
				case Direction.Right: this.anm.Play( "flick_r_gray" ); break;
				}
			} else {
				switch ( this.dir ) {
				case Direction.None: this.anm.Play( "tap" ); break;
				case Direction.Up: this.anm.Play( "flick_u" ); break;
				case Direction.Down: this.anm.Play( "flick_d" ); break;
				case Direction.Left: this.anm.Play( "flick_l" ); break;
				case Direction.Right: this.anm.Play( "flick_r" ); break;
				}
			}
		}
	}

	//流れる背景
	public class GameScroll {
		public GameObject Scroll;
		public GameObject Size;
		public List<GameButton> Button;
		/// <summary>
		/// loadScroll sets State 1. It becomes 2 once the slot has triggered the next layout, and 0
		/// again after the slot has fully passed, which frees it for reuse.
		/// </summary>
		public int State;	//0:非表示, 1:表示中, 2:切り替え中
		/// <summary>
		/// Passed to GameButton.move as fade drift. The "speed" entry sets it, and "loopspeed" then
		/// scales it.
		/// </summary>
		public float Speed = 0.01f;
		public float ScoreRate = 1.0f;
		public float JumpSpeed = 1.0f;
		/// <summary>
		/// Width comes from "sizex" and posx from "sizeposx". updatePlay uses both in its
		/// end-of-slot thresholds.
		/// </summary>
		public float Width;
		public float posx;
	}

	/// <summary>
	/// Counts passes through the play list, starting at 1. The "loop*" layout entries use it as an
	/// exponent.
	/// </summary>
	int StageLoop = 1;

	float FixedStageSpeed = 1.0f;
	/// <summary>
	/// The setting file gives this in seconds, which are converted to frames at 60 per second.
	/// LevelUpCurrentCount counts down to the next level.
	/// </summary>
	float LevelUpCount = 180.0f;
	float LevelUpRate = 1.2f;
	float LevelUpCurrentCount = 180.0f;

	/// <summary>
	/// The transition overlay lerps between these two colours: startColor is transparent white and
	/// endColor is opaque white.
	/// </summary>
	Color startColor = new Color( 1.0f, 1.0f, 1.0f, 0.0f );
	Color endColor = new Color( 1.0f, 1.0f, 1.0f, 1.0f );

	//タップパーティクルの色指定
	public Color TapColor = new Color( 1,1,1,1 );
	public Color UpColor = new Color( 0.188f, 0.871f, 1.0f, 1.0f );
	public Color DownColor = new Color( 0.718f, 0.925f, 0.0f, 1.0f );
	public Color LeftColor = new Color( 0.768f, 0.357f, 0.974f, 1.0f );
	public Color RightColor = new Color( 1.0f, 0.482f, 0.863f, 1.0f );

	//Perfect,Great,Goodでの加算点
	int PointPerfect = 7;
	int PointGreat = 3;
	int PointGood = 1;

	enum Evaluate {
		Perfect,
		Great,
		Good,
		Miss,
	}

	enum GameState {
		Intro,
		Count,
		Play,
		Pause,
		Over,
		Result,
		Outro,
	}
	GameState State;
	/// <summary>
	/// Frame counter for the current state. It is reset to 0 on every state change.
	/// </summary>
	int Count;
	/// <summary>
	/// Frames left of the lockout after a miss. While it is above 0, updatePlay stops before the
	/// game-over check and tap judging.
	/// </summary>
	int MissCount;
	GameScroll[] Scroll;
	gameBg gameBG;
	game_life gameLife;
	game_combo gameCombo;
	game_point gamePoint;
	game_tap_effect gameTapEffect;
	game_bonus gameBonus;
	game_fever gameFever;
	game_blow gameBlow;

	ParticleSystem Particle;
	tapManager TapManager;

	/// <summary>
	/// World x moved by every active slot each frame, equal to 0.0001 × CurrentSpeed × energy_dir.
	/// For example, at speed 1.0 it moves 0.0001.
	/// </summary>
	float ValidSpeed;
	float CurrentSpeed;
	float CurrentLevel;
	/// <summary>
	/// Trimmed layout file names. currentScroll is the index of the next one to load, and
	/// scroll_idx is the slot most recently filled.
	/// </summary>
	string[] playList;
	int currentScroll;
	int scroll_idx;

	/// <summary>
	/// These statics are shared with GameButton, which reads them in initPos and move.
	/// </summary>
	static Vector3 scaleStart = new Vector3( 1.0f, 1.0f, 1.0f );
	static Vector3 scaleEnd = new Vector3( 2.0f, 2.0f, 1.0f );
	static Color colorStart = new Color( 1.0f, 1.0f, 1.0f, 1.0f );
	static Color colorEnd = new Color( 1.0f, 1.0f, 1.0f, 0.0f );

	/// <summary>
	/// Holds 1 when the energy bar is on the left and −1 when it is on the right. Every x-related
	/// value multiplied by it is mirrored, which also reverses the scroll direction.
	/// </summary>
	public static float energy_dir = 1.0f;


	//ここからゲーム

	void Awake() {
	}
	// Use this for initialization
	void Start () {
		Resources.UnloadUnusedAssets();

		// Loads save data once per process. When loading fails, the current data is saved instead.
		dataManager.setCameraRect( this.GetComponent<Camera>() );
		if ( !dataManager.loaded ) {
			if (!dataManager.load()) {
				dataManager.save();
			}
		}

		AudioSource bgm = GameObject.Find("bgm").GetComponent<AudioSource>();
		bgm.mute = !dataManager.bgmEnable;

		se = GameObject.Find("SE").GetComponents<AudioSource>();
		for (int i = 0; i < se.Length; ++i) {
			se[i].mute = !dataManager.seEnable;
		}

		//未設定なら既定のスクロール
		if ( string.IsNullOrEmpty( dataManager.scrollFolder ) ) {
			dataManager.scrollFolder = "edit_normal";
		}
		if ( string.IsNullOrEmpty( dataManager.scrollFile ) ) {
			dataManager.scrollFile = "scroll0.txt";
		}

		TapManager = GameObject.Find("tap_manager").GetComponent<tapManager>();
		Particle = GameObject.Find("Particle").GetComponent<ParticleSystem>();
		Particle.randomSeed = 0;

		fade = GameObject.Find( "transition" );
		fade.transform.position = new Vector3( 0.0f, 0.0f, 0.0f );
		fade.GetComponent<Renderer>().material.color = endColor;

		ret_count = GameObject.Find( "return_count" );
		ret_count.transform.position = new Vector3( 0.0f, 2.43f, 0.0f );
		ret_count.SetActive( false );
		a_ret = ret_count.GetComponent<Animator>();

		ret = GameObject.Find( "return" );
		ret.transform.position = new Vector3( 0.0f, 0.0f, 0.0f );
		ret.SetActive( false );

		//エネルギーバーを右側に移す
		if ( dataManager.energyLeft == false ) {
			GameObject energy = GameObject.Find( "bar" );
			energy.transform.position = new Vector3( 2.35f, -4.43f, 1.0f );
			energy.transform.localScale = new Vector3( 1.0f, 1.0f, 1.0f );
			gameManager.energy_dir = -1;
		} else {
			gameManager.energy_dir = 1;
		}

		pause_menu = GameObject.Find( "pause_menu" );
		pause_menu.transform.position = new Vector3( 0.0f, -4.175f, 0.0f );
		pause_resume = GameObject.Find( "pause_resume" );
		pause_retry = GameObject.Find( "pause_retry" );
		pause_title = GameObject.Find( "pause_title" );

		// All three pause buttons share one handler, which tells them apart by object name.
		pause_resume.GetComponent<button_guide>().onDecide += this.buttonDecide;
		pause_retry.GetComponent<button_guide>().onDecide += this.buttonDecide;
		pause_title.GetComponent<button_guide>().onDecide += this.buttonDecide;

		a_eval = GameObject.Find( "eval" ).GetComponent<Animator>();
		a_chara = GameObject.Find( "chara" ).GetComponent<Animator>();

		// Each slot takes buttons named from its start number upward and stops at the first name
		// that is missing. For example, if button01 to button12 exist, slot A gets 12 buttons.
		Scroll = new GameScroll[3];
		GameScroll gs = new GameScroll();
		Scroll[0] = gs;
		gs.Scroll = GameObject.Find( "scrollA" );
		gs.Size = GameObject.Find( "sizeA" );
		gs.Size.transform.localPosition = Vector3.zero;
		if ( sceneManager.BaseScroll == false ) {
			gs.Size.GetComponent<Renderer>().enabled = false;
		}
		gs.Size.GetComponent<Renderer>().enabled = false;
		gs.Button = new List<GameButton>();
		int idx = 1;
		while ( true ) {
			string name_number = "button" + idx.ToString( "00" );
			GameObject obj = GameObject.Find( name_number );
			if ( obj == null ) {
				break;
			}
			GameButton b = new GameButton( obj );
			gs.Button.Add( b );
			idx++;
		}

		gs = new GameScroll();
		Scroll[1] = gs;
		gs.Scroll = GameObject.Find( "scrollB" );
		gs.Size = GameObject.Find( "sizeB" );
		gs.Size.transform.localPosition = Vector3.zero;
		if ( sceneManager.BaseScroll == false ) {
			gs.Size.GetComponent<Renderer>().enabled = false;
		}
		gs.Size.GetComponent<Renderer>().enabled = false;
		gs.Button = new List<GameButton>();
		idx = 21;
		while ( true ) {
			string name_number = "button" + idx.ToString( "00" );
			GameObject obj = GameObject.Find( name_number );
			if ( obj == null ) {
				break;
			}
			GameButton b = new GameButton( obj );
			gs.Button.Add( b );
			idx++;
		}

		gs = new GameScroll();
		Scroll[2] = gs;
		gs.Scroll = GameObject.Find( "scrollC" );
		gs.Size = GameObject.Find( "sizeC" );
		gs.Size.transform.localPosition = Vector3.zero;
		if ( sceneManager.BaseScroll == false ) {
			gs.Size.GetComponent<Renderer>().enabled = false;
		}
		gs.Size.GetComponent<Renderer>().enabled = false;
		gs.Button = new List<GameButton>();
		idx = 41;
		while ( true ) {
			string name_number = "button" + idx.ToString( "00" );
			GameObject obj = GameObject.Find( name_number );
			if ( obj == null ) {
				break;
			}
			GameButton b = new GameButton( obj );
			gs.Button.Add( b );
			idx++;
		}

		gameBG = GameObject.Find( "bg" ).GetComponent<gameBg>();
		gameLife = GameObject.Find( "life" ).GetComponent<game_life>();
		gameCombo = GameObject.Find( "combo" ).GetComponent<game_combo>();
		gamePoint = GameObject.Find( "point" ).GetComponent<game_point>();
		gameTapEffect = GameObject.Find( "ef_select" ).GetComponent<game_tap_effect>();
		gameBonus = GameObject.Find( "bonus" ).GetComponent<game_bonus>();
		gameFever = GameObject.Find( "fever" ).GetComponent<game_fever>();
		gameBlow = GameObject.Find( "blow" ).GetComponent<game_blow>();
		// The combo display stays hidden until the countdown ends.
		gameCombo.gameObject.SetActive( false );

		this.State = GameState.Intro;
		this.Count = 0;

		dataManager.Clear();

		this.pauseMenu_Off();

		// Order matters here. loadSetting sets CurrentSpeed, which the layout's "speed" entry
		// reads. loadPlayList fills playList before nextScroll indexes it.
		this.loadSetting();
		this.loadPlayList();
		this.nextScroll();
		this.charPlay( "idoling", 1.0f );
	}

	/// <summary>
	/// Reads "key=value" lines from PrivateData/&lt;folder&gt;/setting and stops at the first empty
	/// line. Unknown keys are ignored. Every line needs an '=', or split_e[1] throws. A value that
	/// fails to parse becomes 0.
	/// </summary>
	void loadSetting() {
		char[] delimiter = {'\n'};
		char[] separator = {'='};

		int count = 0;
		string path = "PrivateData/" + dataManager.scrollFolder + "/setting";

		Debug.Log ( "load setting : " + path );
		TextAsset txt = Resources.Load ( path ) as TextAsset;
		string[] split_h = txt.text.Split(delimiter);
		foreach ( string h in split_h ) {
			if ( string.IsNullOrEmpty(h) ) {
				break;
			}
			string[] split_e = h.Split( separator );
			float val = 0.0f;
			bool tryparse = float.TryParse( split_e[1], System.Globalization.NumberStyles.Float | System.Globalization.NumberStyles.AllowThousands, System.Globalization.CultureInfo.InvariantCulture, out val );

			if ( split_e[0] == "perfect" ) {
				PointPerfect = (int)val;
			}
			else if ( split_e[0] == "great" ) {
				PointGreat = (int)val;
			}
			else if ( split_e[0] == "good" ) {
				PointGood = (int)val;
			}
			else if ( split_e[0] == "fstgspd" ) {
				FixedStageSpeed = val;
			}
			else if ( split_e[0] == "lvupcount" ) {
				// Seconds to frames; for example, 3 becomes 180.
				LevelUpCount = val * 60.0f;
			}
			else if ( split_e[0] == "lvuprate" ) {
				LevelUpRate = val;
			}

			count++;
		}

		// Starting from level 0, stageLevelUp sets CurrentSpeed to FixedStageSpeed and leaves
		// CurrentLevel at 1.
		CurrentLevel = 0.0f;
		this.stageLevelUp();

		Debug.Log ( "scroll load finish : " + path );
	}

	/// <summary>
	/// Splits on '\n' and trims each entry, which also strips '\r' from CRLF files.
	/// </summary>
	void loadPlayList() {
		char[] delimiter = {'\n'};

		string path = "PrivateData/" + dataManager.scrollFolder + "/play_list";

		Debug.Log ( "load play list : " + path );
		TextAsset txt = Resources.Load ( path ) as TextAsset;
		playList = txt.text.Split(delimiter);
		for ( int i = 0; i < playList.Length; i++ ) {
			playList[i] = playList[i].Trim();
		}
	}

	//スクロールの配置
	void loadScroll() {
		// Puts one layout file into the first slot whose State is 0. Per-button keys apply to the
		// most recent "name", or to the slot's first button before any "name" appears.
		string path_folder = "PrivateData/" + dataManager.scrollFolder;
		string path = path_folder + "/" + dataManager.scrollFile;

		Debug.Log ( "scroll load start : " + path );
		TextAsset txt = Resources.Load ( path ) as TextAsset;

		if ( txt == null ) {
			return;
		}

		char[] delimiter_equal = {'='};

		scroll_idx = 0;
		for (scroll_idx = 0; scroll_idx < Scroll.Length; scroll_idx ++) {
			if ( Scroll[scroll_idx].State == 0 ) {
				Scroll[scroll_idx].State = 1;
				break;
			}
		}
		// If all three slots are busy, nothing is loaded.
		if ( scroll_idx >= Scroll.Length ) {
			Debug.Log ( "cannot found free scroll." );
			return;
		}
		GameButton Button = Scroll[scroll_idx].Button[0];
		GameObject Obj = Scroll[scroll_idx].Scroll;
		GameObject Size = Scroll[scroll_idx].Size;

		string[] split_str;
		int count = 0;
		int button_count = 0;
		float posx = 0.0f;
		float posy = 0.0f;
		Color col = new Color();

		char[] delimiter_line = {'\n'};

		string[] split_line = txt.text.Split(delimiter_line);
		// Lines are processed in order, so a key's effect depends on the entries before it. The
		// first empty line ends the file.
		for ( int line_idx = 0; line_idx < split_line.Length; count++, line_idx++ ) {

			string h = split_line[line_idx];

			if ( string.IsNullOrEmpty(h) ) {
				break;
			}
			string[] split_e = h.Split( delimiter_equal );
			float val = 0.0f;
			bool tryparse = float.TryParse( split_e[1], System.Globalization.NumberStyles.Float | System.Globalization.NumberStyles.AllowThousands, System.Globalization.CultureInfo.InvariantCulture, out val );

			//スクロールの条件記述
			if ( split_e[0] == "version" ) {		//バージョン(意味なし)
			}
			else if ( split_e[0] == "objy" ) {
				//なにもしない

			}
			else if ( split_e[0] == "speed" ) {		//移動速度
				// The value in the file is ignored. The slot speed comes from the current level,
				// and the shared ValidSpeed is reset to match it.
				Scroll[scroll_idx].Speed = 0.0001f * CurrentSpeed * energy_dir;
				ValidSpeed = 0.0001f * CurrentSpeed * energy_dir;
			}
			else if ( split_e[0] == "score" ) {		//加算点の倍率
				Scroll[scroll_idx].ScoreRate = val;
			}
			else if ( split_e[0] == "jumpspeed" ) {	//ジャンプ速度の倍率
				Scroll[scroll_idx].JumpSpeed = val;
			}
			else if ( split_e[0] == "loopspeed" ) {
				// Multiplies by val raised to StageLoop. For example, with val 1.1 on the second
				// pass, the factor is 1.21. The first pass already applies one factor. This entry
				// must follow "speed", which overwrites Speed.
				Scroll[scroll_idx].Speed *= Mathf.Pow( val, this.StageLoop );
			}
			else if ( split_e[0] == "loopscore" ) {
				Scroll[scroll_idx].ScoreRate *= Mathf.Pow( val, this.StageLoop );
			}
			else if ( split_e[0] == "loopjumpspeed" ) {
				Scroll[scroll_idx].JumpSpeed *= Mathf.Pow( val, this.StageLoop );
			}
			else if ( split_e[0] == "sizeposx" ) {	//スクロール位置
				// Sets the backdrop's world x and records it for the end thresholds in updatePlay.
				Scroll[scroll_idx].posx = val * energy_dir;
				Vector2 size_pos = Size.transform.position;
				size_pos.x = val * energy_dir;
				Size.transform.position = size_pos;
			}
			else if ( split_e[0] == "sizex" ) {		//スクロールサイズ
				Scroll[scroll_idx].Width = val;
				Vector2 scroll_pos = Obj.transform.position;
				// For example, a width of 12.8 with energy_dir 1 gives (6.4 − 12.8) × 0.5 − 6.4 =
				// −9.6.
				scroll_pos.x = ( 6.4f - val ) * 0.5f - 6.4f;
				scroll_pos.x = scroll_pos.x * energy_dir;
				Obj.transform.position = scroll_pos;
				Vector3 size_scl = Size.transform.localScale;
				size_scl.x = val;
				Size.transform.localScale = size_scl;
			}
			else if ( split_e[0] == "sizey" ) {		//スクロールサイズ
				Vector2 scroll_pos = Obj.transform.position;
				// A value of 10.515 gives y 0; smaller values move the root downward.
				scroll_pos.y = -( 10.515f - val ) * 0.5f;
				Obj.transform.position = scroll_pos;
				Vector3 size_scl = Size.transform.localScale;
				size_scl.y = val;
				Size.transform.localScale = size_scl;
			}
			else if ( split_e[0] == "sizer" ) {			//スクロールの色
				// The colour channels accumulate in col, which starts as (0,0,0,0). They only
				// reach the material when "sizea" is read, so "sizea" must come last.
				col.r = val;
			}
			else if ( split_e[0] == "sizeg" ) {			//スクロールの色
				col.g = val;
			}
			else if ( split_e[0] == "sizeb" ) {			//スクロールの色
				col.b = val;
			}
			else if ( split_e[0] == "sizea" ) {			//スクロールの色
				col.a = val;
				Size.GetComponent<Renderer>().material.color = col;
			}
			else if ( split_e[0] == "name" ) {			//ボタンの名前
				// Matching uses slot A's names, and the index found selects the button at the same
				// index in the current slot. If nothing matches, the previous button stays current
				// and button_count is not increased.
				string name = split_e[1].Trim();
				for ( int j = 0; j < Scroll[0].Button.Count; j++ ) {
					if ( Scroll[0].Button[j].name == name ) {
						Button = Scroll[scroll_idx].Button[j];
						button_count++;
						break;
					}
				}
			}
			else if ( split_e[0] == "type" ) {		//ボタンの向き
				// The text must name a Direction member, or Enum.Parse throws.
				Button.setDir((GameButton.Direction)System.Enum.Parse( typeof(GameButton.Direction), split_e[1] ));
			}
			else if ( split_e[0] == "ytype" ) {			//Y座標系の変化
				Button.yType = (GameButton.MoveType)System.Enum.Parse( typeof(GameButton.MoveType), split_e[1] );
			}
			else if ( split_e[0] == "linearY" ) {		//Y座標の変化量
				Button.LinearY = val;
			}
			else if ( split_e[0] == "AmpY" ) {			//Y座標の変化量
				Button.AmpY = val;
			}
			else if ( split_e[0] == "CycleY" ) {		//Y座標の変化量
				Button.CycleY = val;
			}
			else if ( split_e[0] == "InitY" ) {			//Y座標の変化量
				Button.InitY = val;
			}
			else if ( split_e[0] == "xtype" ) {			//X座標系の変化
				Button.xType = (GameButton.MoveType)System.Enum.Parse( typeof(GameButton.MoveType), split_e[1] );
			}
			else if ( split_e[0] == "linearX" ) {		//X座標の変化量
				Button.LinearX = val;
			}
			else if ( split_e[0] == "AmpX" ) {//X座標の変化量
				Button.AmpX = val;
			}
			else if ( split_e[0] == "CycleX" ) {		//X座標の変化量
				Button.CycleX = val;
			}
			else if ( split_e[0] == "InitX" ) {//X座標の変化量
				// Only InitX among the phase starts is mirrored by energy_dir.
				Button.InitX = val * energy_dir;
			}
			else if ( split_e[0] == "stype" ) {			//スケールの変化
				Button.sType = (GameButton.MoveType)System.Enum.Parse( typeof(GameButton.MoveType), split_e[1] );
			}
			else if ( split_e[0] == "linearS" ) {		//スケールの変化量
				Button.LinearS = val;
			}
			else if ( split_e[0] == "AmpS" ) {//スケールの変化量
				Button.AmpS = val;
			}
			else if ( split_e[0] == "CycleS" ) {		//スケールの変化量
				Button.CycleS = val;
			}
			else if ( split_e[0] == "InitS" ) {//スケールの変化量
				Button.InitS = val;
			}
			else if ( split_e[0] == "atype" ) {			//アルファの変化
				Button.aType = (GameButton.MoveType)System.Enum.Parse( typeof(GameButton.MoveType), split_e[1] );
			}
			else if ( split_e[0] == "linearA" ) {		//アルファの変化量
				Button.LinearA = val;
			}
			else if ( split_e[0] == "AmpA" ) {//アルファの変化量
				Button.AmpA = val;
			}
			else if ( split_e[0] == "CycleA" ) {		//アルファの変化量
				Button.CycleA = val;
			}
			else if ( split_e[0] == "InitA" ) {//アルファの変化量
				Button.InitA = val;
			}
			else if ( split_e[0] == "posx" ) {		//X座標
				// posx is held until "posy" arrives. "posy" ignores its value and places the
				// button at local (posx, 0).
				posx = val * energy_dir;
			}
			else if ( split_e[0] == "posy" ) {		//Y座標
				posy = 0.0f;
				Button.setPos( posx, posy );
			 }
			else if ( split_e[0] == "scale" ) {		//スケール
				// The value is ignored; the button is always reset to scale 1.
				Button.setScl( 1.0f );
			}
			else if ( split_e[0] == "alpha" ) {		//アルファ
				Color c = Button.rnd.material.color;
				c.a = val;
				Button.rnd.material.color = c;
			}
		}
		// Hides every button whose index is at or past the number of matched names. A layout
		// naming n buttons should therefore name the slot's first n buttons.
		for ( ; button_count < Scroll[scroll_idx].Button.Count; button_count++ ) {
			Scroll[scroll_idx].Button[button_count].rnd.enabled = false;
		}

		Debug.Log ( "scroll load finish : " + path );
	}

	/// <summary>
	/// Loads playList[currentScroll] into a free slot. After the last entry it wraps to 0 and
	/// increases StageLoop. For example, with 3 entries the fourth load uses index 0 and StageLoop
	/// 2.
	/// </summary>
	void nextScroll() {
		dataManager.scrollFile = playList[ currentScroll ];
		this.loadScroll();
		currentScroll++;
		if ( currentScroll >= playList.Length ) {
			currentScroll = 0;
			this.StageLoop++;
		}
	}

	/// <summary>
	/// Speed grows linearly with the level, not by compounding. With FixedStageSpeed 1 and rate
	/// 1.2, level 0 gives 1.0, level 1 gives 1.2 and level 5 gives 2.0. The speed uses the level
	/// before the increment. At 50 the method returns without resetting the timer, so later calls
	/// do nothing.
	/// </summary>
	void stageLevelUp() {
		if ( CurrentLevel >= 50.0f ) {
			return;
		}
		this.LevelUpCurrentCount = this.LevelUpCount;
		this.CurrentSpeed = this.FixedStageSpeed * ( ( (this.LevelUpRate - 1.0f)*CurrentLevel ) + 1.0f );
		this.ValidSpeed = 0.0001f * CurrentSpeed * energy_dir;
		CurrentLevel++;
	}
	/// <summary>
	/// CurrentLevel is one ahead of the step that set the current speed. After two level-ups the
	/// speed uses step 1, and the first miss recomputes with step 1 again. Only the timer changes
	/// until a second miss brings the level to 0. Slot Speed values keep their loaded values either
	/// way.
	/// </summary>
	void stageLevelDown() {
		if ( CurrentLevel <= 0.0f ) {
			return;
		}
		CurrentLevel--;
		this.LevelUpCurrentCount = this.LevelUpCount;
		this.CurrentSpeed = this.FixedStageSpeed * ( ( (this.LevelUpRate - 1.0f)*CurrentLevel ) + 1.0f );
		this.ValidSpeed = 0.0001f * CurrentSpeed * energy_dir;
	}
	// Update is called once per frame
	void Update () {
		switch ( State ) {
		case GameState.Intro: this.updateIntro (); break;
		case GameState.Count: this.updateCount (); break;
		case GameState.Play: this.updatePlay (); break;
		case GameState.Pause: this.updatePause (); break;
		case GameState.Over: this.updateOver(); break;
		case GameState.Result: this.updateResult (); break;
		case GameState.Outro: this.updateOutro (); break;
		}
	}

	//フェードアウト
	void updateIntro () {
		this.Count++;
		float p = this.Count / sceneManager.fadeIn;
		fade.GetComponent<Renderer>().material.color = Color.Lerp( endColor, startColor, p );
		if ( this.Count >= sceneManager.fadeIn ) {
			this.State = GameState.Count;
			this.Count = 0;
			fade.SetActive( false );
		}
	}

	//「もどる」表記
	void updateCount () {
		// Frame 1 shows the countdown. At frame 180 play resumes, the character continues at its
		// saved speed, and the evaluation animator, frozen by pause, restarts. Start, resume and
		// retry all come through here.
		this.Count++;
		if ( this.Count == 1 ) {
			ret.SetActive( true );
			ret_count.SetActive( true );
			//カウントの演出
			a_ret.Play( "return", -1, 0.0f );
		} else if ( this.Count == 180 ) {
			ret.SetActive( false );
			ret_count.SetActive( false );
			this.State = GameState.Play;
			this.Count = 0;
			gameBg.Play = true;
			gameCombo.gameObject.SetActive( true );
			gameCombo.disp();
			gameBonus.enabled = true;
			this.charPlay();
			this.a_eval.speed = 1.0f;
			this.playSE(6);
		}
	}

	//ゲームメイン
	void updatePlay () {
		//背景を流す
		for ( int i = 0; i < Scroll.Length; i++ ) {
			if ( Scroll[i].State == 0 ) {
				continue;
			} else {
				Vector2 pos = Scroll[i].Scroll.transform.position;
				pos.x += this.ValidSpeed;
				Scroll[i].Scroll.transform.position = pos;
				//右スクロールの場合
				if ( gameManager.energy_dir >= 0.0f ) {
					//画面外チェック
					for ( int j = 0; j < Scroll[i].Button.Count; j++ ) {
						// Buttons already fading are skipped, so each one ends the combo at most
						// once. Leaving the screen clears the combo but costs no heart.
						if ( Scroll[i].Button[j].isFade() ) {
							continue;
						}
						Vector3 sclBtnPos = Scroll[i].Button[j].obj.transform.position;
						if ( sclBtnPos.x > 1.0f ) {
							Scroll[i].Button[j].fadeStart( false );
							dataManager.clearCombo();
							gameCombo.disp();
						}
					}

					//次の分をセット
					if ( pos.x >= Scroll[i].Width*0.5f - 3.2f - Scroll[i].posx
					     && Scroll[i].State == 1 ) {
						Scroll[i].State = 2;
						this.nextScroll();
					}
					//終び
					if ( pos.x >= Scroll[i].Width*0.5f + 3.2f - Scroll[i].posx) {
						Scroll[i].State = 0;
						for ( int j = 0; j < Scroll[i].Button.Count; j++ ) {
							Scroll[i].Button[j].rnd.enabled = false;
						}
						// A freed slot skips the move loop for this frame.
						continue;
					}
				} else {
					//画面外チェック
					for ( int j = 0; j < Scroll[i].Button.Count; j++ ) {
						if ( Scroll[i].Button[j].isFade() ) {
							continue;
						}
						Vector3 sclBtnPos = Scroll[i].Button[j].obj.transform.position;
						if ( sclBtnPos.x < -1.0f ) {
							Scroll[i].Button[j].fadeStart( false );
							dataManager.clearCombo();
							gameCombo.disp();
						}
					}

					//次の分をセット
					if ( pos.x <= -( Scroll[i].Width*0.5f - 3.2f - Scroll[i].posx )
					     && Scroll[i].State == 1 ) {
						Scroll[i].State = 2;
						this.nextScroll();
					}
					//終び
					if ( pos.x <= -(Scroll[i].Width*0.5f + 3.2f - Scroll[i].posx) ) {
						Scroll[i].State = 0;
						for ( int j = 0; j < Scroll[i].Button.Count; j++ ) {
							Scroll[i].Button[j].rnd.enabled = false;
						}
						continue;
					}
				}
				//ボタン
				for ( int j = 0; j < Scroll[i].Button.Count; j++ ) {
					Scroll[i].Button[j].move( Scroll[i].Speed );
				}
			}
		}

		this.LevelUpCurrentCount--;
		if ( this.LevelUpCurrentCount <= 0.0f ) {
			this.stageLevelUp();
		}

		// Set when this frame's press hit the pause button or cured a heart, so the same touch is
		// not also judged as a tap.
		bool en_click = false;

		//マウスイベント
		if ( Input.GetMouseButtonDown(0) ) {
			Vector3 clickPosition = Camera.main.ScreenToWorldPoint(Input.mousePosition);
			Collider2D onclick = Physics2D.OverlapPoint (clickPosition);
			if ( onclick != null ) {
				GameObject hitObject = onclick.transform.gameObject;
				if ( hitObject.name == "pause" ) {
					this.State = GameState.Pause;
					this.Count = 0;
					gameBg.Play = false;
					this.playSE(4);
					en_click = true;
					gameCombo.gameObject.SetActive( false );
				} else if ( hitObject.name == "bonus" ) {
					en_click = this.cureHeart();
				}
			}
		}

		//修正中判定をとく
		if ( this.MissCount > 0 ) {
			this.MissCount--;
			if ( this.MissCount == 0 ) {
				for ( int i = 0; i < Scroll.Length; i++ ) {
					for ( int j = 0; j < Scroll[i].Button.Count; j++ ) {
						Scroll[i].Button[j].grayOut( false );
					}
				}
			}
			return;
		}
		//体力が無くなったらゲームオーバー
		if ( dataManager.Heart == 0 ) {
			gameBg.Play = false;
			gameBonus.disable();
			State = GameState.Over;
			this.Count = 0;
			this.playSE(7);
			return;
		}
		// A tap is judged only over empty space; a touch on any 2D collider is not treated as a
		// note hit.
		if ( this.TapManager.action && en_click == false) {
			//タップ判定
			Vector3 tapPos = Camera.main.ScreenToWorldPoint( TapManager.downPos );
			Collider2D onclick = Physics2D.OverlapPoint ( tapPos );
			if ( onclick == null ) {
				bool flag = false;
				float distance = 0.0f;
				// Slots and buttons are searched in order, and the search stops at the first live
				// button within 1.0 of x 0 whose gesture matches. A button with the wrong gesture
				// is passed over.
				for ( int i = 0; i < Scroll.Length && flag == false; i++ ) {
					for ( int j = 0; j < Scroll[i].Button.Count && flag == false; j++ ) {
						if ( Scroll[i].Button[j].isFade() ) {
							continue;
						}
						distance = Mathf.Abs( Scroll[i].Button[j].obj.transform.position.x );
						if ( distance >= 1.0f ) {
							continue;
						}
						bool tap = false;
						switch ( Scroll[i].Button[j].dir ) {
						// The outer condition already needs action, so a tap button accepts any
						// touch, flicks included.
						case GameButton.Direction.None: tap = TapManager.action; break;
						case GameButton.Direction.Up: tap = TapManager.flickU; break;
						case GameButton.Direction.Down: tap = TapManager.flickD; break;
						case GameButton.Direction.Left: tap = TapManager.flickL; break;
						case GameButton.Direction.Right: tap = TapManager.flickR; break;
						}
						if ( tap ) {
							if ( distance <= 0.1f ) {
								flag = true;
								// The bonus uses the combo before this hit, with integer division.
								// For example, Perfect 7 at ScoreRate 1.5 with combo 120 gives 10
								// + 2 = 12.
								dataManager.Score += (int)(PointPerfect*Scroll[i].ScoreRate) + dataManager.Combo/50;
								dataManager.EvalPerfect++;
								this.dispEvaluate( Evaluate.Perfect );
								this.Particle.emissionRate = 80.0f;
							} else if ( distance <= 0.25f ) {
								flag = true;
								dataManager.Score += (int)(PointGreat*Scroll[i].ScoreRate) + dataManager.Combo/50;
								dataManager.EvalGreat++;
								this.dispEvaluate( Evaluate.Great );
								this.Particle.emissionRate = 30.0f;
							} else {
								flag = true;
								dataManager.Score += (int)(PointGood*Scroll[i].ScoreRate) + dataManager.Combo/50;
								dataManager.EvalGood++;
								this.dispEvaluate( Evaluate.Good );
								this.Particle.emissionRate = 20.0f;
							}
							if ( flag ) {
								Scroll[i].Button[j].fadeStart( true );
								this.jumpSuccess( Scroll[i].Button[j], Scroll[i].JumpSpeed );
								dataManager.addCombo();
								gameCombo.disp();
								gamePoint.disp();
								gameTapEffect.hit();
								//パーティクルの向きと色
								Vector3 euler = Particle.gameObject.transform.eulerAngles;
								switch ( Scroll[i].Button[j].dir )
								{
								case GameButton.Direction.None:
									Particle.startColor = TapColor;
									euler.z = 0.0f;
									break;
								case GameButton.Direction.Up:
									Particle.startColor = UpColor;
									euler.z = 0.0f;
									break;
								case GameButton.Direction.Down:
									Particle.startColor = DownColor;
									euler.z = 0.0f;
									break;
								case GameButton.Direction.Left:
									Particle.startColor = LeftColor;
									euler.z = 60.0f;
									break;
								case GameButton.Direction.Right:
									Particle.startColor = RightColor;
									euler.z = -60.0f;
									break;
								}
								Particle.gameObject.transform.eulerAngles = euler;
								Particle.Play();
								//ファンファーレ
								if ( dataManager.Combo % 50 == 0 ) {
									gameFever.start50();
									gameBlow.play( dataManager.Combo );
									this.playSE(8);
								} else if ( dataManager.Combo % 10 == 0 ) {
									gameFever.start10();
									gameBlow.play( dataManager.Combo );
									this.playSE(8);
								}
							}
						}
					}
				}
				//なにもなかった
				if ( flag == false ) {
					this.lostHeart();
					gameCombo.disp();
					this.jumpMiss();
					dataManager.EvalMiss++;
					this.dispEvaluate( Evaluate.Miss );
					this.stageLevelDown();
				}
			}
		}
	}

	//メニュー呼び出し中
	void updatePause () {
		// Shows the menu once and then waits; only buttonDecide leaves this state.
		this.Count++;
		if ( this.Count == 1 ) {
			pauseMenu_On();
		}
	}

	//ゲーム終了
	void updateOver () {
		// The clear animation starts on the first frame. After 150 frames the overlay is shown and
		// the result fade begins.
		this.Count++;
		if ( this.Count == 1 ) {
			charPlay( "clear_start", 1.0f );
		} else if ( this.Count == 150 ) {
			State = GameState.Result;
			this.Count = 0;
			fade.SetActive( true );
		}
	}

	//フェードイン
	void updateResult () {
		// Fades the overlay to opaque. The session is then passed to dataManager.result, flagged
		// true only for the edit_normal folder, saved, and the result scene is loaded.
		this.Count++;
		float p = this.Count / sceneManager.fadeOut;
		fade.GetComponent<Renderer>().material.color = Color.Lerp( startColor, endColor, p );
		if ( this.Count >= sceneManager.fadeOut ) {
			this.Count = 0;
			dataManager.result( dataManager.scrollFolder == "edit_normal" );
			dataManager.galleryReveal();
			dataManager.save ();
			sceneManager.loadLevel( "result" );
		}
	}

	/// <summary>
	/// Same fade as the result, but it returns to the title without recording or saving anything.
	/// </summary>
	void updateOutro () {
		this.Count++;
		float p = this.Count / sceneManager.fadeOut;
		fade.GetComponent<Renderer>().material.color = Color.Lerp( startColor, endColor, p );
		if ( this.Count >= sceneManager.fadeOut ) {
			this.Count = 0;
			sceneManager.loadLevel( "title" );
		}
	}

	/// <summary>
	/// Besides showing the menu, this freezes the character and evaluation animators and disables
	/// the bonus component. charStop records the speed that the countdown later restores.
	/// </summary>
	void pauseMenu_On () {
		this.pause_menu.SetActive( true );
		this.pause_resume.SetActive( true );
		this.pause_retry.SetActive( true );
		this.pause_title.SetActive( true );

		this.pause_resume.GetComponent<button_guide>().reset();
		this.pause_retry.GetComponent<button_guide>().reset();
		this.pause_title.GetComponent<button_guide>().reset();
		
		this.ret.SetActive( true );
		this.charStop();
		this.a_eval.speed = 0.0f;
		this.gameBonus.enabled = false;
	}

	/// <summary>
	/// Start also calls this, so the menu begins hidden.
	/// </summary>
	void pauseMenu_Off() {
		this.pause_menu.SetActive( false );
		this.pause_resume.SetActive( false );
		this.pause_retry.SetActive( false );
		this.pause_title.SetActive( false );
		this.ret.SetActive( false );
	}

	//アニメーション
	void dispEvaluate( Evaluate e ) {
		switch( e ){
		case Evaluate.Perfect: this.a_eval.Play( "eval_perfect", -1, 0.0f ); this.playSE(0); break;
		case Evaluate.Great: this.a_eval.Play( "eval_great", -1, 0.0f ); this.playSE(1); break;
		case Evaluate.Good: this.a_eval.Play( "eval_good", -1, 0.0f ); this.playSE(2); break;
		case Evaluate.Miss: this.a_eval.Play( "eval_miss", -1, 0.0f ); this.playSE(3); break;
		}
	}
	/// <summary>
	/// The character's jump clip follows the button's gesture, sped up by the slot's JumpSpeed.
	/// </summary>
	void jumpSuccess( GameButton btn, float jumpSpeed ) {
		switch ( btn.dir ) {
		case GameButton.Direction.None: this.charPlay( "tap", jumpSpeed ); break;
		case GameButton.Direction.Up: this.charPlay( "flick_u", jumpSpeed ); break;
		case GameButton.Direction.Down: this.charPlay( "flick_d", jumpSpeed ); break;
		case GameButton.Direction.Left: this.charPlay( "flick_l", jumpSpeed ); break;
		case GameButton.Direction.Right: this.charPlay( "flick_r", jumpSpeed ); break;
		}
	}
	/// <summary>
	/// Picks one of two miss clips with equal chance. Each sets its own lockout length, 122 or 74
	/// frames, and every button in every slot turns gray until updatePlay clears it.
	/// </summary>
	void jumpMiss() {
		float rnd = UnityEngine.Random.value;
		//50%で選出
		if ( rnd < 0.5f ) {
			this.charPlay( "miss1", 1.0f );
			this.MissCount = 122;
		} else {
			this.charPlay( "miss2", 1.0f );
			this.MissCount = 74;
		}
		//ボタンをグレーアウト
		for ( int i = 0; i < Scroll.Length; i++ ) {
			for ( int j = 0; j < Scroll[i].Button.Count; j++ ) {
				Scroll[i].Button[j].grayOut( true );
			}
		}
	}
	/// <summary>
	/// Restarts the clip from time 0 and remembers the speed, so that charStop and charPlay() can
	/// pause and resume it.
	/// </summary>
	void charPlay( string name, float speed ) {
		this.a_chara.Play( name, -1, 0.0f );
		this.a_chara.speed = speed;
		a_charaSpeed = speed;
	}
	/// <summary>
	/// Restores the speed last recorded by charPlay(name, speed) or charStop.
	/// </summary>
	void charPlay() {
		this.a_chara.speed = a_charaSpeed;
	}
	float a_charaSpeed;
	void charStop() {
		a_charaSpeed = this.a_chara.speed;
		this.a_chara.speed = 0.0f;
	}
	/// <summary>
	/// The combo is cleared and the bonus appears only while hearts remain, and the bonus appears
	/// only on even counts. For example, 6→5 gives no bonus and 5→4 shows it. The life display is
	/// updated in every case.
	/// </summary>
	void lostHeart() {
		dataManager.Heart--;
		if ( dataManager.Heart > 0.0f ) {
			dataManager.clearCombo();
			if ( dataManager.Heart % 2 == 0 ) {
				gameBonus.appear();
			}
		}
		gameLife.lost();
	}
	/// <summary>
	/// At 6 hearts or more it returns false, so the click falls through to tap judging. Otherwise
	/// it plays the sound, updates both displays and adds one heart.
	/// </summary>
	bool cureHeart() {
		if ( dataManager.Heart >= 6.0f ) {
			return false;
		}
		this.playSE(9);
		gameLife.cure();
		gameBonus.cure();
		dataManager.Heart++;
		return true;
	}

	/// <summary>
	/// id must be a valid index into se.
	/// </summary>
	void playSE( int id ) {
		se[id].PlayOneShot(se[id].clip);
	}

	//ゲームメニュー中の処理
	public void buttonDecide( GameObject obj ) {
		if ( obj.name == "pause_resume" ) {
			this.pauseMenu_Off();
			this.State = GameState.Count;
			this.Count = 0;
			this.playSE(5);
			gameCombo.gameObject.SetActive( false );
		} else if ( obj.name == "pause_retry" ) {
			this.pauseMenu_Off();
			this.charPlay( "idoling", 1.0f );
			this.a_eval.Play( "eval_hide", -1, 0.0f );

			dataManager.Clear();
			this.State = GameState.Count;
			this.Count = 0;
			this.playSE(5);

			// Buttons stay hidden until a new layout's "type" entry shows them again.
			for ( int i = 0; i < Scroll.Length; i++ ) {
				Scroll[i].State = 0;
				for ( int j = 0; j < Scroll[i].Button.Count; j++ ) {
					Scroll[i].Button[j].rnd.enabled = false;
				}
			}
			dataManager.Clear();
			gameBG.restart();
			gameLife.restart();
			gamePoint.disp();
			gameBonus.reset();
			gameFever.finish();
			gameCombo.gameObject.SetActive( false );
			this.currentScroll = 0;
			this.StageLoop = 1;
			this.loadSetting();
			this.loadPlayList();
			this.nextScroll();
		} else if ( obj.name == "pause_title" ) {
			this.pauseMenu_Off();
			this.State = GameState.Outro;
			this.Count = 0;
			fade.SetActive( true );
			this.playSE(5);
			gameCombo.gameObject.SetActive( false );
		}
	}
}
