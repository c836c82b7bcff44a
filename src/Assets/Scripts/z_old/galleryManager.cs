/*
 * Runs a gallery screen as a per-frame state machine. Start loads or creates save data, caches
 * scene objects by name and slices the condition texture into sprites. It also hides pieces
 * already flagged in save data and chooses complete or incomplete art for each of the two grids.
 * Update then dispatches on State, and the shared Count field is the frame counter for every timed
 * fade or zoom; each state change resets it to 0. In Play, a click on a collider whose name starts
 * with "cg" either zooms in a dialog showing a condition sprite and two four-digit counters, or
 * fades in a full view. Clicks leave those states again, and the back button starts the fade-out
 * that hands control to sceneManager.
 */
using UnityEngine;


public class galleryManager : MonoBehaviour
{
	private GameObject fade;
	private GameObject mask;
	private GameObject back;
	private GameObject dialog;
	private GameObject dialog_chara;
	private GameObject panel_no_base;
	private GameObject count_no_base;
	private GameObject condition;
	private GameObject view;

	/// <summary>
	/// Digit animators for the upper and lower counters in the dialog, four each, found by name in
	/// Start and indexed from the leftmost digit.
	/// </summary>
	private Animator[] a_panel_no;
	private Animator[] a_count_no;

	private AudioSource[] se;

	/// <summary>
	/// The fade and view colors move alpha between 0 and 1, while the mask pair stops at 0.75 so
	/// the gallery stays partly visible behind the dialog.
	/// </summary>
	private Color startColor = new Color (1f, 1f, 1f, 0f);
	private Color endColor = new Color (1f, 1f, 1f, 1f);

	private Color startColorM = new Color (1f, 1f, 1f, 0f);
	private Color endColorM = new Color (1f, 1f, 1f, 0.75f);

	/// <summary>
	/// Dialog scale at the start and end of the open zoom; z stays 1 in both.
	/// </summary>
	private Vector3 scale0 = new Vector3 (0f, 0f, 1f);
	private Vector3 scale1 = new Vector3 (1f, 1f, 1f);

	//オープン＆クローズ時間
	private float cgOpen = 30f;
	/// <summary>
	/// Durations are in frames because Count grows by one per Update, and they are floats so Count
	/// divided by them gives a fractional lerp factor.
	/// </summary>
	private float cgClose = 30f;
	private float dialogOpen = 10f;
	private float dialogClose = 10f;
	/// <summary>
	/// World point of the click that opened the dialog; the dialog grows from here toward the
	/// origin.
	/// </summary>
	private Vector3 dialogPos;

	//ゲームステータス
	private enum GameState
	{
		Intro,
		Play,
		CGOpen,
		CGStable,
		CGClose,
		DialogOpen,
		DialogStable,
		DialogClose,
		Outro,
	};
	/// <summary>
	/// State picks which update method runs each frame, and Count is shared by all states as a
	/// frame counter.
	/// </summary>
	private GameState State;
	private int Count;

	/// <summary>
	/// Public static and filled in Start with 18 strips; dispCondition indexes it by condition
	/// value, so that value must lie in 0 to 17.
	/// </summary>
	public static Sprite[] ConditionSprite;

