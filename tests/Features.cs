/*
 * Plays the game end to end, one test per feature. Each test opens a Play on a fresh save folder,
 * sends the commands that a user's clicks, taps and waits would produce, and checks shown objects,
 * label text and singleton state. Play.Layout loads an exact board through PlayerPrefs and
 * Board.Restore, with rows given top first. Restart quits, saves and rebuilds on the same folder
 * to test what persists. Disposing the Play deletes the folder and fails the test if the captured
 * console output contains "Exception:".
 */
using System;
using System.IO;
using System.Text;
using UnityEngine;
using Xunit;

/// <summary>One test a feature, played from the example's start as a user would.</summary>
public class Features {
    /// <summary>
    /// A leaderboard record for rank 5 of 100 players with a score of 1234, sent to GameCenter
    /// below.
    /// </summary>
    const string GameCenterRecord = "{\"leaderboard\":\"best_score\",\"playerscope\":0,\"timescope\":0,\"rank\":5,\"totalplayers\":100,\"score\":1234}";

    [Fact]
    public void MainMenuShowsRankBestScoreAndAward () {
        using (Play play = new Play()) {
            Assert.Equal("no rank", Play.Text("Rank"));
            Assert.False(Play.Shown("TopPercent"));
            Assert.Equal("0", Play.Text("Best"));
            Assert.Equal("Private(lv.1)", Play.Text("Award"));
            Assert.False(Play.Shown("MoreGames"));

            play.Do("send GameCenter OnGameCenterRefreshed " + GameCenterRecord);
            Assert.Equal("5", Play.Text("Rank"));
            Assert.Equal(Play.Format("{0:P0}", 0.96f), Play.Text("TopPercent"));

            // Restart sends no new record, yet the rank is still expected to read 5.
            play.Restart();
            Assert.Equal("5", Play.Text("Rank"));
        }
    }

    [Fact]
    public void DailyRewardPaysTheStreakDayAndKeepsTheStreak () {
        using (Play play = new Play()) {
            // The reward panel and MoreGames appear only from the second launch on, so the test
            // restarts first.
            play.Restart();
            Assert.True(Play.Shown("Reward"));
            Assert.True(Play.Shown("MoreGames"));
            play.Do("wait 1");
            Assert.Equal(100, ItemsModel.instance.GetCoins());
            Assert.Equal("100", Play.Text("Coins"));

            play.Restart();
            Assert.False(Play.Shown("Reward"));
            Assert.Equal(1, ItemsModel.instance.GetRewardLevel());

            // Backdating the stored reward time by a day and a half makes the next launch the
            // following day: Day2 is ticked, and 100 more coins bring the total to 200.
            Security.instance.SetValue("reward_time", DateTime.Now.AddDays(-1.5).ToString());
            play.Restart();
            play.Do("wait 1");
            Assert.True(GameObject.Find("Day2").GetComponent<UICheckbox>().isChecked);
            Assert.Equal(200, ItemsModel.instance.GetCoins());
            Assert.Equal(2, ItemsModel.instance.GetRewardLevel());
        }
    }

    [Fact]
    public void SetupPaysThePacksAndStartsLevelOne () {
        using (Play play = new Play()) {
            // Both packs cost 300 together; with no coins yet, Start asks to open the shop instead
            // of starting.
            play.Do("click Play", "click Pack1", "click Pack2");
            Assert.Equal("300", Play.Text("Cost"));

            play.Do("click Start");
            Assert.True(Play.Shown("AskShop"));
            Assert.False(Play.Shown("Game"));
            play.Do("click AskShopYes");
            Assert.True(Play.Shown("Shop"));
            play.Do("click ShopClose");

            // With 1000 coins, Start pays the 300, leaving 700, and opens level 1 on a full 8 by 8
            // board.
            ItemsModel.instance.AddCoins(1000);
            play.Do("click Start");
            Assert.Equal(700, ItemsModel.instance.GetCoins());
            Assert.False(Play.Shown("Setup"));
            Assert.Equal(1, Game.instance.level);
            Assert.Equal(1000, Game.instance.target);
            Assert.Equal(64, Play.Blocks());
        }
    }

