/*
 * Checks the numeric rules behind the features, each test on a fresh Play. They cover level
 * settings after NewLevel, experience carried across level-ups, the end of the reward ladder, pack
 * cost wrapping, running out of revives, and the coin payout once purchase 2 is owned.
 */
using UnityEngine;
using Xunit;

/// <summary>The rules the features rest on.</summary>
public class Rules {
    [Fact]
    public void LevelsSetColoursFactorCoinsAndTarget () {
        using (Play play = new Play()) {
            play.NewGame();
            Game game = Game.instance;
            Assert.Equal(4, Board.instance.colors);
            Assert.Equal(1, Board.instance.coins);

            // Setting level and calling NewLevel rebuilds that level's settings: level 5 keeps 4
            // colours, and level 10 moves to 5.
            game.level = 5;
            game.NewLevel();
            Assert.Equal(4, Board.instance.colors);
            Assert.Equal(1, game.factor);
            Assert.Equal(3, Board.instance.coins);
            Assert.Equal(2000, game.target);

            game.level = 10;
            game.NewLevel();
            Assert.Equal(5, Board.instance.colors);
            Assert.Equal(3, game.factor);
            Assert.Equal(5, Board.instance.coins);
            Assert.Equal(5400, game.target);
        }
    }

    [Fact]
    public void ExpCarriesOverEachLevelUpAgainstThatLevelsTarget () {
        using (Play play = new Play()) {
            // 2500 experience pays 1000 for level 1 and 1200 for level 2, leaving 300 toward level
            // 3's 1400; the 1000 step matches the level-up in the results feature.
            ExpModel.instance.Exp = 2500;
            Assert.Equal(3, ExpModel.instance.Level);
            Assert.Equal(300, ExpModel.instance.Exp);
            Assert.Equal(1400, ExpModel.instance.targetExp);
        }
    }

    [Fact]
    public void RewardsPastTheLadderReuseItsLastStep () {
        using (Play play = new Play()) {
            // Level 9 is past the ladder, so ApplyReward reuses its last step: 2 stars on top of
            // the new save's 10, with the level still rising to 10.
            Security.instance.SetValue("reward_level", 9);
            ItemsModel.instance.ApplyReward();
            Assert.Equal(10 + 2, ItemsModel.instance.GetStars());
            Assert.Equal(10, ItemsModel.instance.GetRewardLevel());
        }
    }

    [Fact]
    public void PacksWrapAroundAndSetupAddsTheirPrices () {
        using (Play play = new Play()) {
            // A second click on Pack1 raises the cost to 300 and shows Crown; a third click wraps
            // the pack around.
            play.Do("click Play", "click Pack1", "click Pack1");
            Assert.Equal("300", Play.Text("Cost"));
            Assert.True(Play.Shown("Crown"));
            play.Do("click Pack1", "click Pack2");
            Assert.Equal("200", Play.Text("Cost"));
        }
    }

    [Fact]
    public void NoReviveLeftSettlesTheGame () {
        using (Play play = new Play()) {
            play.NewGame();
            ItemManager.instance.revived = 3;
            play.LoseLevel();
            Assert.False(Play.Shown("Revive"));
            Assert.True(Play.Shown("GameOver"));
        }
    }

    [Fact]
    public void AdFreeCoinBlocksPayEight () {
        using (Play play = new Play()) {
            // Marking purchase 2 as bought makes the coin block pay 8 instead of the 5 it pays in
            // the features.
            StorePluginIOS.instance.purchases[2] = true;
            play.NewGame();
            Play.CoinGroupLayout();
            play.Do("tap 1 0");
            Assert.Equal(8, ItemsModel.instance.GetCoins());
        }
    }
}