	void Start ()
	{
		//セーブデータが読み込まれていかったら初期化して保存
		if (!dataManager.loaded) { 
			//見つからなかったら初期化
			if (!dataManager.load ()) { 
				// Runs only when load returns false, writing out whatever state dataManager then
				// holds.
				dataManager.save ();
			}
		}

		//BGM設定
		AudioSource abgm = GameObject.Find ("bgm").GetComponent<AudioSource> ();
		abgm.mute = !dataManager.bgmEnable;

		//SE
		se = GameObject.Find ("SE").GetComponents<AudioSource> ();
		// Every AudioSource on the SE object follows the same setting; playSE indexes this array,
		// with 0 used on opening clicks and 1 on closing and back.
		for (int i = 0; i < se.Length; i++) {
			se [i].mute = !dataManager.seEnable;
		}

		//返るボタン
		back = GameObject.Find ("back");
		button_guide button = back.GetComponent<button_guide>();
		if (button != null) {
			// buttonDecide runs when the back button fires onDecide and starts Outro.
			button.onDecide += new button_guide.onDecideDelegate(buttonDecide);
		}

		//フェード
		fade = GameObject.Find ("transition");
		fade.transform.position = new Vector3 (0f, 0f, 0f);
		// The fade quad starts fully opaque so updateIntro can fade it out.
		fade.GetComponent<Renderer>().material.color = endColor;

		//ダイアログマスク
		mask = GameObject.Find ("mask");
		mask.transform.position = new Vector3 (0f, 0f, 0f);
		mask.GetComponent<Renderer>().material.color = startColorM;

		//ダイアログ
		dialog = GameObject.Find ("dialog");
		dialog.transform.position = new Vector3 (0f, 0f, 0f);
		// The dialog starts at zero scale; updatePlay resets it to scale0 before each open.
		dialog.transform.localScale = new Vector3 (0f, 0f, 0f);

		//ダイアログキャラ
		dialog_chara = GameObject.Find ("dialog_chara");
		dialog_chara.GetComponent<Animator>().Play ("dialog_chara");

		//ダイアログ適正
		condition = GameObject.Find ("condition");

		//パネルパーツ取得
		panel_no_base = GameObject.Find ("panel_no_base");
		count_no_base = GameObject.Find ("count_no_base");

		// Names are built with two-digit padding, so i = 3 gives "panel_no03"; each of these
		// objects must exist in the scene.
		a_panel_no = new Animator[4];
		for (int i = 0; i < a_panel_no.Length; i++) {
			string name = "panel_no" + i.ToString ("00");
			a_panel_no [i] = GameObject.Find (name).GetComponent<Animator>();
		}

		a_count_no = new Animator[4];
		for (int i = 0; i < a_count_no.Length; i++) {
			string name = "count_no" + i.ToString ("00");
			a_count_no [i] = GameObject.Find (name).GetComponent<Animator>();
		}
		ConditionSprite = new Sprite[18];
		Texture2D texture = Resources.Load<Texture2D>("Texture/condition");
		for (int i = 0; i < 18; i++) {
			// Strips are 64 pixels tall and taken from the top down: i = 0 covers rows height-64
			// to height, i = 1 the 64 rows below that, so the texture must be at least 18 × 64 =
			// 1152 pixels tall.
			ConditionSprite[i] = Sprite.Create(texture , new Rect(0, (texture.height - (i + 1) * 64), texture.width, 64), new Vector2(0.5f, 0.5f));
		}

		// Hides the mask, dialog, condition and character until a piece is clicked.
		dialogDeactive ();

		//CG
		if (dataManager.cg00_s00) {
			GameObject.Find ("cg00_s00").SetActive(false);
		}
		if (dataManager.cg00_s01) {
			GameObject.Find ("cg00_s01").SetActive(false);
		}
		if (dataManager.cg00_s02) {
			GameObject.Find ("cg00_s02").SetActive(false);
		}
		if (dataManager.cg00_s10) {
			GameObject.Find ("cg00_s10").SetActive(false);
		}
		if (dataManager.cg00_s11) {
			GameObject.Find ("cg00_s11").SetActive(false);
		}
		if (dataManager.cg00_s12) {
			GameObject.Find ("cg00_s12").SetActive(false);
		}
		if (dataManager.cg00_s20) {
			GameObject.Find ("cg00_s20").SetActive(false);
		}
		if (dataManager.cg00_s21) {
			GameObject.Find ("cg00_s21").SetActive(false);
		}
		if (dataManager.cg00_s22) {
			GameObject.Find ("cg00_s22").SetActive(false);
		}
		if (dataManager.cg01_s00) {
			GameObject.Find ("cg01_s00").SetActive(false);
		}
		if (dataManager.cg01_s01) {
			GameObject.Find ("cg01_s01").SetActive(false);
		}
		if (dataManager.cg01_s02) {
			GameObject.Find ("cg01_s02").SetActive(false);
		}
		if (dataManager.cg01_s10) {
			GameObject.Find ("cg01_s10").SetActive(false);
		}
		if (dataManager.cg01_s11) {
			GameObject.Find ("cg01_s11").SetActive(false);
		}
		if (dataManager.cg01_s12) {
			GameObject.Find ("cg01_s12").SetActive(false);
		}
		if (dataManager.cg01_s20) {
			GameObject.Find ("cg01_s20").SetActive(false);
		}
		if (dataManager.cg01_s21) {
			GameObject.Find ("cg01_s21").SetActive(false);
		}
		if (dataManager.cg01_s22) {
			GameObject.Find ("cg01_s22").SetActive(false);
		}

		// An opened grid hides its grid overlay and shows the completed art; otherwise the cg
		// collider is disabled so clicks cannot open the full view.
		if(dataManager.isOpendCG00()){
			GameObject.Find ("cg00_grid").SetActive(false);
			GameObject.Find ("cg00_comp").SetActive(true);
			GameObject.Find ("cg00_uncomp").SetActive(false);
		}else{
			GameObject.Find("cg00").GetComponent<BoxCollider2D>().enabled = false;
			GameObject.Find ("cg00_comp").SetActive(false);
			GameObject.Find ("cg00_uncomp").SetActive(true);
		}
		if(dataManager.isOpendCG01()){
			GameObject.Find ("cg01_grid").SetActive(false);
			GameObject.Find ("cg01_comp").SetActive(true);
			GameObject.Find ("cg01_uncomp").SetActive(false);
		}else{
			GameObject.Find("cg01").GetComponent<BoxCollider2D>().enabled = false;
			GameObject.Find ("cg01_comp").SetActive(false);
			GameObject.Find ("cg01_uncomp").SetActive(true);
		}

		//ステータス変更
		State = GameState.Intro;
		Count = 0;
	}