    [Fact]
    public void PoppingAGroupScoresAndPaysItsCoins () {
        using (Play play = new Play()) {
            play.NewGame();
            Play.CoinGroupLayout();
            // Rows are given top first, so tap 7 1 hits the 1 at the right end of the second row
            // from the bottom; with a 2 to its left and a 2 below, it has no pair, so nothing
            // pops.
            play.Do("tap 7 1");
            Assert.Equal(16, Play.Blocks());
            Assert.Equal(0, Game.instance.score);

            // This tap pops the a and the two 0s, the three colour-0 blocks of the bottom row.
            // Expected scores across these tests fit five times the group size squared: 3 blocks
            // give 45, 14 give 980 and 24 give 2880.
            play.Do("tap 1 0", "wait 1");
            Assert.Equal(45, Game.instance.score);
            Assert.Equal("45", Play.Text("ScoreLabelWTF"));
            Assert.Equal(5, Game.instance.coins);
            Assert.Equal(5, ItemsModel.instance.GetCoins());
            Assert.Equal(13, Play.Blocks());
            // Column 0 held the a under a 2; the 2 falls to the bottom cell and the cell above it
            // empties, which shows that blocks is indexed column first.
            Assert.Equal(2, Board.instance.blocks[0, 0].color);
            Assert.Null(Board.instance.blocks[0, 1]);
        }
    }

    [Fact]
    public void ABoardWithNoMovesIsSettledIntoTheNextLevel () {
        using (Play play = new Play()) {
            play.NewGame();
            // Columns 0 to 2 form one group of 24 blocks beside a lone 1 and a lone 2; popping it
            // leaves no pair, so the board locks and the level settles.
            Play.Layout("000.....", "000.....", "000.....", "000.....", "000.....", "000.....", "000.....", "00012...");
            play.Do("tap 0 0");
            Assert.True(Board.instance.locked);
            Assert.True(Play.Shown("LevelWin(Clone)"));
            Assert.True(Play.Shown("SettlePanel(Clone)"));

            play.Do("wait 7");
            Assert.False(Play.Shown("SettlePanel(Clone)"));
            // The settle adds 1960 to the 2880 scored, and level 2's target is that total of 4840
            // plus 1200.
            Assert.Equal(2880 + 1960, Game.instance.score);
            Assert.Equal(2, Game.instance.level);
            Assert.Equal(4840 + 1200, Game.instance.target);
            Assert.Equal(64, Play.Blocks());

            Game.instance.factor = 0;
            Game.instance.baseScore = 0;
            play.Do("send Game Load", "wait 1");
            Assert.Equal(1, Game.instance.factor);
            Assert.Equal(0, Game.instance.progressSlider.sliderValue);
        }
    }

    [Fact]
    public void ReviveIsPaidWithStarsUntilTheCountdownRunsOut () {
        using (Play play = new Play()) {
            play.NewGame();
            play.LoseLevel();
            Assert.Equal("5", Play.Text("RevivePrice"));
            // The first revive costs 5 of the 10 stars a new save holds, and play resumes at level
            // 2 with 1000 points.
            play.Do("click ReviveButton", "wait 2");
            Assert.Equal(5, ItemsModel.instance.GetStars());
            Assert.Equal(2, Game.instance.level);
            Assert.Equal(1000, Game.instance.score);

            play.LoseLevel();
            Assert.Equal("10", Play.Text("RevivePrice"));
            // The second revive costs 10, more than the 5 left, so the click pays nothing;
            // choosing 1 opens the shop, and the countdown ends the game only after the shop is
            // closed.
            play.Do("click ReviveButton");
            Assert.Equal(5, ItemsModel.instance.GetStars());
            play.Do("send ReviveCounter OnUserChoose 1", "wait 11");
            Assert.True(Play.Shown("Shop"));
            Assert.False(Play.Shown("GameOver"));
            play.Do("click ShopClose", "wait 11");
            Assert.True(Play.Shown("GameOver"));
        }
    }

