// The game's scene as Unity's inspector would set it: the objects, their components and the public
// fields that the scripts use, built inactive and then woken. The art is missing: sprites are blank.
using System.IO;
using UnityEngine;

public static class Scene {
    /// <summary>
    /// Every object in the scene is made here and hung under its parent. An inactive child stays
    /// hidden, and its components do not wake even after the root is activated.
    /// </summary>
    static GameObject Node (string name, Transform parent, bool active = true) {
        GameObject go = new GameObject(name);
        go.transform.parent = parent;
        if (!active) go.SetActive(false);
        return go;
    }

    /// <summary>
    /// The default text is empty, so Program.Screen does not list the label until a script writes
    /// to it.
    /// </summary>
    static UILabel Label (string name, Transform parent, string text = "") {
        UILabel label = Node(name, parent).AddComponent<UILabel>();
        label.text = text;
        return label;
    }

    /// <summary>
    /// This adds a NumberLabel on top of a label. The default "{0:N0}" shows thousands separators
    /// with no decimals, and "{0:P0}" shows a fraction as a whole percentage.
    /// </summary>
    static NumberLabel Number (string name, Transform parent, string format = "{0:N0}") {
        NumberLabel number = Label(name, parent).gameObject.AddComponent<NumberLabel>();
        number.format = format;
        return number;
    }

    /// <summary>
    /// Program's "click" needs an enabled collider on the named object, so every button gets one
    /// with a 100 by 40 area and no depth. The caption, if any, is a label on the same object.
    /// </summary>
    static GameObject Button (string name, Transform parent, string text = null) {
        GameObject go = Node(name, parent);
        go.AddComponent<BoxCollider>().size = new Vector3(100, 40, 0);
        if (text != null) go.AddComponent<UILabel>().text = text;
        return go;
    }

    /// <summary>
    /// Each call adds a separate UIButtonActivate, so one button can show one object and hide
    /// another. For example, Play shows Setup and hides MainMenu. With state false the target is
    /// hidden.
    /// </summary>
    static void Show (GameObject button, GameObject target, bool state = true) {
        UIButtonActivate activate = button.AddComponent<UIButtonActivate>();
        activate.target = target;
        activate.state = state;
    }

    /// <summary>
    /// This wires a button to send functionName to the target object when clicked.
    /// </summary>
    static void Message (GameObject button, GameObject target, string functionName) {
        UIButtonMessage message = button.AddComponent<UIButtonMessage>();
        message.target = target;
        message.functionName = functionName;
    }

    /// <summary>A collider over the whole board, in front of it, so that a tap touches the panel.</summary>
    static GameObject Cover (GameObject panel) {
        // Placing the panel at z -2 puts it in front of the board at z 0 and the cursor at z -1,
        // so Program's tap picks the panel while it is shown.
        panel.transform.localPosition = new Vector3(0, 0, -2);
        // The 600 by 600 size matches the board: 8 cells of 75 units each way.
        panel.AddComponent<BoxCollider>().size = new Vector3(600, 600, 0);
        return panel;
    }

    /// <summary>
    /// The object is named after the component type, for example "GameCenter", so "send" and
    /// "click" can find it with GameObject.Find.
    /// </summary>
    static T Manager<T> (Transform parent) where T : Component {
        return Node(typeof(T).Name, parent).AddComponent<T>();
    }

