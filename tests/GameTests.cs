// One test a job, each through the example's scenes as a player drives them.
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using NSFeaturesUpdates;
using NSForms;
using NSGameDificult;
using NSGamePlay;
using NSGoogleAds;
using NSSkins;
using UnityEngine;
using Xunit;

/// <summary>
/// Deriving from GameTest puts each test's console output in Out and restores Console.Out on
/// Dispose, so any assertion on Out sees only that test's lines; this depends on test
/// parallelization being turned off for the assembly.
/// </summary>
public class GameTests : GameTest
{
    [Fact]
    public void HomeOpensTheTimeTrialAfterItsTransitionAndTheNoAdsPanel()
    {
        Scenes.Start("home");
        // A frames command with no count and a touch with a non-numeric coordinate are expected to
        // return false instead of running.
        Assert.False(Player.Run("frames"));
        Assert.False(Player.Run("touch 0 x"));
        // The no-ads panel opens from its button and closes again when the panel itself is
        // clicked.
        Assert.True(Player.Click("buttonNoAds"));
        Assert.True(Play.Active("panelNoAds"));
        Assert.True(Player.Click("panelNoAds"));
        Assert.False(Play.Active("panelNoAds"));

        Assert.True(Player.Click("buttonTimeTrial"));
        // The scene change is timed: after the click and 35 frames the scene is still home, and by
        // 38 frames it is the time trial.
        Player.Frames(35);
        Assert.Equal("home", Host.sceneName);
        Player.Frames(3);
        Assert.Equal("gameModeTimeTrial", Host.sceneName);
        // One more frame is needed before the new scene's nodes exist.
        Player.Frames(1);
        Assert.NotEmpty(Play.Nodes());
    }

    [Fact]
    public void ADragOntoTheSameColourMergesAndAnotherColourOnlyShakes()
    {
        Scenes.Start("gameModeTimeTrial");
        clsGameManagerModeTimeTrial manager = Play.Component<clsGameManagerModeTimeTrial>();
        (clsNodeColor, clsNodeColor) other = (null, null);
        // Level 6 is reloaded, up to 50 times, until it deals two aligned nodes of different
        // colours; Play.Pair gives (null, null) when there are none, which keeps the loop going.
        for (int i = 0; i < 50 && other.Item1 == null; i++)
        {
            Play.Component<clsLevelsManager>().mtdLoadLevelIndex(6);
            // Two frames pass after each load before the nodes can be searched.
            Player.Frames(2);
            other = Play.Pair((a, b) => a._nodeColor != b._nodeColor);
        }

        int count = Play.Nodes().Count;
        // The touch is held over the other colour for 10 frames before release, which is long
        // enough for a join, so the unchanged count shows that no join happened.
        Player.Touch(other.Item1.transform.position.x, other.Item1.transform.position.y);
        Player.Move(other.Item2.transform.position.x, other.Item2.transform.position.y);
        Player.Frames(10);
        Player.Release();
        Assert.Equal(count, Play.Nodes().Count);
        Assert.Equal("shake", other.Item1.GetComponent<Animator>().state);

        (clsNodeColor node, clsNodeColor target) = Play.SameColour();
        Play.Join(node, target);
        // The last argument is the decimal precision: the clock is a float and is compared to
        // three places.
        Assert.Equal(30 - Player.FrameTime, manager._lvlTimeActual, 3);
        Player.Release();

        // Ninety frames pass before the measured join, and the colour, time and score are read
        // just before it.
        Player.Frames(90);
        (node, target) = Play.SameColour();
        byte colour = target._nodeColor;
        float time = manager._lvlTimeActual, score = Play.Profile._scoreComboModeTimeTrial;
        // Join returns the frames it ran while holding, and the time assertion below charges these
        // to the clock.
        int frames = Play.Join(node, target);
        // The node count is two lower: the shake removed none, and each of the two joins removed
        // one.
        Assert.Equal(count - 2, Play.Nodes().Count);
        Assert.Equal(colour + 1, target._nodeColor);
        // The target is painted with the skin's colour at the index of its old colour. If the
        // target was colour 2, it becomes 3 and takes _arrayColorNodes[2], matching the
        // n._nodeColor - 1 lookup used elsewhere.
        Assert.Equal(Play.Component<SkinsManager>()._SOSkinActual._arrayColorNodes[colour], target.GetComponent<SpriteRenderer>().color);
        // The combo score rises by the old colour value plus the bought score gain.
        Assert.Equal(score + colour + FeaturesUpdate._instance._gainScoreReal, Play.Profile._scoreComboModeTimeTrial);
        Assert.Equal("+" + (0.75f + FeaturesUpdate._instance._gainTimeReal), Play.Text("textScoreShow(Clone)"));
        // Expected time is the time before, minus the held frames, plus the bonus shown in the
        // popup, 0.75 plus the bought time gain.
        Assert.Equal(time - frames * Player.FrameTime + 0.75f + FeaturesUpdate._instance._gainTimeReal, manager._lvlTimeActual, 3);
    }

