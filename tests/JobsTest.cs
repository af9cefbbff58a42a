using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using TapjoyUnity;
using UnityEngine;
using Xunit;

/// <summary>One test a job of the game, as a player runs it.</summary>
public class JobsTest
{
    [Fact]
    public void Launch_GrantsCoinsAndHeartsOnceAndCopiesTheDatabases()
    {
        Game.Start();
        Assert.False(Game.Visible("SplashScreen"));
        Assert.True(Game.Visible("StartScreen"));
        // A new player starts with 1000 coins plus the daily grant; later tests count from 1030,
        // which puts the daily grant at 30.
        Assert.Equal(1000 + MyGameConstants.COIN_FREE_PER_DAY, Game.Coins);
        Assert.Equal(10, MyPlayerPrefsManager.loadHeart());
        Assert.Equal("English", MyPlayerPrefsManager.loadLanguage());
        // The first launch copies the question, game-state and hint databases into the persistent
        // folder.
        foreach (string file in new[] { MyGameConstants.FILE_QUESTION_NAME, MyGameConstants.FILE_GAMESTATE_NAME, MyGameConstants.FILE_HINT_NAME })
            Assert.True(File.Exists(Path.Combine(Game.Folder, file)), file);

        // A second start keeps coins and game state, rewrites the questions and grants nothing.
        MyPlayerPrefsManager.saveCoin(5);
        MyDatabaseManager.SaveLastPlayLevelToDB(2, 2, 2);
        // Empties the question table in the player's copy; after the restart category 1 has four
        // levels again, so the question file is copied anew on each start while game state is left
        // alone.
        Game.Sql(MyGameConstants.FILE_QUESTION_NAME, "Delete from QUESTION");
        Game.Restart();
        Assert.Equal(5, Game.Coins);
        Assert.Equal(new[] { 2, 2, 2 }, MyDatabaseManager.loadLastPlayLevelFromDB());
        Assert.Equal(4, MyDatabaseManager.LoadNumberOfLevelsFromDB(1));
    }

    [Fact]
    public void DailyFreeCoins_OncePerDay()
    {
        Game.Start();
        Assert.True(Game.Visible("DailyFreeCoinDialogBox"));
        Game.Click("CloseButton");
        Assert.False(Game.Visible("DailyFreeCoinDialogBox"));
        int coins = Game.Coins;

        Game.Restart();
        Assert.False(Game.Visible("DailyFreeCoinDialogBox"));
        Assert.Equal(coins, Game.Coins);

        // The game stores the date in this pattern: short day name, day, month, 12-hour time with
        // AM/PM, then year. The invariant culture keeps the test independent of the machine's
        // locale.
        string format = "ddd dd MMM h:mm tt yyyy";
        // A saved date of yesterday makes the next start show the dialog and pay 30 coins.
        MyPlayerPrefsManager.saveLastFreeCoinDateTime(DateTime.Now.AddDays(-1).ToString(format, CultureInfo.InvariantCulture));
        Game.Restart();
        Assert.True(Game.Visible("DailyFreeCoinDialogBox"));
        Assert.Equal(coins + 30, Game.Coins);

        // A saved date ahead of today pays nothing and is set back to today.
        MyPlayerPrefsManager.saveLastFreeCoinDateTime(DateTime.Now.AddDays(2).ToString(format, CultureInfo.InvariantCulture));
        Game.Restart();
        Assert.False(Game.Visible("DailyFreeCoinDialogBox"));
        Assert.Equal(coins + 30, Game.Coins);
        // Only the date part is compared, because the rewritten value holds the current time.
        Assert.Equal(DateTime.Now.Date, DateTime.ParseExact(MyPlayerPrefsManager.loadLastFreeCoinDateTime(), format, CultureInfo.InvariantCulture).Date);
    }

    [Fact]
    public void SoundOnOff_KeptInPrefs()
    {
        Game.Start();
        Game.Click("CloseButton");
        // SoundOnButton turns sound off: it pauses the AudioListener and swaps in SoundOffButton.
        Game.Click("SoundOnButton");
        Assert.True(AudioListener.pause);
        Assert.True(Game.Visible("StartScreen/SoundOffButton"));
        // The stub's PlayOneShot prints nothing while the listener is paused, so empty output
        // shows the click sound was muted.
        Assert.Equal("", Game.Output(() => Game.Click("StartButton")));

        Game.Restart();
        // The sound choice survives a restart because it is read back from prefs on launch.
        Assert.True(AudioListener.pause);
        Assert.True(Game.Visible("StartScreen/SoundOffButton"));
        Game.Click("SoundOffButton");
        Assert.False(AudioListener.pause);
        Assert.Equal(0, MyPlayerPrefsManager.loadSoundVolume());
        Assert.True(Game.Visible("StartScreen/SoundOnButton"));
    }

