// The host's part: each scene that the scripts load, built in code with the objects, names and
// public fields that the scripts look up. Sprites are blank placeholders.
using UnityEngine;
using UnityEngine.UI;

static class Scenes
{
    /// <summary>
    /// Each case creates fresh objects for the scene being loaded, and the names matter because
    /// scripts and commands look objects up by name or path. Settings, Instructions and
    /// AboutTheGame fall to the default branch, which gives only a Menu button (plus a Version
    /// object for AboutTheGame).
    /// </summary>
    public static void Build(string name)
    {
        switch (name)
        {
            case "Menu":
                Window();
                MainMenu menu = Add<MainMenu>("MainMenu");
                menu.TextMoney = Label("TextMoney");
                menu.TextRecord = Label("TextRecord");
                // Each button's object name and its goApplications action are the same string, so
                // "click Shop" both finds the button and names where it leads.
                foreach (string action in new[] { "Continue", "NewGame", "Improvements", "Settings", "Shop", "Instructions", "AboutTheGame", "Exit" })
                {
                    Button<goApplications>(action).action = action;
                }
                Add<BannerResult>("Banner");
                Add<AdsInitializer>("Ads");
                break;
            case "Game":
                Game();
                break;
            case "Result":
                Window();
                result r = Add<result>("Result");
                r.TextTime = Label("TextTime");
                r.TextLvl = Label("TextLvl");
                r.TextMoney = Label("TextMoney");
                r.NewRecord = Label("NewRecord");
                r.NewRecord.GetComponent<Text>().text = "NewRecord";
                // The record label gets its text and then starts hidden.
                r.NewRecord.SetActive(false);
                Button<goApplications>("Menu").action = "Menu";
                Button<goApplications>("NewGame").action = "NewGame";
                Add<Adsshop>("Ads");
                Add<BannerResult>("Banner");
                break;
            case "Shop":
                Shop();
                break;
            case "Improvements":
                Improvements();
                break;
            default:
                Button<goApplications>("Menu").action = "Menu";
                if (name == "AboutTheGame")
                {
                    Add<VersionScreen>("Version");
                }
                break;
        }
    }

    static void Game()
    {
        Window();
        Obj("screen").transform.position = new Vector3(2.8125f, -5, 0);
        GameController game = Add<GameController>("GameManager");
        // SaveBonusB sits on the GameManager object beside GameController and later receives the
        // same BonusB array.
        SaveBonusB saveBonus = game.gameObject.AddComponent<SaveBonusB>();
        ball ball = Add<ball>("ball");
        // ball.Start fetches this Rigidbody2D and Update reads its velocity every frame, so it
        // must exist before the first frame.
        ball.gameObject.AddComponent<Rigidbody2D>();
        // Both markers start hidden. ball.Update shows MaxLight while power-up 1 runs and Stop
        // while power-up 5 runs.
        ball.MaxLight = Obj("MaxLight");
        ball.MaxLight.SetActive(false);
        ball.Stop = Obj("Stop");
        ball.Stop.SetActive(false);
        Label("TextHp");
        Label("TextLvl");
        Add<ParticleSystem>("StartTrack");
        Add<ParticleSystem>("BallStart");
        pause pauseButton = Add<pause>("Pause");
        pauseButton.action = "pause";
        pauseButton.game = game.gameObject;
        game.PauseGames = Obj("PauseGames");
        // These buttons are children of PauseGames. While PauseGames is hidden they are inactive
        // in the hierarchy, so Find (and with it "click Continue") can't reach them.
        foreach (string action in new[] { "Continue", "End the game", "Menu" })
        {
            pause p = Add<pause>(action, game.PauseGames);
            p.action = action;
            p.game = game.gameObject;
        }
        game.PauseGames.SetActive(false);
        GameObject bonuses = Obj("Bonuses");
        game.BonusB = new GameObject[6];
        // The six power-up buttons are named "0" to "5" because bonusB parses its object name as
        // the power-up index, both for ball.Bonus and for the saved cooldowns. The names must stay
        // digits.
        for (int i = 0; i < 6; i++)
        {
            game.BonusB[i] = Add<bonusB>(i + "", bonuses).gameObject;
        }
        saveBonus.Bonus = game.BonusB;
        game.hps = Prefab<HealthPickup>("hp").gameObject;
        game.walls = Prefab<DrawnWall>("wall").gameObject;
        objects obstacle = Prefab<objects>("object");
        obstacle.gameObject.AddComponent<SpriteRenderer>();
        // Seven sprites for the seven obstacle shapes obj0 to obj6, each shape prefab hidden.
        obstacle.sprite = Sprites(7);
        obstacle.objs = new GameObject[7];
        for (int i = 0; i < 7; i++)
        {
            obstacle.objs[i] = Prefab<Transform>("obj" + i).gameObject;
            obstacle.objs[i].SetActive(false);
        }
        obstacle.ScMin = 0.6f;
        obstacle.ScMax = 1.2f;
        game.objs = obstacle.gameObject;
        game.starts = Prefab<Transform>("start").gameObject;
        bonus pickup = Prefab<bonus>("Bonus");
        pickup.gameObject.AddComponent<SpriteRenderer>();
        // Six sprites, one per kind, since bonus.NewBonus picks a kind from 0 to 5 and indexes
        // this array with it.
        pickup.sprite = Sprites(6);
        game.bonuses = pickup.gameObject;
        Add<BannerResult>("Banner");
    }