    [Fact]
    public void TheClockRunsFromTheFirstTouchAndEndsTheGame()
    {
        Scenes.Start("gameModeTimeTrial");
        clsGameManagerModeTimeTrial manager = Play.Component<clsGameManagerModeTimeTrial>();
        Player.Frames(60);
        // Sixty frames without a touch leave the clock at its full 31, so the clock only starts
        // with the first touch.
        Assert.Equal(31f, manager._lvlTimeActual);
        Vector2 node = Play.Nodes()[0].transform.position;
        Player.Touch(node.x, node.y);
        Player.Release();
        Player.Frames(30);
        // The expected value charges 32 frames, two more than the 30 run after the touch and
        // release.
        Assert.Equal(31 - 32 * Player.FrameTime, manager._lvlTimeActual, 3);

        Play.RunUntil(() => Play.Active("panelScore"), 40);
        // No join was made, so the high score shown is 0.
        Assert.Equal("HIGH SCORE\n0", Play.Text("textHighScore"));
        Assert.False(Play.Active("buttonReturnLastPlay"));
        Assert.False(Play.Active("buttonResetGame"));
        // The tutorial flag is stored as 1 once this first game has ended.
        Assert.Equal(1, PlayerPrefs.GetInt("tutorialShowed"));
        Player.Touch(node.x, node.y);
        // While the score panel is open, a touch on a node draws no join line.
        Assert.Null(GameObject.FindWithTag("JoinLine"));
        Player.Release();

        Assert.True(Player.Click("buttonPlayAgain"));
        Assert.False(Play.Active("panelScore"));
        Player.Frames(2);
        node = Play.Nodes()[0].transform.position;
        Player.Touch(node.x, node.y);
        // After play again, the first touch shows the full 0:30 and a combo of 0, so neither value
        // carries over from the lost game.
        Assert.Equal("TIME \n0:30", Play.Text("textTime"));
        Assert.Equal("COMBO \n0", Play.Text("textScore"));
    }

    [Fact]
    public void AClearedTableBringsTheNextLevelAndOneMoreUndo()
    {
        Scenes.Start("gameModeTimeTrial");
        Player.Frames(5);
        Play.ClearTable();
        // Clearing the first table moves the level index from 0 to 1, deals a 3-node table and
        // adds one undo.
        Assert.Equal(1, Play.Profile._levelIndexModeTimeTrial);
        Assert.Equal(3, Play.Nodes().Count);
        Assert.Equal("1", Play.Text("textReturnCount"));
    }