    [Fact]
    public void ChooseCategory_ShowsSolvedOfAllLevelsForEachCategory()
    {
        Game.Start();
        Game.Click("CloseButton");
        Game.Click("StartButton");
        Assert.Equal("Choose a category", Game.Text("TopBar/LevelLabel"));
        MyStageButtonManager[] buttons = GameObject.Find("/UI Root/Camera/ChooseCategoryScreen").GetComponentsInChildren<MyStageButtonManager>();
        // Category buttons appear in the same order as CATEGORY_NAMES.
        Assert.Equal(MyGameConstants.CATEGORY_NAMES, buttons.Select(b => b.StageText).ToArray());
        // Each shipped category has two stages of two levels, hence the denominator 4.
        Assert.All(buttons, b => Assert.Equal("0/4", b.StageProgressBarText));

        // Writes straight to the game-state copy; leaving and reopening the screen makes the same
        // button components reload their counts.
        Game.Sql(MyGameConstants.FILE_GAMESTATE_NAME, "Insert into SolvedLevels values (2, 1, 1)");
        Game.Back();
        Game.Click("StartButton");
        // buttons[1] is category 2, with one of four levels solved, so the label is 1/4 and the
        // bar value is 0.25.
        Assert.Equal("1/4", buttons[1].StageProgressBarText);
        Assert.Equal(0.25f, buttons[1].StageProgressValue);
    }

    [Fact]
    public void ChooseStage_ShowsTheCategorysStagesAndLeadsToThatStagesLevels()
    {
        Game.Start();
        Game.Click("CloseButton");
        // Solves both levels of stage 2-1 and the second level of stage 2-2.
        Game.Sql(MyGameConstants.FILE_GAMESTATE_NAME, "Insert into SolvedLevels values (2, 1, 1), (2, 1, 2), (2, 2, 2)");
        Game.Click("StartButton");
        Game.Click("Category02");
        Assert.True(Game.Visible("ChooseStageScreen"));
        MyStageButtonManager[] stages = GameObject.Find("/UI Root/Camera/ChooseStageScreen").GetComponentsInChildren<MyStageButtonManager>();
        // Stage buttons are named PREFIX_STAGE_BUTTON_ID plus the stage number, which gives 5001
        // and 5002.
        Assert.Equal(new[] { "5001", "5002" }, stages.Select(s => s.name).ToArray());
        Assert.Equal(new[] { "2/2", "1/2" }, stages.Select(s => s.StageProgressBarText).ToArray());
        // checkLockImage is enabled for stage 1, whose levels are all solved, and disabled for
        // stage 2, which is only half solved.
        Assert.Equal(new[] { true, false }, stages.Select(s => s.checkLockImage.enabled).ToArray());
        Assert.Equal("Stage 2", stages[1].StageText);

        Game.Click("5002");
        Assert.True(Game.Visible("ChooseLevelScreen"));
        // Clicking a stage stores its number in prefs for the level screen to read.
        Assert.Equal(2, MyPlayerPrefsManager.loadStageToPlay());
        MyLevelButtonManager[] levels = GameObject.Find("/UI Root/Camera/ChooseLevelScreen").GetComponentsInChildren<MyLevelButtonManager>();
        // Level 1 of stage 2 is unsolved and level 2 is solved, matching the inserted rows.
        Assert.Equal(new[] { false, true }, levels.Select(l => l.IsSolvedLevel).ToArray());
    }

    [Fact]
    public void ChooseLevel_ClickPlaysThatLevel()
    {
        Game.Start();
        Game.Click("CloseButton");
        // Play clicks through Category12, stage button 5002 and level button 6002.
        Game.Play(12, 2, 2);
        Assert.True(Game.Visible("PlayScreen"));
        Assert.Equal("Level: 12-2-2", Game.Text("TopBar/LevelLabel"));
        Assert.Equal("ITALY", Game.Question.answerInString);
        // Opening a level records it as the last played, before any guess is made.
        Assert.Equal(new[] { 12, 2, 2 }, MyDatabaseManager.loadLastPlayLevelFromDB());
    }