	void Update ()
	{
		switch (State) {
		case GameState.Intro:
			updateIntro ();
			break;
		case GameState.Play:
			updatePlay ();
			break;
		case GameState.CGOpen:
			updateCGOpen ();
			break;
		case GameState.CGStable:
			updateCGStable ();
			break;
		case GameState.CGClose:
			updateCGClose ();
			break;
		case GameState.DialogOpen:
			updateDialogOpen ();
			break;
		case GameState.DialogStable:
			updateDialogStable ();
			break;
		case GameState.DialogClose:
			updateDialogClose ();
			break;
		case GameState.Outro:
			updateOutro ();
			break;
		}
	}

	private void updateIntro ()
	{
		Count++;
		// Color.Lerp clamps t to 0..1, so the cover fades from opaque to clear over
		// sceneManager.fadeIn frames.
		float t = Count / sceneManager.fadeIn;
		fade.GetComponent<Renderer>().material.color = Color.Lerp (endColor, startColor, t);

		if (Count >= sceneManager.fadeIn) {
			//時間が減ったらプレイ
			State = GameState.Play;
			Count = 0;
			// The fade object is switched off once clear; buttonDecide switches it back on for
			// Outro.
			fade.SetActive (false);
		}
	}

	private void updatePlay ()
	{
		// A positive Count is spent one frame at a time before clicks are read; every entry into
		// Play shown here sets it to 0.
		if (Count > 0) {
			Count--;
			return;
		}

		if (Input.GetMouseButtonDown (0)) {
			// Converts the click to world space and takes whichever 2D collider covers that point;
			// nothing happens when none does.
			Vector3 pos = Camera.main.ScreenToWorldPoint (Input.mousePosition);
			Collider2D col = Physics2D.OverlapPoint (pos);
			if (col != null) {
				GameObject obj = col.transform.gameObject;
				if (obj != null) {
					if (obj.name.StartsWith ("cg")) {
						// Names longer than four characters, such as "cg00_s12", are pieces and
						// open the dialog, while "cg00" and "cg01" open the full view.
						if (obj.name.Length > 4) {
							State = GameState.DialogOpen;
							Count = 0;
							dialogActive ();

							dialogPos = pos;
							dialog.transform.localScale = scale0;
							// Colors are reset to opaque because updateDialogClose left them faded
							// out.
							dialog.GetComponent<Renderer>().material.color = endColor;
							condition.GetComponent<Renderer>().material.color = endColor;
							dialog_chara.GetComponent<Renderer>().material.color = endColor;

							// The last two characters act as row and column of a 3×3 grid:
							// "cg01_s21" gives 21, then 2*3 + 1 = 7, plus 9 for cg01 gives 16,
							// which dispDialog maps to condition01_21.
							string tmp = obj.name.Substring(obj.name.Length - 2, 2);
							int v = System.Convert.ToInt32(tmp);
							v = (v / 10) * 3 + (v % 10);
							if(obj.name.StartsWith("cg01")){
								v += 9;
							}
							dispDialog(v);

							playSE (0);
						} else {
							State = GameState.CGOpen;
							Count = 0;
							if (obj.name == "cg00") {
								view = GameObject.Find ("view00");
							} else if (obj.name == "cg01") {
								view = GameObject.Find ("view01");
							}
							// The chosen view moves to the origin fully transparent so
							// updateCGOpen can fade it in.
							view.transform.position = new Vector3(0f, 0f, 0f);
							view.GetComponent<Renderer>().material.color = startColor;
							playSE (0);
						}
					}
				}
			}
		}



	}

	private void updateCGOpen ()
	{
		Count++;
		float t = Count / cgOpen;
		view.GetComponent<Renderer>().material.color = Color.Lerp (startColor, endColor, t);

		if (Count >= cgOpen) {
			State = GameState.CGStable;
			Count = 0;
			// Back is hidden while the full view is up and restored in updateCGClose.
			back.SetActive(false);
		}
	}

