/*
 * Checks MyDatabaseManager's counting and last-played queries against two small SQLite files built
 * by hand in a new temporary folder. The constructor creates the question and game-state databases
 * and points the static connection-string constants at them. The static query methods then read
 * these files instead of the shipped data. xUnit builds a new instance for each test, so every
 * test gets fresh files and Dispose deletes them. Because the constants are static, the
 * assembly-wide setting that turns off parallel tests keeps one test from redirecting another's
 * queries.
 */
using System;
using System.IO;
using Mono.Data.Sqlite;
using Xunit;

public class DatabaseTest : IDisposable
{
    /// <summary>
    /// A new GUID per instance keeps the folders of separate tests apart.
    /// </summary>
    private readonly string folder = Path.Combine(Path.GetTempPath(), "wordgame-db-" + Guid.NewGuid().ToString("N"));

    public DatabaseTest()
    {
        Directory.CreateDirectory(folder);
        // Category 1 has stage 1 with levels 1 and 2 and stage 2 with level 1, which makes three
        // levels in all; category 2 has a single level.
        MyGameConstants.DB_CONNECTION_STRING_FILE_QUESTION = Make("q.db",
            "CREATE TABLE QUESTION (category INTEGER, stage INTEGER, level INTEGER, question TEXT, answer TEXT);" +
            "INSERT INTO QUESTION VALUES (1,1,1,'q','A'),(1,1,2,'q','B'),(1,2,1,'q','C'),(2,1,1,'q','D');");
        // Solved data: levels 1-1-2 and 1-2-1, stage 1-2 and category 2. The LastPlayLevel table
        // starts empty.
        MyGameConstants.DB_CONNECTION_STRING_FILE_GAMESTATE = Make("g.db",
            "CREATE TABLE SolvedLevels (category INTEGER, stage INTEGER, level INTEGER);" +
            "CREATE TABLE SolvedStages (category INTEGER, stage INTEGER);" +
            "CREATE TABLE SolvedCategories (category INTEGER);" +
            "CREATE TABLE LastPlayLevel (category INTEGER, stage INTEGER, level INTEGER);" +
            "INSERT INTO SolvedLevels VALUES (1,1,2),(1,2,1);INSERT INTO SolvedStages VALUES (1,2);INSERT INTO SolvedCategories VALUES (2);");
    }

    private string Make(string name, string sql)
    {
        // Mono.Data.Sqlite connection strings take the URI=file: form, followed by the database
        // file's path.
        string connection = "URI=file:" + Path.Combine(folder, name);
        var db = new MyDatabaseManager(connection);
        db.ExecuteQuery(sql);
        db.CloseSqlConnection();
        return connection;
    }

    public void Dispose() { Directory.Delete(folder, true); }

    [Fact]
    public void CountsQuestionsAndSolvedOnes()
    {
        // The one-argument overload counts the levels across all of a category's stages (2 + 1 =
        // 3), while the two-argument overload counts a single stage.
        Assert.Equal(3, MyDatabaseManager.LoadNumberOfLevelsFromDB(1));
        Assert.Equal(2, MyDatabaseManager.LoadNumberOfLevelsFromDB(1, 1));
        Assert.Equal(2, MyDatabaseManager.GetNumberOfSolvedLevelFromDB(1));
        Assert.Equal(1, MyDatabaseManager.GetNumberOfSolvedLevelFromDB(1, 1));
        // Category 2 is marked solved, yet it has no solved level rows, so the level and category
        // counts are stored separately.
        Assert.Equal(0, MyDatabaseManager.GetNumberOfSolvedLevelFromDB(2));
        Assert.Equal(2, MyDatabaseManager.LoadNumberOfStagesFromDB(1));
        Assert.Equal(1, MyDatabaseManager.GetNumberOfSolvedStagesFromDB(1));
        Assert.Equal(2, MyDatabaseManager.LoadNumberOfCategoriesFromDB());
        Assert.Equal(1, MyDatabaseManager.GetNumberOfSolvedCategoriesFromDB());
        Assert.True(MyDatabaseManager.VerifyIfSolvedLevelFromDB(1, 1, 2));
        Assert.False(MyDatabaseManager.VerifyIfSolvedLevelFromDB(1, 1, 1));
    }

    [Fact]
    public void LastPlayedLevelIsKeptAsOneRow()
    {
        // With no row in LastPlayLevel, the loader falls back to 1, 1, 1.
        Assert.Equal(new[] { 1, 1, 1 }, MyDatabaseManager.loadLastPlayLevelFromDB());
        MyDatabaseManager.SaveLastPlayLevelToDB(3, 2, 4);
        // The second save replaces the first rather than adding a row that the loader might read
        // instead.
        MyDatabaseManager.SaveLastPlayLevelToDB(5, 1, 2);
        Assert.Equal(new[] { 5, 1, 2 }, MyDatabaseManager.loadLastPlayLevelFromDB());
    }
}