    [Fact]
    public void Continue_ResumesTheLastPlayedLevel()
    {
        Game.Start();
        Game.Click("CloseButton");
        // Playing 3-2-1 saves it as the last level, so Continue after a restart reopens that level
        // from the database.
        Game.Play(3, 2, 1);
        Game.Restart();
        Game.Click("ContinueButton");
        Assert.True(Game.Visible("PlayScreen"));
        Assert.Equal("VOLKSWAGEN", Game.Question.answerInString);
    }

    [Fact]
    public void PlayAQuestion_RightLetterShowsWrongLetterPopsABalloon()
    {
        Game.Start();
        Game.Click("CloseButton");
        Game.Play(2, 1, 2);
        // The question label puts the category name and a blank line ahead of the question text.
        Assert.Equal("Category: Animals\n\nA black and white bear that eats bamboo.", Game.Text("PlayScreen/Question"));
        Assert.Equal(10, Game.Balloons);
        // Program.Show renders the answer as one underscore per hidden letter, separated by
        // spaces; PANDA gives five.
        Assert.Contains("_ _ _ _ _", Program.Show());

        // A correct letter reveals every place it occurs and costs no balloon.
        Game.Guess("A");
        Assert.Contains("_ A _ _ A", Program.Show());
        Assert.Equal(10, Game.Balloons);
        // Option buttons are named PREFIX_OPTION_ID plus the letter's offset from A, so 2000 is A;
        // a used option is hidden.
        Assert.False(Game.Visible("PlayScreen/BottomBar/Options/GridOptions/2000"));

        // Z and Q are both absent from PANDA, so two balloons pop, leaving 10 - 2 = 8.
        Game.Guess("ZQ");
        Assert.Equal(8, Game.Balloons);
        Assert.True(GameObject.Find("/UI Root/Camera/PlayScreen/KidFrame/Kid2").activeSelf);
    }

    [Fact]
    public void SolveALevel_LastLevelGoesBackToTheLevelList()
    {
        Game.Start();
        Game.Click("CloseButton");
        // Level 2 is the last level of stage 4-1.
        Game.Play(4, 1, 2);
        Game.Solve();
        Game.Click("NextButton");
        Assert.True(Game.Visible("ChooseLevelScreen"));
        // After the stage's last level, the last-played row points back at that stage's first
        // level.
        Assert.Equal(new[] { 4, 1, 1 }, MyDatabaseManager.loadLastPlayLevelFromDB());
    }

    [Fact]
    public void FinishStageCategoryAndGame_DialogsSaveAndPay()
    {
        Game.Start();
        Game.Click("CloseButton");
        // Everything but the last level of the game is solved already.
        string levels = string.Join(",", Enumerable.Range(1, 14).SelectMany(c => new[] { "(" + c + ",1,1)", "(" + c + ",1,2)", "(" + c + ",2,1)", "(" + c + ",2,2)" }).Where(v => v != "(14,2,2)").ToArray());
        // Marks every stage except 14-2 and categories 1 to 13 as solved, so solving 14-2-2
        // completes a stage, a category and the game at once.
        Game.Sql(MyGameConstants.FILE_GAMESTATE_NAME, "Insert into SolvedLevels values " + levels +
            "; Insert into SolvedStages values " + string.Join(",", Enumerable.Range(1, 14).SelectMany(c => new[] { "(" + c + ",1)", "(" + c + ",2)" }).Where(v => v != "(14,2)").ToArray()) +
            "; Insert into SolvedCategories values " + string.Join(",", Enumerable.Range(1, 13).Select(c => "(" + c + ")").ToArray()));
        Game.Play(14, 2, 2);
        int coins = Game.Coins;
        Game.Solve();
        Game.Click("NextButton");
        Assert.True(Game.Visible("EndStageDialogBox"));
        // Solving pays 30 for the level and 100 for finishing the stage.
        Assert.Equal(coins + 30 + 100, Game.Coins);
        // Back closes the stage dialog and moves on to the category dialog, which pays another 100
        // and saves category 14.
        Game.Back();
        Assert.True(Game.Visible("EndCategoryDialogBox"));
        Assert.Equal(coins + 30 + 100 + 100, Game.Coins);
        Assert.Equal(14, MyDatabaseManager.GetNumberOfSolvedCategoriesFromDB());
        Game.Click("NextButton");
        Assert.True(Game.Visible("EndGameDialogBox"));
        Assert.True(Game.Question.VerifyIfSolvedGameFromDB());
        Game.Click("NextButton");
        Assert.True(Game.Visible("StartScreen"));
        // The end-game dialog adds no coins: 30 + 100 + 100 = 230 in total.
        Assert.Equal(coins + 230, Game.Coins);
    }

