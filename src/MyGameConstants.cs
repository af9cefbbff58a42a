/// <summary>
/// Holds the game's shared settings as constants and static fields: coin rewards and costs, heart
/// limits, ad network and store IDs, database file names, fonts, language options and the category
/// tables. Const members are compiled into their callers, while static fields can be reassigned at
/// runtime. The three database connection strings start out null, and MyGameManager.Start fills
/// them. CATEGORY_NAMES and CATEGORY_QUESTION line up by index.
/// </summary>
public class MyGameConstants {
    public const string APP_NAME_DEFAULT = "Word: The New Hangman";
    public const string APP_BUNDLE_NAME = "com.dratavan.word";

	/// <summary>
	/// 300 seconds is five minutes.
	/// </summary>
	public const int HEART_RECHARGE_TIME_IN_SECONDS = 300;
    /// <summary>
    /// Hearts granted in full on first run by MyGameManager.Start. The heart shop adds hearts
    /// without checking this limit.
    /// </summary>
    public const int MAX_HEART = 10;
    public const string MAX_HEART_TEXT = "[MAX]";

    public const string AD_NETWORK_SELECT_URL = "http://wordgame.example/select_ad_network_v2.php";
    public const string IN_APP_AD_URL = "http://wordgame.example/in_app_ad.php";
    public const string IN_APP_AD_PLATFORM = "1";

    //InMobi
    public const string INMOBI_ID = "YOUR_INMOBI_APP_ID";

    //Vungle
    public const string VUNGLE_APP_ID = "YOUR_VUNGLE_APP_ID";

    //Flurry
    public const string FLURRY_APP_API_KEY = "YOUR_FLURRY_API_KEY";
    public const string FLURRY_ID_BANNER = "Que sabes de Secundaria - Banner";
    public const string FLURRY_ID_INTERSTITIAL = "Que sabes de Secundaria - Interstitial";
    public const string FLURRY_ID_VIDEO = "Que sabes de Secundaria - Video";
    public const int MAX_VIDEO_PLAY_PER_DAY = 5;

    //Admob
    //Banner Ads between questions
    public const string ADMOB_ID_BANNER_ANDROID = "YOUR_ADMOB_BANNER_AD_UNIT_ID";
    //Interstitial Ads between questions
    public const string ADMOB_ID_INTERSTITIAL_ANDROID = "YOUR_ADMOB_INTERSTITIAL_AD_UNIT_ID";
    //Test Device
    public const string ADMOB_TEST_DEVICE = "YOUR_ADMOB_TEST_DEVICE_ID";
    public const int ADMOB_NUMBER_SCREENS_FOR_INTERSTITIAL = 45;

    //Tapjoy
    public const string TAPJOY_APPID = "YOUR_TAPJOY_APP_ID";
    public const string TAPJOY_SECRETKEY = "YOUR_TAPJOY_SECRET_KEY";

    //AdColony
    public const string ADCOLONY_CLIENT_OPTIONS = "version:1.00,store:google";// Extra options used when configuring the AdColony plugin
    public const string ADCOLONY_APPID = "YOUR_ADCOLONY_APP_ID";		// Mobile platform specific application ID
    public const string ADCOLONY_ZONEID = "YOUR_ADCOLONY_ZONE_ID";// Mobile platform specific primary zone ID