    [Fact]
    public void UndoBringsBackTheLastJoinAndSpendsOneUndo()
    {
        Scenes.Start("gameModeTimeTrial");
        Player.Frames(5);
        Play.ClearTable();
        var table = Play.Table();
        (clsNodeColor node, clsNodeColor target) = Play.SameColour();
        Play.Drag(node, target);
        Assert.Equal(table.Count - 1, Play.Nodes().Count);

        Assert.True(Player.Click("buttonReturnLastPlay"));
        Player.Frames(30);
        // Table compares positions to two decimals and colours, sorted, so undo must put back
        // exactly the nodes that were there before the drag.
        Assert.Equal(table, Play.Table());
        Assert.Equal("0", Play.Text("textReturnCount"));
        // Once the count reaches zero, the undo button refuses the click.
        Assert.False(Player.Click("buttonReturnLastPlay"));
    }

    [Fact]
    public void ResetMakesTheLastTableAgain()
    {
        Scenes.Start("gameModeTimeTrial");
        Player.Frames(5);
        Play.ClearTable();
        var table = Play.Table();
        // This draws a value from UnityEngine.Random between the snapshot and the reset, so a
        // reset that dealt a new random table would be unlikely to match the snapshot.
        Random.Range(0, 100);
        (clsNodeColor node, clsNodeColor target) = Play.SameColour();
        Play.Drag(node, target);

        Assert.True(Player.Click("buttonResetGame"));
        Player.Frames(2);
        Assert.Equal(table, Play.Table());
    }

    [Fact]
    public void TheScoreBuysUpgradesUpToTheirLastLevel()
    {
        Scenes.Start("gameModeTimeTrial");
        Player.Frames(5);
        Play.ClearTable();
        Play.LoseTimeTrial();
        Player.Frames(200);
        Assert.True(Player.Click("buttonShop"));
        Assert.True(Player.Click("buttonShop"));
        Player.Frames(400);
        // Clearing the first table earns a combo of 4, and after the game over this shows as the
        // score and is credited as 4 coins.
        Assert.Equal("4", Play.Text("textScoreTimeTrial"));
        Assert.Equal(4, Play.Profile._coins);
        Assert.Equal("$4", Play.Text("textMoney"));

        // With 4 coins the click is taken but nothing is bought: the coins and the gain stay the
        // same.
        Assert.True(Player.Click("buttonBuyGainScore"));
        Assert.Equal(4, Play.Profile._coins);
        Assert.Equal(0, FeaturesUpdate._instance._gainScoreReal);

        // With 40 coins the price climbs 5, 10, 20, so the coins go 40, 35, 25, 5. After the third
        // level the price reads 9999 and the button refuses clicks.
        Play.Profile._coins = 40;
        Player.Click("buttonBuyGainScore");
        Assert.Equal(35, Play.Profile._coins);
        Assert.Equal(1, FeaturesUpdate._instance._gainScoreReal);
        Assert.Equal("10", Play.Text("priceGainScore"));
        Player.Click("buttonBuyGainScore");
        Assert.True(Player.Click("buttonBuyGainScore"));
        Assert.Equal("9999", Play.Text("priceGainScore"));
        Assert.False(Player.Click("buttonBuyGainScore"));
        Assert.Equal(5, Play.Profile._coins);

        Assert.True(Player.Click("buttonBuyBeginLevel"));
        Player.Click("buttonPlayAgain");
        // After buying the begin-level upgrade, play again deals the 3-node table of level 1, not
        // the first level's table.
        Assert.Equal(3, Play.Nodes().Count);

        Assert.True(Player.Click("buttonHome"));
        Assert.True(Player.Click("buttonTimeTrial"));
        Player.Frames(40);
        // The score gain of 3 and the begin level still hold after going home and starting the
        // time trial again.
        Assert.Equal(3, FeaturesUpdate._instance._gainScoreReal);
        Assert.Equal(3, Play.Nodes().Count);
        Play.LoseTimeTrial();
    }