    [Fact]
    public void LoseALevel_CostsAHeartAndTheAngelRestartsOrLeadsToTheHeartShop()
    {
        Game.Start();
        Game.Click("CloseButton");
        Game.Play(1, 1, 1);
        // None of these ten letters is in the answer of level 1-1-1, so all ten balloons pop and
        // one heart is spent, from 10 to 9.
        Game.Guess("BCDEFGIJLP");
        Assert.Equal(0, Game.Balloons);
        Assert.Equal(9, MyPlayerPrefsManager.loadHeart());
        // Lets a second of game time pass before the angel is clicked.
        Engine.Run(1);
        // AngelText restarts the level with every balloon back and the error count reset.
        Game.Click("AngelText");
        Engine.Run(1);
        Assert.Equal(10, Game.Balloons);
        Assert.Equal(0, Game.Question.errorCount);

        // With one heart left, losing again takes the count to 0.
        MyPlayerPrefsManager.saveHeart(1);
        Game.Guess("BCDEFGIJLP");
        Assert.Equal(0, MyPlayerPrefsManager.loadHeart());
        Engine.Run(1);
        // With no hearts, the angel shows the NoHeart message instead of restarting, and closing
        // the message opens the heart shop.
        Game.Click("Angel");
        Assert.Equal(Localization.Get("NoHeart"), Game.Text("MessageDialogBox/Message"));
        Game.Click("CloseButton");
        Assert.True(Game.Visible("HeartShopDialogBox"));
    }

    [Fact]
    public void Hints_CostCoinsAfterAConfirm()
    {
        Game.Start();
        Game.Click("CloseButton");
        Game.Play(6, 2, 1);
        int coins = Game.Coins;

        // Each hint asks for confirmation first; Cancel charges nothing.
        Game.Click("ShowLetterHintButton");
        Assert.Equal("Show a letter of the answer for 200 coins?", Game.Text("HintDialogBox/Message"));
        Game.Click("CancelButton");
        Assert.Equal(coins, Game.Coins);
        Game.Click("ShowLetterHintButton");
        Game.Click("OkButton");
        Assert.Equal(coins - 200, Game.Coins);
        // The answer of 6-2-1 has P in its first and third places, and the letter hint reveals
        // both.
        Assert.Contains("P _ P _ _ _", Program.Show());

        Game.Click("RemoveLetterHintButton");
        Game.Click("OkButton");
        // Removing letters costs 50 coins.
        Assert.Equal(coins - 250, Game.Coins);
        Assert.Equal(2, Game.Question.optionSelection.Count(s => s));
        // Removed letters cost no balloon, unlike wrong guesses.
        Assert.Equal(10, Game.Balloons);

        Game.Click("SolveHintButton");
        Game.Click("OkButton");
        // Solving costs 300, which makes 200 + 50 + 300 = 550 spent, and the solved level still
        // pays its usual 30.
        Assert.Equal(coins - 550 + 30, Game.Coins);
        Assert.True(Game.Visible("EndLevelDialogBox"));

        // The hints button hides and shows the hint buttons, and the choice is kept.
        Game.Click("NextButton");
        Game.Click("HintsButton");
        Assert.False(Game.Visible("PlayScreen/SolveHintButton"));
        // The first click hides the hint buttons and stores 1 in the setting.
        Assert.Equal(1, MyPlayerPrefsManager.loadShowHintSetting());
        Game.Click("HintsButton");
        Assert.True(Game.Visible("PlayScreen/SolveHintButton"));
    }