	private void updateCGStable ()
	{
		// Any click anywhere closes the view, unlike the dialog, which needs a hit on its own
		// collider.
		if (Input.GetMouseButtonDown (0)) {
			State = GameState.CGClose;
			Count = 0;
			playSE (1);
		}
	}

	private void updateCGClose ()
	{
		Count++;
		float t = Count / cgClose;
		view.GetComponent<Renderer>().material.color = Color.Lerp (endColor, startColor, t);

		if (Count >= cgClose) {
			State = GameState.Play;
			Count = 0;
			back.SetActive(true);
		}
	}

	private void updateDialogOpen ()
	{
		Count++;
		float t = Count / dialogOpen;
		mask.GetComponent<Renderer>().material.color = Color.Lerp (startColorM, endColorM, t);
		// With dialogOpen at 10, frame 5 gives t = 0.5: half scale, halfway from the click point
		// to the origin, and mask alpha 0.375.
		dialog.transform.localScale = Vector3.Lerp (scale0, scale1, t);
		dialog.transform.position = Vector3.Lerp (dialogPos, Vector3.zero, t);

		if (Count >= dialogOpen) {
			// Final values are set exactly on the last frame.
			dialog.transform.localScale = scale1;
			dialog.transform.position = Vector3.zero;
			State = GameState.DialogStable;
			Count = 0;
			back.SetActive(false);
		}
	}

	private void updateDialogStable ()
	{
		if (Input.GetMouseButtonDown (0)) {
			Vector3 pos = Camera.main.ScreenToWorldPoint (Input.mousePosition);
			Collider2D col = Physics2D.OverlapPoint (pos);
			if (col != null) {
				GameObject obj = col.transform.gameObject;
				if (obj != null) {
					// Only a click on the dialog's own collider closes it; other clicks are
					// ignored.
					if (obj.name == "dialog") {
						State = GameState.DialogClose;
						Count = 0;
						playSE (1);
					}
				}
			}
		}
	}

	private void updateDialogClose ()
	{
		Count++;
		float t = Count / dialogClose;
		// Closing fades colors instead of reversing the zoom; dialogDeactive then hides
		// everything, and the scale is reset on the next open.
		mask.GetComponent<Renderer>().material.color = Color.Lerp (endColorM, startColorM, t);
		dialog.GetComponent<Renderer>().material.color = Color.Lerp (endColor, startColor, t);
		condition.GetComponent<Renderer>().material.color = Color.Lerp (endColor, startColor, t);
		dialog_chara.GetComponent<Renderer>().material.color = Color.Lerp (endColor, startColor, t);

		if (Count >= dialogClose) {
			dialogDeactive ();
			State = GameState.Play;
			Count = 0;
			back.SetActive(true);
		}
	}

	private void updateOutro ()
	{
		Count++;
		// Fades the cover back to opaque over sceneManager.fadeOut frames, then calls
		// sceneManager.pastScene while State stays Outro.
		float t = Count / sceneManager.fadeOut;
		fade.GetComponent<Renderer>().material.color = Color.Lerp (startColor, endColor, t);
				
		if (Count >= sceneManager.fadeOut) {
			Count = 0;
			sceneManager.pastScene ();
		}
	}

	private void dialogActive(){
		mask.SetActive (true);
		dialog.SetActive (true);
		condition.SetActive (true);
		dialog_chara.SetActive (true);
		// Plays the character's animation state each time the dialog opens.
		dialog_chara.GetComponent<Animator>().Play ("dialog_chara");
	}

	private void dialogDeactive()
	{
		mask.SetActive (false);
		dialog.SetActive (false);
		condition.SetActive (false);
		dialog_chara.SetActive (false);
	}