    static void Shop()
    {
        Window();
        ShopMenu shop = Add<ShopMenu>("ShopManager");
        Label("Money");
        Label("TextBonus");
        Label("To");
        Add<More>("More");
        Add<Less>("Less");
        Add<improv>("Improvements");
        Button<Text>("Buy money");
        Button<ShopBuyButton>("Buy").gameObject.AddComponent<Text>();
        GameObject bonuses = Obj("Bonuses");
        // The shop lists five power-ups. shop.Light and shop.Size are filled here but not created,
        // so ShopMenu must already hold arrays of at least five.
        for (int i = 0; i < 5; i++)
        {
            GameObject bonus = Add<BonusClick>(i + "", bonuses).gameObject;
            shop.Light[i] = Obj("Light", bonus);
            shop.Light[i].SetActive(false);
            shop.Size[i] = Label("Size", bonus);
        }
        shop.Sure = Obj("Sure");
        // Yes and No are children of Sure, so hiding Sure hides the whole confirmation.
        Add<YesSure>("Yes", shop.Sure);
        Add<NoSure>("No", shop.Sure);
        shop.Sure.SetActive(false);
        Add<ReturnButton>("Return");
        Add<BannerResult>("Banner");
    }

    static void Improvements()
    {
        Window();
        improvements imp = Add<improvements>("ImprovementsManager");
        Label("Money");
        Label("TextBonus");
        Button<Text>("Buy money");
        Button<BuyImp>("Buy").gameObject.AddComponent<Text>();
        GameObject bonuses = Obj("Bonuses");
        // Unlike the shop's, these arrays are created here: six power-ups, plus three upgradeable
        // items under Improv.
        imp.Light = new GameObject[6];
        for (int i = 0; i < 6; i++)
        {
            imp.Light[i] = Obj("Light", Add<BonusClickImp>(i + "", bonuses).gameObject);
            imp.Light[i].SetActive(false);
        }
        GameObject improv = Obj("Improv");
        imp.Improv = new GameObject[3];
        imp.ImprovOval = new GameObject[3];
        imp.LightImp = new GameObject[3];
        imp.Size = new GameObject[3];
        for (int i = 0; i < 3; i++)
        {
            imp.Improv[i] = Add<impbonus>(i + "", improv).gameObject;
            imp.Improv[i].AddComponent<Image>();
            // Each item thus has the paths Improv/i/Oval, Improv/i/Light and Improv/i/Size; the
            // tests read the last.
            imp.ImprovOval[i] = Add<Image>("Oval", imp.Improv[i]).gameObject;
            imp.LightImp[i] = Add<Light>("Light", imp.Improv[i]).gameObject;
            imp.LightImp[i].SetActive(false);
            imp.Size[i] = Label("Size", imp.Improv[i]);
        }
        imp.spec = Sprites(7);
        imp.spec5 = Sprites(3);
        imp.Sure = Obj("Sure");
        Add<YesImp>("Yes", imp.Sure);
        Add<CancelImprovementButton>("No", imp.Sure);
        imp.Sure.SetActive(false);
        Add<ReturnButton>("Return");
        Add<BannerResult>("Banner");
    }

    /// <summary>
    /// The GameObject constructor already adds the object to the scene. A null parent keeps it at
    /// the root, where Path is just its name.
    /// </summary>
    static GameObject Obj(string name, GameObject parent = null)
    {
        GameObject go = new GameObject(name);
        go.transform.parent = parent == null ? null : parent.transform;
        return go;
    }

    static T Add<T>(string name, GameObject parent = null) where T : Component, new()
    {
        return Obj(name, parent).AddComponent<T>();
    }

    static GameObject Label(string name, GameObject parent = null)
    {
        return Add<Text>(name, parent).gameObject;
    }

    /// <summary>
    /// The Button is always added before T, and the object always sits at the root.
    /// </summary>
    static T Button<T>(string name) where T : Component, new()
    {
        GameObject go = Obj(name);
        go.AddComponent<Button>();
        return go.AddComponent<T>();
    }

    static void Window()
    {
        Add<RectTransform>("window");
    }

    // A prefab is kept out of the scene: Find doesn't see it and nothing runs on it.
    static T Prefab<T>(string name) where T : Component, new()
    {
        GameObject go = Obj(name);
        Engine.Scene.Remove(go);
        go.AddComponent<Rigidbody2D>();
        // GetComponent is tried first so that Prefab<Transform>("start") returns the object's own
        // Transform rather than adding a second one.
        return go.GetComponent<T>() ?? go.AddComponent<T>();
    }

    static Sprite[] Sprites(int count)
    {
        // Each slot gets its own new Sprite, so no entry is null.
        Sprite[] sprites = new Sprite[count];
        for (int i = 0; i < count; i++)
        {
            sprites[i] = new Sprite();
        }
        return sprites;
    }
}