    [Fact]
    public void Hearts_RegenerateOnePerFiveMinutesUpToTen()
    {
        Game.Start();
        Game.Click("CloseButton");
        // Sets eight hearts and starts the refill timer now.
        MyPlayerPrefsManager.saveHeart(8);
        MyPlayerPrefsManager.saveLastFreeHeartDateTime();
        Game.Play(1, 1, 1);
        Assert.Equal("8", Game.Text("PlayScreen/HeartButton/HeartCount"));
        // The countdown shows just under five minutes, since about a second of game time has
        // passed.
        Assert.Matches(@"^\[4:5\d\]$", Game.Text("PlayScreen/HeartButton/HeartTime"));
        // One heart is added for every 300 seconds of game time, up to a cap of 10.
        Engine.Run(300);
        Assert.Equal(9, MyPlayerPrefsManager.loadHeart());
        Engine.Run(305);
        Assert.Equal(10, MyPlayerPrefsManager.loadHeart());
        // At the cap the timer label reads [MAX].
        Assert.Equal("[MAX]", Game.Text("PlayScreen/HeartButton/HeartTime"));

        // Twelve hours and five minutes ago, on a device whose time separator is a dot.
        CultureInfo culture = Thread.CurrentThread.CurrentCulture;
        try
        {
            Thread.CurrentThread.CurrentCulture = new CultureInfo("fi-FI");
            MyPlayerPrefsManager.saveHeart(3);
            // Writes the pref key directly, with colons as the time separator, while the current
            // culture uses dots. Twelve hours and five minutes make 145 five-minute periods, far
            // more than are needed to refill from 3.
            PlayerPrefs.SetString("lastFreeHeartDateTime1", DateTime.Now.AddMinutes(-12 * 60 - 5).ToString("MM-dd-yy HH:mm:ss", CultureInfo.InvariantCulture));
            // Going back to the level list and opening level 1 (button 6001) makes the game
            // recount hearts from the saved time.
            Game.Back();
            Game.Click("6001");
            Assert.Equal(10, MyPlayerPrefsManager.loadHeart());
        }
        finally { Thread.CurrentThread.CurrentCulture = culture; }
    }

    [Fact]
    public void HeartShop_BuysPacksWithCoinsOrSendsToTheCoinShop()
    {
        Game.Start();
        Game.Click("CloseButton");
        Game.Play(1, 1, 1);
        Game.Click("HeartButton");
        // Pack 1 gives 10 hearts for 250 coins, so 1030 coins drop to 780, and the shop closes
        // behind a toast.
        Game.Click("HeartPack1Button");
        Assert.Equal(20, MyPlayerPrefsManager.loadHeart());
        Assert.Equal(1030 - 250, Game.Coins);
        Assert.Equal("You got 10 hearts!", Game.Text("ToastMessage/Message"));
        Assert.False(Game.Visible("HeartShopDialogBox"));

        Game.Click("HeartButton");
        // Pack 5 costs more than the 780 coins left, so no hearts are added and the NoCoin message
        // shows; closing it opens the coin shop.
        Game.Click("HeartPack5Button");
        Assert.Equal(20, MyPlayerPrefsManager.loadHeart());
        Assert.Equal(Localization.Get("NoCoin"), Game.Text("MessageDialogBox/Message"));
        Game.Click("CloseButton");
        Assert.True(Game.Visible("CoinShopDialogBox"));
    }

    [Fact]
    public void CoinShop_VideoFacebookShareAndOfferWall()
    {
        Game.Start();
        Game.Click("CloseButton");
        Game.Click("CoinShopButton");
        // Watching a video pays 30 coins.
        Game.Click("VideoButton");
        Assert.Equal(1060, Game.Coins);

        string output = Game.Output(() => Game.Click("FacebookAppShareButton"));
        Assert.Contains("Facebook: shared", output);
        Assert.Equal(1310, Game.Coins);
        // UIEventListener.Click returns false here, because nothing visible and clickable with
        // that name remains after the share.
        Assert.False(UIEventListener.Click(Program.FindClickable("FacebookAppShareButton")));
        // The offer wall only shows; it adds no coins by itself.
        Assert.Contains("Tapjoy: offer wall shown", Game.Output(() => Game.Click("OfferWallButton")));
        Game.Click("CloseButton");
        Assert.False(Game.Visible("CoinShopDialogBox"));

        // Shared once: the button stays disabled on the next start.
        Game.Restart();
        Game.Click("CoinShopButton");
        Assert.False(UIEventListener.Click(Program.FindClickable("FacebookAppShareButton")));
        Assert.Equal(1310, Game.Coins);
    }

