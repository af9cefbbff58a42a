/*
 * Checks game rules through the same harness: banner size and the offset of the banner back per
 * screen width and dpi, ad fallback between networks, the daily video cap and its reset, how
 * answers fill three rows, hint refusals, where Next leads, and Korean font offsets. The tests
 * steer the ad stubs through static flags such as hasFill, skipped and online. They also write to
 * the database or the saved preferences directly before acting.
 */
using System;
using System.Linq;
using TapjoyUnity;
using UnityEngine;
using Xunit;

/// <summary>The rules and fallbacks the jobs rest on.</summary>
public class RulesTest
{
    /// <summary>
    /// Finds the ad selection component by its scene path on every access instead of holding a
    /// reference.
    /// </summary>
    private static MyAdNetworkSelectManager Ads { get { return GameObject.Find("/Managers/AdNetworkSelectManager").GetComponent<MyAdNetworkSelectManager>(); } }

    /// <summary>
    /// The first two rows share 320 dpi and differ only in width, which alone picks 728x90 or
    /// 468x60. The last two rows differ only in dpi, and dpi 0 yields Empty with no offset.
    /// </summary>
    [Theory]
    [InlineData(1536, 2048, 320, MyBannerSizeEnum.Banner_728x90, 81f)]
    [InlineData(1000, 1280, 320, MyBannerSizeEnum.Banner_468x60, 86.4f)]
    [InlineData(720, 1280, 300, MyBannerSizeEnum.Banner_320x50, 72f)]
    [InlineData(720, 1280, 0, MyBannerSizeEnum.Empty, 0f)]
    public void BannerSpace_FollowsScreenWidthAndDensity(int width, int height, float dpi, MyBannerSizeEnum size, float raise)
    {
        // The finally block restores 720 by 1280 at 320 dpi, so a failed assertion does not leave
        // the changed screen for later tests.
        try
        {
            // The screen is set before Game.Start so that the start sees these values.
            UnityEngine.Screen.width = width; UnityEngine.Screen.height = height; UnityEngine.Screen.dpi = dpi;
            Game.Start();
            Assert.Equal(size, Ads.SelectedBannerSize);
            Assert.Equal(raise, Ads.AdmobBannerBack.transform.localPosition.y, 2);
        }
        finally { UnityEngine.Screen.width = 720; UnityEngine.Screen.height = 1280; UnityEngine.Screen.dpi = 320; }
    }

    [Fact]
    public void BannerAndInterstitial_FallBackToAnotherNetworkOnce()
    {
        Game.Start();
        Assert.Equal("admob", Ads.SelectedAdNetworkForBanner);
        // Banner starts on admob. Forcing inmobi and emptying its fill makes the reload fall back
        // to Flurry.
        Ads.SelectedAdNetworkForBanner = "inmobi";
        InMobiAndroid.hasFill = false;
        Assert.Contains("Flurry: banner shown", Game.Output(Ads.ReloadBanner));
        // With Flurry empty as well, nothing is shown: the fallback reaches one other network and
        // no further.
        FlurryAndroid.hasFill = false;
        Assert.DoesNotContain("shown", Game.Output(Ads.ReloadBanner));

        // The interstitial still reaches Tapjoy while the InMobi and Flurry fill flags remain off.
        Assert.Contains("Tapjoy: InterstitialPlacement shown", Game.Output(Ads.ShowInterstitial));
    }

