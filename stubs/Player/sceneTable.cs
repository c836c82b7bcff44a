// Stand-in for the game's Unity scene files: for each scene, the objects that its scripts look up.
using System;
using System.IO;
using UnityEngine;

public static class sceneTable {
    // the store address of the config banner: a placeholder, not a real page
    public const string storeURL = "https://store.example/moejump";

    public static Action get(string name) {
        switch (name) {
            case "logo": return logo;
            case "title": return title;
            case "edit_normal":
            case "edit_abnormal": return () => camera<editManager>();
            case "game": return game;
            case "result": return result;
            case "ranking": return ranking;
            case "gallery": return gallery;
            case "debug": return debug;
            case "config": return config;
            case "help": return help;
        }
        return null;
    }

    static GameObject make(string name, float x = 0, float y = 0, Transform parent = null) {
        var o = new GameObject(name);
        o.transform.SetParent(parent);
        o.transform.localPosition = new Vector3(x, y, 0);
        return o;
    }

    static GameObject sprite(string name, float x = 0, float y = 0, Transform parent = null) {
        var o = make(name, x, y, parent);
        o.AddComponent<SpriteRenderer>();
        return o;
    }

    static GameObject anim(string name, float x = 0, float y = 0, Transform parent = null) {
        var o = sprite(name, x, y, parent);
        o.AddComponent<Animator>();
        return o;
    }

    // an object that a script clicks
    static GameObject box(string name, float x, float y) {
        var o = sprite(name, x, y);
        o.AddComponent<BoxCollider2D>();
        return o;
    }

    static GameObject button(string name, float x, float y) {
        var o = box(name, x, y);
        o.AddComponent<button_guide>();
        return o;
    }

    // bgm, and SE with one source for each sound id
    static void audio(int se) {
        make("bgm").AddComponent<AudioSource>();
        var o = make("SE");
        for (int i = 0; i < se; i++) o.AddComponent<AudioSource>().clip = new AudioClip();
    }

    // digits name00… (or name0…) under a base called name
    static void digits(string name, int count, string format, float y) {
        var b = make(name, 0, y);
        for (int i = 0; i < count; i++) anim(name + i.ToString(format), i * 0.2f, 0, b.transform);
    }

    static T camera<T>() where T : MonoBehaviour, new() {
        var o = make("Main Camera");
        o.transform.localPosition = new Vector3(0, 0, -10);
        o.AddComponent<Camera>();
        o.AddComponent<dataManager>();
        return o.AddComponent<T>();
    }

    static void logo() {
        sprite("logo");
        sprite("White");
        camera<scriptManager>();
    }

    static void title() {
        audio(2);
        sprite("transition");
        sprite("body");
        sprite("body_play");
        for (int i = 1; i <= 5; i++) button("button" + i, 0, 3.2f - i * 1.2f);
        button("button6", 0, -4);
        button("button7", -1.5f, 0);
        button("button8", 1.5f, 0);
        box("button_debug", 2.6f, 5);
        camera<titleManager>();
    }

    // the count of buttons that a scroll of this folder names
    static int buttonCount() {
        var folder = string.IsNullOrEmpty(dataManager.scrollFolder) ? "edit_normal" : dataManager.scrollFolder;
        var file = Path.Combine(Resources.root, "PrivateData", folder, "scroll0.txt");
        int n = 0;
        foreach (var l in File.ReadAllLines(file)) if (l.StartsWith("name=")) n++;
        return n;
    }

    static void game() {
        make("tap_manager").AddComponent<tapManager>();
        var o = make("life", -2, 5);
        for (int i = 0; i < 6; i++) sprite("life" + i, i * 0.3f, 0, o.transform);
        o.AddComponent<game_life>();
        o = make("combo", 0, 3);
        for (int i = 0; i < 3; i++) anim("combo" + i, 0, 0, o.transform);
        o.AddComponent<game_combo>();
        o = make("point", 1, 5);
        for (int i = 0; i < 6; i++) anim("point" + i, i * 0.2f, 0, o.transform);
        o.AddComponent<game_point>();
        o = anim("blow", 0, 2);
        for (int i = 0; i < 3; i++) anim("blow" + i, 0, 0, o.transform);
        o.AddComponent<game_blow>();
        foreach (var n in new[] { "blow_chara_L1", "blow_chara_L2", "blow_chara_R1", "blow_chara_R2" }) sprite(n);
        box("bonus", 5.25f, 2).AddComponent<game_bonus>();
        sprite("bonus_heart");
        make("fever").AddComponent<game_fever>();
        make("fever10").AddComponent<ParticleSystem>();
        sprite("fever50");
        sprite("comment");
        anim("bg").AddComponent<gameBg>();
        anim("bg_built");
        anim("bg_transition");
        anim("bg_built_transition");
        sprite("ef_select").AddComponent<game_tap_effect>();
        anim("eval", 0, 1);
        anim("chara", 0, 0.5f);
        make("Particle").AddComponent<ParticleSystem>();
        sprite("transition");
        sprite("return");
        anim("return_count");
        sprite("bar", -2.35f, -4.43f);
        box("pause", 2.7f, 5.2f);
        sprite("pause_menu");
        button("pause_resume", 0, -1.5f);
        button("pause_retry", 0, -2.7f);
        button("pause_title", 0, -3.9f);
        audio(10);
        int count = buttonCount();
        var scrolls = new[] { "A", "B", "C" };
        for (int s = 0; s < 3; s++) {
            o = make("scroll" + scrolls[s], -20, 0);  // off the screen until a scroll is loaded into it
            sprite("size" + scrolls[s], 0, 0, o.transform);
            for (int i = 1; i <= count; i++) anim("button" + (s * 20 + i).ToString("00"), 0, 0, o.transform);
        }
        camera<gameManager>();
    }