    [Fact]
    public void TapjoyCurrencyEarnedElsewhere_IsAddedOnConnect()
    {
        Game.Start();
        // The callback runs after Engine.Reset but before the scene is built, so the Tapjoy
        // balance is waiting when the game connects.
        Game.Restart(() => Tapjoy.balance = 70);
        Assert.Equal(1030 + 70, Game.Coins);
        // The game adds the balance to the coins and spends it down to 0, so it cannot be counted
        // twice.
        Assert.Equal(0, Tapjoy.balance);
    }

    [Fact]
    public void ShareAScreenshot_PostsAPngToFacebook()
    {
        Game.Start();
        Game.Click("CloseButton");
        Game.Play(1, 1, 1);
        string output = Game.Output(() => Game.Click("ShareButton"));
        Assert.Contains("Facebook: logged in", output);
        Assert.Matches(@"Facebook: POST me/photos with [1-9][0-9]* bytes", output);
        // The post's caption is the localized app description, a space, then the web address.
        Assert.Contains("message: " + Localization.Get("AppDescription") + " " + MyGameConstants.APP_WEB_URL, output);
    }

    [Fact]
    public void SelectLanguage_ChangesLocalizationAndFonts()
    {
        Game.Start();
        Game.Click("CloseButton");
        UILabel title = GameObject.Find("/UI Root/Camera/StartScreen/Title").GetComponent<UILabel>();
        float y = title.transform.localPosition.y;
        Game.Click("SelectLanguageButton");
        // The dialog offers eight language buttons.
        Assert.Equal(8, GameObject.Find("/UI Root/Camera/SelectLanguageDialogBox").GetComponentsInChildren<UIButton>().Length);
        Game.Click("KoreanButton");
        Assert.False(Game.Visible("SelectLanguageDialogBox"));
        Assert.Equal("Korean", Localization.language);
        Assert.Equal("Korean", MyPlayerPrefsManager.loadLanguage());
        Assert.Equal(MyGameConstants.FONT_TITLE_KOREAN, title.trueTypeFont.name);
        // Korean swaps the title font and moves the title by its font size times
        // FONT_TITLE_KOREAN_Y_CHANGE; the check allows three decimals of difference.
        Assert.Equal(y + title.fontSize * MyGameConstants.FONT_TITLE_KOREAN_Y_CHANGE, title.transform.localPosition.y, 3);
        Game.Click("StartButton");
        Assert.Equal("카테고리를 고르세요", Game.Text("TopBar/LevelLabel"));

        Game.Back();
        Game.Click("SelectLanguageButton");
        Game.Click("FrenchButton");
        Assert.Equal(MyGameConstants.FONT_TITLE_LATIN, title.trueTypeFont.name);
        // Going back to a Latin language restores the original position, so the Korean shift does
        // not build up.
        Assert.Equal(y, title.transform.localPosition.y, 3);
    }

    [Fact]
    public void MoreGames_ListsTheCompanysGamesOrAsksForAConnection()
    {
        var server = new CompanyServer(0);
        try
        {
            // Passing the server points http_proxy at it, so the game's http requests for the
            // games list and images are answered locally.
            Game.Start(server);
            Game.Click("CloseButton");
            Game.Click("MoreGamesButton");
            MyInAppAdButtonManager[] games = GameObject.Find("/UI Root/Camera/InAppAdScreen").GetComponentsInChildren<MyInAppAdButtonManager>();
            Assert.Equal(new[] { "1", "2", "3" }, games.Select(g => g.appOrder).ToArray());
            Assert.Equal("Picture Game", games[1].appName);
            Assert.Equal("Find the picture\nthat fits the word.", games[1].appDescription);
            Assert.NotNull(games[1].GetComponentInChildren<UITexture>().mainTexture);
            Assert.Contains("OpenURL: market://details?id=example.picturegame", Game.Output(() => Game.Click("7001")));
        }
        finally { server.Stop(); }

        // Without a server the proxy points at a closed port, so the list request fails, the
        // connection message shows and no game buttons are made.
        Game.Start();
        Game.Click("CloseButton");
        Game.Click("MoreGamesButton");
        Assert.True(Game.Visible("InAppAdScreen/Message"));
        Assert.Equal("Please check your internet connection.", Game.Text("InAppAdScreen/Message"));
        Assert.Empty(GameObject.Find("/UI Root/Camera/InAppAdScreen").GetComponentsInChildren<MyInAppAdButtonManager>());
    }