	private void dispDialog (int v)
	{
		// Maps index 0 to 17 onto the matching condition and count fields, with 0 to 8 for cg00
		// and 9 to 17 for cg01; any other value shows nothing.
		switch (v) {
		case 0:
			dispCondition(dataManager.gData.condition00_00, dataManager.gData.count00_00);
			break;
		case 1:
			dispCondition(dataManager.gData.condition00_01, dataManager.gData.count00_01);
			break;
		case 2:
			dispCondition(dataManager.gData.condition00_02, dataManager.gData.count00_02);
			break;
		case 3:
			dispCondition(dataManager.gData.condition00_10, dataManager.gData.count00_10);
			break;
		case 4:
			dispCondition(dataManager.gData.condition00_11, dataManager.gData.count00_11);
			break;
		case 5:
			dispCondition(dataManager.gData.condition00_12, dataManager.gData.count00_12);
			break;
		case 6:
			dispCondition(dataManager.gData.condition00_20, dataManager.gData.count00_20);
			break;
		case 7:
			dispCondition(dataManager.gData.condition00_21, dataManager.gData.count00_21);
			break;
		case 8:
			dispCondition(dataManager.gData.condition00_22, dataManager.gData.count00_22);
			break;
		case 9:
			dispCondition(dataManager.gData.condition01_00, dataManager.gData.count01_00);
			break;
		case 10:
			dispCondition(dataManager.gData.condition01_01, dataManager.gData.count01_01);
			break;
		case 11:
			dispCondition(dataManager.gData.condition01_02, dataManager.gData.count01_02);
			break;
		case 12:
			dispCondition(dataManager.gData.condition01_10, dataManager.gData.count01_10);
			break;
		case 13:
			dispCondition(dataManager.gData.condition01_11, dataManager.gData.count01_11);
			break;
		case 14:
			dispCondition(dataManager.gData.condition01_12, dataManager.gData.count01_12);
			break;
		case 15:
			dispCondition(dataManager.gData.condition01_20, dataManager.gData.count01_20);
			break;
		case 16:
			dispCondition(dataManager.gData.condition01_21, dataManager.gData.count01_21);
			break;
		case 17:
			dispCondition(dataManager.gData.condition01_22, dataManager.gData.count01_22);
			break;
		}
	}

	private void dispCondition (int v, int count)
	{
		SpriteRenderer spr = condition.GetComponent<SpriteRenderer> ();
		// The upper counter shows dataManager.getConditionKind for this condition value, and the
		// lower counter shows the stored count.
		spr.sprite = ConditionSprite [v];

		dispCountU(dataManager.getConditionKind(v));
		dispCountD(count);
	}

	/// <summary>
	/// Clamps to 0..9999, pads to four digits and hides leading zeros except the last digit; each
	/// shown digit adds 0.2 to width, moving the base right. For 42, "0042" hides two digits, width
	/// is 0.4 and base x is -1.1; for 0 only the last digit shows and x is -1.3.
	/// </summary>
	private void dispCountU (int count)
	{
		//カウントデータ加工
		int countNum = count;
		if(countNum < 0) countNum = 0;
		if(countNum > 9999) countNum = 9999;
		string countStr = countNum.ToString ("0000");

		bool breakFlag = true;
		float width = 0f;

		for (int i = 0; i < countStr.Length; i++) {
			string animStr = "n" + countStr [i];

			if (breakFlag && countStr [i] == '0'  && i < (countStr.Length - 1)) {
				
				a_panel_no [i].GetComponent<Renderer>().enabled = false;
				
			} else {
				
				a_panel_no [i].GetComponent<Renderer>().enabled = true;
				
				breakFlag = false;
				width += 0.2f;
			}
			// Every animator plays state "n" plus its digit, such as "n4", even when its renderer
			// is hidden.
			a_panel_no [i].Play (animStr);
		}

		Vector2 pos = panel_no_base.transform.localPosition;
		pos.x = -1.5f + width;
		panel_no_base.transform.localPosition = pos;
	}

	/// <summary>
	/// Same clamping, zero hiding and shifting as dispCountU, applied to the lower counter's
	/// count_no objects.
	/// </summary>
	private void dispCountD (int count)
	{
		//カウントデータ加工
		int countNum = count;
		if(countNum < 0) countNum = 0;
		if(countNum > 9999) countNum = 9999;
		string countStr = countNum.ToString ("0000");
		
		bool breakFlag = true;
		float width = 0f;
		
		for (int i = 0; i < countStr.Length; i++) {
			string animStr = "n" + countStr [i];
			
			if (breakFlag && countStr [i] == '0'  && i < (countStr.Length - 1)) {
				
				a_count_no [i].GetComponent<Renderer>().enabled = false;
				
			} else {
				
				a_count_no [i].GetComponent<Renderer>().enabled = true;
				
				breakFlag = false;
				width += 0.2f;
			}
			a_count_no [i].Play (animStr);
		}
		
		Vector2 pos = count_no_base.transform.localPosition;
		pos.x = -1.5f + width;
		count_no_base.transform.localPosition = pos;
	}

	private void playSE (int id)
	{
		// id must index the se array; 0 is used on opening and 1 on closing and back.
		se [id].PlayOneShot (se [id].clip);
	}

	public void buttonDecide (GameObject obj)
	{
		// Enters Outro without checking State; back is hidden while a view or dialog is stable.
		State = GameState.Outro;
		Count = 0;
		fade.SetActive (true);
		playSE (1);
	}
}
