// The host's part of the game: the scenes and prefabs with what the Unity editor would hold for
// the scripts, and the commands that play them. The screen is 540 x 960 pixels.
using System;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Game
{
    /// <summary>
    /// Prefabs built once by MakePrefabs inside Host.MakeAssets, so they are kept out of
    /// Host.objects, never woken and not destroyed by scene loads; each scene builder hands them to
    /// its scripts.
    /// </summary>
    public static GameObject MainBallPrefab, SpawnBallPrefab, GoldPrefab, TimePrefab;
    /// <summary>
    /// Field puts SpawnArea on this layer and both spawners get the mask 1 &lt;&lt; 8 = 256, so the
    /// area and the masks always agree.
    /// </summary>
    const int SpawnLayer = 8;

    /// <summary>Makes the prefabs, registers the scenes and loads "Start".</summary>
    public static void Boot()
    {
        // Set before the first scene is built and woken, so scripts in Start see this version.
        Application.version = "1.0";
        // Every object made during MakePrefabs, including the helper objects such as
        // DestroyParticle and AddGoldCanvas, is marked as an asset.
        Host.MakeAssets(MakePrefabs);
        // Scene names must match the names scripts pass to SceneManager.LoadScene, since Host.Load
        // looks the builder up in this dictionary.
        Host.scenes["Start"] = StartScene;
        Host.scenes["New"] = NewScene;
        Host.scenes["Main"] = MainScene;
        // Runs StartScene, then sends Awake to its active objects; Start and Update follow on the
        // first Host.Frame.
        SceneManager.LoadScene("Start");
    }

    static void MakePrefabs()
    {
        MainBallPrefab = new GameObject("MainBall", typeof(BallTrigger), typeof(IfDisappear), typeof(Rigidbody2D), typeof(Collider2D), typeof(SpriteRenderer)) { tag = "Player" };
        // A bare placeholder object; it has no components of its own.
        MainBallPrefab.GetComponent<BallTrigger>().destroyParticle = new GameObject("DestroyParticle");
        MainBallPrefab.GetComponent<SpriteRenderer>().sprite = Art<Sprite>("WhiteBall");
        SpawnBallPrefab = new GameObject("SpawnBall", typeof(SpawnBall), typeof(Rigidbody2D), typeof(Collider2D), typeof(SpriteRenderer)) { tag = "SpawnBall" };
        SpawnBallPrefab.GetComponent<SpawnBall>().Speed = 10;
        SpawnBallPrefab.GetComponent<SpriteRenderer>().sprite = Art<Sprite>("BlackBall");
        GoldPrefab = Pickup<GoldSpawn>("Gold");
        GoldSpawn gold = GoldPrefab.GetComponent<GoldSpawn>();
        gold.goldParticle = new GameObject("GoldParticle");
        gold.addGoldCanvas = new GameObject("AddGoldCanvas", typeof(RectTransform), typeof(Text));
        // Built from GoldSpawn.moneyGold at make time, so if that value were 5 the label would
        // read "+5".
        gold.addGoldCanvas.GetComponent<Text>().text = "+" + GoldSpawn.moneyGold;
        TimePrefab = Pickup<TimeSpawn>("Time");
        TimePrefab.GetComponent<TimeSpawn>().timeParticle = new GameObject("TimeZone", typeof(TimeZoneEffect), typeof(SpriteRenderer));
    }

    /// <summary>
    /// The trigger collider makes the contact command send OnTriggerEnter2D rather than
    /// OnCollisionEnter2D for a pickup, and the sprite is named after the object, e.g. "Gold".
    /// </summary>
    static GameObject Pickup<T>(string name)
    {
        var pickup = new GameObject(name, typeof(T), typeof(Collider2D), typeof(SpriteRenderer));
        pickup.GetComponent<Collider2D>().isTrigger = true;
        pickup.GetComponent<SpriteRenderer>().sprite = Art<Sprite>(name);
        return pickup;
    }

    static void StartScene()
    {
        MakeCamera();
        var menu = Add<PlayerPrefebController>("Menu");
        menu.MoneyText = Label("MoneyText");
        menu.MoneyText2 = Label("ShopMoneyText");
        menu.DeathTimeText = Label("DeathTimeText");
        menu.HighScoreInBigText = Label("BigBestText");
        menu.HighScoreInSmallText = Label("SmallBestText");
        menu.ShopIntro = Make("ShopIntro");
        // Zero scale leaves ShopIntro active, so Find can still reach it, while Show reports scale
        // (0, 0).
        menu.ShopIntro.transform.localScale = new Vector3(0, 0, 0);
        Add<Version>("Version").VersionText = Label("VersionText");
        var buttons = Add<BtnController>("BtnController");
        // This AudioSource gets no clip here; the click sound is held separately in btnClip.
        buttons.gameObject.AddComponent<AudioSource>();
        // Takes the prefab's Transform, not the GameObject.
        buttons.spawnBallPrefeb = SpawnBallPrefab.transform;
        buttons.btnClip = Art<AudioClip>("Click");
        buttons.HowToPlayPanel = Panel("HowToPlayPanel");
        buttons.MainBallShopPanel = Panel("MainBallShopPanel");
        buttons.SpawnBallShopPanel = Panel("SpawnBallShopPanel");
        // One NotEnoughText animator is shared by every item in both shop rows.
        var notEnough = Add<Animator>("NotEnoughText");
        // Items in the ball row get the main ball prefab and no spawn ball, and the other row the
        // reverse, so each ChangeImageController gets a single prefab to change; costs run 0, 100,
        // 300.
        Shop(buttons.MainBallShopPanel, MainBallPrefab, null, notEnough, ("WhiteBall", 0), ("RedBall", 100), ("GreenBall", 300));
        Shop(buttons.SpawnBallShopPanel, null, SpawnBallPrefab, notEnough, ("BlackBall", 0), ("BlueBall", 100), ("YellowBall", 300));
        var ads = Sound(Add<ADControll>("ADController"), "Coin");
        // Falls back to a fixed id when the variable is unset, so Advertisement.Initialize always
        // gets a non-empty id.
        ads.GameId = Environment.GetEnvironmentVariable("UNITY_ADS_GAME_ID") ?? "example-game";
        ads.addGoldBtn1 = Make("AddGoldBtn1");
        ads.addGoldBtn2 = Make("AddGoldBtn2");
    }

    /// <summary>A row of shop items in one toggle group, each item holding the parts ChangeImageController uses.</summary>
    static void Shop(GameObject panel, GameObject mainBall, GameObject spawnBall, Animator notEnough, params (string name, int cost)[] items)
    {
        // The row name comes from the panel name, e.g. "MainBallShopPanel" gives "MainBallRow" and
        // its scrollbar "MainBallRowScrollbar".
        var row = Make(panel.name.Replace("ShopPanel", "Row"), panel.transform, typeof(RectTransform), typeof(ToggleGroup), typeof(GridLayoutGroup), typeof(ToggleInCenter));
        row.GetComponent<GridLayoutGroup>().cellSize = new Vector2(150, 150);
        row.GetComponent<ToggleInCenter>().scrollBar = Add<Scrollbar>(row.name + "Scrollbar", panel.transform);
        foreach (var (name, cost) in items)
        {
            // Each item is named after its sprite, so the toggle command reaches it by that name,
            // e.g. "toggle RedBall".
            var item = Make(name, row.transform, typeof(Toggle), typeof(ChangeCost), typeof(AudioSource), typeof(ChangeImageController));
            var shop = item.GetComponent<ChangeImageController>();
            var toggle = item.GetComponent<Toggle>();
            item.GetComponent<ChangeCost>().Cost = cost;
            // Joining the group means switching this toggle on switches the others of the row off,
            // each of which calls its own ChangeMainBall(false).
            toggle.group = row.GetComponent<ToggleGroup>();
            toggle.targetGraphic = Add<Image>("Image", item.transform);
            toggle.targetGraphic.GetComponent<Image>().sprite = Art<Sprite>(name);
            // The listener receives the new isOn value, true for the chosen item and false for the
            // one switched off.
            toggle.onValueChanged.AddListener(shop.ChangeMainBall);
            shop.MainBall = mainBall;
            shop.SpawnBall = spawnBall;
            shop.anim = notEnough;
            shop.CostText = Label("Cost", item.transform);
            shop.BuyBtn = Make("Buy", item.transform);
            // Buy and Choose start inactive, so Find and press cannot reach them until a script
            // activates them.
            shop.BuyBtn.SetActive(false);
            shop.ChooseBtn = Make("Choose", item.transform);
            shop.ChooseBtn.SetActive(false);
            // A child named "ChooseBtn" holding an Image sits under Choose.
            Add<Image>("ChooseBtn", shop.ChooseBtn.transform);
            shop.Lock = Make("Lock", item.transform);
            shop.isonClip = Art<AudioClip>("Select");
            shop.BuyClip = Art<AudioClip>("Buy");
            shop.ChooseClip = Art<AudioClip>("Choose");
            shop.notEnoughMoneyClip = Art<AudioClip>("NotEnoughMoney");
        }
    }

    static void NewScene()
    {
        // Field builds the shared camera, walls and spawn area and returns the GameController for
        // the scene-specific labels.
        GameController game = Field();
        game.FeelText = Label("FeelText");
        var endPanel = Panel("EndNewPanel");
        game.GoldText = Label("GoldText", endPanel.transform);
        // This BtnController gets none of the fields set in StartScene, only its place under the
        // end panel.
        Add<BtnController>("BtnController", endPanel.transform);
        var spawner = Add<SpawnControllerInNew>("SpawnController");
        spawner.spawnBall = SpawnBallPrefab;
        // Mask 1 << 8 = 256 matches the layer given to SpawnArea in Field.
        spawner.spawnLayer = 1 << SpawnLayer;
        // Each spawner gets its own MissHint animator.
        spawner.anim = MissHint();
    }

    static void MainScene()
    {
        // Main keeps no reference to its GameController; only the spawner and score objects are
        // wired further.
        Field();
        var spawner = Add<SpawnController>("SpawnController");
        spawner.spawnBall = SpawnBallPrefab;
        spawner.spawnLayer = 1 << SpawnLayer;
        spawner.anim = MissHint();
        spawner.SpawnCountText = Label("SpawnCountText");
        // Sound attaches an AudioSource with the NewBest clip to the ScoreController object.
        var score = Sound(Add<ScoreController>("ScoreController"), "NewBest");
        score.TimeText = Label("TimeText");
        score.CountText = Label("CountText");
        var panel = Panel("GameOverPanel");
        score.ScoreText = Label("ScoreText", panel.transform);
        score.BestScoreText = Label("BestScoreText", panel.transform);
        score.GoldText = Label("GoldText", panel.transform);
        score.Star = Make("Star", panel.transform);
        // Star and Medal start inactive, left for the score script to show.
        score.Star.SetActive(false);
        score.Medel = Make("Medal", panel.transform);
        score.Medel.SetActive(false);
        // The coin icon is 40 x 40 and shares the GoldText label with ScoreController.
        var coin = Make("CoinIcon", panel.transform, typeof(RectTransform), typeof(GoldPosition));
        coin.GetComponent<RectTransform>().sizeDelta = new Vector2(40, 40);
        coin.GetComponent<GoldPosition>().GoldText = score.GoldText;
        Add<BtnController>("BtnController", panel.transform);
    }

    /// <summary>What the tutorial and a round share: camera, walls, BasePos and the spawn area over the lower part of the screen.</summary>
    static GameController Field()
    {
        MakeCamera();
        var game = Add<GameController>("GameController");
        game.leftBorder = Make("Left", null, typeof(Collider2D));
        game.rightBorder = Make("Right", null, typeof(Collider2D));
        game.topBorder = Make("Top", null, typeof(Collider2D));
        game.bottomBorder = Make("Bottom", null, typeof(Collider2D));
        // Only the bottom wall is a trigger, so contact with it sends OnTriggerEnter2D, which
        // reaches PlayGameOver.
        game.bottomBorder.GetComponent<Collider2D>().isTrigger = true;
        Sound(game.bottomBorder.AddComponent<PlayGameOver>(), "GameOver");
        game.goldPrefeb = GoldPrefab;
        game.timePrefeb = TimePrefab;
        game.MainBall = MainBallPrefab;
        // The camera shows y from -5 to 5, so BasePos at -4.5 sits half a unit above the bottom
        // edge.
        Make("BasePos").transform.position = new Vector3(0, -4.5f, 0);
        // A 3D BoxCollider, because taps are tested with Physics.Raycast, which looks only at
        // BoxCollider.
        var area = Make("SpawnArea", null, typeof(BoxCollider));
        area.layer = SpawnLayer;
        area.transform.position = new Vector3(0, -3, 0);
        // Half width is 5 * 540 / 960 = 2.8125, so x spans the whole screen and y runs from -5 to
        // -1; a tap at pixel (270, 96) maps to world (0, -4), inside the area.
        area.GetComponent<BoxCollider>().size = new Vector3(5.625f, 4, 1);
        return game;
    }

    static Animator MissHint()
    {
        var anim = Add<Animator>("MissHint");
        // Declares a single parameter, named Miss.
        anim.parameters = new[] { new AnimatorControllerParameter { name = "Miss" } };
        return anim;
    }

    /// <summary>
    /// At z -10 a screen ray runs along +z and meets SpawnArea's front face at z -0.5, at distance
    /// t = 9.5.
    /// </summary>
    static void MakeCamera() => Add<Camera>("Main Camera").transform.position = new Vector3(0, 0, -10);

    /// <summary>
    /// The types go to the GameObject constructor, and a null parent leaves the object at the root.
    /// </summary>
    static GameObject Make(string name, Transform parent = null, params Type[] types)
    {
        var g = new GameObject(name, types);
        g.transform.parent = parent;
        return g;
    }

    /// <summary>
    /// Makes a plain object and adds T to it; the new component is woken only if no scene is being
    /// built.
    /// </summary>
    static T Add<T>(string name, Transform parent = null) where T : Component => Make(name, parent).AddComponent<T>();

    /// <summary>
    /// Every label gets a 140 x 50 RectTransform in place of a Transform.
    /// </summary>
    static Text Label(string name, Transform parent = null)
    {
        var label = Make(name, parent, typeof(RectTransform), typeof(Text));
        label.GetComponent<RectTransform>().sizeDelta = new Vector2(140, 50);
        return label.GetComponent<Text>();
    }

    /// <summary>
    /// Panels start at zero scale with PanelSpread on them, still active so their children remain
    /// findable.
    /// </summary>
    static GameObject Panel(string name)
    {
        var panel = Make(name);
        panel.AddComponent<PanelSpread>();
        panel.transform.localScale = new Vector3(0, 0, 0);
        return panel;
    }

    /// <summary>
    /// Returns the script itself so a call can be chained onto Add.
    /// </summary>
    static T Sound<T>(T script, string clip) where T : Component
    {
        script.gameObject.AddComponent<AudioSource>().clip = Art<AudioClip>(clip);
        return script;
    }

    /// <summary>Placeholder art: a blank sprite or clip with a name.</summary>
    static T Art<T>(string name) where T : UnityEngine.Object, new() => new T { name = name };

    /// <summary>Runs one command; all but frames and show send their input, then run one frame.</summary>
    public static string Run(string line)
    {
        // Blank entries are removed, so a line of spaces gives no words and the null case returns
        // "".
        string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        try
        {
            switch (w.FirstOrDefault())
            {
                case null: return "";
                case "show": return Show();
                case "frames":
                    // A count of zero or less runs no frame; a missing or non-numeric count throws
                    // and is reported by the catch.
                    for (int i = int.Parse(w[1]); i > 0; i--) Host.Frame();
                    return "";
                case "tap":
                    Input.mousePosition = Point(w);
                    // mouseDown is set for a single frame, since Host.Frame clears it, and
                    // likewise the touches.
                    Input.mouseDown = true;
                    break;
                case "touch":
                    Input.touches = new[] { new Touch { position = Point(w), phase = TouchPhase.Began } };
                    break;
                case "press": Press(Find(w[1]), w[2]); break;
                // Only switches on; setting an item that is already on changes nothing and calls
                // no listener.
                case "toggle": Find(w[1]).GetComponent<Toggle>().isOn = true; break;
                case "contact": Contact(Find(w[1]), Find(w[2])); break;
                case "offscreen": Find(w[1]).SendMessage("OnBecameInvisible"); break;
                // An unknown command runs no frame.
                default: return "unknown command: " + w[0] + "\n";
            }
            // The input is set before the frame so Update in that frame sees it.
            Host.Frame();
            return "";
        }
        catch (Exception e)
        {
            // Press calls through reflection, which wraps a script's exception, so the inner
            // message is shown; errors inside Host.Frame are caught by Host.Send and logged
            // instead.
            return (e.InnerException ?? e).Message + "\n";
        }
    }

    static Vector2 Point(string[] w) => new Vector2(float.Parse(w[1]), float.Parse(w[2]));

    /// <summary>
    /// Only active objects are found, the first in Host.objects order when names repeat.
    /// </summary>
    static GameObject Find(string name) => GameObject.Find(name) ?? throw new ArgumentException("no active object named " + name);

    static void Press(GameObject button, string method)
    {
        // The first script in component order with a public parameterless method of that name is
        // called, once, with no frame of its own; Run then runs one frame.
        foreach (MonoBehaviour script in button.components.OfType<MonoBehaviour>())
            if (script.GetType().GetMethod(method, Type.EmptyTypes) is MethodInfo call)
            {
                call.Invoke(script, null);
                return;
            }
        throw new ArgumentException(button.name + " has no script with a public method " + method);
    }

    /// <summary>OnTriggerEnter2D to both where either collider is a trigger, else OnCollisionEnter2D to both.</summary>
    static void Contact(GameObject a, GameObject b)
    {
        // Both objects need a Collider2D; otherwise the exception's message is what Run returns.
        bool trigger = a.GetComponent<Collider2D>().isTrigger || b.GetComponent<Collider2D>().isTrigger;
        foreach (var (self, other) in new[] { (a, b), (b, a) })
        {
            // a gets its message before b.
            if (trigger) self.SendMessage("OnTriggerEnter2D", other.GetComponent<Collider2D>());
            else self.SendMessage("OnCollisionEnter2D", new Collision2D { gameObject = other });
        }
    }

    static string Show()
    {
        var text = new StringBuilder("scene " + SceneManager.GetActiveScene().name + "\n");
        // Only roots are walked here; children follow through recursion, and prefabs are not in
        // Host.objects so they never appear.
        foreach (GameObject g in Host.objects.Where(g => g.transform.parent == null)) Show(text, g, 0);
        return text.ToString();
    }

    static void Show(StringBuilder text, GameObject g, int depth)
    {
        Transform t = g.transform;
        // Two spaces of indent per depth, and position and scale are shown in 2D.
        text.Append(' ', depth * 2).Append(g.name).Append(g.activeSelf ? "" : " inactive")
            .Append($" at {(Vector2)t.position} scale {(Vector2)t.localScale}");
        // C# % keeps the sign, so 370 prints " turned 10" and -90 prints " turned -90".
        if (t.eulerAngles.z % 360 != 0) text.Append($" turned {t.eulerAngles.z % 360:0}");
        if (t is RectTransform r && (r.anchoredPosition.x != 0 || r.anchoredPosition.y != 0)) text.Append($" anchored {r.anchoredPosition}");
        // One entry per component in component order; components not listed add nothing.
        foreach (Component c in g.components)
            text.Append(c switch
            {
                Text x => $" text \"{x.text}\"",
                Image x => $" color {x.color}" + (x.sprite ? " sprite " + x.sprite.name : ""),
                SpriteRenderer x => " sprite " + (x.sprite ? x.sprite.name : "none"),
                Rigidbody2D x => $" velocity {x.velocity} drag {x.drag} gravity {x.gravityScale}",
                Toggle x => x.isOn ? " on" : "",
                _ => ""
            });
        text.AppendLine();
        // Children are printed in the order they were parented.
        for (int i = 0; i < t.GetChildCount(); i++) Show(text, t.GetChild(i).gameObject, depth + 1);
    }
}
