// The player's part: the game's scenes in build order, each built with what its scripts look up.
using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public static class Scenes
{
    public static void AddAll()
    {
        Host.AddScene("Load1StartButton", Load1StartButton);
        Host.AddScene("Load2SelectPicOrCar", Load2SelectPicOrCar);
        Host.AddScene("Load3SelectCar", Load3SelectCar);
        Host.AddScene("Load3SelectPic", Load3SelectPic);
        Host.AddScene("Load4SelectGround", Load4SelectGround);
        Host.AddScene("Loading", Loading);
        Host.AddScene("TeachPlay", () => MainPlay(0));
        Host.AddScene("MainPlay1", () => MainPlay(1));
        Host.AddScene("MainPlay2", () => MainPlay(2));
        Host.AddScene("MyImage", MyImage);
        Host.AddScene("ParentScene", ParentScene);
    }

    // ---- helpers ----

    // A script (or engine component) added to an object, its serialized fields set as the inspector does.
    public static T Add<T>(GameObject go, params (string field, object value)[] fields) where T : Component
    {
        T c = go.AddComponent<T>();
        foreach (var (field, value) in fields) Host.Set(c, field, value);
        return c;
    }

    // A UI object: a rectangle centred at (x, y) pixels from its parent's centre, with an Image.
    public static GameObject UI(string name, float x, float y, float w = 100, float h = 60, Transform parent = null)
    {
        var go = new GameObject(name, typeof(Image));
        go.transform.SetParent(parent, false);
        var rect = go.GetComponent<RectTransform>();
        rect.anchoredPosition = new Vector2(x, y);
        rect.sizeDelta = new Vector2(w, h);
        return go;
    }

    // A UI button whose onClick calls what the scene's button calls.
    public static GameObject Button(string name, float x, float y, UnityAction onClick, Transform parent = null)
    {
        GameObject go = UI(name, x, y, 100, 60, parent);
        go.AddComponent<Button>().onClick.AddListener(onClick);
        return go;
    }

    // A UI root at the screen's bottom left, so its children are placed in screen pixels.
    public static Transform Canvas() => new GameObject("Canvas", typeof(RectTransform)).transform;

    public static AudioClip Clip(float seconds = 0.2f) => AudioClip.Create("clip", (int)(44100 * seconds), 1, 44100, false);

    // An AudioSource for a button's sound, played only when the script asks.
    public static AudioSource Sound(GameObject go)
    {
        AudioSource source = go.GetComponent<AudioSource>() ?? go.AddComponent<AudioSource>();
        source.clip = Clip();
        source.playOnAwake = false;
        return source;
    }

    // ---- menus ----

    static void Load1StartButton()
    {
        Transform canvas = Canvas();
        GameObject start = UI("StartButton", 512, 200, 200, 120, canvas);
        UILoadingButton loading = Add<UILoadingButton>(start, ("str_CartoonFile", new[] { "Texture/UI/Load1StartButton/StartButton" }),
            ("bl_Loop", true), ("AudioClipBackGround", Clip(2.3f)));
        start.AddComponent<Button>().onClick.AddListener(loading.ButtonClick);

        // The title drops in, bounces, then its text pulses.
        GameObject titleTarget = new GameObject("TitleTarget", typeof(RectTransform));
        titleTarget.transform.SetParent(canvas, false);
        titleTarget.GetComponent<RectTransform>().anchoredPosition = new Vector2(512, 600);
        GameObject title = UI("Title", 512, 900, 400, 150, canvas);
        GameObject titleText = UI("TitleText", 0, 0, 300, 100, title.transform);
        titleText.AddComponent<UIScale>().enabled = false;
        Add<UIMoveTransformPhysicAddScale>(title, ("UITo", titleTarget.GetComponent<RectTransform>()), ("ft_MoveSpeed", 10f));

        Add<UIRotate>(UI("Sun", 900, 650, 120, 120, canvas), ("bl_RotateZ", true), ("bl_LimitZ", true));

        GameObject cloud = UI("Cloud", 150, 650, 160, 80, canvas);
        UIImageChange change = Add<UIImageChange>(cloud, ("ImageToChange", Resources.LoadAll<Sprite>("Texture/UI/Load1StartButton/Cloud")));
        cloud.AddComponent<Button>().onClick.AddListener(change.ChangeImage);
    }

    static void Load2SelectPicOrCar()
    {
        Transform canvas = Canvas();
        var menu = new GameObject("SelectPicOrCar");
        SelectPicOrCar select = menu.AddComponent<SelectPicOrCar>();
        Sound(menu);
        Button("ButtonCar", 300, 400, select.SelectCar, canvas);
        Button("ButtonPic", 700, 400, select.SelectPic, canvas);
        Button("ButtonBack", 80, 700, select.LoadUpScene, canvas);
        GameObject next = UI("ButtonGround", 900, 100, 100, 60, canvas);
        LoadNextScene load = Add<LoadNextScene>(next, ("str_SceneName", "Load4SelectGround"));
        next.AddComponent<Button>().onClick.AddListener(load.LoadLevel);
    }

    static void Load3SelectCar() { }

    static void Load3SelectPic() { }

    static void Load4SelectGround()
    {
        Transform canvas = Canvas();
        var ground = new GameObject("SelectGround");
        SelectGround select = ground.AddComponent<SelectGround>();
        Sound(ground);
        Button("ButtonGround1", 300, 400, () => select.LoadMainPlayScene(1), canvas);
        Button("ButtonGround2", 700, 400, () => select.LoadMainPlayScene(2), canvas);
        Button("ButtonBack", 80, 700, select.LoadUpScene, canvas);
    }

    static void Loading()
    {
        Transform canvas = Canvas();
        GameObject slider = UI("LoadProgress", 512, 200, 600, 40, canvas);
        Add<Loading>(new GameObject("Loading"), ("LoadProgress", slider.AddComponent<Slider>()));
    }

    // ---- playing a course ----

    static void MainPlay(int sceneNum) { }

    // ---- files and the network ----

    static void MyImage() { }

    static void ParentScene() { }
}