    // GooglePlay In-App Purchase
    public const string GOOGLE_PLAY_SECRET = "YOUR_GOOGLE_PLAY_PUBLIC_KEY";
    public const string COIN_PACK1_ID = "coinpack1";
    public const string COIN_PACK2_ID = "coinpack2";
    public const string COIN_PACK3_ID = "coinpack3";
    public const string COIN_PACK4_ID = "coinpack4";
    public const string COIN_PACK5_ID = "coinpack5";
    /// <summary>
    /// Pack amounts and prices are static rather than const, so they can be reassigned at runtime.
    /// As set, pack 1 gives 1000 coins and pack 5 gives 50000.
    /// </summary>
    public static int COIN_PACK1_COIN_AMOUNT = 1000;
    public static int COIN_PACK2_COIN_AMOUNT = 2500;
    public static int COIN_PACK3_COIN_AMOUNT = 7500;
    public static int COIN_PACK4_COIN_AMOUNT = 20000;
    public static int COIN_PACK5_COIN_AMOUNT = 50000;
    /// <summary>
    /// Prices are display strings with the currency symbol included, not numbers.
    /// </summary>
    public static string COIN_PACK1_DEFAULT_PRICE = "$0.99";
    public static string COIN_PACK2_DEFAULT_PRICE = "$1.99";
    public static string COIN_PACK3_DEFAULT_PRICE = "$4.99";
    public static string COIN_PACK4_DEFAULT_PRICE = "$9.99";
    public static string COIN_PACK5_DEFAULT_PRICE = "$19.99";

    /*   Personalized Database    */
    public static string DB_CONNECTION_STRING_FILE_QUESTION;
    /// <summary>
    /// Like DB_CONNECTION_STRING_FILE_QUESTION above, this stays null until MyGameManager.Start
    /// sets it to URI=file: plus the persistent data path and file name. Any database access must
    /// therefore come after that Start.
    /// </summary>
    public static string DB_CONNECTION_STRING_FILE_GAMESTATE;
    public static string DB_CONNECTION_STRING_FILE_HINT;
    /// <summary>
    /// MyGameManager.Start grants COIN_FIRST_TIME coins and MAX_HEART hearts on first run.
    /// </summary>
    public const int COIN_FIRST_TIME = 1000;
    public const int COIN_FREE_PER_DAY = 30;
    public const int COIN_SOLVE_LEVEL = 30;
    public const int COIN_SOLVE_STAGE = 100;
    public const int COIN_SOLVE_CATEGORY = 100;
    /// <summary>
    /// Showing a letter costs 200 coins, removing one costs 50, and solving the whole question
    /// costs 300.
    /// </summary>
    public const int COIN_HINT_SHOW_LETTER = 200;
    public const int COIN_HINT_REMOVE_LETTER = 50;
    public const int COIN_HINT_SOLVE_QUESTION = 300;
    /// <summary>
    /// Added in MyFacebookManager.FacebookFeed when the feed is requested. For example, 1000
    /// starting coins become 1250.
    /// </summary>
    public const int COIN_FACEBOOK_APP_SHARE = 250;
    public const int COIN_FACEBOOK_LIKE_US = 250;
    public const int COIN_RATE_APP = 250;
    public const int COIN_WATCH_VIDEO = 30;
    public const string APP_MARKET_URL = "market://details?id=com.dratavan.word";
    /// <summary>
    /// Posted as the link in the Facebook feed and appended to the screenshot message.
    /// </summary>
    public const string APP_WEB_URL = "http://play.google.com/store/apps/details?id=com.dratavan.word";
    public const string COMPANY_NAME = "DrataVan";
    /// <summary>
    /// Used as the feed's link caption.
    /// </summary>
    public const string COMPANY_URL = "www.wordgame.example";
	public const string WEBSITE_URL = "market://search?q=pub:DrataVan";
    public const string FACEBOOK_PAGE_URL = "http://www.facebook.com/dratavan";
    public const string FACEBOOK_MARKET_URL = "fb://page/000000000000000";

    /// <summary>
    /// The question, game state and hint databases. MyGameManager copies them from streaming assets
    /// into the persistent data path, where the connection strings point.
    /// </summary>
    public static string FILE_QUESTION_NAME = "libquest.dll";
    public static string FILE_GAMESTATE_NAME = "libgamestate.dll";
    public static string FILE_HINT_NAME = "libhint_v1.dll";
    public static string FONT_TITLE_KOREAN = "Fonts/aHanuiM";
    public static string FONT_TITLE_LATIN = "Fonts/Cabin-Bold-TTF";
    public static string FONT_MESSAGE_LATIN = "Fonts/MICROSS";
    public static string FONT_MESSAGE_KOREAN = "Fonts/aHanuiL";
    public static string FONT_OTHER_LATIN = "Fonts/Broadway_latin";
    public static string FONT_OTHER_KOREAN = "Fonts/aHanuiM";

