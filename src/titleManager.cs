/*
 * Runs the title screen as a four-state machine driven from Update. Intro fades the transition
 * sprite from opaque to clear, Play shows the main menu buttons, Select shows the mode buttons,
 * and Outro fades back to opaque and loads the chosen scene. Button decisions arrive through each
 * button_guide's onDecide event, and buttonDecide uses them to pick the next state and remember
 * the chosen MenuButton. The shared count field is both the fade frame counter and a first-frame
 * flag, so every state change resets it to 0.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class titleManager : MonoBehaviour {

    /// <summary>
    /// Both colors are white and differ only in alpha, so the fades change only the transparency of
    /// the transition material.
    /// </summary>
    Color startColor = new Color(1f, 1f, 1f, 0f);
    Color endColor = new Color(1f, 1f, 1f, 1f);

    // ゲーム状態
    GameState state;
    float count;

    GameObject fade;

    GameObject body;
    GameObject body_play;

    AudioSource[] se;

    List<MenuButton> Button;

    /// <summary>
    /// Pairs a scene object found by name with the state to enter and the scene to load when that
    /// object is decided.
    /// </summary>
    private class MenuButton {
        public button_guide guide;
        public GameObject obj;
        public GameState next;
        public string nextScene;

        /// <summary>
        /// GameObject.Find returns only active objects, so each named button must be active when
        /// Start runs; Start hides them all afterwards.
        /// </summary>
        public MenuButton(string name, button_guide.onDecideDelegate dd, string scn, GameState s) {
            next = s;
            nextScene = scn;
            obj = GameObject.Find(name);
            guide = obj.GetComponent<button_guide>();
            if (guide != null) {
                guide.onDecide += dd;
            }
        }

        public void SetActive(bool act) {
            obj.SetActive(act);
            if (act) {
                guide.reset();
            }
        }
    }

    MenuButton Select;

    enum GameState {
        Intro,
        Play,
        Select,
        Outro,
    }

    // Use this for initialization
    void Start() {

        Resources.UnloadUnusedAssets();

        // On the first visit, data is loaded, and if loading fails it is saved so that stored data
        // exists. On later returns to the title, the current data is saved.
        if (dataManager.loaded == false) {
            if (dataManager.load() == false) {

                dataManager.save();
            }
        } else {
            dataManager.save();
        }

        var a = GameObject.Find("bgm").GetComponent<AudioSource>();
        a.mute = (dataManager.bgmEnable == false);

        // オーディオを設定
        se = GameObject.Find("SE").GetComponents<AudioSource>();
        for (int i = 0; i < se.Length; i++) {
            se[i].mute = (dataManager.seEnable == false);
        }

        fade = GameObject.Find("transition");
        // The transition starts fully opaque at the origin, so the screen stays hidden until Intro
        // fades it out.
        fade.transform.position = new Vector3(0, 0, 0);
        fade.GetComponent<Renderer>().material.color = endColor;

        body = GameObject.Find("body");
        body_play = GameObject.Find("body_play");
        // body_play takes body's place but stays hidden until Outro swaps the two.
        body_play.transform.position = body.transform.position;
        body_play.SetActive(false);

        button_guide.onDecideDelegate dd1 = buttonDecide;

        Button = new List<MenuButton>();
        // Order matters: indices 0 to 4 form the main menu and 5 to 7 the mode menu, and the
        // update methods refer to the buttons by position. An empty scene name marks a button that
        // only switches menus.
        Button.Add(new MenuButton("button1", dd1, "", GameState.Select));
        Button.Add(new MenuButton("button2", dd1, "ranking", GameState.Outro));
        Button.Add(new MenuButton("button3", dd1, "help", GameState.Outro));
        Button.Add(new MenuButton("button4", dd1, "config", GameState.Outro));
        Button.Add(new MenuButton("button5", dd1, "gallery", GameState.Outro));

        Button.Add(new MenuButton("button6", dd1, "", GameState.Play));
        Button.Add(new MenuButton("button7", dd1, "game", GameState.Outro));
        Button.Add(new MenuButton("button8", dd1, "game", GameState.Outro));

        for (int i = 0; i < Button.Count; i++) {
            Button[i].SetActive(false);
        }

        // いったん初期化
        dataManager.Clear();
    }

    // Update is called once per frame
    void Update() {
        switch (state) {
            case GameState.Intro:
                updateIntro();
                break;
            case GameState.Play:
                updatePlay();
                break;
            case GameState.Select:
                updateSelect();
                break;
            case GameState.Outro:
                updateOutro();
                break;
        }
    }

    // フェードイン
    void updateIntro() {
        count++;
        // フェードアウト
        var a = count / sceneManager.fadeIn;
        fade.GetComponent<Renderer>().material.color = Color.Lerp(endColor, startColor, a);

        if (count >= sceneManager.fadeIn) {
            state = GameState.Play;
            count = 0;

            // 画面を隠す
            fade.SetActive(false);
        }
    }

    void updatePlay() {
        // count is 0 only on the first frame after entering this state, so the menu is switched
        // once and count then stays at 1.
        if (count == 0) {

            Button[0].SetActive(true);
            Button[1].SetActive(true);
            Button[2].SetActive(true);
            Button[3].SetActive(true);
            Button[4].SetActive(true);

            Button[5].SetActive(false);
            Button[6].SetActive(false);
            Button[7].SetActive(false);
            count++;
        }

        // The debug button is found by a direct 2D hit test at the pointer, not through the
        // onDecide event.
        if (Input.GetMouseButtonDown(0)) {
            var p = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            var c = Physics2D.OverlapPoint(p);
            if (c != null) {
                var obj = c.transform.gameObject;
                if (obj.name == "button_debug") {
                    sceneManager.loadLevel("debug");
                }
            }
        }
    }

    void updateSelect() {
        if (count == 0) {

            Button[0].SetActive(false);
            Button[1].SetActive(false);
            Button[2].SetActive(false);
            Button[3].SetActive(false);
            Button[4].SetActive(false);

            Button[5].SetActive(true);
            Button[6].SetActive(true);
            Button[7].SetActive(true);
            count++;
        }
    }

    void updateOutro() {
        if (count == 0) {
            body.SetActive(false);
            body_play.SetActive(true);
            fade.SetActive(true);

            // Disabling the colliders stops any further button from being hit during the fade.
            for (int i = 0; i < Button.Count; i++) {
                Button[i].obj.GetComponent<BoxCollider2D>().enabled = false;
            }
        }

        count++;
        // フェードイン
        var a = count / sceneManager.fadeOut;
        fade.GetComponent<Renderer>().material.color = Color.Lerp(startColor, endColor, a);

        if (count >= sceneManager.fadeOut) {
            state = GameState.Play;
            count = 0;

            // Both mode buttons load the game scene, so the choice between them is passed on only
            // through the scroll folder.
            if (Select == Button[6]) {
                dataManager.scrollFolder = "edit_normal";
                dataManager.scrollFile = "scroll0.txt";

            } else if (Select == Button[7]) {
                dataManager.scrollFolder = "edit_abnormal";
                dataManager.scrollFile = "scroll0.txt";
            }

            sceneManager.loadLevel(Select.nextScene);
        }
    }

    // SEを鳴らす関数
    void playSE(int id) {
        se[id].PlayOneShot(se[id].clip);
    }

    public void buttonDecide(GameObject obj) {
        // Decisions during Intro or Outro are ignored, so a fade cannot be interrupted. Buttons
        // are matched by object name, and the first match wins.
        if (state == GameState.Play || state == GameState.Select) {

            for (int i = 0; i < Button.Count; i++) {
                if (Button[i].obj.name == obj.name) {
                    Select = Button[i];
                    state = Button[i].next;
                    count = 0;

                    if (state == GameState.Play) {
                        // Sound 1 plays when returning to the main menu, and sound 0 plays for
                        // every other choice.
                        playSE(1);
                    } else {
                        playSE(0);
                    }

                    break;
                }
            }
        }
    }
}
