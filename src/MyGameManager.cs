/*
 * Runs startup for the game. It grants starting coins and hearts once, builds the database
 * connection strings, copies the database files from streaming assets into persistent storage, and
 * fixes the language. StartInterface runs last, after the connection strings and files are in
 * place.
 */
using UnityEngine;
using System.IO;
using LitJson;

[RequireComponent (typeof(MyScreensLoader))]
public class MyGameManager : MonoBehaviour {
    // Use this for initialization
    private void Start () {
        // The flag stays 0 until this block writes 1, so the grant of 1000 coins and 10 hearts
        // happens only while it is still 0.
        if (MyPlayerPrefsManager.loadZeroIfFirstTime() == 0)
        {
            MyPlayerPrefsManager.saveCoin(MyGameConstants.COIN_FIRST_TIME);
            MyPlayerPrefsManager.saveHeart(MyGameConstants.MAX_HEART);
            MyPlayerPrefsManager.saveZeroIfFirstTime(1);
        }

        MyGameConstants.DB_CONNECTION_STRING_FILE_QUESTION = "URI=file:" + Application.persistentDataPath + "/" + MyGameConstants.FILE_QUESTION_NAME;
        MyGameConstants.DB_CONNECTION_STRING_FILE_GAMESTATE = "URI=file:" + Application.persistentDataPath + "/" + MyGameConstants.FILE_GAMESTATE_NAME;
        MyGameConstants.DB_CONNECTION_STRING_FILE_HINT = "URI=file:" + Application.persistentDataPath + "/" + MyGameConstants.FILE_HINT_NAME;

        // Copy files
        CopyFile(MyGameConstants.FILE_QUESTION_NAME);
        // Only the question file is overwritten on every start. The game state and hint files are
        // copied only when missing, so existing copies are kept.
        CopyFileIfNoFile(MyGameConstants.FILE_GAMESTATE_NAME);
        CopyFileIfNoFile(MyGameConstants.FILE_HINT_NAME);
        // The language is reset to the default and saved on every start.
        Localization.language = MyGameConstants.DEFAULT_LANGUAGE;
        MyPlayerPrefsManager.saveLanguage(MyGameConstants.DEFAULT_LANGUAGE);
        Debug.Log("MyGameManager. End SetLanguage. Time:" + Time.realtimeSinceStartup);
        Debug.Log("MyGameManager. Start StartInterface. Time:" + Time.realtimeSinceStartup);
        GameObject.Find("GameManager").GetComponent<MyScreensLoader>().StartInterface();
        Debug.Log("MyGameManager. End StartInterface. Time:" + Time.realtimeSinceStartup);
    }

    public void CopyFileIfNoFile(string filename)
    {
        string resultFilePath = Application.persistentDataPath + "/" + filename;

        if (!File.Exists(resultFilePath))
        {
            string filePath = Application.streamingAssetsPath + "/" + filename;
            WWW wwwfile = new WWW(filePath);
            // Busy-waits on the main thread until WWW has read the file. WWW is used because on
            // Android the streaming assets path lies inside the package, where File cannot read
            // it.
            while (!wwwfile.isDone) { }

            System.IO.File.WriteAllBytes(resultFilePath, wwwfile.bytes);
        }
    }

    public void CopyFile(string filename)
    {
        string resultFilePath = Application.persistentDataPath + "/" + filename;

        string filePath = Application.streamingAssetsPath + "/" + filename;
        WWW wwwfile = new WWW(filePath);
        while (!wwwfile.isDone) { }

        System.IO.File.WriteAllBytes(resultFilePath, wwwfile.bytes);
    }
}