    [Fact]
    public void BoughtSkinsAndFormsPaintTheNextTable()
    {
        Scenes.Start("gameModeTimeTrial");
        Player.Frames(5);
        Play.LoseTimeTrial();
        SkinsManager skins = Play.Component<SkinsManager>();
        Play.Profile._coins = 60;
        Assert.True(Player.Click("buttonShop"));
        Assert.False(Play.Active("panelUpgrades"));
        // The shop opens on the skins list, which has three entries, with the upgrades panel
        // hidden.
        Assert.Equal(3, Play.Find("listSkins").transform.childCount);

        Player.Click("buttonSkin2");
        Assert.Equal("100", Play.Text("priceSkin"));
        // Skin 2 costs 100, which is more than the 60 coins, so the selection stays 0.
        Player.Click("buttonBuySkin");
        Assert.Equal(0, skins._indexSOSkinSelected);
        Player.Click("buttonSkin1");
        Player.Click("buttonBuySkin");
        // Skin 1 costs 50, leaving 10 coins, and buying it selects it.
        Assert.Equal(1, skins._indexSOSkinSelected);
        Assert.Equal(10, Play.Profile._coins);
        Player.Click("buttonSkin0");
        Player.Click("buttonBuySkin");
        Player.Click("buttonSkin1");
        // A skin already owned is labelled swap; choosing it selects the skin and costs nothing.
        Assert.Equal("swap", Play.Text("priceSkin"));
        Player.Click("buttonBuySkin");
        Assert.Equal(1, skins._indexSOSkinSelected);
        Assert.Equal(10, Play.Profile._coins);

        Play.Profile._coins = 50;
        Player.Click("buttonForm1");
        Player.Click("buttonBuyForm");
        // Form 1 costs the full 50 coins.
        Assert.Equal(0, Play.Profile._coins);

        Player.Click("buttonPlayAgain");
        Player.Frames(2);
        Color[] colours = skins._arraySOSkins[1]._arrayColorNodes;
        // Nodes of colour n take the selected skin's colour at index n - 1, and every node uses
        // the square sprite of the bought form.
        Assert.All(Play.Nodes(), n => Assert.Equal(colours[n._nodeColor - 1], n.GetComponent<SpriteRenderer>().color));
        Assert.All(Play.Nodes(), n => Assert.Equal("square", n.GetComponent<SpriteRenderer>().sprite.name));
        clsNodeColor node = Play.Nodes()[0];
        Player.Touch(node.transform.position.x, node.transform.position.y);
        // Child 1 of the join line drawn on touch takes the touched node's colour from the same
        // skin.
        Assert.Equal(colours[node._nodeColor - 1], GameObject.FindWithTag("JoinLine").transform.GetChild(1).GetComponent<SpriteRenderer>().color);
    }

    [Fact]
    public void TheDailyRewardShowsWhenDueAndPaysOnce()
    {
        Scenes.Start("gameModeTimeTrial");
        Player.Frames(5);
        Play.ClearTable();
        Play.LoseTimeTrial();
        // The first game over shows no reward panel; the second, with the high score of 4 from the
        // first game and a score of 0, offers 10 coins.
        Assert.False(Play.Active("panelReward(Clone)"));
        Player.Click("buttonPlayAgain");
        Play.LoseTimeTrial();
        Assert.Equal("HIGH SCORE\n4", Play.Text("textActualHighScore"));
        Assert.Equal("SCORE\n0", Play.Text("textScorePoints"));
        Assert.True(Play.Active("panelScorePoints"));
        Assert.Equal("10", Play.Text("textReward"));

        int coins = Play.Profile._coins;
        Assert.True(Player.Click("buttonClaim"));
        Player.Frames(30);
        // Claiming pays the 10 coins once and closes the panel after 30 frames.
        Assert.Equal(coins + 10, Play.Profile._coins);
        Assert.False(Play.Active("panelReward(Clone)"));

        Player.Click("buttonPlayAgain");
        Play.LoseTimeTrial();
        // A third game over shows no reward again.
        Assert.False(Play.Active("panelReward(Clone)"));
    }