    private static MyAdNetworkSelectManager Ads { get { return GameObject.Find("/Managers/AdNetworkSelectManager").GetComponent<MyAdNetworkSelectManager>(); } }

    [Fact]
    public void Ads_BannerOfTheServersChoiceAndAnInterstitialEvery45Screens()
    {
        var server = new CompanyServer(0);
        try
        {
            string output = Game.Output(() => Game.Start(server));
            Assert.Contains("Admob: banner 320x50 shown", output);
            Assert.Equal(MyBannerSizeEnum.Banner_320x50, Ads.SelectedBannerSize);
            // The banner backing sits at y 72 for the 320x50 size chosen by the server.
            Assert.Equal(72, Ads.AdmobBannerBack.transform.localPosition.y, 3);
            Assert.Equal("inmobi", Ads.SelectedAdNetworkForInterstitial);

            Game.Click("CloseButton");
            // With the counter at 44, the next screen change reaches 45 and shows the InMobi
            // interstitial, after which the counter starts over and reads 1.
            MyPlayerPrefsManager.saveCountForInterstitial(44);
            output = Game.Output(() => Game.Click("StartButton"));
            Assert.Contains("InMobi: interstitial watched and closed", output);
            Assert.Equal(1, MyPlayerPrefsManager.loadCountForInterstitial());
        }
        finally { server.Stop(); }

        // With the ad-free flag saved, neither a banner nor an interstitial appears, even with the
        // counter at 45.
        MyPlayerPrefsManager.saveAdFree(1);
        MyPlayerPrefsManager.saveCountForInterstitial(45);
        string adFree = Game.Output(() => { Game.Restart(); Game.Click("StartButton"); });
        Assert.DoesNotContain("banner", adFree);
        Assert.DoesNotContain("interstitial", adFree);
        Assert.Equal(MyBannerSizeEnum.Empty, Ads.SelectedBannerSize);
    }

    [Fact]
    public void Back_EachScreenGoesBackOneStepAndTheExitDialogQuits()
    {
        Game.Start();
        // Back first closes the daily coin dialog shown at launch.
        Game.Back();
        Assert.False(Game.Visible("DailyFreeCoinDialogBox"));
        Game.Play(1, 1, 1);
        Game.Back();
        Assert.True(Game.Visible("ChooseLevelScreen"));
        // The on-screen back button steps back just as the key does.
        Game.Click("BackButton");
        Assert.True(Game.Visible("ChooseStageScreen"));
        Game.Back();
        Assert.True(Game.Visible("ChooseCategoryScreen"));
        Game.Back();
        Assert.True(Game.Visible("StartScreen"));
        Assert.False(Game.Visible("TopBar"));
        Game.Click("MoreGamesButton");
        // Back from the more-games screen returns to the start screen.
        Game.Back();
        Assert.True(Game.Visible("StartScreen"));

        // Back on the start screen opens the exit dialog; only Confirm asks the engine to quit.
        Game.Back();
        Assert.True(Game.Visible("ExitDialogBox"));
        Game.Click("CancelButton");
        Assert.False(Game.Visible("ExitDialogBox"));
        Assert.False(Engine.QuitRequested);
        Game.Back();
        Game.Click("ConfirmButton");
        Assert.True(Engine.QuitRequested);
    }

    [Fact]
    public void ToastMessage_FadesOutAfterThreeSeconds()
    {
        Game.Start();
        GameObject.Find("GameManager").GetComponent<MyScreensLoader>().OpenToastMessage("Hello");
        // The toast is still shown three seconds in and gone 0.6 seconds later, so it fades out
        // somewhere within that window.
        Engine.Run(3);
        Assert.True(Game.Visible("ToastMessage"));
        Assert.Equal("Hello", Game.Text("ToastMessage/Message"));
        Engine.Run(0.6f);
        Assert.False(Game.Visible("ToastMessage"));
    }

