/*
 * Runs SQL against SQLite database files through one open connection per object: the constructor
 * opens it, ExecuteQuery binds positional values and returns an open reader, and
 * CloseSqlConnection disposes the command, closes the reader and then the connection. Each static
 * helper builds its own object on a connection string from MyGameConstants, runs its queries and
 * closes it before returning, so no connection outlives a call. Counts go through CountFromDB,
 * which reads the first column of the first row.
 */
using System;
using System.Data;
using Mono.Data.Sqlite;

/// <summary>
/// Wraps one connection to a game database. The static methods count questions in the question
/// database and keep what was solved and the last played level in the game-state database.
/// </summary>
public class MyDatabaseManager
{
    private SqliteConnection dbConnection;
    /// <summary>
    /// Only the latest command and reader are kept; each ExecuteQuery replaces them, and
    /// CloseSqlConnection acts on these alone.
    /// </summary>
    private SqliteCommand dbCommand;
    private SqliteDataReader reader;

    public MyDatabaseManager(string connectionString)
    {
        dbConnection = new SqliteConnection(connectionString);
        dbConnection.Open();
    }

    /// <summary>
    /// Values, if any, are bound in order to the parameters @p0, @p1, ... of the query.
    /// </summary>
    public SqliteDataReader ExecuteQuery(string sqlQuery, params object[] values)
    {
        dbCommand = dbConnection.CreateCommand();
        dbCommand.CommandText = sqlQuery;
        for (int i = 0; i < values.Length; i++)
        {
            // Parameters are named by position: values (3, 2) bind @p0 = 3 and @p1 = 2; with no
            // values the query runs with no parameters.
            dbCommand.Parameters.Add(new SqliteParameter("@p" + i, values[i]));
        }
        // ExecuteReader also runs statements that return no rows, such as the DELETE and INSERT
        // below; the reader stays open until CloseSqlConnection.
        reader = dbCommand.ExecuteReader();
        return reader;
    }

    public void CloseSqlConnection()
    {
        if (dbCommand != null)
        {
            dbCommand.Dispose();
        }
        dbCommand = null;
        if (reader != null)
        {
            reader.Close();
        }
        reader = null;
        if (dbConnection != null)
        {
            dbConnection.Close();
        }
        dbConnection = null;
    }

    private static int CountFromDB(string connectionString, string sqlQuery, params object[] values)
    {
        MyDatabaseManager DB = new MyDatabaseManager(connectionString);
        SqliteDataReader countReader = DB.ExecuteQuery(sqlQuery, values);
        // The result of Read is not checked, since a COUNT query without GROUP BY yields exactly
        // one row, with 0 when nothing matches.
        countReader.Read();
        int count = Convert.ToInt32(countReader[0]);
        DB.CloseSqlConnection();
        return count;
    }

    public static void SaveLastPlayLevelToDB(int category, int stage, int level)
    {
        MyDatabaseManager DB = new MyDatabaseManager(MyGameConstants.DB_CONNECTION_STRING_FILE_GAMESTATE);
        // Clearing first keeps at most one row, the one loadLastPlayLevelFromDB reads back.
        DB.ExecuteQuery("Delete from LastPlayLevel");
        DB.ExecuteQuery("Insert into LastPlayLevel (category, stage, level) values (@p0, @p1, @p2)", category, stage, level);
        DB.CloseSqlConnection();
    }

    /// <summary>
    /// Category, stage and level, in that order.
    /// </summary>
    public static int[] loadLastPlayLevelFromDB()
    {
        // Returned unchanged, as category 1, stage 1, level 1, when nothing has been saved yet.
        int[] lastPlayed = new int[] { 1, 1, 1 };
        MyDatabaseManager DB = new MyDatabaseManager(MyGameConstants.DB_CONNECTION_STRING_FILE_GAMESTATE);
        SqliteDataReader lastReader = DB.ExecuteQuery("Select category, stage, level from LastPlayLevel");
        if (lastReader.Read())
        {
            lastPlayed[0] = Convert.ToInt32(lastReader["category"]);
            lastPlayed[1] = Convert.ToInt32(lastReader["stage"]);
            lastPlayed[2] = Convert.ToInt32(lastReader["level"]);
        }
        DB.CloseSqlConnection();
        return lastPlayed;
    }

    public static int LoadNumberOfLevelsFromDB(int category)
    {
        // Each QUESTION row counts as one level: rows with stages 1, 1 and 2 in a category give 3
        // here.
        return CountFromDB(MyGameConstants.DB_CONNECTION_STRING_FILE_QUESTION, "Select COUNT(*) from QUESTION where category=@p0", category);
    }

    public static int LoadNumberOfLevelsFromDB(int category, int stage)
    {
        return CountFromDB(MyGameConstants.DB_CONNECTION_STRING_FILE_QUESTION, "Select COUNT(*) from QUESTION where category=@p0 and stage=@p1", category, stage);
    }

    public static int GetNumberOfSolvedLevelFromDB(int category)
    {
        return CountFromDB(MyGameConstants.DB_CONNECTION_STRING_FILE_GAMESTATE, "Select COUNT(*) from SolvedLevels where category=@p0", category);
    }

    public static int GetNumberOfSolvedLevelFromDB(int category, int stage)
    {
        return CountFromDB(MyGameConstants.DB_CONNECTION_STRING_FILE_GAMESTATE, "Select COUNT(*) from SolvedLevels where category=@p0 and stage=@p1", category, stage);
    }

    public static bool VerifyIfSolvedLevelFromDB(int category, int stage, int level)
    {
        // Comparing with > 0 gives true even if the same level was saved more than once.
        return CountFromDB(MyGameConstants.DB_CONNECTION_STRING_FILE_GAMESTATE, "Select COUNT(*) from SolvedLevels where category=@p0 and stage=@p1 and level=@p2", category, stage, level) > 0;
    }

    public static int LoadNumberOfStagesFromDB(int category)
    {
        // DISTINCT counts stage numbers, not rows: the same stages 1, 1 and 2 give 2.
        return CountFromDB(MyGameConstants.DB_CONNECTION_STRING_FILE_QUESTION, "Select COUNT(DISTINCT stage) from QUESTION where category=@p0", category);
    }

    public static int GetNumberOfSolvedStagesFromDB(int category)
    {
        // Solved stages and categories come from their own game-state tables, not from
        // SolvedLevels.
        return CountFromDB(MyGameConstants.DB_CONNECTION_STRING_FILE_GAMESTATE, "Select COUNT(*) from SolvedStages where category=@p0", category);
    }

    public static int LoadNumberOfCategoriesFromDB()
    {
        return CountFromDB(MyGameConstants.DB_CONNECTION_STRING_FILE_QUESTION, "Select COUNT(DISTINCT category) from QUESTION");
    }

    public static int GetNumberOfSolvedCategoriesFromDB()
    {
        return CountFromDB(MyGameConstants.DB_CONNECTION_STRING_FILE_GAMESTATE, "Select COUNT(*) from SolvedCategories");
    }
}
