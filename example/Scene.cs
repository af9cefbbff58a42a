// The host's part of the scene: builds the objects the scripts find or bind, with the names and
// paths they look up, sets their public fields and wires the buttons the scene wires to public
// methods. Only the splash screen and the managers start active.
using System;
using System.Linq;
using UnityEngine;

public static class Scene
{
    /// <summary>
    /// Inactive root that holds the templates the screens clone at run time, such as StageButton
    /// and LevelButton; it lies outside UI Root/Camera, so Show never walks it.
    /// </summary>
    private static GameObject prefabs;

    public static GameObject Node(GameObject parent, string name)
    {
        var go = new GameObject(name);
        // A null parent leaves the new object at the scene root.
        if (parent != null) go.transform.parent = parent.transform;
        return go;
    }

    private static T Add<T>(GameObject parent, string name) where T : Component
    {
        // Creates a child with the given name and returns the one component added to it, not the
        // GameObject.
        return Node(parent, name).AddComponent<T>();
    }

    /// <summary>A label with the font component that fits it (MyLabel_Font_Title, _Message, ...).</summary>
    private static UILabel Label(GameObject parent, string name, string text, Type font)
    {
        UILabel label = Add<UILabel>(parent, name);
        label.text = text;
        // The font is a component type added by Type, so any of the MyLabel_Font_ classes fits;
        // null adds none.
        if (font != null) label.gameObject.AddComponent(font);
        return label;
    }

    /// <summary>
    /// These helpers fix the node name to Title or Message and the font to the matching component;
    /// only the text varies.
    /// </summary>
    private static UILabel Title(GameObject parent, string text) { return Label(parent, "Title", text, typeof(MyLabel_Font_Title)); }
    private static UILabel Message(GameObject parent, string text) { return Label(parent, "Message", text, typeof(MyLabel_Font_Message)); }

    private static GameObject Button(GameObject parent, string name, string text)
    {
        GameObject button = Node(parent, name);
        // A button gets a UIButton and a UISprite but no click handler, so Program.Show and
        // FindClickable ignore it until a script or the overload below sets onClick.
        button.AddComponent<UIButton>();
        button.AddComponent<UISprite>();
        // With null text no Label child is made, and the caller adds its own children, as
        // StageButton and the level and ad templates do.
        if (text != null) Label(button, "Label", text, typeof(MyLabel_Font_Other));
        return button;
    }

    private static GameObject Button(GameObject parent, string name, string text, Action onClick)
    {
        GameObject button = Button(parent, name, text);
        // The Action is wrapped in a delegate that drops the clicked GameObject, so any
        // parameterless method can serve as the handler.
        UIEventListener.Get(button).onClick = delegate { onClick(); };
        return button;
    }

    private static GameObject Sprite(GameObject parent, string name, bool enabled)
    {
        GameObject go = Node(parent, name);
        // A disabled sprite stays in the tree, but Show does not list it; the solved marks and
        // hint icons start this way.
        go.AddComponent<UISprite>().enabled = enabled;
        return go;
    }

    private static GameObject Marker(GameObject parent, string name, float x, float y)
    {
        GameObject go = Node(parent, name);
        // Markers carry no component; only their local position matters, and Show prints nothing
        // for them.
        go.transform.localPosition = new Vector3(x, y, 0);
        return go;
    }

    private static GameObject Screen(GameObject camera, string name)
    {
        GameObject screen = Node(camera, name);
        // Screens hang from Camera and start inactive, so Show treats each as one screen only once
        // something shows it.
        screen.SetActive(false);
        return screen;
    }

    /// <summary>A "Scrollview" with its scroll bar and a "Grid" inside.</summary>
    private static GameObject ScrollGrid(GameObject screen)
    {
        GameObject scrollview = Node(screen, "Scrollview");
        // The scroll bar sits on Scrollview itself, and the grid is its child named Grid. This
        // matches the /Scrollview and /Scrollview/Grid paths that the choose-level and
        // choose-stage managers look up.
        scrollview.AddComponent<UIScrollBar>();
        return Add<UIGrid>(scrollview, "Grid").gameObject;
    }