    [Fact]
    public void Video_FallsBackThroughTheNetworksAndStopsAtFiveADay()
    {
        Game.Start();
        Game.Click("CloseButton");
        Game.Click("CoinShopButton");
        // With Flurry empty, the first video falls back to AdColony.
        FlurryAndroid.hasFill = false;
        Assert.Contains("AdColony: rewarded video watched", Game.Output(() => Game.Click("VideoButton")));
        AdColony.hasFill = false;
        VungleAndroid.skipped = true;
        Assert.Contains("Vungle: video skipped", Game.Output(() => Game.Click("VideoButton")));
        // Two plays raise the coins by only 30, so the skipped Vungle video pays nothing.
        Assert.Equal(1030 + 30, Game.Coins);
        VungleAndroid.skipped = false;
        Assert.Contains("Vungle: video watched", Game.Output(() => Game.Click("VideoButton")));
        VungleAndroid.hasFill = false;
        Assert.Contains("Tapjoy: video watched", Game.Output(() => Game.Click("VideoButton")));
        Assert.Contains("Tapjoy: video watched", Game.Output(() => Game.Click("VideoButton")));
        // Four watched videos (AdColony, Vungle, Tapjoy, Tapjoy) at 30 each give 1030 + 120.
        Assert.Equal(1030 + 120, Game.Coins);

        // Offline, Tapjoy never connects and has no placement.
        Game.Restart(() => Tapjoy.online = false);
        Game.Click("CoinShopButton");
        FlurryAndroid.hasFill = false; AdColony.hasFill = false; VungleAndroid.hasFill = false;
        Game.Click("VideoButton");
        // With no network left, the toast appears and the coins stay at 1150.
        Assert.Equal("No more videos today. Try again tomorrow.", Game.Text("ToastMessage/Message"));
        Assert.Equal(1150, Game.Coins);

        Game.Restart();
        Game.Click("CoinShopButton");
        // The first video after the restart pays 30 (1180). The next pays nothing because the
        // count has reached 5.
        Game.Click("VideoButton");
        Assert.Equal(1180, Game.Coins);
        Game.Click("VideoButton");
        Assert.Equal(1180, Game.Coins);
        Assert.Equal(5, MyPlayerPrefsManager.loadVideoPlayTimes());

        // Saving yesterday's time in this format starts a new day: the next video pays 30 (1210)
        // and the count restarts at 1.
        MyPlayerPrefsManager.saveLastVideoDateTime(DateTime.Now.AddDays(-1).ToString("MM-dd-yy hh:mm:ss", System.Globalization.CultureInfo.InvariantCulture));
        Game.Click("VideoButton");
        Assert.Equal(1210, Game.Coins);
        Assert.Equal(1, MyPlayerPrefsManager.loadVideoPlayTimes());
    }

    [Fact]
    public void AnswerRows_SplitLongWordsAndMoveWordsThatDoNotFit()
    {
        Game.Start();
        Game.Click("CloseButton");
        // The single 20-letter word is split into rows of 12 and 8, with the third row empty.
        Game.Sql(MyGameConstants.FILE_QUESTION_NAME, "Update QUESTION set answer='INTERNATIONALIZATION' where category=1 and stage=1 and level=1");
        Game.Play(1, 1, 1);
        Assert.Equal(new[] { 12, 8, 0 }, Rows());
        Game.Back();
        Game.Click("6002");
        Game.Back();
        // The answer is changed between visits, so the second click builds rows from the updated
        // text.
        Game.Sql(MyGameConstants.FILE_QUESTION_NAME, "Update QUESTION set answer='MICHAEL JACKSON THRILLER' where category=1 and stage=1 and level=2");
        Game.Click("6002");
        // Words of 7, 7 and 8 letters give rows of 7, 8 and 9 children. The next line checks that
        // the second row's first child is hidden.
        Assert.Equal(new[] { 7, 8, 9 }, Rows());
        Assert.False(GameObject.Find("/UI Root/Camera/PlayScreen/Answer/TableAnswer2").transform.GetChild(0).gameObject.activeSelf);
        Game.Solve();
        Assert.True(Game.Visible("EndLevelDialogBox"));
    }

    private static int[] Rows()
    {
        // Counts the children of TableAnswer1 to TableAnswer3 in that order.
        return Enumerable.Range(1, 3).Select(i => GameObject.Find("/UI Root/Camera/PlayScreen/Answer/TableAnswer" + i).transform.childCount).ToArray();
    }

    [Fact]
    public void Hints_TooFewCoinsLeadToTheCoinShopAndNothingLeftToRemoveSaysSo()
    {
        Game.Start();
        Game.Click("CloseButton");
        Game.Play(6, 2, 2);
        // Each hint is tried with a coin count set just for it. For removing a letter, 49 is one
        // below the 50 that each use costs further down.
        foreach (var hint in new[] { Tuple.Create("ShowLetterHintButton", 199), Tuple.Create("RemoveLetterHintButton", 49), Tuple.Create("SolveHintButton", 299) })
        {
            MyPlayerPrefsManager.saveCoin(hint.Item2);
            Game.Click(hint.Item1);
            Game.Click("OkButton");
            Assert.Equal("You don't have enough coins. Get more in the coin shop.", Game.Text("MessageDialogBox/Message"));
            Assert.Equal(hint.Item2, Game.Coins);
            // Closing the refusal message opens the coin shop, and that shop is closed again
            // before the next hint.
            Game.Click("CloseButton");
            Assert.True(Game.Visible("CoinShopDialogBox"));
            Game.Click("CloseButton");
        }

        MyPlayerPrefsManager.saveCoin(5000);
        // 23 paid removals at 50 each leave 5000 - 1150 = 3850 coins and 10 balloons.
        for (int i = 0; i < 23; i++)
        {
            Game.Click("RemoveLetterHintButton");
            Game.Click("OkButton");
        }
        Assert.Equal(5000 - 23 * 50, Game.Coins);
        Assert.Equal(10, Game.Balloons);
        // A 24th try finds nothing to remove: the message appears and no coins are taken.
        Game.Click("RemoveLetterHintButton");
        Game.Click("OkButton");
        Assert.Equal("Every letter left is in the answer.", Game.Text("MessageDialogBox/Message"));
        Assert.Equal(5000 - 23 * 50, Game.Coins);
    }