    /// <summary>A fresh world with its save folder, the scene woken and its first frame run.</summary>
    public static void Build (string saveFolder) {
        // Host.Clear is called before anything else so that the objects below go into a fresh
        // world.
        Host.Clear();
        // The save folder becomes an absolute path, and the cache sits inside it. CreateDirectory
        // makes both folders if they are missing.
        Application.persistentDataPath = Path.GetFullPath(saveFolder);
        Application.temporaryCachePath = Path.Combine(Application.persistentDataPath, "cache");
        Directory.CreateDirectory(Application.temporaryCachePath);

        GameObject rootObject = new GameObject("UI Root");
        // The root stays inactive while components are added, so every public field below is set
        // before any Awake reads it, as with an inspector-built scene.
        rootObject.SetActive(false);
        Transform root = rootObject.transform;

        // Managers first: later Awakes read them.
        Transform managers = Node("Managers", root).transform;
        Security security = Manager<Security>(managers);
        security.secret = "k3y-0f-16-bytes!";
        security.prefsFile = "data";
        StorePluginIOS store = Manager<StorePluginIOS>(managers);
        store.products = new Product[] {
            new Product { identifier = "Coins", price = "$0.99", desc = "1,000 coins" },
            new Product { identifier = "Stars", price = "$1.99", desc = "10 magic stars" },
            new Product { identifier = "NoAds", price = "$2.99", desc = "No ads, double coins" } };
        // There is one flag per product, in the same order as products, and all start false.
        store.purchases = new bool[3];
        Manager<StoreManager>(managers);
        Manager<FlurryManager>(managers);
        AdsManager ads = Manager<AdsManager>(managers);
        // This matches the identifier of the third product above.
        ads.identifier = "NoAds";
        ads.autoShow = true;
        ChartBoostManager chartBoost = Manager<ChartBoostManager>(managers);
        chartBoost.multipleInterstitial = true;
        Manager<RevmobManager>(managers);
        Manager<FacebookManager>(managers);
        Manager<ShareManager>(managers);
        Manager<GameCenter>(managers).defaultLeaderboardId = "best_score";
        UserData userData = Manager<UserData>(managers);
        AM am = Manager<AM>(managers);
        // AM.Awake takes the first and second AudioSource on its object, so both must be added
        // before the root wakes.
        am.gameObject.AddComponent<AudioSource>();
        am.gameObject.AddComponent<AudioSource>();
        // The awards are listed by ascending startLevel.
        Manager<ExpModel>(managers).awards = new LevelAward[] {
            new LevelAward { startLevel = 1, name = "Private" },
            new LevelAward { startLevel = 5, name = "Corporal" },
            new LevelAward { startLevel = 10, name = "Sergeant" } };
        ItemsModel items = Manager<ItemsModel>(managers);
        // These three item descriptions also size itemManager.usedCounts and set the number of
        // item buttons in the game screen.
        items.itemDescs = new ItemDesc[] {
            new ItemDesc { id = "row", name = "Row", mode = BoardMode.DestroyRowMode, costs = new int[] { 100, 200, 400 }, capacity = 1 },
            new ItemDesc { id = "column", name = "Column", mode = BoardMode.DestroyColumnMode, costs = new int[] { 100, 200, 400 }, capacity = 1 },
            new ItemDesc { id = "bomb", name = "Bomb", mode = BoardMode.DestroyAreaMode, costs = new int[] { 150, 300, 600 }, capacity = 1 } };
        // The length of five sets how many Day checkboxes the reward panel gets below.
        items.rewards = new int[] { 100, 200, -1, 300, -2 };
        Manager<FlurryPluginIOS>(managers);
        Manager<AdsPluginIOS>(managers);
        Manager<ChartBoostPluginIOS>(managers);
        Manager<RevmobPluginIOS>(managers);
        Manager<SharePluginIOS>(managers).url = "http://localhost/app";

        // The HUD.
        HUD hud = Node("HUD", root).AddComponent<HUD>();
        hud.levelInfo = Node("LevelInfo", hud.transform);
        hud.levelLabel = Number("Level", hud.levelInfo.transform);
        hud.expLabel = Number("Exp", hud.levelInfo.transform, "{0:P0}");
        hud.expSlider = Node("ExpBar", hud.levelInfo.transform).AddComponent<UISlider>();
        hud.coinLabel = Number("Coins", hud.transform);
        hud.coinsButton = Button("CoinsButton", hud.transform);
        hud.starsLabel = Number("Stars", hud.transform);
        hud.starsDock = Node("StarsDock", hud.transform);
        hud.starsButton = Button("StarsButton", hud.transform);
        hud.starsButton.AddComponent<Animation>();
        BrushButton brush = hud.starsButton.AddComponent<BrushButton>();
        brush.mode = BoardMode.DestroyOneMode;
        brush.hud = hud;
        brush.checkbox = hud.starsButton.AddComponent<UICheckbox>();
        brush.checkbox.enabled = false;
        hud.popup = Node("Popup", hud.transform, false);
        hud.popup.AddComponent<Animation>();
        // The overlay sits inside the inactive popup and covers the board. Its collider takes taps
        // only while the popup is shown.
        Cover(Node("BrushOverlay", hud.popup.transform)).AddComponent<OneRem>();

        // The screens, each set up below.
        GameObject menu = Node("MainMenu", root);
        // The shop is a cover, so while it is open a tap lands on it rather than on the board.
        GameObject shop = Cover(Node("Shop", root, false));
        GameObject setup = Node("Setup", root, false);
        GameObject game = Node("Game", root, false);
        GameObject over = Node("GameOver", root, false);
        Show(hud.coinsButton, shop);
        // The items model keeps the shop object.
        items.shop = shop;

        // Main menu, with the reward panel and the high-score table.
        MainMenu mainMenu = menu.AddComponent<MainMenu>();
        mainMenu.rankLabel = Number("Rank", menu.transform);
        mainMenu.descLabel = Number("TopPercent", menu.transform, "{0:P0}");
        mainMenu.scoreLabel = Number("Best", menu.transform);
        mainMenu.infoNode = Node("Info", menu.transform).transform;
        mainMenu.awardLabel = Label("Award", mainMenu.infoNode);
        mainMenu.awardSprite = Node("AwardSprite", mainMenu.infoNode).AddComponent<UISprite>();
        mainMenu.topScore = Node("TopScore", menu.transform);
        GameObject menuKitty = Node("MenuKitty", menu.transform);
        menuKitty.AddComponent<UISprite>();
        menuKitty.AddComponent<Kitty>();
        GameObject play = Button("Play", menu.transform, "PLAY");
        play.AddComponent<PlayButton>();
        Show(play, setup);
        // Play shows Setup and also hides the menu.
        Show(play, menu, false);
        Show(Button("ShopButton", menu.transform, "SHOP"), shop);
        GameObject moreGames = Button("MoreGames", menu.transform, "MORE GAMES");
        // The More Games button sends ShowMoreGames to the object that carries the manager added
        // above.
        Message(moreGames, chartBoost.gameObject, "ShowMoreGames");
        // The More Games button is the only entry in secondShowObjects.
        mainMenu.secondShowObjects = new GameObject[] { moreGames };

        Reward reward = Node("Reward", menu.transform, false).AddComponent<Reward>();
        mainMenu.reward = reward.gameObject;
        // The checkbox and check-sprite arrays run parallel to items.rewards: Day1 through Day5,
        // each with a Check child.
        reward.checkboxes = new UICheckbox[items.rewards.Length];
        reward.checkSprites = new GameObject[items.rewards.Length];
        for (int i = 0; i < items.rewards.Length; i++) {
            reward.checkboxes[i] = Node("Day" + (i + 1), reward.transform).AddComponent<UICheckbox>();
            reward.checkSprites[i] = Node("Check", reward.checkboxes[i].transform);
        }
        // The OK button only hides the reward panel.
        Show(Button("RewardOK", reward.transform, "OK"), reward.gameObject, false);

        HighScore highScore = Node("HighScore", menu.transform, false).AddComponent<HighScore>();
        // Ten slots, Slot1 to Slot10, each holding No, Score and Level labels.
        highScore.scoreSlots = new Transform[10];
        for (int i = 0; i < 10; i++) {
            highScore.scoreSlots[i] = Node("Slot" + (i + 1), highScore.transform).transform;
            Label("No", highScore.scoreSlots[i]);
            Label("Score", highScore.scoreSlots[i]);
            Label("Level", highScore.scoreSlots[i]);
        }
        highScore.bubbleLabel = Label("Bubbles", highScore.transform);
        highScore.coinLabel = Label("HighScoreCoins", highScore.transform);
        // The label gets a RankLabel and no field refers to it.
        Label("MyRank", highScore.transform).gameObject.AddComponent<RankLabel>();
        Show(Button("HighScoreButton", menu.transform, "HIGH SCORE"), highScore.gameObject);
        Show(Button("HighScoreClose", highScore.transform, "CLOSE"), highScore.gameObject, false);

        // Shop.
        Shop shopPanel = shop.AddComponent<Shop>();
        string[] products = { "BuyCoins", "BuyStars", "RemoveAds" };
        // Index i follows the order of store.products, so RemoveAds at index 2 lines up with the
        // "NoAds" product.
        for (int i = 0; i < products.Length; i++) {
            ShopItemButton item = Button(products[i], shop.transform).AddComponent<ShopItemButton>();
            item.index = i;
            item.label = Label(products[i] + "Price", item.transform);
        }
        // Transform.Find looks at direct children by name, so this finds the RemoveAds button made
        // in the loop above.
        shopPanel.removeAdsButton = shop.transform.Find("RemoveAds").gameObject;
        Button("Restore", shop.transform, "RESTORE").AddComponent<RestoreButton>();
        // A DEBUG COINS button in the shop carries the DebugCoins component.
        Button("DebugCoins", shop.transform, "DEBUG COINS").AddComponent<DebugCoins>();
        Show(Button("ShopClose", shop.transform, "CLOSE"), shop, false);

        // Setup: item packs and Start.
        Setup setupPanel = setup.AddComponent<Setup>();
        setupPanel.game = game;
        setupPanel.costLabel = Label("Cost", setup.transform);
        setupPanel.coinLabel = Label("SetupCoins", setup.transform);
        // Two packs, each with three prices starting at 0. The second pack costs more at each
        // step: 200 against 100, and 500 against 300.
        setupPanel.buttons = new ItemPackButton[2];
        for (int i = 0; i < 2; i++) {
            GameObject go = Button("Pack" + (i + 1), setup.transform);
            go.AddComponent<Animation>();
            go.AddComponent<UICheckbox>();
            ItemPackButton pack = go.AddComponent<ItemPackButton>();
            pack.prices = i == 0 ? new int[] { 0, 100, 300 } : new int[] { 0, 200, 500 };
            pack.background = Node("Background", go.transform).AddComponent<UISprite>();
            pack.priceLabel = Label("PackPrice", go.transform);
            pack.op = Node("Op", go.transform);
            pack.descs = new GameObject[] { Label("Desc1", go.transform, "+1").gameObject, Label("Desc2", go.transform, "+2").gameObject };
            pack.crown = Node("Crown", go.transform);
            pack.target = Node("Target", go.transform);
            pack.source = Node("Source", go.transform).transform;
            pack.pos = Node("Pos", go.transform).transform;
            pack.checkSprite = Node("CheckSprite", go.transform).AddComponent<UISprite>();
            setupPanel.buttons[i] = pack;
        }
        // Start sends StartAction to the Setup object itself.
        Message(Button("Start", setup.transform, "START"), setup, "StartAction");
        setupPanel.askShopMenu = Node("AskShop", setup.transform, false);
        Label("AskShopText", setupPanel.askShopMenu.transform, "Not enough coins. Get more?");
        GameObject yes = Button("AskShopYes", setupPanel.askShopMenu.transform, "YES");
        Show(yes, shop);
        // YES opens the shop and closes the question, and NO only closes it.
        Show(yes, setupPanel.askShopMenu, false);
        Show(Button("AskShopNo", setupPanel.askShopMenu.transform, "NO"), setupPanel.askShopMenu, false);

        // Game: labels, board, cursor, items, pause and the revive panel.
        Game gameScreen = game.AddComponent<Game>();
        // The labels keep the names they are given, and Program.Screen prints them under these
        // paths.
        gameScreen.scoreLabel = Number("ScoreLabelWTF", game.transform);
        gameScreen.comboLabel = Number("Target", game.transform);
        gameScreen.levelLabel = Label("GameLevel", game.transform);
        gameScreen.progressSlider = Node("Progress", game.transform).AddComponent<UISlider>();
        gameScreen.kitty = Node("GameKitty", game.transform).AddComponent<UISprite>();
        gameScreen.clear = Label("Clear", game.transform, "CLEAR!").gameObject;
        gameScreen.clear.SetActive(false);
        gameScreen.gameOverPanel = over;

        GameObject boardObject = Node("Board", game.transform);
        // The board is shifted by -300 on x and y, and its collider is centred at (300, 300) and
        // 600 wide. Together these make board-local (0, 0) the bottom-left corner of cell 0,0
        // while the grid stays centred on the game screen. For example, the centre of cell 0,0 at
        // (37.5, 37.5) lands at (-262.5, -262.5) relative to the game screen.
        boardObject.transform.localPosition = new Vector3(-300, -300, 0);
        BoxCollider boardCollider = boardObject.AddComponent<BoxCollider>();
        boardCollider.center = new Vector3(300, 300, 0);
        boardCollider.size = new Vector3(600, 600, 0);
        Board board = gameScreen.board = boardObject.AddComponent<Board>();
        BoardController controller = boardObject.AddComponent<BoardController>();
        controller.board = board;
        // The cursor is a hidden child of the board, so ShowCursor's board-local placement moves
        // it with the board. Its collider lets Program's "click Cursor" reach it.
        controller.cursor = Node("Cursor", boardObject.transform, false).AddComponent<Cursor>();
        controller.cursor.gameObject.AddComponent<BoxCollider>();
        controller.cursor.sprite = Node("CursorSprite", controller.cursor.transform).AddComponent<UISlicedSprite>();

        ItemManager itemManager = Node("ItemManager", game.transform).AddComponent<ItemManager>();
        setupPanel.itemManager = itemManager;
        itemManager.ratio = 1;
        // There is one used count per item description.
        itemManager.usedCounts = new int[items.itemDescs.Length];
        itemManager.shop = shop;
        for (int i = 0; i < items.itemDescs.Length; i++) {
            GameObject go = Button("Item" + (i + 1), itemManager.transform);
            go.AddComponent<Animation>();
            ItemButton button = go.AddComponent<ItemButton>();
            // Button i takes its mode from itemDescs[i], so the order matches row, column, then
            // bomb.
            button.mode = items.itemDescs[i].mode;
            button.checkbox = go.AddComponent<UICheckbox>();
            button.checkbox.enabled = false;
            button.nameNode = Node("NameNode", go.transform);
            button.nameLabel = Label("Name", button.nameNode.transform);
            button.numLabel = Label("Num", go.transform);
            button.bgSprite = go.AddComponent<UISprite>();
            button.priceNode = Node("PriceNode", go.transform);
            button.priceLabel = Label("Price", button.priceNode.transform);
            button.soldOutNode = Label("SoldOut", go.transform, "SOLD OUT").gameObject;
            button.selected = Label("Selected", go.transform, "selected").gameObject;
            button.selected.SetActive(false);
            button.selectedBackground = Node("SelectedBackground", go.transform, false);
        }

        // The pause panel is also a cover, so it takes taps away from the board while open.
        GameObject pause = Cover(Node("PausePanel", game.transform, false));
        pause.AddComponent<Pause>();
        Show(Button("PauseButton", game.transform, "PAUSE"), pause);
        Show(Button("Continue", pause.transform, "CONTINUE"), pause, false);
        GameObject quit = Button("Quit", pause.transform, "MENU");
        Show(quit, pause, false);
        Show(quit, menu);
        // MENU closes the pause panel, shows the main menu and hides the game screen, all on one
        // click.
        Show(quit, game, false);

        gameScreen.revive = Node("Revive", game.transform, false);
        gameScreen.revive.AddComponent<Animation>();
        gameScreen.newheal = Node("NewHeal", gameScreen.revive.transform);
        gameScreen.saveNode = Node("SaveNode", gameScreen.revive.transform, false);
        GameObject counterObject = Node("ReviveCounter", gameScreen.saveNode.transform);
        gameScreen.reviveCountDown = counterObject.AddComponent<UIFilledSprite>();
        // The fill runs from 1 to 0 over 10 seconds, which is 200 frames at Program.frameTime, or
        // "wait 10". When it finishes it sends OnCountDone to the counter object, which carries
        // ReviveCounter.
        TweenFillSprite countDown = counterObject.AddComponent<TweenFillSprite>();
        countDown.from = 1;
        countDown.to = 0;
        countDown.duration = 10;
        countDown.eventReceiver = counterObject;
        countDown.callWhenFinished = "OnCountDone";
        ReviveCounter counter = counterObject.AddComponent<ReviveCounter>();
        counter.shop = shop;
        counter.priceLabel = Number("RevivePrice", gameScreen.saveNode.transform);
        // REVIVE sends Revive to the same counter object.
        Message(Button("ReviveButton", gameScreen.saveNode.transform, "REVIVE"), counterObject, "Revive");

        // Results panel, with the level-up panel.
        GameOver results = over.AddComponent<GameOver>();
        over.AddComponent<AudioSource>();
        results.game = gameScreen;
        results.menu = menu;
        results.userData = userData;
        results.finalScoreLabel = Number("FinalScore", over.transform);
        results.scoreLabel = Number("ResultScore", over.transform);
        results.bonusLabel = Label("ScoreBonus", over.transform);
        results.coinsLabel = Label("CoinBonus", over.transform);
        results.starsLabel = Label("ExpBonus", over.transform);
        results.expSlider = Node("ResultExpBar", over.transform).AddComponent<UISlider>();
        results.levelLabel = Label("ResultLevel", over.transform);
        results.percentLabel = Label("ResultPercent", over.transform);
        results.totalCoinsLabel = Number("TotalCoins", over.transform);
        results.doubleCoinsButton = Button("DoubleCoins", over.transform, "DOUBLE COINS");
        // Double Coins only opens the shop.
        Show(results.doubleCoinsButton, shop);
        results.highscore = Label("NewHighScore", over.transform, "NEW HIGH SCORE!").gameObject;
        results.highScoreLabel = Label("HighScoreLabel", over.transform, "BEST").gameObject;
        // One flying coin and one flying star, each in a single-element array.
        results.coins = new GameObject[] { Node("FlyingCoin", over.transform) };
        results.stars = new GameObject[] { Node("FlyingStar", over.transform) };
        results.coinSource = Node("CoinSource", over.transform).transform;
        results.starSource = Node("StarSource", over.transform).transform;
        // The flying coins head for the HUD coin label, and the stars for the HUD exp label.
        results.coinTarget = hud.coinLabel.transform;
        results.starTarget = hud.expLabel.transform;
        // BACK sends BackAction to the results panel itself.
        Message(Button("Back", over.transform, "BACK"), over, "BackAction");
        LevelUp levelUp = Node("LevelUp", over.transform, false).AddComponent<LevelUp>();
        results.levelUp = levelUp.gameObject;
        levelUp.levelLabel = Label("NewLevel", levelUp.transform);
        levelUp.scoreLabel = Label("NewBonus", levelUp.transform);
        levelUp.coinLabel = Label("NewCoins", levelUp.transform);
        Show(Button("LevelUpOK", levelUp.transform, "OK"), levelUp.gameObject, false);

        // Templates, standing for prefab assets: the settlement panel and the level-won effect.
        GameObject settle = new GameObject("SettlePanel");
        settle.SetActive(false);
        Settle settlement = settle.AddComponent<Settle>();
        settlement.child = Node("SettleChild", settle.transform);
        settlement.titleLabel = Number("SettleBonus", settlement.child.transform);
        settlement.minusLabel = Label("SettleMinus", settle.transform);
        settlement.sprite = settle.AddComponent<UISprite>();
        board.settlePrefab = settle;
        GameObject levelWin = new GameObject("LevelWin");
        levelWin.SetActive(false);
        levelWin.AddComponent<Animation>();
        // The game screen keeps the level-won template as a Transform.
        gameScreen.levelUpPrefab = levelWin.transform;

        // By now every field is set. Activating the root wakes the components on active objects,
        // and hidden screens wake only when they are first shown.
        rootObject.SetActive(true);
        // The first frame runs with zero elapsed time, before Program prints the first screen.
        Host.Frame(0);
    }
}