    private static GameObject Prefab(string name)
    {
        return Node(prefabs, name);
    }

    /// <summary>A button with a name label, a progress bar with its text and a solved mark, for MyStageButtonManager.</summary>
    private static GameObject StageButton(GameObject parent, string name)
    {
        // With null text there is no Label child, so the printed button text comes only from its
        // Name and ProgressText labels once they are filled in, plus the Solved sprite when it is
        // enabled.
        GameObject button = Button(parent, name, null);
        Label(button, "Name", string.Empty, typeof(MyLabel_Font_Other));
        Add<UISlider>(button, "ProgressBar");
        MyStageButtonManager manager = button.AddComponent<MyStageButtonManager>();
        manager.progressBarText = Label(button, "ProgressText", string.Empty, typeof(MyLabel_Font_Message_Only_Latin));
        manager.checkLockImage = Sprite(button, "Solved", false).GetComponent<UISprite>();
        return button;
    }

    /// <summary>Builds the whole scene; the engine then calls MyGameManager.Start on "GameManager".</summary>
    public static void Build()
    {
        // Every root starts inactive so that, in Unity, the scripts added below get no Awake or
        // OnEnable until all their public fields are set; the SetActive calls at the end wake
        // them.
        prefabs = new GameObject("Prefabs");
        prefabs.SetActive(false);
        var uiRoot = new GameObject("UI Root");
        uiRoot.SetActive(false);
        GameObject camera = Node(uiRoot, "Camera");
        var gameManager = new GameObject("GameManager");
        gameManager.SetActive(false);
        var soundManager = new GameObject("SoundManager");
        soundManager.SetActive(false);
        var managers = new GameObject("Managers");
        managers.SetActive(false);

        // Sounds
        MySoundManager sound = soundManager.AddComponent<MySoundManager>();
        // Each public AudioClip field of the sound manager gets its own clip named after the
        // field, so none is left null.
        foreach (var field in typeof(MySoundManager).GetFields().Where(f => f.FieldType == typeof(AudioClip)))
            field.SetValue(sound, new AudioClip { name = field.Name });

        // Top bar
        GameObject topBar = Screen(camera, "TopBar");
        MyTopBarManager topBarManager = topBar.AddComponent<MyTopBarManager>();
        topBarManager.BackButton = Button(topBar, "BackButton", "<");
        // These three top-bar labels are shared: each screen's manager rewrites them when it is
        // enabled, as RefreshTopBarText does in the choose-level and choose-stage screens.
        UILabel categoryLabel = Label(topBar, "CategoryLabel", string.Empty, typeof(MyLabel_Font_Title));
        UILabel levelLabel = Label(topBar, "LevelLabel", string.Empty, typeof(MyLabel_Font_Other));
        topBarManager.CoinShopButton = Button(topBar, "CoinShopButton", null);
        // The coin label is a child of the coin shop button, which has no text of its own.
        UILabel coinLabel = Label(topBarManager.CoinShopButton, "CoinLabel", string.Empty, typeof(MyLabel_Font_Message_Only_Latin));

        // Ad, video, Facebook and Tapjoy managers
        GameObject adNetworkSelect = Node(managers, "AdNetworkSelectManager");
        MyAdNetworkSelectManager adNetworkSelectManager = adNetworkSelect.AddComponent<MyAdNetworkSelectManager>();
        MyAdmobManager admob = Add<MyAdmobManager>(managers, "AdmobManager");
        MyInmobiManager inmobi = Add<MyInmobiManager>(managers, "InmobiManager");
        MyFlurryManager flurry = Add<MyFlurryManager>(managers, "FlurryManager");
        MyTapjoyManager tapjoy = Add<MyTapjoyManager>(managers, "TapjoyManager");
        MyVideoAdManager video = Add<MyVideoAdManager>(managers, "VideoAdManager");
        MyAdColonyManager adColony = Add<MyAdColonyManager>(managers, "AdColonyManager");
        MyVungleManager vungle = Add<MyVungleManager>(managers, "VungleManager");
        MyFacebookManager facebook = Add<MyFacebookManager>(managers, "FacebookManager");
        // The banner back sprite hangs from UI Root rather than Camera, so Show never lists it.
        adNetworkSelectManager.AdmobBannerBack = Sprite(uiRoot, "AdmobBannerBack", true);
        // The select manager receives the GameObjects of four managers, not their components.
        adNetworkSelectManager.AdmobManager = admob.gameObject;
        adNetworkSelectManager.InmobiManager = inmobi.gameObject;
        adNetworkSelectManager.FlurryManager = flurry.gameObject;
        adNetworkSelectManager.TapjoyManager = tapjoy.gameObject;
        // From here the managers are cross-linked. Several receive the select manager's object,
        // the video manager or the shared top-bar coin label, and the video manager receives four
        // of the others in turn.
        inmobi.AdNetworkSelectManager = adNetworkSelect;
        flurry.AdNetworkSelectManager = adNetworkSelect;
        flurry.VideoAdManager = video;
        tapjoy.TopBarCoinLabel = coinLabel;
        tapjoy.VideoAdManager = video;
        tapjoy.AdNetworkSelectManager = adNetworkSelect;
        video.TopBarCoinLabel = coinLabel;
        video.VungleManager = vungle;
        video.FlurryManager = flurry;
        video.AdColonyManager = adColony;
        video.TapjoyManager = tapjoy;
        adColony.VideoAdManager = video;
        vungle.VideoAdManager = video;
        facebook.TopBarCoinLabel = coinLabel;

        // Screens and dialog boxes
        MyScreensLoader loader = gameManager.AddComponent<MyGameManager>().GetComponent<MyScreensLoader>();
        loader.AdNetworkSelectManager = adNetworkSelectManager;
        // The loader gets a field for each screen and dialog box as it is built below.
        loader.TopBar = topBar;

        // Built with Node rather than Screen, the splash screen stays active from the start.
        loader.SplashScreen = Node(camera, "SplashScreen");
        Title(loader.SplashScreen, "Word Game");
        Message(loader.SplashScreen, "Loading...");

        GameObject start = loader.StartScreen = Screen(camera, "StartScreen");
        Title(start, "Word Game");
        MyStartScreenManager startManager = start.AddComponent<MyStartScreenManager>();
        startManager.ContinueButton = Button(start, "ContinueButton", "Continue");
        startManager.StartButton = Button(start, "StartButton", "Start");
        startManager.CoinShopButton = Button(start, "CoinShopButton", "Coins");
        startManager.SoundOnButton = Button(start, "SoundOnButton", "Sound: on");
        startManager.SoundOffButton = Button(start, "SoundOffButton", "Sound: off");
        startManager.SelectLanguageButton = Button(start, "SelectLanguageButton", "Language");
        startManager.MoreGamesButton = Button(start, "MoreGamesButton", "More games");
        startManager.MoreGamesButton.AddComponent<MoreGames>();

        GameObject category = loader.ChooseCategoryScreen = Screen(camera, "ChooseCategoryScreen");
        MyChooseCategoryManager categoryManager = category.AddComponent<MyChooseCategoryManager>();
        categoryManager.CoinLabel = coinLabel;
        categoryManager.CategoryLabel = categoryLabel;
        categoryManager.LevelLabel = levelLabel;
        GameObject categoryGrid = ScrollGrid(category);
        // The fourteen category buttons fill CategoryButton at indexes 0 to 13. The "00" format
        // pads i + 1 to two digits, so they are named Category01 to Category14.
        for (int i = 0; i < 14; i++)
            categoryManager.CategoryButton[i] = StageButton(categoryGrid, "Category" + (i + 1).ToString("00"));

        GameObject stage = loader.ChooseStageScreen = Screen(camera, "ChooseStageScreen");
        // The returned grid is not kept, since MyChooseStageManager finds it by path and fills it
        // with clones of StageButton_Prefab.
        ScrollGrid(stage);
        MyChooseStageManager stageManager = stage.AddComponent<MyChooseStageManager>();
        stageManager.CoinLabel = coinLabel;
        stageManager.CategoryLabel = categoryLabel;
        stageManager.LevelLabel = levelLabel;
        // The stage template is built under Prefabs, so it stays inactive while the copies
        // NGUITools.AddChild makes under the active grid appear.
        stageManager.StageButton_Prefab = StageButton(prefabs, "StageButton");

        GameObject level = loader.ChooseLevelScreen = Screen(camera, "ChooseLevelScreen");
        ScrollGrid(level);
        MyChooseLevelManager levelManager = level.AddComponent<MyChooseLevelManager>();
        levelManager.CoinLabel = coinLabel;
        levelManager.CategoryLabel = categoryLabel;
        levelManager.LevelLabel = levelLabel;
        // The level template is a button with no text of its own; its Number label, Image texture
        // and hidden Solved mark are its children.
        GameObject levelButton = levelManager.LevelButton_Prefab = Button(prefabs, "LevelButton", null);
        Label(levelButton, "Number", string.Empty, typeof(MyLabel_Font_Message_Only_Latin));
        Add<UITexture>(levelButton, "Image");
        MyLevelButtonManager levelButtonManager = levelButton.AddComponent<MyLevelButtonManager>();
        levelButtonManager.checkImage = Sprite(levelButton, "Solved", false).GetComponent<UISprite>();

        GameObject play = loader.PlayScreen = Screen(camera, "PlayScreen");
        MyPlayScreenManager playManager = play.AddComponent<MyPlayScreenManager>();
        // The question manager shares the play screen's GameObject, and the same instance is
        // handed to each end dialog box below.
        MyQuestionManager questionManager = playManager.QuestionManager = play.AddComponent<MyQuestionManager>();
        playManager.CoinLabel = coinLabel;
        playManager.CategoryLabel = categoryLabel;
        playManager.LevelLabel = levelLabel;
        playManager.Question = Label(play, "Question", string.Empty, typeof(MyLabel_Font_Message));
        GameObject balloons = Node(play, "Balloons");
        // Ten enabled sprites, Balloon1 to Balloon10; with digits stripped, Show prints them as
        // Balloon x10.
        for (int i = 0; i < 10; i++) playManager.Balloon[i] = Sprite(balloons, "Balloon" + (i + 1), true);
        // The angel and kid markers are empty objects that give the play manager fixed local
        // positions only.
        playManager.AngelDown = Marker(play, "AngelDown", 0, -700);
        playManager.AngelUp = Marker(play, "AngelUp", 0, 900);
        playManager.KidInitial = Marker(play, "KidInitial", 0, 150);
        playManager.KidDown = Marker(play, "KidDown", 0, -700);
        playManager.KidFrame = Node(play, "KidFrame");
        for (int i = 0; i < 7; i++)
        {
            // All seven kid sprites are made inactive, so none shows at start.
            playManager.Kid[i] = Sprite(playManager.KidFrame, "Kid" + (i + 1), true);
            playManager.Kid[i].SetActive(false);
        }
        // The kid text, angel, angel text and heart are set inactive right after creation, so the
        // play screen opens without them.
        playManager.KidText = Label(play, "KidText", "Help me! Guess the word!", typeof(MyLabel_Font_Message)).gameObject;
        playManager.Angel = Button(play, "Angel", null);
        // AngelText is built as a button, so once it has a click handler Show lists it under
        // buttons with its text.
        playManager.AngelText = Button(play, "AngelText", "Oh no! Tap the angel to try again.");
        playManager.HeartInitial = Marker(play, "HeartInitial", 0, 0);
        playManager.HeartDestination = Marker(play, "HeartDestination", 300, 600);
        playManager.Heart = Sprite(play, "Heart", true);
        playManager.Heart.SetActive(false);
        playManager.KidText.SetActive(false);
        playManager.Angel.SetActive(false);
        playManager.AngelText.SetActive(false);
        // The heart count and time labels sit inside the heart button and are shared with the
        // heart shop below.
        playManager.HeartButton = Button(play, "HeartButton", null);
        playManager.HeartCountLabel = Label(playManager.HeartButton, "HeartCount", string.Empty, typeof(MyLabel_Font_Message_Only_Latin));
        playManager.HeartTimeLabel = Label(playManager.HeartButton, "HeartTime", string.Empty, typeof(MyLabel_Font_Message_Only_Latin));
        playManager.HintsButton = Button(play, "HintsButton", "Hints");
        playManager.SolveHintButton = Button(play, "SolveHintButton", "Solve");
        playManager.ShowLetterHintButton = Button(play, "ShowLetterHintButton", "Show letter");
        playManager.RemoveLetterHintButton = Button(play, "RemoveLetterHintButton", "Remove letter");
        // The share button's click calls the social manager's screenshot method directly, and no
        // manager field stores the button.
        Button(play, "ShareButton", "Share", facebook.FacebookAppShareScreenshot);
        GameObject answer = Node(play, "Answer");
        // These are three pairs of empty answer tables, TableAnswer1 to 3 and TableAnswerBack1 to
        // 3; Show skips a table until some UILabel exists under it.
        for (int i = 1; i <= 3; i++)
        {
            Add<UITable>(answer, "TableAnswer" + i);
            Add<UITable>(answer, "TableAnswerBack" + i);
        }
        GameObject options = Node(Node(play, "BottomBar"), "Options");
        GameObject gridOptions = Add<UIGrid>(options, "GridOptions").gameObject;
        GameObject gridOptionsBack = Add<UIGrid>(options, "GridOptionsBack").gameObject;
        // Twenty-six option buttons, each with an empty Label and a MyOptionButton, pair by index
        // with the back sprites: OptionButtons[0] is Option1 and OptionBacks[0] is OptionBack1.
        for (int i = 0; i < 26; i++)
        {
            playManager.OptionButtons[i] = Button(gridOptions, "Option" + (i + 1), string.Empty);
            playManager.OptionButtons[i].AddComponent<MyOptionButton>();
            playManager.OptionBacks[i] = Sprite(gridOptionsBack, "OptionBack" + (i + 1), true);
        }
        // Answer buttons and answer backs exist only as templates here, and the answer tables
        // start empty.
        playManager.btn_answer_button = Button(prefabs, "AnswerButton", string.Empty);
        playManager.btn_answer_button.AddComponent<MyAnswerButton>();
        playManager.btn_answer_back = Sprite(prefabs, "AnswerBack", true);

        GameObject heartShop = loader.HeartShopDialogBox = Screen(camera, "HeartShopDialogBox");
        Title(heartShop, "Heart shop");
        MyHeartShopScreenManager heartShopManager = heartShop.AddComponent<MyHeartShopScreenManager>();
        heartShopManager.HeartPack1Button = Button(heartShop, "HeartPack1Button", "10 hearts: 250 coins");
        heartShopManager.HeartPack2Button = Button(heartShop, "HeartPack2Button", "25 hearts: 500 coins");
        heartShopManager.HeartPack3Button = Button(heartShop, "HeartPack3Button", "65 hearts: 1250 coins");
        heartShopManager.HeartPack4Button = Button(heartShop, "HeartPack4Button", "135 hearts: 2500 coins");
        heartShopManager.HeartPack5Button = Button(heartShop, "HeartPack5Button", "280 hearts: 5000 coins");
        heartShopManager.CloseButton = Button(heartShop, "CloseButton", "Close");
        // The heart shop writes to the same heart labels as the play screen and receives the play
        // screen itself.
        heartShopManager.HeartCountLabel = playManager.HeartCountLabel;
        heartShopManager.HeartTimeLabel = playManager.HeartTimeLabel;
        heartShopManager.CoinLabel = coinLabel;
        heartShopManager.PlayScreen = play;

        GameObject coinShop = loader.CoinShopDialogBox = Screen(camera, "CoinShopDialogBox");
        Title(coinShop, "Coin shop");
        // Coin shop buttons are wired straight to public methods, and Close returns through
        // loader.GoBack rather than through a manager.
        Button(coinShop, "VideoButton", "Watch a video: 30 coins", video.ShowVideo);
        // Only the share button's UIButton is kept, on the social manager.
        facebook.FacebookAppShareButton = Button(coinShop, "FacebookAppShareButton", "Share on Facebook: 250 coins", facebook.FacebookAppShareForCoins).GetComponent<UIButton>();
        Button(coinShop, "OfferWallButton", "Free coins from offers", tapjoy.TapjoyOfferWall_OnClick);
        Button(coinShop, "CloseButton", "Close", loader.GoBack);

        GameObject dailyFreeCoin = loader.DailyFreeCoinDialogBox = Screen(camera, "DailyFreeCoinDialogBox");
        Title(dailyFreeCoin, "Daily free coins");
        // The daily coin box reuses MyMessageDialogBoxManager with a fixed message and an OK
        // button.
        MyMessageDialogBoxManager dailyManager = dailyFreeCoin.AddComponent<MyMessageDialogBoxManager>();
        dailyManager.UILabelMessage = Message(dailyFreeCoin, "Here are your 30 free coins for today!");
        dailyManager.CloseButton = Button(dailyFreeCoin, "CloseButton", "OK");

        GameObject hint = loader.HintDialogBox = Screen(camera, "HintDialogBox");
        MyHintDialogBoxManager hintManager = hint.AddComponent<MyHintDialogBoxManager>();
        // The title and message start empty, and the three hint icons start disabled.
        hintManager.UILabelTitle = Title(hint, string.Empty);
        hintManager.UILabelMessage = Message(hint, string.Empty);
        hintManager.SolveHintIcon = Sprite(hint, "SolveHintIcon", false).GetComponent<UISprite>();
        hintManager.ShowLetterHintIcon = Sprite(hint, "ShowLetterHintIcon", false).GetComponent<UISprite>();
        hintManager.RemoveLetterHintIcon = Sprite(hint, "RemoveLetterHintIcon", false).GetComponent<UISprite>();
        hintManager.OkButton = Button(hint, "OkButton", "OK");
        hintManager.CancelButton = Button(hint, "CancelButton", "Cancel");
        playManager.HintDialogBox = hint;

        GameObject message = loader.MessageDialogBox = Screen(camera, "MessageDialogBox");
        MyMessageDialogBoxManager messageManager = message.AddComponent<MyMessageDialogBoxManager>();
        messageManager.UILabelMessage = Message(message, string.Empty);
        messageManager.CloseButton = Button(message, "CloseButton", "OK");
        // One message dialog box serves both the play screen and the heart shop.
        playManager.MessageDialogBox = message;
        heartShopManager.MessageDialogBox = message;

        // Each end dialog is stored on both the play manager and the loader.
        playManager.EndLevelDialogBox = loader.EndLevelDialogBox = EndDialogBox<MyEndLevelDialogBoxManager>(camera, "EndLevelDialogBox", "Level solved!", coinLabel, questionManager);
        playManager.EndStageDialogBox = loader.EndStageDialogBox = EndDialogBox<MyEndStageDialogBoxManager>(camera, "EndStageDialogBox", "Stage finished!", coinLabel, questionManager);
        playManager.EndCategoryDialogBox = loader.EndCategoryDialogBox = EndDialogBox<MyEndCategoryDialogBoxManager>(camera, "EndCategoryDialogBox", "Category finished!", coinLabel, questionManager);
        playManager.EndGameDialogBox = loader.EndGameDialogBox = EndDialogBox<MyEndGameDialogBoxManager>(camera, "EndGameDialogBox", "You solved every word of the game!", coinLabel, questionManager);

        GameObject language = loader.SelectLanguageDialogBox = Screen(camera, "SelectLanguageDialogBox");
        Title(language, "Language");
        ScrollGrid(language);
        MySelectLanguageDialogBoxManager languageManager = language.AddComponent<MySelectLanguageDialogBoxManager>();
        languageManager.CloseButton = Button(language, "CloseButton", "Close");
        // Language buttons exist only as templates under Prefabs.
        languageManager.EnglishButton_Prefab = Button(prefabs, "EnglishButton", "English");
        languageManager.SpanishButton_Prefab = Button(prefabs, "SpanishButton", "Español");
        // The Korean button is built without text so that its Label can take the Korean-only font
        // component instead of MyLabel_Font_Other.
        languageManager.KoreanButton_Prefab = Button(prefabs, "KoreanButton", null);
        Label(languageManager.KoreanButton_Prefab, "Label", "한국어", typeof(MyLabel_Font_Message_Only_Korean));
        languageManager.PortugueseButton_Prefab = Button(prefabs, "PortugueseButton", "Português");
        languageManager.GermanButton_Prefab = Button(prefabs, "GermanButton", "Deutsch");
        languageManager.FrenchButton_Prefab = Button(prefabs, "FrenchButton", "Français");
        languageManager.ItalianButton_Prefab = Button(prefabs, "ItalianButton", "Italiano");

        GameObject exit = loader.ExitDialogBox = Screen(camera, "ExitDialogBox");
        Message(exit, "Do you want to leave the game?");
        MyExitDialogBoxManager exitManager = exit.AddComponent<MyExitDialogBoxManager>();
        exitManager.ConfirmButton = Button(exit, "ConfirmButton", "Yes");
        exitManager.CancelButton = Button(exit, "CancelButton", "No");

        // The toast is an inactive screen with one empty Message label.
        loader.ToastMessage = Screen(camera, "ToastMessage");
        Message(loader.ToastMessage, string.Empty);

        GameObject inAppAd = loader.InAppAdScreen = Screen(camera, "InAppAdScreen");
        Title(inAppAd, "More games");
        ScrollGrid(inAppAd);
        MyInAppAdManager inAppAdManager = inAppAd.AddComponent<MyInAppAdManager>();
        inAppAdManager.BackButton = Button(inAppAd, "BackButton", "<");
        inAppAdManager.lbl_loading = Message(inAppAd, "Loading...").gameObject;
        inAppAdManager.lbl_verifyInternet = Message(inAppAd, "Please check your internet connection.").gameObject;
        // Each ad entry template is a button with order, name and description labels and an icon
        // texture.
        GameObject adEntry = inAppAdManager.LblAdOrder_Prefab = Button(prefabs, "InAppAd", null);
        Label(adEntry, "Order", string.Empty, typeof(MyLabel_Font_Message_Only_Latin));
        Label(adEntry, "Name", string.Empty, typeof(MyLabel_Font_Other));
        Label(adEntry, "Description", string.Empty, typeof(MyLabel_Font_Message));
        Add<UITexture>(adEntry, "Icon");
        adEntry.AddComponent<MyInAppAdButtonManager>();

        // Roots wake in this order: sound, managers, game manager, then the UI. In Unity each
        // SetActive(true) runs Awake and OnEnable of the newly active scripts at once, so the
        // managers are already awake when the screens wake.
        soundManager.SetActive(true);
        managers.SetActive(true);
        gameManager.SetActive(true);
        uiRoot.SetActive(true);
    }

    private static GameObject EndDialogBox<T>(GameObject camera, string name, string text, UILabel coinLabel, MyQuestionManager questionManager) where T : MyEndDialogBoxManager
    {
        // The dialog is built like any screen, inactive, with its text as the Title.
        GameObject dialog = Screen(camera, name);
        Title(dialog, text);
        // The constraint on T lets NextButton, CoinLabel and QuestionManager be set through
        // MyEndDialogBoxManager for all four end dialogs.
        T manager = dialog.AddComponent<T>();
        manager.NextButton = Button(dialog, "NextButton", "Next");
        manager.CoinLabel = coinLabel;
        manager.QuestionManager = questionManager;
        return dialog;
    }
}
