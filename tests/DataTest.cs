/*
 * Reads the game's shipped question and localization data through its own manager classes. The
 * first test walks every level of categories 1 to 14, loads each question, and checks its text and
 * answer. It also checks that the answer wraps into at most three rows of twelve letters. The
 * second test finds every literal key that the source files pass to Localization.Get and checks
 * that each non-English language translates it. Both tests start a new player first, so the
 * databases are copied and Localization is set up before any query runs.
 */
using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Mono.Data.Sqlite;
using Xunit;

/// <summary>The data that ships with the game, read through the game's own classes.</summary>
public class DataTest
{
    [Fact]
    public void EveryCategoryHasTwoStagesOfTwoLevelsWithAnswersThatFitTheRows()
    {
        Game.Start();
        // The number of categories in the question database must equal the length of the
        // CATEGORY_NAMES array, so adding a category means changing both.
        Assert.Equal(MyGameConstants.CATEGORY_NAMES.Length, MyDatabaseManager.LoadNumberOfCategoriesFromDB());
        var question = new MyQuestionManager();
        // The upper bound of 14 is fixed here rather than read from the database, so categories
        // beyond 14 go unchecked.
        for (int category = 1; category <= 14; category++)
        {
            int stages = MyDatabaseManager.LoadNumberOfStagesFromDB(category);
            Assert.True(stages >= 2, "category " + category);
            for (int stage = 1; stage <= stages; stage++)
            {
                int levels = MyDatabaseManager.LoadNumberOfLevelsFromDB(category, stage);
                Assert.True(levels >= 2, "stage " + category + "-" + stage);
                for (int level = 1; level <= levels; level++)
                {
                    question.loadQuestion(category, stage, level);
                    // Answers may only be upper-case letters, in words separated by single spaces,
                    // because the play screen shows one option button per letter.
                    Assert.Matches("^[A-Z]+( [A-Z]+)*$", question.answerInString);
                    Assert.True(question.question.Length > 10);
                    // Greedy wrap with rows twelve letters wide: a word moves to a new row when it
                    // would pass twelve, and each word then takes one more cell for the space
                    // after it. For NEW YORK CITY, NEW makes used 4, YORK gives 4+4=8 and used 9,
                    // and CITY gives 9+4=13, which starts row 2, so rows ends at 2.
                    int rows = 1, used = 0;
                    foreach (string word in question.answerInString.Split(' '))
                    {
                        if (used + word.Length > 12) { rows++; used = 0; }
                        used += word.Length + 1;
                    }
                    Assert.True(rows <= 3 && question.answerInString.Split(' ').All(w => w.Length <= 12), question.answerInString);
                }
            }
        }
        // A new player has no saved last level, and the loader then reports category 1, stage 1,
        // level 1.
        Assert.Equal(new[] { 1, 1, 1 }, MyDatabaseManager.loadLastPlayLevelFromDB());
    }

    [Fact]
    public void EveryKeyTheScriptsAskForIsLocalizedInEveryLanguage()
    {
        Game.Start();
        // Climbs four folders up from the test binaries to reach the game's src folder, so the
        // check depends on the build output layout.
        string src = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../src");
        // Only keys written as a literal of letters alone are found; keys built at run time or
        // containing digits or underscores are not checked.
        string[] keys = Directory.GetFiles(src, "*.cs")
            .SelectMany(f => Regex.Matches(File.ReadAllText(f), "Localization.Get\\s*\\(\"([A-Za-z]+)\"\\)").Cast<Match>().Select(m => m.Groups[1].Value))
            .Distinct().ToArray();
        Assert.Contains("SuccessHeartPurchase", keys);
        foreach (string language in MyGameConstants.AVAILABLE_LANGUAGES)
        {
            Localization.language = language;
            // English, the first column, may read as its key (Level); every other language differs.
            foreach (string key in keys.Where(k => language != "English"))
                Assert.NotEqual(key, Localization.Get(key));
            // Every language must keep the {0} placeholder in the hint message, which is filled in
            // with a value when the message is formatted.
            Assert.Contains("{0}", Localization.Get("HintSolveMessage"));
        }
        Assert.Equal("Word Game", Localization.Get("AppName"));
    }
}