    /// <summary>
    /// Vertical offsets for the Korean fonts, kept static so they can be changed at runtime.
    /// </summary>
    public static float FONT_TITLE_KOREAN_Y_CHANGE = 0.03f;
    public const bool USE_CHOOSE_CATEGORY = true;
    public const bool USE_CHOOSE_STAGE = true;
    public const bool USE_CHOOSE_LEVEL = true;
    public const bool USE_IMAGE_IN_LEVEL_BUTTON = false;
    public static float FONT_MESSAGE_KOREAN_Y_CHANGE = 0.02f;
    public static float FONT_OTHER_KOREAN_Y_CHANGE = 0.03f;

    /// <summary>
    /// MyGameManager.Start sets the language to DEFAULT_LANGUAGE on every launch, whatever these
    /// flags hold.
    /// </summary>
    public const bool ONLY_USE_DEFAULT_LANGUAGE = true;
    public const string DEFAULT_LANGUAGE = "English";
    public const bool SUPPORT_KOREAN = false;
    public static string[] AVAILABLE_LANGUAGES = {"English", "Spanish", "Korean", "Portuguese", "German", "French", "Italian"};

    /// <summary>
    /// Fourteen names at indices 0 to 13; CATEGORY_QUESTION below reads them by index.
    /// </summary>
    public static string[] CATEGORY_NAMES = new string[] {"Actors & Actresses", "Animals", "Automobiles", "Brands", 
	                                                            "Business", "Cartoon", "Christmas & New Year", "Dictionary",
	                                                            "Kids", "Movies", "Music", "Places", "Sports", "Technology"};
	/// <summary>
	/// Static initializers run in textual order, so CATEGORY_NAMES must stay declared above this
	/// array, or the type initializer would index a null array. Entries 0 and 6 are literal text
	/// rather than built from CATEGORY_NAMES, and every entry ends with two line breaks.
	/// </summary>
	public static string[] CATEGORY_QUESTION = {"Category: Actor/Actress\n\n", 
                                                      "Category: " + CATEGORY_NAMES[1] + "\n\n", 
                                                      "Category: " + CATEGORY_NAMES[2] + "\n\n", 
                                                      "Category: " + CATEGORY_NAMES[3] + "\n\n", 
                                                      "Category: " + CATEGORY_NAMES[4] + "\n\n",
                                                      "Category: " + CATEGORY_NAMES[5] + "\n\n",
                                                      "Category: X-max & New Year\n\n",
                                                      "Category: " + CATEGORY_NAMES[7] + "\n\n",
                                                      "Category: " + CATEGORY_NAMES[8] + "\n\n",
                                                      "Category: " + CATEGORY_NAMES[9] + "\n\n",
                                                      "Category: " + CATEGORY_NAMES[10] + "\n\n",
                                                      "Category: " + CATEGORY_NAMES[11] + "\n\n",
                                                      "Category: " + CATEGORY_NAMES[12] + "\n\n",
                                                      "Category: " + CATEGORY_NAMES[13] + "\n\n"};
    /// <summary>
    /// ID bases ascend from 1000 to 7000 in steps of 500 or 1000.
    /// </summary>
    public const int PREFIX_ANSWER_ID = 1000;
    public const int PREFIX_ANSWER_BACK_ID = 1500;
    public const int PREFIX_OPTION_ID = 2000;
    public const int PREFIX_OPTION_BACK_ID = 3000;
    public const int PREFIX_ANSWER_BLANK_SPACE_ID = 4000;
    public const int PREFIX_STAGE_BUTTON_ID = 5000;
	public const int PREFIX_LEVEL_BUTTON_ID = 6000;
    public const int PREFIX_IN_APP_AD_ID = 7000;
}
