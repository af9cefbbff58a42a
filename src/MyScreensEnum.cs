/// <summary>
/// Every screen and dialog box MyScreensLoader opens. Empty is the zero value, so a screens loader
/// starts with no dialog box open.
/// </summary>
public enum MyScreensEnum
{
    Empty,
    SplashScreen,
    StartScreen,
    ChooseCategoryScreen,
    ChooseStageScreen,
    ChooseLevelScreen,
    PlayScreen,
    InAppAdScreen,
    HeartShopDialogBox,
    CoinShopDialogBox,
    DailyFreeCoinDialogBox,
    HintDialogBox,
    MessageDialogBox,
    EndLevelDialogBox,
    EndStageDialogBox,
    EndCategoryDialogBox,
    EndGameDialogBox,
    SelectLanguageDialogBox,
    ExitDialogBox
}
