/*
 * Loads one question row from the question database and tracks which answer positions and which of
 * the 26 letter options are marked. It then records and checks solved progress in a separate
 * game-state database. loadQuestion must run first: it sets category, stage and level, which every
 * Save and Verify method builds its SQL from, and it rebuilds both selection lists. Each database
 * method opens its own connection through MyDatabaseManager, runs SQL built by string
 * concatenation, and closes the connection before returning.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

using Mono.Data.Sqlite;
using System.Linq;

public class MyQuestionManager : MonoBehaviour
{
    /// <summary>
    /// Set by loadQuestion and read by every Save and Verify method. Being runtime state, it is
    /// hidden from the inspector.
    /// </summary>
    [HideInInspector]
    public int category;
    [HideInInspector]
    public int stage;
    [HideInInspector]
    public int level;
    /// <summary>
    /// Stays -1 until loadQuestion runs. After that it equals answerInString.Length and bounds the
    /// loop in verifyAnswer.
    /// </summary>
    [HideInInspector]
    public int answerLength = -1;
    [HideInInspector]
    public string answerInString = string.Empty;
    [HideInInspector]
    public int optionsLength = -1;
    /// <summary>
    /// After loadQuestion this is the 26 letters A to Z, so optionSelection has one entry per
    /// letter.
    /// </summary>
    [HideInInspector]
    public string optionsInString = string.Empty;
    [HideInInspector]
    public string question;
    /// <summary>
    /// loadQuestion resets this to 0; nothing in this class increments it.
    /// </summary>
    [HideInInspector]
    public int errorCount;
    /// <summary>
    /// Holds one flag per answer character, true once that position counts as filled. Spaces start
    /// out true.
    /// </summary>
    [HideInInspector]
    public List<bool> answerSelection = new List<bool>();
    /// <summary>
    /// Holds one flag per letter of optionsInString, and all are false after loadQuestion.
    /// </summary>
    [HideInInspector]
    public List<bool> optionSelection = new List<bool>();

    /// <summary>
    /// Stores the three numbers first, then reads the first matching QUESTION row and rebuilds all
    /// per-question state from it.
    /// </summary>
    public void loadQuestion(int temp_category, int temp_stage, int temp_level)
    {
        this.category = temp_category;
        this.stage = temp_stage;
        this.level = temp_level;

        // Questions come from the question database file, while every other method here uses the
        // game-state file.
        MyDatabaseManager DB = new MyDatabaseManager(MyGameConstants.DB_CONNECTION_STRING_FILE_QUESTION);
        string cmd = "Select * from QUESTION where category=" +
            category.ToString() +
            " and stage=" + stage.ToString() +
            " and level=" + level.ToString();
        SqliteDataReader reader = DB.ExecuteQuery(cmd);
        reader.Read();
        // Turns the two-character sequence backslash-n stored in the database into a real line
        // break.
        this.question = reader["question"].ToString().Replace("\\n", "\n");
        this.answerInString = reader["answer"].ToString();
        this.answerLength = this.answerInString.Length;
        this.optionsInString = "ABCDEFGHIJKLMNOPQRSTUVWXYZ";
        this.optionsLength = this.optionsInString.Length;
        reader.Close();
        DB.CloseSqlConnection();

        this.answerSelection.Clear();
        this.optionSelection.Clear();
        this.errorCount = 0;
        
        // Spaces are marked in advance so the player never has to fill them. Example: the answer
        // NEW YORK has length 8 and gives false, false, false, true, then four false.
        for (int i = 0; i < this.answerLength; i++)
        {
            if (this.answerInString[i].ToString().Equals(" "))
            {
                this.answerSelection.Add(true);
            }
            else
            {
                this.answerSelection.Add(false);
            }

        }

        for (int i = 0; i < this.optionsLength; i++)
        {
            this.optionSelection.Add(false);
        }
    }

    /// <summary>
    /// Returns true only when every answer position is marked. An empty answer gives true because
    /// the loop never runs, so loadQuestion must have run for the count to match the list.
    /// </summary>
    public bool verifyAnswer()
    {
        for (int i = 0; i < this.answerLength; i++)
        {
            if (!this.answerSelection[i])
            {
                return false;
            }
        }

        return true;
    }

    /// <summary>
    /// Deleting the row before inserting it keeps at most one row per category, stage and level, so
    /// saving the same level twice still leaves a single entry.
    /// </summary>
    public void SaveNewSolvedLevelToDB()
    {
        MyDatabaseManager DB = new MyDatabaseManager(MyGameConstants.DB_CONNECTION_STRING_FILE_GAMESTATE);
        string cmd = "Delete from SolvedLevels where category=" + this.category + " and stage=" + this.stage + " and level=" + this.level;
        DB.ExecuteQuery(cmd);
        cmd = "Insert into SolvedLevels (category, stage, level)";
        cmd += " values (" + this.category + ", " + this.stage + ", " + this.level + ")";
        DB.ExecuteQuery(cmd);
        DB.CloseSqlConnection();
    }

    /// <summary>
    /// Uses the same delete-then-insert pattern as SaveNewSolvedLevelToDB, keyed on category and
    /// stage only.
    /// </summary>
    public void SaveNewSolvedStageToDB()
    {
        MyDatabaseManager DB = new MyDatabaseManager(MyGameConstants.DB_CONNECTION_STRING_FILE_GAMESTATE);
        string cmd = "Delete from SolvedStages where category=" + this.category + " and stage=" + this.stage;
        DB.ExecuteQuery(cmd);
        cmd = "Insert into SolvedStages (category, stage)";
        cmd += " values (" + this.category + ", " + this.stage + ")";
        DB.ExecuteQuery(cmd);
        DB.CloseSqlConnection();
    }

    /// <summary>
    /// Same pattern, keyed on category alone.
    /// </summary>
    public void SaveNewSolvedCategoryToDB()
    {
        MyDatabaseManager DB = new MyDatabaseManager(MyGameConstants.DB_CONNECTION_STRING_FILE_GAMESTATE);
        string cmd = "Delete from SolvedCategories where category=" + this.category;
        DB.ExecuteQuery(cmd);
        cmd = "Insert into SolvedCategories (category)";
        cmd += " values (" + this.category + ")";
        DB.ExecuteQuery(cmd);
        DB.CloseSqlConnection();
    }

    /// <summary>
    /// Uses a fixed game name instead of the current fields, so the table holds at most one row
    /// with that name.
    /// </summary>
    public void SaveNewSolvedGameToDB()
    {
        MyDatabaseManager DB = new MyDatabaseManager(MyGameConstants.DB_CONNECTION_STRING_FILE_GAMESTATE);
        string cmd = "Delete from SolvedGames where game_name='Word: The New Hangman'";
        DB.ExecuteQuery(cmd);
        cmd = "Insert into SolvedGames (game_name)";
        cmd += " values ('Word: The New Hangman')";
        DB.ExecuteQuery(cmd);
        DB.CloseSqlConnection();
    }

    /// <summary>
    /// COUNT(*) is aliased NumberOfRows and read back through its string form. Any count above 0
    /// means this level was saved by SaveNewSolvedLevelToDB.
    /// </summary>
    public bool VerifyIfSolvedLevelFromDB()
    {
        MyDatabaseManager DB = new MyDatabaseManager(MyGameConstants.DB_CONNECTION_STRING_FILE_GAMESTATE);
        string cmd = "Select COUNT(*) as NumberOfRows from SolvedLevels where category=" +
            this.category + " and stage=" + this.stage + " and level=" + this.level;
        SqliteDataReader reader = DB.ExecuteQuery(cmd);
        reader.Read();
        int NumberOfRows = Int32.Parse(reader["NumberOfRows"].ToString());
        reader.Close();
        DB.CloseSqlConnection();
        if (NumberOfRows > 0)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Matches on category and stage, as saved by SaveNewSolvedStageToDB.
    /// </summary>
    public bool VerifyIfSolvedStageFromDB()
    {
        MyDatabaseManager DB = new MyDatabaseManager(MyGameConstants.DB_CONNECTION_STRING_FILE_GAMESTATE);
        string cmd = "Select COUNT(*) as NumberOfRows from SolvedStages where category=" +
            this.category + " and stage=" + this.stage;
        SqliteDataReader reader = DB.ExecuteQuery(cmd);
        reader.Read();
        int NumberOfRows = Int32.Parse(reader["NumberOfRows"].ToString());
        reader.Close();
        DB.CloseSqlConnection();
        if (NumberOfRows > 0)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Matches on category alone, as saved by SaveNewSolvedCategoryToDB.
    /// </summary>
    public bool VerifyIfSolvedCategoryFromDB()
    {
        MyDatabaseManager DB = new MyDatabaseManager(MyGameConstants.DB_CONNECTION_STRING_FILE_GAMESTATE);
        string cmd = "Select COUNT(*) as NumberOfRows from SolvedCategories where category=" + this.category;
        SqliteDataReader reader = DB.ExecuteQuery(cmd);
        reader.Read();
        int NumberOfRows = Int32.Parse(reader["NumberOfRows"].ToString());
        reader.Close();
        DB.CloseSqlConnection();
        if (NumberOfRows > 0)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Counts every row in SolvedGames without filtering on the game name, so any row at all gives
    /// true.
    /// </summary>
    public bool VerifyIfSolvedGameFromDB()
    {
        MyDatabaseManager DB = new MyDatabaseManager(MyGameConstants.DB_CONNECTION_STRING_FILE_GAMESTATE);
        string cmd = "Select COUNT(*) as NumberOfRows from SolvedGames";
        SqliteDataReader reader = DB.ExecuteQuery(cmd);
        reader.Read();
        int NumberOfRows = Int32.Parse(reader["NumberOfRows"].ToString());
        reader.Close();
        DB.CloseSqlConnection();
        if (NumberOfRows > 0)
        {
            return true;
        }
        return false;
    }

}