    static void result() {
        audio(3);
        sprite("transition");
        sprite("cat1");
        sprite("cat2");
        digits("point", 6, "00", 3);
        digits("jump", 6, "00", 2);
        digits("combo", 6, "00", 1);
        digits("perfect", 4, "00", 0);
        digits("great", 4, "00", -0.5f);
        digits("good", 4, "00", -1);
        digits("miss", 4, "00", -1.5f);
        foreach (var n in new[] { "point", "jump", "combo", "perfect", "great", "good", "miss" }) sprite("best_" + n);
        sprite("update");
        button("button_retry", -2, -3);
        button("button_ranking", 0, -3);
        button("button_title", 2, -3);
        button("button_gallery", 0, -4.2f);
        box("twitter", 2.6f, 5);
        camera<resultManager>();
    }

    static void ranking() {
        audio(2);
        digits("point", 6, "0", 2);
        digits("jump", 6, "0", 0);
        digits("combo", 6, "0", -2);
        sprite("update_point");
        sprite("update_jump");
        sprite("update_combo");
        sprite("transition");
        button("back", 0, -4.5f);
        box("twitter", 2.6f, 5);
        camera<rankingScript>();
    }

    static void gallery() {
        audio(2);
        button("back", 0, -5);
        sprite("transition");
        sprite("mask");
        box("dialog", 0, 0);
        anim("dialog_chara");
        sprite("condition");
        var b = make("panel_no_base");
        for (int i = 0; i < 4; i++) anim("panel_no" + i.ToString("00"), i * 0.2f, 0, b.transform);
        b = make("count_no_base", 0, -0.3f);
        for (int i = 0; i < 4; i++) anim("count_no" + i.ToString("00"), i * 0.2f, 0, b.transform);
        // each picture is a 3×3 grid of cover pieces over it
        for (int c = 0; c < 2; c++) {
            float x = c == 0 ? -1.6f : 1.6f, y = c == 0 ? 2.5f : -2.5f;
            for (int i = 0; i < 9; i++) box("cg0" + c + "_s" + i / 3 + i % 3, x + i % 3 - 1, y + 1 - i / 3);
        }
        for (int c = 0; c < 2; c++) {
            var cg = box("cg0" + c, c == 0 ? -1.6f : 1.6f, c == 0 ? 2.5f : -2.5f);
            cg.transform.localScale = new Vector3(3, 3, 1);
            foreach (var n in new[] { "_grid", "_comp", "_uncomp" }) sprite(cg.name + n, 0, 0, cg.transform);
            sprite("view0" + c);
        }
        camera<galleryManager>();
    }

    static void debug() {
        for (int i = 0; i < 18; i++) box("cg0" + i / 9 + "_s" + i % 9 / 3 + i % 3, i % 3 * 1.2f - 1.2f - (i < 9 ? 1.9f : -1.9f), 2.5f - i % 9 / 3 * 1.2f);
        box("back", -1.5f, -4);
        box("data_reset", 1.5f, -4);
        camera<debugManager>();
    }

    static void config() {
        sprite("transition");
        button("back", 0, -4.5f);
        foreach (var n in new[] { "bgm_base", "bgm_icon", "se_base", "se_icon", "energy_base", "energy_icon", "cat" }) anim(n);
        audio(2);
        box("bgm_set", 0, 3);
        box("se_set", 0, 1.5f);
        box("energy_set", 0, 0);
        box("mail", 0, -1.5f);
        box("banner", 0, -3).AddComponent<config_banner>().url_android = storeURL;
        camera<configManager>();
    }

    static void help() {
        audio(2);
        sprite("transition");
        sprite("help");
        button("back", 0, -4.5f);
        make("tap_manager").AddComponent<tapManager>();
        var l = anim("arrow_l", -2.6f, 0);
        l.AddComponent<BoxCollider2D>();
        var r = anim("arrow_r", 2.6f, 0);
        r.AddComponent<BoxCollider2D>();
        camera<helpManager>();
    }
}
