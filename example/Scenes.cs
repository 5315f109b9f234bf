// The player's part: the game's scenes in build order, each built with what its scripts look up.
using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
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

    // The event system that turns presses on the scene's buttons into clicks.
    static void EventSystem() => new GameObject("EventSystem").AddComponent<StandaloneInputModule>();

    // A UI rectangle without an Image: a target to move to, or a group.
    public static RectTransform Rect(string name, float x, float y, Transform parent)
    {
        var rect = new GameObject(name, typeof(RectTransform)).GetComponent<RectTransform>();
        rect.SetParent(parent, false);
        rect.anchoredPosition = new Vector2(x, y);
        return rect;
    }

    public static AudioClip Clip(float seconds = 0.2f) => AudioClip.Create("clip", (int)(44100 * seconds), 1, 44100, false);

    // An AudioSource for a button's sound, played only when the script asks.
    public static AudioSource Sound(GameObject go)
    {
        AudioSource source = go.GetComponent<AudioSource>() ?? go.AddComponent<AudioSource>();
        source.clip = Clip();
        source.playOnAwake = false;
        return source;
    }

    // An object at a position in its parent's space (the world's when there is no parent).
    public static GameObject Child(string name, Transform parent, Vector3 position, params Type[] components)
    {
        var go = new GameObject(name, components);
        go.transform.SetParent(parent, false);
        go.transform.localPosition = position;
        return go;
    }

    // A box collider of that size.
    public static GameObject Box(string name, Vector3 position, Vector3 scale, string tag = "Untagged", Transform parent = null)
    {
        GameObject go = Child(name, parent, position, typeof(Collider));
        go.tag = tag;
        go.transform.localScale = scale;
        return go;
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
        RectTransform titleTarget = Rect("TitleTarget", 512, 600, canvas);
        GameObject title = UI("Title", 512, 900, 400, 150, canvas);
        GameObject titleText = UI("TitleText", 0, 0, 300, 100, title.transform);
        titleText.AddComponent<UIScale>().enabled = false;
        Add<UIMoveTransformPhysicAddScale>(title, ("UITo", titleTarget), ("ft_MoveSpeed", 10f));

        Add<UIRotate>(UI("Sun", 900, 650, 120, 120, canvas), ("bl_RotateZ", true), ("bl_LimitZ", true));

        // The idle hint: shown after 3 s with no press, hidden for good on the first press.
        // The touch module comes first: it takes the input while fingers are down, the mouse one otherwise.
        GameObject hint = UI("Hint", 512, 320, 80, 80, canvas);
        hint.SetActive(false);
        var eventSystem = new GameObject("EventSystem");
        Add<TouchSetActive>(eventSystem, ("ft_TimeSet", 3f), ("ToSetActive", new[] { hint }));
        Add<MouseSetActive>(eventSystem, ("ft_TimeSet", 3f), ("ToSetActive", new[] { hint }));

        GameObject cloud = UI("Cloud", 150, 650, 160, 80, canvas);
        UIImageChange change = Add<UIImageChange>(cloud, ("ImageToChange", Resources.LoadAll<Sprite>("Texture/UI/Load1StartButton/Cloud")));
        cloud.AddComponent<Button>().onClick.AddListener(change.ChangeImage);

        // The parents' corner: its button opens the gate's panel; a choice there, then two fingers held
        // fill the slider: the parents' page (0), the shown app's store link (1) or the speak link (2).
        var parents = new GameObject("ToParentControl");
        GameObject panel = UI("ForParent", 512, 400, 700, 500, canvas);
        GameObject toParent = UI("ToParentButton", 980, 730, 60, 60, canvas);
        ToParentControl control = Add<ToParentControl>(parents, ("PlayButton", start), ("ForParent", panel), ("ToParentButton", toParent),
            ("JinduSlider", UI("JinduSlider", 0, -180, 400, 30, panel.transform).AddComponent<Slider>()));
        Sound(parents);
        toParent.AddComponent<Button>().onClick.AddListener(control.OpenForParent);
        control.CloseButton = Button("CloseButton", 300, 200, control.CloseForParent, panel.transform);
        Button("ButtonToParent", -200, 50, () => control.SetButtonTo(0), panel.transform);
        GameObject toApply = Button("ButtonToApply", 0, 50, () => control.SetButtonTo(1), panel.transform);
        GameObject toSpeak = Button("ButtonToSpeak", 200, 50, () => control.SetButtonTo(2), panel.transform);
        Add<ToApplyAndSpeak>(new GameObject("ToApplyAndSpeak"), ("ToApply", toApply), ("ToSpeak", toSpeak));

        // The banners: the app server's images in turn, and the newest one flying in once loaded.
        Add<UILoadWWW>(UI("Banner", 100, 80, 128, 128, canvas), ("ToParentControlScript", control), ("bl_OnlyLoadNew", false));
        RectTransform bannerTarget = Rect("BannerTarget", 924, 80, canvas);
        GameObject bannerNew = UI("BannerNew", 1200, 80, 128, 128, canvas);
        Add<UILoadWWWToTarget>(bannerNew, ("ToParentControlScript", control),
            ("UIMoveToTarget", Add<UIMove>(bannerNew, ("UITo", bannerTarget))));
    }

    static void Load2SelectPicOrCar()
    {
        Transform canvas = Canvas();
        EventSystem();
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

    static void Load3SelectCar()
    {
        Transform canvas = Canvas();
        var cars = new GameObject[3];
        for (int i = 0; i < cars.Length; i++) cars[i] = Host.Prefab(new GameObject("Car" + i) { tag = "UICar" });
        var carPos = new GameObject("NewCarPos");
        carPos.transform.position = new Vector3(0, 0, 5);

        // Sounds: 0 switches cars, 1 is the scene buttons'. The touch module comes first (see Load1StartButton).
        var go = new GameObject("SelectCar");
        Sound(go);
        AudioSource buttonSound = go.AddComponent<AudioSource>();
        buttonSound.clip = Clip();
        buttonSound.playOnAwake = false;
        SelectCar select = Add<SelectCar>(go, ("SelectCars", cars), ("NewCarPos", carPos.transform));
        go.AddComponent<TouchInputSelectCar>();
        go.AddComponent<MyMouseInput>();

        select.ButtonUpCar = Button("ButtonUpCar", 100, 384, select.NewUpCar, canvas).GetComponent<Image>();
        select.ButtonNextCar = Button("ButtonNextCar", 924, 384, select.NewNextCar, canvas).GetComponent<Image>();
        for (int i = 0; i < cars.Length; i++)
        {
            int n = i;
            Button("ButtonCar" + i, 312 + 200 * i, 100, () => select.NewCar(n), canvas);
        }
        Button("ButtonBack", 80, 700, select.LoadUpScene, canvas);
        Button("ButtonOK", 924, 100, select.LoadNextScene, canvas);
    }

    static void Load3SelectPic()
    {
        Transform canvas = Canvas();
        MyMouseSelectPic select = new GameObject("EventSystem").AddComponent<MyMouseSelectPic>();
        select.Canvas = canvas.gameObject;

        // A picture's copy, put on the Canvas; pressed again, it follows the pointer.
        GameObject pic = UI("SelectPicButton", 0, 0, 100, 100);
        pic.AddComponent<Button>();
        Add<PicUIButtonControl>(pic, ("Canvas", canvas.gameObject));
        select.SelectPicButton = Host.Prefab(pic);

        // Three scroll views of ten picture buttons, closed until their button opens one.
        var views = new GameObject[3];
        for (int v = 0; v < views.Length; v++)
        {
            views[v] = UI("ScoreView" + (v + 1), 512, 150, 920, 120, canvas);
            views[v].AddComponent<ScrollRect>();
            for (int k = 0; k < 10; k++)
                UI("Button" + k, -405 + 90 * k, 0, 80, 80, views[v].transform).AddComponent<Button>().tag = "FixedButton";
            views[v].SetActive(false);
        }
        select.ScoreView1 = views[0];
        select.ScoreView2 = views[1];
        select.ScoreView3 = views[2];

        RectTransform viewButtons = Rect("ViewButtons", 0, 0, canvas);
        select.ButtonRectTransform = viewButtons;
        // The board's own buttons stay in place.
        Button("SelectScoreView1", 312, 500, select.SelectScoreView1, viewButtons.transform).tag = "FixedButton";
        Button("SelectScoreView2", 512, 500, select.SelectScoreView2, viewButtons.transform).tag = "FixedButton";
        Button("SelectScoreView3", 712, 500, select.SelectScoreView3, viewButtons.transform).tag = "FixedButton";

        GameObject back = UI("ButtonBack", 80, 700, 100, 60, canvas);
        back.tag = "FixedButton";
        Sound(back);
        back.AddComponent<Button>().onClick.AddListener(back.AddComponent<SelectPicLoadUpScene>().LoadUpScene);

        // The photo hides the buttons and shows the logo.
        GameObject logo = UI("PhotoLogo", 512, 700, 200, 60, canvas);
        logo.SetActive(false);
        GameObject photo = UI("ButtonPhoto", 944, 700, 100, 60, canvas);
        photo.tag = "FixedButton";
        Sound(photo);
        SelectPicDoPhoto doPhoto = Add<SelectPicDoPhoto>(photo, ("ViewButtons", new[] { viewButtons.gameObject, back }), ("HideButtons", new[] { logo }));
        photo.AddComponent<Button>().onClick.AddListener(doPhoto.DoPhoto);
    }

    static void Load4SelectGround()
    {
        Transform canvas = Canvas();
        EventSystem();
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

    // TeachPlay (0), MainPlay1 and MainPlay2: MainPlay and its UI, the ground and the tools; the first two spawn
    // the chosen car through NewThing under a following camera, MainPlay2 has its own car under a camera rig.
    static void MainPlay(int sceneNum)
    {
        Transform canvas = Canvas();
        EventSystem();
        MainPlay main = PlayUI(sceneNum, canvas);
        Box("Ground", new Vector3(0, -0.5f, 100), new Vector3(40, 1, 240), "Ground");
        Tools(sceneNum);
        if (sceneNum == 2) { ClickCar(main, canvas); return; }
        var camera = new GameObject("Main Camera", typeof(Camera), typeof(CameraNoRotateFollow)) { tag = "MainCamera" };
        camera.transform.position = new Vector3(0, 10.5f, -6);
        camera.transform.LookAt(new Vector3(0, 0.5f, 0));
        var cars = new GameObject[3];
        for (int i = 0; i < 3; i++) cars[i] = Host.Prefab(sceneNum == 0 ? TeachCar(i) : PlayCar(i));
        Vector3 start = new Vector3(0, 0.5f, 0);
        Add<NewThing>(new GameObject("NewThing"), ("CanSelectPlayers", cars), ("NewPlayerPosition", new[] { start, start, start }), ("bl_CameraTarget", true));
        if (sceneNum == 0) return;
        Button("ButtonHelp", 960, 80, main.HelpCar, canvas);
        GameObject left = null, right = null;
        left = Button("ButtonCameraLeft", 60, 384, () => camera.SendMessage("ButtonCameraLeftOnClick", left), canvas);
        right = Button("ButtonCameraRight", 964, 384, () => camera.SendMessage("ButtonCameraRigthOnClick", right), canvas);
        Props();
    }

    // MainPlay on the object tagged UIControl: the cards flying to the slots, the big cartoon flying from the
    // middle to a slot, the won picture and, but in the tutorial, the game-over panel.
    static MainPlay PlayUI(int sceneNum, Transform canvas)
    {
        GameObject bg = UI("UIGetToolsBG", 512, -200, 300, 300, canvas), tools = UI("UIGetTools", 512, -200, 240, 240, canvas);
        bg.AddComponent<UIMove>();
        tools.AddComponent<UIMove>();
        RectTransform middle = Rect("UIGetToolsTarget", 512, 384, canvas);
        middle.sizeDelta = new Vector2(300, 300);
        GameObject[] slots = new GameObject[3], cards = new GameObject[3];
        for (int i = 0; i < 3; i++)
        {
            slots[i] = UI("UITarget" + i, 412 + 100 * i, 700, 80, 80, canvas);
            slots[i].AddComponent<UIRotate>();
            slots[i].AddComponent<UIScaleNoLoop>();
        }
        GameObject go = UI("UIGo", 512, 384, 400, 100, canvas);
        go.SetActive(false);
        for (int i = 0; i < 3; i++)
        {
            cards[i] = UI("UIGoTarget" + i, 312 + 200 * i, 250, 160, 160, canvas);
            Add<UIMoveImage>(cards[i], ("UITo", slots[i].GetComponent<RectTransform>()), ("MoveMusic", Clip()));
            cards[i].SetActive(false);
        }
        GameObject ok = UI("ImageOK", 512, 400, 300, 300, canvas);
        GameObject picture = UI("ToolImageOK", 0, 0, 240, 240, ok.transform);
        var control = new GameObject("UIControl") { tag = "UIControl" };
        MainPlay main = Add<MainPlay>(control, ("UIGetTools", tools), ("UIGetToolsBG", bg), ("UITarget", slots), ("UIGo", go),
            ("UIGoTarget", cards), ("UIGetToolsTarget", middle), ("it_AllToolsNum", sceneNum == 0 ? 3 : 5), ("it_SceneNum", sceneNum),
            ("ImageOK", ok), ("ToolImageOK", picture.GetComponent<Image>()), ("GetToolClip", Clip(1)), ("GameOverClip", Clip(2)), ("GameStartClip", Clip(1)));
        Sound(control);
        if (sceneNum == 0) return main;
        GameObject panel = UI("PlaneGameOver", 512, 384, 600, 500, canvas);
        Button("ButtonToPic", -150, -190, main.LoadSelectPic, panel.transform);
        Button("ButtonToGround", 150, -190, main.LoadUpScene, panel.transform);
        Host.Set(main, "PlaneGameOver", panel);
        return main;
    }

    // The tools on the road ahead, far enough apart that a pickup's animation ends before the next tool:
    // the tutorial's three, or one of each kind of giver.
    static void Tools(int sceneNum)
    {
        int count = sceneNum == 0 ? 3 : 5;
        var tool = new GameObject[count];
        for (int i = 0; i < count; i++)
        {
            tool[i] = Box("Tool" + i, new Vector3(0, 0.5f, 10 + (sceneNum == 0 ? 40 : 45) * i), new Vector3(4, 1, 1));
            if (sceneNum == 0) Add<ColliderGetTool>(tool[i], ("it_ToolNum", i));
        }
        if (sceneNum == 0) return;
        Add<ColliderGetTool>(tool[0], ("it_ToolNum", 0), ("bl_PlayAudio", true), ("AudioClip", Clip()));
        Add<PhysicalUI>(tool[1], ("it_ToolNum", 1));
        for (int i = 2; i < 5; i++) tool[i].AddComponent<Animator>();
        GameObject sub = Child("Tool2Sub", tool[2].transform, new Vector3(0, 1, 0));
        sub.SetActive(false);
        Add<PhysicalAni>(tool[2], ("bl_NewTool", true), ("it_ToolNum", 2), ("SubRenderer", true), ("SubGameObject", sub),
            ("PlayManyAni", true), ("AniCount", 3), ("bl_PlayAudio", true), ("AudioClip", Clip()));
        Add<PhysicalAniMesh>(tool[3], ("bl_NewTool", true), ("it_ToolNum", 3), ("AniMeshes", Meshes(tool[3].transform, 2)));
        GameObject effect = Host.Prefab(new GameObject("Effect", typeof(ParticleSystem)));
        Add<PhysicalAniMeshParticle>(tool[4], ("bl_NewTool", true), ("it_ToolNum", 4), ("AniMeshes", Meshes(tool[4].transform, 2)),
            ("EffectParticleSystem", effect.GetComponent<ParticleSystem>()), ("EffectTransform", Child("EffectPos", tool[4].transform, new Vector3(0, 1, 0)).transform));
    }

    static SkinnedMeshRenderer[] Meshes(Transform parent, int count)
    {
        var meshes = new SkinnedMeshRenderer[count];
        for (int i = 0; i < count; i++) meshes[i] = Child(parent.name + "Mesh" + i, parent, Vector3.zero, typeof(SkinnedMeshRenderer)).GetComponent<SkinnedMeshRenderer>();
        return meshes;
    }

    static GameObject BrakeMark() => Host.Prefab(new GameObject("BrakeMark", typeof(Renderer), typeof(BrakeMarkControl)));

    // A car facing +z, tagged Player, with a Rigidbody and a child collider tagged CarCrack that picks up the tools.
    static GameObject CarBody(string name)
    {
        var car = new GameObject(name) { tag = "Player" };
        car.transform.position = new Vector3(0, 0.5f, 0);
        Add<Rigidbody>(car, ("mass", 1000f), ("drag", 2f));
        Box("CarCrack", Vector3.zero, new Vector3(1, 0.8f, 2), "CarCrack", car.transform);
        return car;
    }

    static GameObject TeachCar(int kind)
    {
        GameObject car = CarBody("Car" + kind);
        car.AddComponent<CarTransform>();
        car.AddComponent<CarUserTeachTransform>();
        return car;
    }

    // The cars of Load3SelectCar, in its order, with the Player car's parts.
    static GameObject PlayCar(int kind)
    {
        GameObject car = CarBody("Car" + kind);
        Add<RigidbodyControl>(car, ("MassCenter", new Vector3(0, 0.2f, -0.2f)));
        car.AddComponent<CarHelpUp>();
        car.AddComponent<CarDiDi>();
        Sound(car);
        Box("Roof", new Vector3(0, 0.6f, 0), new Vector3(0.8f, 0.2f, 1.2f), parent: car.transform).AddComponent<CarProtectTrigger>();
        Add<CarSmoke>(car, ("SmokeParticleSystem", Host.Prefab(new GameObject("Smoke", typeof(ParticleSystem)))),
            ("SmokePos", Child("SmokePos", car.transform, new Vector3(0, 0, -1.2f)).transform));
        GameObject marks = Child("SkidMarks", car.transform, Vector3.zero);
        for (int i = 0; i < 2; i++) Add<SkidTrail>(Child("SkidMark" + i, marks.transform, new Vector3(i - 0.5f, -0.5f, -1)), ("ft_PersistTime", 1f));
        if (kind == 0) car.AddComponent<CarUserTransform>();
        else if (kind == 2) car.AddComponent<PointMove>();
        else
        {
            var meshes = new WheelMeshControl[4];
            var wheels = new WheelColliderControl[4];
            for (int i = 0; i < 4; i++)
            {
                var at = new Vector3(i % 2 == 0 ? -0.5f : 0.5f, -0.2f, i < 2 ? 0.7f : -0.7f);
                meshes[i] = Add<WheelMeshControl>(Child("WheelMesh" + i, car.transform, at), ("ft_WheelRadius", 0.35f));
                wheels[i] = Box("Wheel" + i, at, new Vector3(0.3f, 0.7f, 0.7f), parent: car.transform).AddComponent<WheelColliderControl>();
            }
            Add<PointMoveCar>(car, ("DirectionWheels", new[] { meshes[0], meshes[1] }), ("WheelMeshs", meshes), ("WheelColliders", wheels), ("BrakeMark", BrakeMark()));
        }
        return car;
    }

    // MainPlay1's props beside the road: a NoSeeWall zone, the surprise trigger and its animations, the mascot,
    // the ball makers and a box to drag.
    static void Props()
    {
        Box("NoSeeWall", new Vector3(-8, 1, 30), new Vector3(4, 2, 4), "NoSeeWall");
        // The trigger calls the timed animation: the other one holds CarUserTransform, which only car 0 has.
        Add<CallNewAni>(Box("CallNewAni", new Vector3(8, 0.5f, 30), new Vector3(3, 1, 3)), ("it_NewAniNum", 1), ("bl_CanRepeat", true));
        var called = new GameObject("AniCall");
        Add<CallAni>(called, ("CallMesh", Meshes(called.transform, 1)[0])).CallAnimator = called.GetComponent<Animator>();
        Add<DeleteAni>(called, ("bl_NewCamera", true));
        var blink = new GameObject("AniBlink");
        Add<TimeNullAni>(blink, ("ft_NullTime", 0.5f), ("ft_SeeTime", 0.5f), ("NullAni", Meshes(blink.transform, 2)));
        Add<DeleteAni>(blink, ("bl_TimeOver", true), ("ft_OverTime", 3f));
        Add<Request>(new GameObject("NewAniChange"), ("AniGameObject", new[] { Host.Prefab(called), Host.Prefab(blink) }));

        GameObject mascot = Child("Mascot", null, new Vector3(-8, 0, 15), typeof(Animator));
        GameObject zhen = Box("ZhenZhen", new Vector3(0, 0.5f, 0), Vector3.one, parent: mascot.transform);
        zhen.AddComponent<ZhenZhenAni>();
        Add<CarControlAni>(Box("MascotTrigger", new Vector3(-8, 0.5f, 19), new Vector3(4, 1, 2)), ("ZhenZhen", zhen));

        GameObject ball = Box("Ball", Vector3.zero, new Vector3(0.8f, 0.8f, 0.8f));
        ball.AddComponent<MoveRigidbody>().GetComponent<Rigidbody>().drag = 1;
        Host.Prefab(ball);
        GameObject maker = Box("BallMaker", new Vector3(5, 0.5f, 3), Vector3.one), limit = Box("BallMakerLimit", new Vector3(-5, 0.5f, 3), Vector3.one);
        Add<ClickNew>(maker, ("NewObject", ball), ("NewPos", Child("BallPos", maker.transform, new Vector3(0, 0, 2)).transform));
        Add<ClickNewLimit>(limit, ("NewObject", ball), ("NewPos", Child("BallPos", limit.transform, new Vector3(0, 0, 2)).transform), ("it_NumPerSecond", 2));
        GameObject box = Box("Box", new Vector3(3, 0.5f, 8), Vector3.one);
        box.transform.rotation = Quaternion.Euler(0, 45, 0);
        box.AddComponent<MoveObject>();
    }

    // MainPlay2's car, placed in the scene: ClickCarControl with its front wheels and CarHelpUp, followed by a camera
    // rig (Camera Rig > Pivot > Camera) whose camera finds the clicked ground, and by a side camera.
    static void ClickCar(MainPlay main, Transform canvas)
    {
        GameObject car = CarBody("Car");
        car.AddComponent<CarHelpUp>();
        var wheels = new WheelCollider[2];
        for (int i = 0; i < 2; i++) wheels[i] = Add<WheelCollider>(Child("Wheel" + i, car.transform, new Vector3(i == 0 ? -0.6f : 0.6f, -0.15f, 0.7f)), ("radius", 0.4f));
        GameObject rig = Child("Camera Rig", null, car.transform.position);
        Add<AutoCamera>(rig, ("CameraTransform", car.transform));
        GameObject pivot = Child("Pivot", rig.transform, Vector3.zero);
        pivot.transform.localRotation = Quaternion.Euler(40, 0, 0);
        GameObject camera = Child("Main Camera", pivot.transform, new Vector3(0, 0, -12), typeof(Camera));
        camera.tag = "MainCamera";
        Add<CameraClickScreen>(camera, ("ClickIniTarget", car));
        GameObject side = Child("Side Camera", null, new Vector3(8, 8.5f, 0), typeof(Camera));
        side.transform.rotation = Quaternion.Euler(45, -90, 0);
        Add<CameraSideFollow>(side, ("Target", car), ("ft_FollowX", 8f));
        GameObject back = null;
        back = Button("ButtonBackForce", 60, 80, () => car.SendMessage("UIAddBackForce", back), canvas);
        Add<ClickCarControl>(car, ("BrakeMark", BrakeMark()), ("CarTargetCamera", camera.GetComponent<Camera>()), ("CarRotateWheel", wheels), ("UIButtonBack", back));
        Button("ButtonHelp", 960, 80, main.HelpCar, canvas);
    }

    // ---- files and the network ----

    static void MyImage()
    {
        Transform canvas = Canvas();
        EventSystem();
        GameObject panel = UI("BGPanel", 512, 420, 640, 480, canvas);
        var gallery = new GameObject("MyImage");
        MyImage pictures = Add<MyImage>(gallery, ("BGPanelGameObject", panel), ("BGPanel", panel.GetComponent<Image>()));
        Sound(gallery);
        Button("ButtonNextPage", 100, 420, pictures.NextPage, canvas);
        Button("ButtonUpPage", 924, 420, pictures.UpPage, canvas);
        Button("ButtonDelete", 412, 100, pictures.ImageDelAndMove, canvas);
        Button("ButtonShare", 612, 100, pictures.ShareMyImage, canvas);
        Button("ButtonHome", 80, 700, pictures.GoHome, canvas);
    }

    // The parents' page; its app link is behind a gate: two fingers held fill the slider, then it opens.
    static void ParentScene()
    {
        Transform canvas = Canvas();
        EventSystem();
        ParentScene page = Add<ParentScene>(new GameObject("ParentScene"), ("AudioClipButton", Clip()));
        GameObject gate = UI("ParentGate", 512, 400, 600, 300, canvas);
        var onFull = new UnityEvent();
        onFull.AddListener(page.OpenToAppMore);
        ParentControl control = Add<ParentControl>(gate, ("m_OnClick", onFull),
            ("ValueProgress", UI("GateSlider", 0, -100, 400, 30, gate.transform).AddComponent<Slider>()));
        control.OtherButton = new[] { Button("ButtonKnowMore", 312, 600, page.OpenKnowMore, canvas).GetComponent<Button>(),
            Button("ButtonAppMore", 712, 600, control.StartParent, canvas).GetComponent<Button>(),
            Button("ButtonBack", 80, 700, page.ToStartScene, canvas).GetComponent<Button>() };
        gate.SetActive(false);
    }
}