    [Fact]
    public void SelectNext_BranchesOnWhatWasSolvedBefore()
    {
        Game.Start();
        Game.Click("CloseButton");
        // Stage 1 of category 5 was finished before: solving its levels again goes on level by level.
        Game.Sql(MyGameConstants.FILE_GAMESTATE_NAME, "Insert into SolvedLevels values (5,1,1),(5,1,2); Insert into SolvedStages values (5,1)");
        Game.Play(5, 1, 1);
        Game.Solve();
        Game.Click("NextButton");
        Assert.Equal(2, Game.Question.level);
        Game.Solve();
        Game.Click("NextButton");
        // After the second solve, Next opens the level list instead of another level.
        Assert.True(Game.Visible("ChooseLevelScreen"));

        // Finishing a stage of a category with stages left leads to the stage list.
        Game.Back();
        Game.Click("5002");
        // The level is marked solved and SolvedStages is emptied after the click, so this solve
        // finishes the stage anew.
        Game.Sql(MyGameConstants.FILE_GAMESTATE_NAME, "Insert into SolvedLevels values (5,2,1)");
        Game.Click("6002");
        Game.Sql(MyGameConstants.FILE_GAMESTATE_NAME, "Delete from SolvedStages");
        Game.Solve();
        Game.Click("NextButton");
        Assert.True(Game.Visible("EndStageDialogBox"));
        Game.Click("NextButton");
        Assert.True(Game.Visible("ChooseStageScreen"));
        // Both stage buttons then read 2/2.
        Assert.Equal(new[] { "2/2", "2/2" }, GameObject.Find("/UI Root/Camera/ChooseStageScreen").GetComponentsInChildren<MyStageButtonManager>().Select(s => s.StageProgressBarText).ToArray());
    }

    [Fact]
    public void KoreanFonts_MoveMessageAndOtherLabelsByTheirOwnOffsets()
    {
        Game.Start();
        UILabel message = GameObject.Find("/UI Root/Camera/DailyFreeCoinDialogBox/Message").GetComponent<UILabel>();
        UILabel other = GameObject.Find("/UI Root/Camera/StartScreen/StartButton/Label").GetComponent<UILabel>();
        // Positions are saved before the language changes, to compare the offsets against.
        float messageY = message.transform.localPosition.y, otherY = other.transform.localPosition.y;
        Game.Click("CloseButton");
        Game.Click("SelectLanguageButton");
        Game.Click("KoreanButton");
        // A closed dialog box takes the new font when it opens again.
        Assert.Equal(messageY, message.transform.localPosition.y);
        // The dialog is reopened and one engine step runs so that the new font is applied.
        GameObject.Find("GameManager").GetComponent<MyScreensLoader>().OpenDialogBox(MyScreensEnum.DailyFreeCoinDialogBox);
        Engine.Run(1);
        Assert.Equal(MyGameConstants.FONT_OTHER_KOREAN, other.trueTypeFont.name);
        // Each label moves by its font size times its own Y change constant, compared to three
        // decimal places.
        Assert.Equal(otherY + other.fontSize * MyGameConstants.FONT_OTHER_KOREAN_Y_CHANGE, other.transform.localPosition.y, 3);
        Assert.Equal(messageY + message.fontSize * MyGameConstants.FONT_MESSAGE_KOREAN_Y_CHANGE, message.transform.localPosition.y, 3);
        Assert.Equal(MyGameConstants.FONT_MESSAGE_KOREAN, message.trueTypeFont.name);
        Assert.Equal(MyGameConstants.FONT_MESSAGE_KOREAN + "/Font Material", message.material.name);
    }
}
