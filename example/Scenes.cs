/*
 * The host's part of the scenes: builds StartScene and MainScene and the prefabs as Unity would
 * load them, and wires the serialized fields and the buttons' persistent calls as the scenes do.
 * Objects are placed in screen points (1080 x 1920); the art is blank sprites named after it.
 */
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Builds the game's objects in code. Register has Engine.Build make the prefabs at once and
/// records the builders of the two scenes under the names they are loaded by. Make creates an
/// object at a slash path, reuses any part that already exists and adds components, and Find
/// resolves the same paths from the scene roots. Each builder makes objects, places them with
/// Place, hides some with Hidden, fills the scripts' fields directly or through the reflective Set,
/// and wires listeners with OnClick. The order of calls matters, because fields are filled with
/// Find and Get on objects made earlier.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// Rooms and RoomPoints are paired by index: entry i names a room and gives the centre of its
    /// collider in screen points.
    /// </summary>
    public static readonly string[] Rooms = { "bed", "tv", "computer", "kitchen", "physics" };
    public static readonly Vector2[] RoomPoints = { new Vector2(270, 1400), new Vector2(810, 1400), new Vector2(270, 1000), new Vector2(810, 1000), new Vector2(540, 650) };

    /// <summary>Registers the prefabs and both scenes' builders.</summary>
    public static void Register()
    {
        // The prefabs are built here, not when a scene loads. Engine.Build then runs Awake on the
        // roots that exist at that point.
        Engine.Build(BuildPrefabs);
        SceneManager.Register("Scenes/StartScene", BuildStartScene);
        SceneManager.Register("Scenes/MainScene", BuildMainScene);
    }

    /// <summary>Makes the object at a path such as "a/b/c", parents too, and adds the components.</summary>
    public static GameObject Make(string path, params Type[] components)
    {
        // An existing object is reused, so Make("a/b") after Make("a/b/c") returns that same b,
        // and any components listed are added to it.
        GameObject go = Find(path);
        if (go == null)
        {
            // The name is the part after the last slash. A path with no slash gives -1, so the
            // whole path becomes the name and the object gets no parent.
            int slash = path.LastIndexOf('/');
            go = new GameObject { name = path.Substring(slash + 1) };
            // Missing parents are made recursively, from the nearest one up to the root.
            if (slash > 0) go.transform.SetParent(Make(path.Substring(0, slash)).transform);
        }
        // Components are added on every call, whether the object was found or newly made.
        foreach (Type t in components) go.AddComponent(t);
        return go;
    }

    /// <summary>The object at a path, its root among the scene's roots, inactive ones too.</summary>
    public static GameObject Find(string path)
    {
        // The path splits into at most two parts, the root name and the rest. For example,
        // "MainCanvas/topBar/date" gives the root "MainCanvas" and then Transform.Find with
        // "topBar/date".
        string[] parts = path.Split(new[] { '/' }, 2);
        GameObject root = Engine.Roots.FirstOrDefault(r => r.name == parts[0]);
        // This returns null when no root has that name. When several roots share a name, the first
        // one wins.
        if (root == null || parts.Length == 1) return root;
        Transform t = root.transform.Find(parts[1]);
        return t == null ? null : t.gameObject;
    }

    /// <summary>
    /// A path that finds nothing throws NullReferenceException here.
    /// </summary>
    public static T Get<T>(string path) { return Find(path).GetComponent<T>(); }

    static GameObject Place(GameObject go, float x, float y, float w = 0, float h = 0)
    {
        // The position is in screen points, and w and h default to 0. Program.Show prints no size
        // when the size is zero.
        go.transform.position = new Vector3(x, y, 0);
        ((RectTransform)go.transform).sizeDelta = new Vector2(w, h);
        return go;
    }

    /// <summary>Sets a serialized field, private ones too.</summary>
    static void Set(object target, string field, object value)
    {
        // GetField on the runtime type does not find private fields declared in base classes. A
        // misspelt name gives null, and the build then throws NullReferenceException.
        target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(target, value);
    }

    /// <summary>
    /// Makes the object, adding a Button, and registers the listener that the scene's persistent
    /// call would make.
    /// </summary>
    static void OnClick(string path, UnityEngine.Events.UnityAction call) { Make(path, typeof(Button)).GetComponent<Button>().onClick.AddListener(call); }

    /// <summary>
    /// Returns the same object so the call can be chained, as in Hidden(Make(...)).transform.
    /// </summary>
    static GameObject Hidden(GameObject go) { go.SetActive(false); return go; }

    static Sprite Art(string name) { return (Sprite)Resources.Load(name, typeof(Sprite)); }

    static AudioClip[] Clips(string prefix, int count)
    {
        // Clips("music", 5) gives clips named music0 to music4. Describe prints these names.
        return Enumerable.Range(0, count).Select(i => new AudioClip { name = prefix + i }).ToArray();
    }

    static void BuildPrefabs()
    {
        // These prefab names are not the names in Rooms. Five rooms times five levels give 25
        // prefabs.
        string[] rooms = { "bedroom", "living", "reading", "kitchen", "exercise" };
        foreach (string room in rooms)
            for (int lv = 1; lv <= 5; lv++)
            {
                // For example, "kitchen_3" is tagged Room, its child "kitchen_3/items" is tagged
                // RoomItems, and the pair is registered as "Prefabs/RoomPre/kitchen_3".
                GameObject root = Make(room + "_" + lv);
                root.tag = "Room";
                GameObject items = Make(room + "_" + lv + "/items", typeof(SpriteRenderer), typeof(cakeslice.Outline));
                items.tag = "RoomItems";
                items.GetComponent<SpriteRenderer>().sprite = Art("Rooms/" + room + "_" + lv);
                Resources.Register("Prefabs/RoomPre/" + room + "_" + lv, root);
            }
        Resources.Register("Prefabs/particle/par_levelup", Make("par_levelup", typeof(ParticleSystem)));
        Resources.Register("Prefabs/hitEffect", Make("hitEffect", typeof(HitEffectControl)));
        foreach (string side in new[] { "bblLeft", "bblRight" })
        {
            Make(side, typeof(ChatBblAdaptor), typeof(ChatBubbleFade));
            Make(side + "/Text", typeof(Text));
            // The root is registered after its Text child exists, so the prefab includes that
            // child.
            Resources.Register("Prefabs/Chat/" + side, Find(side));
        }
        Make("sendMsgOptBtn", typeof(Image), typeof(Button), typeof(SendMsgButton));
        Make("sendMsgOptBtn/Text", typeof(Text));
        Resources.Register("Prefabs/Chat/sendMsgOptBtn", Find("sendMsgOptBtn"));
    }

    static void BuildStartScene()
    {
        var game = Make("GameStart", typeof(GameStartSceneController)).GetComponent<GameStartSceneController>();
        game.chatPanel = Make("GameStart/chatPanel", typeof(CanvasGroup)).GetComponent<CanvasGroup>();
        for (int i = 1; i <= 4; i++)
        {
            // The bubbles go to x 540 at y 1300, 1100, 900 and 700. Their order in chatBubbles
            // follows i.
            var bubble = Place(Make("GameStart/chatPanel/bubble" + i, typeof(CanvasGroup)), 540, 1500 - i * 200).GetComponent<CanvasGroup>();
            bubble.alpha = 0;
            game.chatBubbles.Add(bubble);
        }
        game.titleText = Make("GameStart/titleText", typeof(Text)).GetComponent<Text>();
        game.dateStart = Make("GameStart/dateStart", typeof(Text)).GetComponent<Text>();
        game.goHome = Make("GameStart/goHome", typeof(Image)).GetComponent<Image>();
        game.goHomeBtn = Make("GameStart/goHomeBtn", typeof(Image)).GetComponent<Image>();
        // Both images start fully transparent.
        game.goHome.color.a = game.goHomeBtn.color.a = 0;
        game.startbtn = Make("GameStart/startbtn", typeof(Button)).GetComponent<Button>();
        // The start button begins disabled, which show prints as "[button disabled]". Tapping it
        // runs TitleFadeStartGame.
        game.startbtn.enabled = false;
        game.startbtn.onClick.AddListener(game.TitleFadeStartGame);
    }

    static void BuildMainScene()
    {
        // The canvas and the collection come first, as their Awake and Start run first in the scene.
        Make("MainCanvas");
        Make("AchievementController", typeof(Achievement), typeof(CollectionJsonToLists), typeof(EndlistJsonToLists));
        Make("EventSystem", typeof(EventSystem), typeof(MainSceneUIControl), typeof(PlayerInputControl), typeof(ChatSystem),
            typeof(MsgJsonToList), typeof(EndlistJsonToLists), typeof(CollectionJsonToLists));
        Make("GlobalController", typeof(MainStatsCulculate), typeof(OptionsJsonToLists), typeof(AreaLvJsonToList), typeof(ItemJsonToList));
        // Five clips cover the indexes 0 to 4 that ChangeMusic accepts.
        var music = Make("Main Camera", typeof(Camera), typeof(OutlineManager), typeof(MusicSwitchLogic), typeof(AudioSource)).GetComponent<MusicSwitchLogic>();
        music.musics = Clips("music", 5);
        Make("SoundManager", typeof(SoundEffectManager), typeof(AudioSource)).GetComponent<SoundEffectManager>().sounds = Clips("sound", 3);
        // Char has an Animator, so show prints its position.
        Place(Make("Char", typeof(CharacterManager), typeof(Animator)), 540, 900);
        Get<CharacterManager>("Char").faceSprite = Make("Char/face", typeof(Anima2D.SpriteMeshAnimation)).GetComponent<Anima2D.SpriteMeshAnimation>();
        Hidden(Make("Char/look/nohappy", typeof(SpriteRenderer)));
        for (int i = 0; i < Rooms.Length; i++)
            Place(Make("RoomContainer/" + Rooms[i], typeof(BoxCollider2D)), RoomPoints[i].x, RoomPoints[i].y).GetComponent<BoxCollider2D>().size = new Vector2(400, 300);
        // The 36 collection objects coll_0 to coll_35 start with their renderers disabled and
        // carry the sprites Collection/room/0 to 35.
        for (int i = 0; i < 36; i++)
        {
            GameObject coll = Make("RoomContainer/coll_" + i, typeof(SpriteRenderer), typeof(cakeslice.Outline));
            coll.GetComponent<SpriteRenderer>().enabled = false;
            coll.GetComponent<SpriteRenderer>().sprite = Art("Collection/room/" + i);
        }
        // The canvas is built before the achievement panel. The collBtn handler therefore finds
        // that panel only when it is clicked.
        BuildMainCanvas();
        BuildAchievements();
    }

    static void BuildMainCanvas()
    {
        const string C = "MainCanvas/";
        // This is the component added to EventSystem above, so EventSystem must already exist.
        var ui = Get<MainSceneUIControl>("EventSystem");
        // The top bar covers y 1750 to 1920 across the full width. The bottom area covers y 0 to
        // 500.
        Place(Make(C + "topBar", typeof(Image)), 540, 1835, 1080, 170);
        Place(Make(C + "bottom", typeof(Image)), 540, 250, 1080, 500);
        ui.RoomContainer = Find("RoomContainer");
        ui.AchievementController = Find("AchievementController");
        ui.dateDis = Make(C + "topBar/date", typeof(Text)).GetComponent<Text>();
        // timeRect is set through Set, which also reaches non-public fields.
        Set(ui, "timeRect", Place(Make(C + "topBar/time", typeof(Image)), 540, 1880, 800, 30).transform);
        Set(ui, "timeCostRect", Hidden(Make(C + "topBar/time/cost", typeof(Image))).transform);
        string[] bars = { "comfortRect", "joyRect", "tireRect", "healthRect" };
        for (int i = 0; i < bars.Length; i++)
            Set(ui, bars[i], Place(Make(C + "topBar/" + bars[i].Replace("Rect", ""), typeof(Image), typeof(AttriColorChg)), 200 + i * 230, 1800, 300, 20).transform);
        var head = Make(C + "topBar/head", typeof(Image), typeof(HeadIconSwitch)).GetComponent<HeadIconSwitch>();
        head.SprArrow = Make(C + "topBar/head/arrow", typeof(Image));
        // The sprites UI/head/1 to 5 fill array slots 0 to 4.
        Set(head, "headIcons", Enumerable.Range(1, 5).Select(i => Art("UI/head/" + i)).ToArray());
        Set(ui, "spirDis", head);
        foreach (string hint in new[] { "healthUp", "healthDn", "comfortUp", "comfortDn", "tiredUp", "tiredDn", "joyUp", "joyDn" })
            Set(ui, hint, Hidden(Make(C + "bottom/hints/" + hint, typeof(Image), typeof(AttributeHintController))).transform);
        ui.animLength = 0.5f;
        ui.roomNameBox = Place(Hidden(Make(C + "roomName", typeof(Image))), 540, 560);
        ui.areaNameDis = Hidden(Make(C + "bottom/area", typeof(CanvasGroup))).GetComponent<CanvasGroup>();
        ui.areaNameText = Make(C + "bottom/area/name", typeof(Text)).GetComponent<Text>();
        // The bar's parent is 900 wide. areaExpRect is the bar's own RectTransform.
        Place(Make(C + "bottom/area/exp"), 540, 420, 900, 20);
        ui.areaExpRect = (RectTransform)Make(C + "bottom/area/exp/bar", typeof(Image)).transform;
        ui.optionGroup = Make(C + "bottom/options", typeof(OptionGroup)).transform;
        ui.optionBtn = Make(C + "bottom/optionBtn", typeof(Image), typeof(Button));
        ui.optionText = Make(C + "bottom/optionText", typeof(Text)).GetComponent<Text>();
        ui.optionTitle = Make(C + "bottom/optionTitle", typeof(Text)).GetComponent<Text>();
        ui.changeDayPanel = Hidden(Make(C + "changeDay", typeof(CanvasGroup))).GetComponent<CanvasGroup>();
        ui.changeDayBg = Make(C + "changeDay/bg", typeof(Image)).GetComponent<Image>();
        ui.nextDayPanel = Make(C + "changeDay/next", typeof(CanvasGroup)).GetComponent<CanvasGroup>();
        ui.changeDayDateText = Make(C + "changeDay/next/date", typeof(Text)).GetComponent<Text>();
        ui.newColl = Hidden(Make(C + "collBtn/new", typeof(Image)));
        // On a tap, in this order: ui.ShowAchieve, then the panel is shown, then the collection,
        // then ReadCollArray.
        OnClick(C + "collBtn", () =>
        {
            ui.ShowAchieve();
            Find("AchievementController/panel").SetActive(true);
            Get<Achievement>("AchievementController").showCollection();
            Get<Achievement>("AchievementController").ReadCollArray();
        });
        Hidden(Make(C + "dialogBox", typeof(Image)));
        // The field takes the object after it is hidden. Its children are added to it afterwards.
        ui.DialogBox = Find(C + "dialogBox");
        Make(C + "dialogBox/content", typeof(Text));
        Make(C + "dialogBox/image", typeof(Image));
        Make(C + "dialogBox/notnow", typeof(Image));

        string E = C + "endGamePnl/";
        // A full-screen panel, 1080 by 1920, centred and hidden.
        ui.endGamePnl = Place(Hidden(Make(C + "endGamePnl", typeof(Image))), 540, 960, 1080, 1920).transform;
        ui.endGameBg = Make(E + "bg", typeof(Image)).GetComponent<Image>();
        ui.endContent = Make(E + "content", typeof(Text)).GetComponent<Text>();
        ui.endTextBg = Make(E + "textBg", typeof(Image)).GetComponent<Image>();
        ui.endStory = Make(E + "story", typeof(Text)).GetComponent<Text>();
        ui.endName = Make(E + "name", typeof(Text)).GetComponent<Text>();
        ui.endPage1 = Make(E + "EndPage1", typeof(Image)).GetComponent<Image>();
        ui.endPage2 = Make(E + "EndPage2", typeof(Image)).GetComponent<Image>();
        ui.endPage3 = Make(E + "EndPage3", typeof(Image)).GetComponent<Image>();
        ui.endPage4 = Make(E + "EndPage4", typeof(Image)).GetComponent<Image>();
        Make(E + "nextend", typeof(Image));
        OnClick(E + "nextend", ui.ShowNextEnd);
        for (int i = 1; i <= 4; i++) Make(E + "finishbox/endimage" + i, typeof(Image));
        // finishbox is made through its four children and then hidden.
        Hidden(Find(E + "finishbox"));
        // Drop and save both lead to BackToStart. OnClick makes them, and they are hidden before
        // their Buttons are stored.
        OnClick(E + "drop", ui.BackToStart);
        OnClick(E + "save", ui.BackToStart);
        ui.dropButton = Hidden(Find(E + "drop")).GetComponent<Button>();
        ui.saveButton = Hidden(Find(E + "save")).GetComponent<Button>();

        var chat = Get<ChatSystem>("EventSystem");
        chat.chatContent = Make(C + "chat/content").transform;
        chat.sendMsgOptionRect = Make(C + "chat/options").transform;
        chat.msgLists = Get<MsgJsonToList>("EventSystem");
        // These loads work because BuildPrefabs registered the prefabs when Register ran.
        chat.bblLeftPre = (GameObject)Resources.Load("Prefabs/Chat/bblLeft");
        chat.bblRightPre = (GameObject)Resources.Load("Prefabs/Chat/bblRight");
        chat.sendMsgOptBtnPre = (GameObject)Resources.Load("Prefabs/Chat/sendMsgOptBtn");
        var input = Get<PlayerInputControl>("EventSystem");
        input.hitEffect = (GameObject)Resources.Load("Prefabs/hitEffect");
        Set(input, "soundManager", Get<SoundEffectManager>("SoundManager"));
        Make(C + "enterPanel", typeof(CanvasGroup), typeof(NewStartPanelFade));
    }

    static void BuildAchievements()
    {
        const string P = "AchievementController/panel/";
        var achievement = Get<Achievement>("AchievementController");
        achievement.CoolFont = new Font { name = "CoolFont" };
        // The collection panel starts hidden. The collBtn handler shows it, and close hides it
        // again.
        Place(Hidden(Make("AchievementController/panel", typeof(Image))), 540, 960, 1080, 1920);
        OnClick(P + "close", () => Find("AchievementController/panel").SetActive(false));
        OnClick(P + "showCollection", achievement.showCollection);
        OnClick(P + "showEnding", achievement.showEnding);
        achievement.CollectionGamePnl = Make(P + "CollectionGamePnl");
        Make(P + "CollectionGamePnl/content");
        OnClick(P + "CollectionGamePnl/next_end", achievement.nextCollPage);
        OnClick(P + "CollectionGamePnl/prve_end", achievement.prveCollPage);
        Make(P + "CollectionGamePnl/collImageChooseBg", typeof(Image));
        Make(P + "CollectionGamePnl/pagenum", typeof(Text));
        Make(P + "CollectionGamePnl/equieBtn", typeof(Image), typeof(Button), typeof(CollEquieButton));
        Make(P + "CollectionGamePnl/equieBtn/Text", typeof(Text));
        Make(P + "CollectionGamePnl/collborad/colltitle", typeof(Text));
        Make(P + "CollectionGamePnl/collborad/colldes", typeof(Text));
        // The collection page shows by default, while the ending page starts hidden.
        achievement.endingGamePnl = Hidden(Make(P + "endingGamePnl"));
        Make(P + "endingGamePnl/content");
        OnClick(P + "endingGamePnl/next_end", achievement.nextEnding);
        OnClick(P + "endingGamePnl/prve_end", achievement.prveEnding);
        // The ending page's arrows and page number start hidden.
        Hidden(Find(P + "endingGamePnl/next_end"));
        Hidden(Find(P + "endingGamePnl/prve_end"));
        Hidden(Make(P + "endingGamePnl/pagenum", typeof(Text)));
        achievement.BigEndPnl = Hidden(Make(P + "BigEndPnl", typeof(Image)));
        for (int i = 1; i <= 4; i++) Make(P + "BigEndPnl/end" + i, typeof(Image));
        Make(P + "BigEndPnl/name", typeof(Text));
        OnClick(P + "BigEndPnl/drop", achievement.DropEnd);
        OnClick(P + "BigEndPnl/close", () => achievement.BigEndPnl.SetActive(false));
    }
}