    [Fact]
    public void PauseResume_RefreshesBusyFlagHeartShopAndMoreGames()
    {
        Game.Start();
        Game.Click("CloseButton");
        MyScreensLoader loader = GameObject.Find("GameManager").GetComponent<MyScreensLoader>();
        // Resuming clears the busy flag that pausing leaves alone.
        loader.IsBusyCurrentScreenByScreen = true;
        Engine.Pause(true);
        Assert.True(loader.IsBusyCurrentScreenByScreen);
        Engine.Pause(false);
        Assert.False(loader.IsBusyCurrentScreenByScreen);

        // A closed heart shop takes a close again after a resume.
        Game.Play(1, 1, 1);
        Game.Click("HeartButton");
        GameObject close = GameObject.Find("/UI Root/Camera/HeartShopDialogBox/CloseButton");
        // Two close clicks arrive in the same frame, with no game time run between them.
        UIEventListener.Click(close);
        UIEventListener.Click(close);
        Engine.Run(1);
        Assert.False(Game.Visible("HeartShopDialogBox"));
        // After a resume, the heart shop opens and closes normally again.
        Engine.Pause(false);
        Game.Click("HeartButton");
        Game.Click("CloseButton");
        Assert.False(Game.Visible("HeartShopDialogBox"));

        // More games reloads its list on resume: here, still no connection.
        Game.Back(); Game.Back(); Game.Back(); Game.Back();
        Game.Click("MoreGamesButton");
        // Hides the connection message by hand; it shows again only if the resume reloads the list
        // and fails once more.
        GameObject.Find("/UI Root/Camera/InAppAdScreen").GetComponent<MyInAppAdManager>().lbl_verifyInternet.SetActive(false);
        Engine.Pause(false);
        Assert.True(Game.Visible("InAppAdScreen/Message"));
    }

    [Fact]
    public void MovementController_AcceleratesBrakesAndCallsBackOnArrival()
    {
        Game.Start();
        var mover = Scene.Node(null, "Mover").AddComponent<MovementController>();
        int arrived = 0;
        mover.SetCallback(() => arrived++);
        mover.SetTarget(new Vector3(100, 0, 0));
        // The controller moves only when bStop is false and one of the move flags is set.
        mover.bStop = false;
        mover.bMoveToTarget = true;
        float top = 0, last = 0;
        // At most 300 steps of 0.02 seconds, which is six seconds of game time; the loop ends at
        // the first arrival.
        for (int i = 0; i < 300 && arrived == 0; i++)
        {
            Engine.Step(0.02f);
            float x = mover.transform.position.x;
            // top keeps the largest distance covered in one step, the peak speed per step.
            top = Math.Max(top, x - last);
            last = x;
        }
        Assert.Equal(1, arrived);
        Assert.InRange(mover.transform.position.x, 99, 101);
        // The peak step must pass 1 yet stay within fMaxSpeed, so the mover speeds up and is
        // capped.
        Assert.True(top > 1 && top <= mover.fMaxSpeed);
        Assert.False(mover.bMoveToTarget);
        // Arrival clears bMoveToTarget, so another second of time brings no second callback.
        Engine.Run(1);
        Assert.Equal(1, arrived);

        // Turning toward its motion, it still moves along its world path.
        var turner = Scene.Node(null, "Turner").AddComponent<MovementController>();
        turner.SetCallback(() => arrived++);
        turner.SetTarget(new Vector3(0, 100, 0));
        turner.bRotatetoDirection = true;
        turner.bStop = false;
        turner.bMoveToTarget = true;
        for (int i = 0; i < 300 && arrived == 1; i++) Engine.Step(0.02f);
        Assert.Equal(2, arrived);
        Assert.InRange(turner.transform.position.y, 99, 101);

        // A normalized direction is followed as a direction, whatever its rounding.
        var runner = Scene.Node(null, "Runner").AddComponent<MovementController>();
        runner.transform.position = new Vector3(50, 0, 0);
        runner.SetDirection(new Vector3(1, 2, 0).normalized);
        runner.bStop = false;
        runner.bMoveToDirection = true;
        Engine.Run(1);
        Assert.True(runner.transform.position.x > 50);
        // The ratio of y to x travelled stays near 2, matching the direction (1, 2).
        Assert.InRange(runner.transform.position.y / (runner.transform.position.x - 50), 1.99f, 2.01f);
    }
}
