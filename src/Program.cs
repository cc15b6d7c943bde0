using System.Reflection;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The start: registers the scenes and the Resources with the headless player, then plays from the
/// scene named by the first argument, else the title, on console input. The scenes are built here as
/// the scene loader would: objects, components and their serialized fields; art and sound are blank
/// placeholders named after the field they fill.
/// </summary>
public static class Program
{
    static ItemInfo[] _items;

    public static void Main(string[] args)
    {
        Engine.Reset();
        _items = new[]
        {
            Item(ItemType.Konpeito, 100, 3, 5, 8, 2),
            Item(ItemType.Star, 300, 9, 8, 1, 3),
            Item(ItemType.Moon, 500, 2, 3, 9, 4),
            Item(ItemType.Ribbon, 200, 10, 1, 4, 3),
            Item(ItemType.Heart, 400, 9, 0, 2, 5),
        };
        foreach (var item in _items) Engine.AddResource("Prefabs/ItemInfo/" + item.name, item);
        Engine.AddResource("prefabs/SceneChangeManager", Engine.Prefab(SceneChanger));
        Engine.scenes["TitleScene"] = TitleScene;
        Engine.scenes["ThemeScene"] = ThemeScene;
        Engine.scenes["GameScene"] = GameScene;
        Engine.scenes["ResultScene"] = ResultScene;
        Engine.scenes["TestScene"] = TestScene;
        Engine.scenes["SceneChangeTest"] = SceneChangeTest;
        Engine.LoadScene(args.Length > 0 ? args[0] : "TitleScene");
        Engine.Run(System.Console.In);
    }

