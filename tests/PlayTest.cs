/*
 * Plays level 1 of stage 1 in category 1 through the game harness. The first solve adds the solve
 * reward to the coins and the top-bar label and is recorded as solved, and Next opens level 2.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class PlayTest
{
    [Fact]
    public void SolveALevel_EndLevelDialogPaysTheFirstSolveOnlyAndNextPlaysTheNextLevel()
    {
        Game.Start();
        Game.Click("CloseButton");
        Game.Play(1, 1, 1);
        int coins = Game.Coins;
        Game.Solve();
        Assert.True(Game.Visible("EndLevelDialogBox"));
        Assert.Equal(coins + MyGameConstants.COIN_SOLVE_LEVEL, Game.Coins);
        Assert.Equal(Game.Coins.ToString(), Game.Text("TopBar/CoinShopButton/CoinLabel"));
        Assert.True(MyDatabaseManager.VerifyIfSolvedLevelFromDB(1, 1, 1));
        Game.Click("NextButton");
        Assert.Equal(2, Game.Question.level);

        Game.Back();
        Game.Click("6001");
        // Coins are read again so the final assertion can show that this solve adds nothing.
        coins = Game.Coins;
        Game.Solve();
        Assert.True(Game.Visible("EndLevelDialogBox"));
        Assert.Equal(coins, Game.Coins);
    }
}