    [Fact]
    public void GameOverAnalyticsGoOutOnlineAndWaitInTheirFileOffline()
    {
        string file = Path.Combine(Application.persistentDataPath, "GameOver.txt");
        // Any GameOver.txt already on disk is kept and removed before the test; the finally block
        // deletes the test's file and writes the kept content back.
        string waiting = File.Exists(file) ? File.ReadAllText(file) : null;
        File.Delete(file);
        Scenes.Start("gameModeTimeTrial");
        try
        {
            Player.Frames(5);
            Play.LoseTimeTrial();
            // While online, the game over is printed straight away with the level reached and the
            // total play time.
            Assert.Matches("analytics: GameOver NivelMaximo=Level0 TiempoTotalDePartida=[0-9.]+\r?\n", Out);

            Player.Click("buttonPlayAgain");
            Player.Run("offline");
            Play.LoseTimeTrial();
            // Offline, the event goes into the file instead; only the first analytics line is in
            // Out.
            Play.RunUntil(() => File.Exists(file) && File.ReadAllText(file).Contains("Level0"), 30);
            Assert.Single(Regex.Matches(Out, "analytics:"));

            Player.Run("online");
            // Back online, the waiting event is sent, making two lines, and the file is left
            // empty.
            Play.RunUntil(() => Regex.Matches(Out, "analytics: GameOver NivelMaximo=Level0").Count == 2 && File.ReadAllText(file) == "", 15);
        }
        finally
        {
            File.Delete(file);
            if (waiting != null) File.WriteAllText(file, waiting);
        }
    }

    [Fact]
    public void AdsShowTheBannerThenRewardedVideoAndInterstitialInTurn()
    {
        Scenes.Start("gameModeTimeTrial");
        Player.Frames(5);
        // The banner shows as the scene starts; the rewarded video shows at the first game over
        // with no interstitial yet, and the interstitial comes at the second.
        Assert.Contains("ads: banner test-banner shown", Out);
        Play.LoseTimeTrial();
        Assert.Contains("ads: rewarded video test-rewarded-video shown", Out);
        Assert.DoesNotContain("interstitial", Out);
        Player.Click("buttonPlayAgain");
        Play.LoseTimeTrial();
        Assert.Contains("ads: interstitial test-interstitial shown", Out);

        Assert.True(Player.Click("buttonHome"));
        GoogleAdsManager._instance.LoadBanner(0);
        // Loading the banner again after going home shows it a second time.
        Assert.Equal(2, Regex.Matches(Out, "ads: banner test-banner shown").Count);
    }

    [Fact]
    public void AdventureModeCountsLevelsAndCombo()
    {
        Scenes.Start("gameModeHistory");
        Player.Frames(5);
        Assert.Equal("LEVEL \n1", Play.Text("textLvl"));
        // Adventure mode shows the level and combo in place of the clock; clearing level 1 raises
        // the level to 2, the combo to 4 and deals 3 nodes.
        Assert.Equal("COMBO \n0", Play.Text("textScore"));
        Play.ClearTable();
        Player.Frames(30);
        Assert.Equal("LEVEL \n2", Play.Text("textLvl"));
        Assert.Equal("COMBO \n4", Play.Text("textScore"));
        Assert.Equal(3, Play.Nodes().Count);

        Assert.Equal("1", Play.Text("textReturnCount"));
        var table = Play.Table();
        (clsNodeColor node, clsNodeColor target) = Play.SameColour();
        Play.Drag(node, target);
        Assert.True(Player.Click("buttonReturnLastPlay"));
        Player.Frames(30);
        // Undo in this mode restores the table and spends its single undo, as in the time trial.
        Assert.Equal(table, Play.Table());
        Assert.Equal("0", Play.Text("textReturnCount"));

        Assert.True(Player.Click("buttonHome"));
        // The home button switches scenes with no frames run in between.
        Assert.Equal("home", Host.sceneName);
    }
}