    [Fact]
    public void ResultsPayTheBonusesLevelUpAndGoBackToTheMenu () {
        using (Play play = new Play()) {
            play.NewGame();
            ExpModel.instance.Exp = 995;
            // Columns 0 and 1 hold one 14-block group above twelve alternating 1s and 2s; popping
            // it scores 980, short of the 1000 target, and leaves no pair, so the game ends after
            // the countdown.
            Play.Layout("........", "00......", "00......", "00......", "00......", "00......", "00121212", "00212121");
            play.Do("tap 0 0", "wait 8", "wait 11");
            Assert.True(Play.Shown("GameOver"));
            // A bonus of 9, shown as 9(1%), is added to the 980, and 9.89 experience lifts 995
            // past the 1000 needed for level 2, with the remainder kept.
            Assert.Equal(980 + 9, Game.instance.totalScore);
            Assert.Equal("9(1%)", Play.Text("ScoreBonus"));
            Assert.Equal("+200", Play.Text("CoinBonus"));
            Assert.Equal(2, ExpModel.instance.Level);
            Assert.Equal(995 + 9.89f - 1000, ExpModel.instance.Exp, 2);
            Assert.Equal(200 + 2 * 50, ItemsModel.instance.GetCoins());

            play.Do("wait 5");
            Assert.Equal("989", Play.Text("FinalScore"));
            Assert.True(Play.Shown("NewHighScore"));
            Assert.Equal("2", Play.Text("NewLevel"));
            Assert.False(Play.Shown("HUD"));
            play.Do("click LevelUpOK", "click Back");
            Assert.True(Play.Shown("HUD"));
            Assert.True(Play.Shown("MainMenu"));
            Assert.False(Play.Shown("Game"));
            Assert.Equal("989", Play.Text("Best"));

            play.NewGame();
            play.LoseLevel();
            play.Do("wait 11");
            Assert.True(Play.Shown("GameOver"));
        }
    }

    [Fact]
    public void ItemsRemoveWhatTheCursorCoversAndRefillUpTheirPriceLadder () {
        using (Play play = new Play()) {
            play.NewGame();
            // A full board of one colour makes the item's effect countable in blocks: the first
            // tap places the cursor, and a second tap on the same cell removes the 8 blocks it
            // covers.
            Play.Layout("00000000", "00000000", "00000000", "00000000", "00000000", "00000000", "00000000", "00000000");
            play.Do("click Item1", "tap 2 2");
            Assert.True(Play.Shown("Cursor"));
            play.Do("tap 2 2");
            Assert.Equal(56, Play.Blocks());
            Assert.False(Play.Shown("Cursor"));
            Assert.Equal(BoardMode.NormalMode, BoardController.instance.mode);
            Assert.Equal("x 0", GameObject.Find("Item1").GetComponent<ItemButton>().numLabel.text);
            Assert.Equal(1, ItemManager.instance.usedCounts[0]);

            play.Do("click Item1", "send ItemsModel OnUserChoose 1");
            Assert.True(Play.Shown("Shop"));
            play.Do("click ShopClose");

            ItemsModel.instance.AddCoins(1000);
            // Refills cost 100, then 200, then 400 coins, and each use removes 8 more blocks: 56 −
            // 3 × 8 = 32 blocks, and 1000 − 700 = 300 coins.
            foreach (int price in new int[] { 100, 200, 400 }) {
                int coins = ItemsModel.instance.GetCoins();
                play.Do("click Item1");
                Assert.Equal(coins - price, ItemsModel.instance.GetCoins());
                play.Do("click Item1", "tap 0 0", "tap 0 0");
            }
            Assert.Equal(32, Play.Blocks());
            Assert.True(Play.Shown("SoldOut"));
            play.Do("click Item1");
            Assert.Equal(300, ItemsModel.instance.GetCoins());

            play.Do("click PauseButton", "click Quit");
            play.NewGame();
            Assert.Equal(0, ItemManager.instance.usedCounts[0]);
        }
    }

    [Fact]
    public void TheBrushRemovesOneBlockForOneStar () {
        using (Play play = new Play()) {
            play.NewGame();
            // The brush takes one star per block: one of the 64 blocks goes and the stars drop
            // from 10 to 9.
            play.Do("click StarsButton");
            Assert.True(Play.Shown("Popup"));
            play.Do("tap 3 3");
            Assert.Equal(63, Play.Blocks());
            Assert.Equal(9, ItemsModel.instance.GetStars());
            Assert.False(Play.Shown("Popup"));

            ItemsModel.instance.AddStars(-9);
            play.Do("click StarsButton");
            Assert.False(Play.Shown("Popup"));
            play.Do("send ItemsModel OnUserChoose 1");
            Assert.True(Play.Shown("Shop"));
        }
    }

