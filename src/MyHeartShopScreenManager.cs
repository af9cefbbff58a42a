/*
 * Runs the heart shop screen, where five packs trade coins for hearts. Awake wires the buttons and
 * blocks the close button; OnEnable, which is also called on resume, unblocks it. A purchase with
 * enough coins takes the coins, adds the hearts, refreshes the coin label, shows a toast, goes
 * back and tells the play screen to stop its timer. When coins fall short, it goes back instead
 * and opens a message dialog whose delegate opens the coin shop.
 */
using UnityEngine;

public class MyHeartShopScreenManager : MonoBehaviour
{
    public GameObject CloseButton;
    public GameObject HeartPack1Button;
    public GameObject HeartPack2Button;
    public GameObject HeartPack3Button;
    public GameObject HeartPack4Button;
    public GameObject HeartPack5Button;
    public UILabel HeartCountLabel;
    public UILabel HeartTimeLabel;
    public GameObject MessageDialogBox;
    public UILabel CoinLabel;
    public GameObject PlayScreen;

    /// <summary>
    /// Guards only the close button. It stays true until the screen is enabled, and becomes true
    /// again after one close until the next enable.
    /// </summary>
    private bool clickDisabled;

    // Use this for initialization
    private void Awake () {
        clickDisabled = true;
        UIEventListener.Get(HeartPack1Button).onClick = HeartPack1ButtonOnClick;
        UIEventListener.Get(HeartPack2Button).onClick = HeartPack2ButtonOnClick;
        UIEventListener.Get(HeartPack3Button).onClick = HeartPack3ButtonOnClick;
        UIEventListener.Get(HeartPack4Button).onClick = HeartPack4ButtonOnClick;
        UIEventListener.Get(HeartPack5Button).onClick = HeartPack5ButtonOnClick;
        UIEventListener.Get(CloseButton).onClick = CloseButtonOnClick;
    }

    void OnApplicationPause(bool pause)
    {
        if (!pause)
        {
            // On resume, calling OnEnable allows closing again.
            OnEnable();
        }
    }
    void OnEnable()
    {

        clickDisabled = false;
    }

    /// <summary>
    /// Coins are checked, but hearts are not capped at MAX_HEART. For example, buying pack 1 with
    /// 300 coins leaves 50 coins and adds 10 hearts.
    /// </summary>
    public void ExecuteBuyEnergy(int coin, int heart)
    {
        int oldCoins = MyPlayerPrefsManager.loadCoin();
        // An equal balance is enough: exactly 250 coins buys pack 1 and leaves 0.
        if (oldCoins >= coin)
        {
            MyPlayerPrefsManager.saveHeart(MyPlayerPrefsManager.loadHeart() + heart);
            MyPlayerPrefsManager.saveCoin(oldCoins - coin);
            RefreshCoinText();
            GameObject.Find("GameManager").GetComponent<MyScreensLoader>().OpenToastMessage(string.Format(Localization.Get("SuccessHeartPurchase"), heart));
            GameObject.Find("GameManager").GetComponent<MyScreensLoader>().GoBack();

            // PlayScreen must carry a MyPlayScreenManager, which is told to stop its timer after
            // every successful purchase.
            PlayScreen.GetComponent<MyPlayScreenManager>().StopTimerAndSetMaxText();
        }
        else
        {
            // Goes back first, then opens the dialog; its delegate, ShowCoinShop, leads on to the
            // coin shop dialog box.
            GameObject.Find("GameManager").GetComponent<MyScreensLoader>().GoBack();
            MyMessageDialogBoxManager _messageDialogBoxManager = MessageDialogBox.GetComponent<MyMessageDialogBoxManager>();
            _messageDialogBoxManager.MessageText = Localization.Get("NoCoin");
            _messageDialogBoxManager.dialogBoxDelegate = ShowCoinShop;
            GameObject.Find("GameManager").GetComponent<MyScreensLoader>().OpenDialogBox(MyScreensEnum.MessageDialogBox);
        }
    }

    private void ShowCoinShop()
    {
        GameObject.Find("GameManager").GetComponent<MyScreensLoader>().OpenDialogBox(MyScreensEnum.CoinShopDialogBox);
    }

    private void RefreshCoinText()
    {
        CoinLabel.text = MyPlayerPrefsManager.loadCoin().ToString();
    }

    /// <summary>
    /// The pack buttons do not check clickDisabled, so each tap plays the click and tries a
    /// purchase.
    /// </summary>
    private void HeartPack1ButtonOnClick(GameObject GO_received)
    {
        GameObject.Find("SoundManager").GetComponent<MySoundManager>().PlaySoundClick();
        // Pack 1 costs 25 coins per heart. This falls to 20, about 19.2, about 18.5 and about 17.9
        // (5000 / 280) for packs 2 to 5.
        ExecuteBuyEnergy(250, 10);
    }
    private void HeartPack2ButtonOnClick(GameObject GO_received)
    {
        GameObject.Find("SoundManager").GetComponent<MySoundManager>().PlaySoundClick();
        ExecuteBuyEnergy(500, 25);
    }
    private void HeartPack3ButtonOnClick(GameObject GO_received)
    {
        GameObject.Find("SoundManager").GetComponent<MySoundManager>().PlaySoundClick();
        ExecuteBuyEnergy(1250, 65);
    }
    private void HeartPack4ButtonOnClick(GameObject GO_received)
    {
        GameObject.Find("SoundManager").GetComponent<MySoundManager>().PlaySoundClick();
        ExecuteBuyEnergy(2500, 135);
    }
    private void HeartPack5ButtonOnClick(GameObject GO_received)
    {
        GameObject.Find("SoundManager").GetComponent<MySoundManager>().PlaySoundClick();
        ExecuteBuyEnergy(5000, 280);
    }
    private void CloseButtonOnClick(GameObject GO_received)
    {
        if (clickDisabled)
        {
            return;
        }
        // Set before going back, so repeated taps are ignored until OnEnable runs again.
        clickDisabled = true;
        GameObject.Find("SoundManager").GetComponent<MySoundManager>().PlaySoundClick();
        GameObject.Find("GameManager").GetComponent<MyScreensLoader>().GoBack();
    }
}