    /// <summary>Sets serialized fields by name, value after name; an enum by its name, a list from an array.</summary>
    static T Set<T>(T component, params object[] fields) where T : Component
    {
        for (int i = 0; i < fields.Length; i += 2)
        {
            var field = component.GetType().GetField((string)fields[i], BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            var value = fields[i + 1];
            if (field.FieldType.IsEnum) value = System.Enum.Parse(field.FieldType, (string)value);
            else if (value is System.Array array && !field.FieldType.IsArray) value = System.Activator.CreateInstance(field.FieldType, array);
            field.SetValue(component, value);
        }
        return component;
    }

    static AudioClip Clip(string name) => new AudioClip { name = name };
    static Sprite Art(string name) => new Sprite { name = name };

    static ItemInfo Item(ItemType type, int score, int red, int green, int blue, int weight) => new ItemInfo
    {
        name = type.ToString(), itemType = type, itemSptite = Art(type.ToString()),
        score = score, red = red, green = green, blue = blue, weight = weight,
    };

    static GameObject Child(string name, GameObject parent, params System.Type[] components)
    {
        var go = new GameObject(name, components);
        go.transform.SetParent(parent.transform);
        return go;
    }

    static SpriteRenderer Sprite(string name, GameObject parent)
    {
        var renderer = Child(name, parent, typeof(SpriteRenderer)).GetComponent<SpriteRenderer>();
        renderer.sprite = Art(name);
        return renderer;
    }

    static TextMeshProUGUI Text(string name, string text)
    {
        var label = new GameObject(name, typeof(RectTransform)).AddComponent<TextMeshProUGUI>();
        label.text = text;
        return label;
    }

    static void MainCamera() => new GameObject("Main Camera", typeof(Camera)).tag = "MainCamera";

    static void Escape(string option) => Set(new GameObject("Escape").AddComponent<EscapeController>(), "escapeOption", option);

    static void SceneButton(string name, string nextScene)
    {
        var go = new GameObject(name, typeof(RectTransform), typeof(AudioSource));
        var button = Set(go.AddComponent<SceneChangeButton>(), "nextScene", nextScene, "_se_button", Clip("_se_button"));
        go.AddComponent<Button>().onClick.AddListener(button.Clicked);
    }

    /// <summary>The stage and bottle items: a sprite and a spawn effect.</summary>
    static GameObject ItemPrefab<T>(string name, string tag) where T : MonoBehaviour, new() => Engine.Prefab(() =>
    {
        var go = new GameObject(name, typeof(SpriteRenderer)) { tag = tag };
        Set(go.AddComponent<T>(), "_spawnEffect", Child("SpawnEffect", go, typeof(ParticleSystem)).GetComponent<ParticleSystem>());
        return go;
    });

    static GameObject SceneChanger()
    {
        var go = new GameObject("SceneChangeManager", typeof(Canvas));
        var eyecatch = Child("Eyecatch", go, typeof(RectTransform), typeof(Image)).GetComponent<Image>();
        eyecatch.material = new Material { name = "Eyecatch" };
        eyecatch.material.SetFloat("_Threshold", 1f);
        Set(go.AddComponent<SceneChangeManager>(), "_iCatchImage", eyecatch, "_fadeTime", 0.5f, "_waitTime", 0.5f,
            "easingTipe", "InOutSine", "_iCatchImages", new[] { Art("eyecatch 1"), Art("eyecatch 2") });
        return go;
    }

    static void TitleScene()
    {
        MainCamera();
        var bgm = new GameObject("TitleBGM");
        bgm.AddComponent<AudioSource>().clip = Clip("title music");
        bgm.AddComponent<TitleBGMController>();
        SceneButton("StartButton", "ThemeScene");
        Escape("Quit");
    }

    static void ThemeScene()
    {
        MainCamera();
        var theme = new GameObject("Theme", typeof(MouseInput));
        var music = theme.AddComponent<AudioSource>();
        music.clip = Clip("theme music");
        music.playOnAwake = false;
        var bottle = new GameObject("Bottle");
        Set(theme.AddComponent<ThemeController>(), "_bottle", bottle, "_waterSprite", Sprite("Water", bottle), "_se_decide", Clip("_se_decide"));
        Escape("Title");
    }

    static void Player(string name, float x, GameObject slotImage)
    {
        var go = new GameObject(name, typeof(SpriteRenderer), typeof(AudioSource), typeof(BoxCollider2D)) { layer = LayerMask.NameToLayer("ClickAble") };
        go.GetComponent<SpriteRenderer>().sprite = Art(name);
        go.AddComponent<PlayerSelectHandler>();
        go.AddComponent<PlayerMover>();
        Set(go.AddComponent<PlayerItemHandler>(), "_ownItems", new ItemInfo[0], "_ownItemImageBase", slotImage,
            "_ownItemsBox", Child("Slots", go, typeof(RectTransform), typeof(Canvas)).GetComponent<Canvas>(),
            "_se_ItemPickUp", Clip("_se_ItemPickUp"), "_se_ItemDrop", Clip("_se_ItemDrop"));
        Set(go.AddComponent<PlayerEffectHandler>(), "_sweat", Child("Sweat", go, typeof(ParticleSystem)).GetComponent<ParticleSystem>());
        go.AddComponent<PlayerAnimationHandler>();
        go.transform.position = new Vector3(x, 0, 0);
    }

    static void GameScene()
    {
        MainCamera();
        var score = new GameObject("ScoreManager").AddComponent<ScoreManager>();
        var ui = Set(new GameObject("UIManager").AddComponent<UIManager>(), "_startText", Text("StartText", "START!"), "_scoreText", Text("ScoreText", "00000"),
            "_endText", Text("EndText", "FINISH!"), "_timeText", Text("TimeText", ""), "_scoreManager", score);
        var timerMask = new GameObject("TimerMask");
        timerMask.transform.localPosition = new Vector3(2, 0, 0);
        Set(new GameObject("GameManager", typeof(AudioSource)).AddComponent<GameManager>(), "_timeLimit", 60f, "_startTime", 3,
            "_scoreManager", score, "_uIManager", ui, "_timerMask", timerMask.transform, "_se_finish", Clip("_se_finish"));
        var stage = new StageInfo { name = "StageInfo", stagePosition = Vector2.zero, stageWidth = 16, stageHeight = 8 };
        Set(new GameObject("Pointer", typeof(MouseInput), typeof(LineRenderer)).AddComponent<Pointer>(), "stageInfo", stage);
        var slotImage = Engine.Prefab(() => new GameObject("Slot", typeof(RectTransform), typeof(Image)));
        Player("Player1", -4, slotImage);
        Player("Player2", 4, slotImage);
        var bottle = new GameObject("Bottle");
        var themeBottle = Sprite("ThemeBottle", bottle);
        var controller = new GameObject("BottleController", typeof(AudioSource)) { tag = "Bottle" };
        var mouth = controller.AddComponent<BoxCollider2D>();
        mouth.isTrigger = true;
        mouth.size = new Vector2(2, 3);
        Set(controller.AddComponent<BottleController>(), "bottle", bottle, "_themeBottle", themeBottle, "_bottleItemBase", ItemPrefab<BottleItemController>("BottleItem", "Untagged"),
            "_water", Sprite("Water", bottle), "_scoreManager", score, "_se_PutIn", Clip("_se_PutIn"));
        var bgm = new GameObject("BGM", typeof(AudioSource), typeof(AudioSource), typeof(AudioSource));
        Set(bgm.AddComponent<BGMManager>(), "_bgms", new[] { Clip("_bgms[0]"), Clip("_bgms[1]"), Clip("_bgms[2]") }, "_requireWaterLevels", new[] { 0f, 10f, 20f });
        Set(new GameObject("RandomItemDispencer").AddComponent<RandomItemDispencer>(), "_stageItemBase", ItemPrefab<ItemController>("Item", "Item"),
            "_stageInfo", stage, "_stageBottle", bottle);
        Escape("Result");
    }

    static void ResultScene()
    {
        MainCamera();
        var result = new GameObject("Result", typeof(AudioSource));
        Set(result.AddComponent<ResultController>(), "_scoreText", Text("ScoreText", ""), "_rankText", Text("RankText", ""), "_bonusText", Text("BonusText", ""),
            "_totalText", Text("TotalText", ""), "_queenImage", new GameObject("QueenImage", typeof(RectTransform), typeof(Image)).GetComponent<Image>(),
            "_images_queelResult", new[] { Art("_images_queelResult[Bad]"), Art("_images_queelResult[Ok]"), Art("_images_queelResult[Good]") },
            "_bgms_result", new[] { Clip("_bgms_result[Bad]"), Clip("_bgms_result[Ok]"), Clip("_bgms_result[Good]") });
        var tweet = new GameObject("TweetButton", typeof(RectTransform));
        var tweetManager = Set(tweet.AddComponent<TweetManager>(), "text", "I mixed my colour!", "linkUrl", "https://example.com/colour");
        tweet.AddComponent<Button>().onClick.AddListener(tweetManager.Tweet);
        SceneButton("TitleButton", "TitleScene");
        Escape("Title");
    }

    static void TestScene()
    {
        MainCamera();
        var bottle = new GameObject("InstantiateStar");
        Set(bottle.AddComponent<InstantiateStar>(), "_bottleItemBase", ItemPrefab<BottleItemController>("BottleItem", "Untagged"), "_itemInfoList", _items,
            "_water", Sprite("Water", bottle));
        new GameObject("testPelvitia").AddComponent<testPelvitia>();
    }

    static void SceneChangeTest()
    {
        MainCamera();
        Set(new GameObject("TestSceneChange").AddComponent<TestSceneChange>(), "_nextScene", "TitleScene");
    }
}