    [Fact]
    public void HighScoreTableShowsTheTenBestWithLevelsAndBubbles () {
        using (Play play = new Play()) {
            play.NewGame();
            Play.CoinGroupLayout();
            play.Do("tap 1 0");
            // Eleven scores, 100 to 1100 at levels 1 to 11; the table keeps the ten best, so Slot1
            // holds 1100 and Slot10 holds 200.
            for (int i = 1; i <= 11; i++) UserData.instance.SaveScore(i, i * 100);
            play.Do("click PauseButton", "click Quit", "click HighScoreButton");
            Transform first = GameObject.Find("Slot1").transform, last = GameObject.Find("Slot10").transform;
            Assert.Equal("1.", first.Find("No").GetComponent<UILabel>().text);
            Assert.Equal("1100", first.Find("Score").GetComponent<UILabel>().text);
            Assert.Equal("Level 11", first.Find("Level").GetComponent<UILabel>().text);
            Assert.Equal("200", last.Find("Score").GetComponent<UILabel>().text);
            Assert.Equal("3", Play.Text("Bubbles"));
            Assert.Equal("no rank", Play.Text("MyRank"));
        }
    }

    [Fact]
    public void ShopOpensOverAnyScreenAndPutsTheHudBack () {
        using (Play play = new Play()) {
            play.NewGame();
            Play.CoinGroupLayout();
            // With the shop open over the game, a tap pops nothing, and BuyCoins and DebugCoins
            // leave the coins at 0.
            play.Do("click CoinsButton", "tap 1 0");
            Assert.Equal(16, Play.Blocks());
            Assert.False(Play.Shown("LevelInfo"));
            Assert.Equal("$0.99", Play.Text("BuyCoinsPrice"));
            play.Do("click BuyCoins", "click DebugCoins");
            Assert.Equal(0, ItemsModel.instance.GetCoins());
            Assert.True(Play.Shown("RemoveAds"));
            play.Do("click ShopClose");
            // Over the game, closing the shop shows StarsDock; over the menu, closing it brings
            // LevelInfo back and hides StarsDock.
            Assert.True(Play.Shown("StarsDock"));

            play.Do("click PauseButton", "click Quit", "click ShopButton");
            Assert.False(Play.Shown("LevelInfo"));
            Assert.True(Play.Shown("StarsDock"));
            play.Do("click ShopClose");
            Assert.True(Play.Shown("LevelInfo"));
            Assert.False(Play.Shown("StarsDock"));
        }
    }

    [Fact]
    public void PauseCoversTheBoardLoadRestoresTheGameAndSavesSurviveARestart () {
        using (Play play = new Play()) {
            play.NewGame();
            Play.CoinGroupLayout();
            play.Do("click PauseButton", "tap 1 0");
            Assert.Equal(16, Play.Blocks());
            play.Do("click Continue", "tap 1 0");
            Assert.False(Play.Shown("PausePanel"));
            Game.instance.score = 0;
            Board.instance.ClearBoard();
            // Load restores the 45 points and 13 blocks left after the pop, undoing the test's
            // zeroed score and cleared board.
            play.Do("send Game Load");
            Assert.Equal(45, Game.instance.score);
            Assert.Equal(13, Play.Blocks());

            play.Restart();
            Assert.Equal(45, PlayerPrefs.GetInt("score"));
            Assert.Equal(2, ItemsModel.instance.GetMainMenuTimes());
            Assert.Equal(1, ItemsModel.instance.GetAmount("row"));
            // The key mainmenu_times must not appear as plain UTF-8 text anywhere in data.bin.
            byte[] file = File.ReadAllBytes(Path.Combine(play.folder, "data.bin"));
            Assert.DoesNotContain("mainmenu_times", Encoding.UTF8.GetString(file));
        }
    }

    [Fact]
    public void FacebookLeaderboardFillsTheFriendsList () {
        using (Play play = new Play()) {
            // Two friends in the leaderboard's JSON form fill friends in order, and the list
            // survives a Restart.
            play.Do("send FacebookManager OnLeaderboardFetched [{\"name\":\"Ann\",\"score\":300,\"uid\":\"7\"}, {\"name\":\"Bob\",\"score\":100,\"uid\":\"8\"}]");
            Assert.Equal(2, FacebookManager.instance.friends.Length);
            Assert.Equal("Ann", FacebookManager.instance.friends[0].name);
            Assert.Equal(300, FacebookManager.instance.friends[0].score);

            play.Restart();
            Assert.Equal("Bob", FacebookManager.instance.friends[1].name);
        }
    }
}
