/*
 * Drives the scene from Program.BuildScene through Program.Play with typed lines, then checks the
 * GameData fields, UI objects and printed output left behind. xUnit makes a new class instance per
 * test, so each test starts from a fresh GameData. Run installs that data in DataManager and
 * builds the scene on its first call, so later Runs in the same test keep the same scene. Tests
 * run one at a time because DataManager, GameManager, Console, Time and AudioListener are
 * process-wide statics.
 */
using System;
using System.Diagnostics;
using System.IO;
using CoreFrameWork;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each job clicked in the start's scene, over a fresh GameData.
public class UpGradeTests {
    /// <summary>
    /// Tests that depend on Start, such as ExitTime or the settings flags, must set these fields
    /// before their first Run, because Start reads them inside BuildScene.
    /// </summary>
    private readonly GameData data = new GameData();
    private UpGradeController screen;
    private GameManager Manager => GameManager.Instance();

    /// <summary>
    /// Each call captures only its own console output in a new StringWriter.
    /// </summary>
    private string Run(string lines) {
        StringWriter output = new StringWriter();
        Console.SetOut(output);
        if (screen == null) {
            DataManager.Instance().GameData = data;
            screen = Program.BuildScene();
        }
        Program.Play(screen, new StringReader(lines));
        return output.ToString();
    }

    [Fact]
    public void UpgradesPayTheirRisingPriceOnlyWithEnoughMoney() {
        // CalculateNum prices the nth purchase in this order at n times n times 100, since BuyType
        // and BuyCount both rise by one per buy: 100, 400, 900 and so on up to 4900, 14000 in all.
        // This leaves 0 money and BuyCount 8, so round two must change nothing.
        data.Money = 100 + 400 + 900 + 1600 + 2500 + 3600 + 4900;
        for (int round = 0; round < 2; round++) { // no money left for the second
            string output = Run("UpGradeConveyorbeltLevel\nUpGradeGearLevel\nUpGradeGravityLevel\nUpGradeGearSize\n" +
                                "UpGradeScore\nUpGradeRate\nUpGoodsQualty");
            Assert.Equal((0, 8, 2, 2, 6, 2), (data.Money, data.BuyCount, data.ConveyorbeltLevel, data.GearLevel,
                data.Gravity, data.ScoreRubbish));
            Assert.Equal((1.1f, 0.02f, 0.02f), (data.GearSize, data.UpGradeRate, data.GoodsQuality));
            Assert.Equal("1.1", Manager.GearSizeTx.text);
            Assert.Equal(6, output.Split("plays its sound").Length - 1);
        }
    }

    [Fact]
    public void GoodsBuyAMultiplierOrHoursOfOfflineProfit() {
        // The first three requests spend 690 goods, which leaves 299, one short of the last
        // request for 300; the asserts expect that request to leave GoodsCount as it is.
        data.GoodsCount = 500 + 40 + 150 + 299;
        Run("DoubleMoney21040 500");
        Assert.Equal(40, data.MoneyTimes);
        Run("DoubleMoney21040 40\nDoubleMoney21040 150\nDoubleMoney21040 300");
        Assert.Equal((2, 299, 7 * 3600, true),
            (data.MoneyTimes, data.GoodsCount, Manager.offlineTime, Manager.OfflineProfitMain.activeSelf));
    }

    [Fact]
    public void ResetRestoresTheStartAndEndsASpeedUp() {
        data.GoodsCount = data.MoneyTimes = data.PlayerLevel = 4;
        string output = Run("UpGradeConveyorbeltLevel\nTest 3\nResetGearAndConveyorLevel\nwait 0.1");
        // ExitTime is copied from the data because every Play ends by sending OnApplicationQuit,
        // which stamps the current time.
        Assert.Equivalent(new GameData { ExitTime = data.ExitTime }, data);
        Assert.Contains("LevelTx: Level 1", output);
    }

    [Fact]
    public void AdvertPaysAndShowsTheNoticeForTwoSeconds() {
        data.MoneyTimes = 2;
        Run("PlayAdvertise\nwait 1.9");
        // The 5000 starting money plus 6000 gives 11000, which matches a 3000 payout doubled by
        // MoneyTimes 2 in ChangeMoney.
        Assert.Equal((11000, true), (data.Money, screen.text.activeSelf));
        Run("wait 0.2");
        Assert.False(screen.text.activeSelf);
    }

    [Theory]
    [InlineData(2, 720, 1440)]
    [InlineData(3, 3500, 7000)]
    public void TimeAwayPaysOfflineProfitTwiceOrOnce(int hours, int once, int twice) {
        // Start turns this into offlineTime. For 2 hours, 7200 / 3600 is under 3, so OnceProfit
        // pays 7200 / 10 = 720, or 1440 doubled. For 3 hours it pays the fixed 3500.
        data.ExitTime = DateTimeOffset.UtcNow.ToUnixTimeSeconds() - hours * 3600;
        data.Money = 0;
        Run("OfflineProfitTwice");
        Assert.Equal((twice, true), (data.Money, Manager.OfflineProfitMain.activeSelf));
        Run("OfflineProfitOnce");
        Assert.Equal((twice + once, false), (data.Money, Manager.OfflineProfitMain.activeSelf));
    }

    [Fact]
    public void SettingsApplyAtStartAndSoundAndVibrationToggleApart() {
        data.IsSoundOn = data.IsShakeOn = false;
        // The volume persists across tests, so it is reset here; that way a 0 can only come from
        // Start calling MusicClose.
        AudioListener.volume = 1f;
        Run("SettingPanelOpen");
        Assert.Equal((0f, true, true), (AudioListener.volume, Manager.ShakeOff.activeSelf, Manager.SettingPanel.activeSelf));
        Run("SoundModeChange\nShakeModelChange\nSettingPanelClose");
        Assert.Equal((1f, true, true, false, false), (AudioListener.volume, data.IsSoundOn, data.IsShakeOn,
            Manager.ShakeOff.activeSelf, Manager.SettingPanel.activeSelf));
    }

    [Fact]
    public void ExitGameSavesAndTheNextStartLoadsIt() {
        string folder = Directory.CreateTempSubdirectory().FullName;
        StartGame(folder, "UpGradeGearLevel\nExitGame\nUpGradeGearLevel\n");
        GameData saved = JsonUtility.FromJson<GameData>(File.ReadAllText(folder + "/GameData.json"));
        // GearLevel 2 rather than 3 shows that the line after ExitGame was never played.
        Assert.Equal((2, true), (saved.GearLevel, saved.ExitTime > 0));
        string output = StartGame(folder, "UpGradeGearLevel\n");
        Assert.Contains("OfflineProfitMain shown", output);
        Assert.Contains("Gearlevel=3", output);
    }

    private static string StartGame(string folder, string input) {
        using Process game = Process.Start(new ProcessStartInfo("dotnet", typeof(Program).Assembly.Location) {
            WorkingDirectory = folder, RedirectStandardInput = true, RedirectStandardOutput = true
        });
        game.StandardInput.Write(input);
        // Closing stdin makes ReadLine return null in the child, which ends Play and sends
        // OnApplicationQuit.
        game.StandardInput.Close();
        return game.StandardOutput.ReadToEnd();
    }

    [Fact]
    public void SpeedUpLastsSixtySecondsAndASecondReplacesTheFirst() {
        Run("PlaySpeedUp 3\nwait 30");
        Assert.Equal((3f, true), (Time.timeScale, Manager.CountDown.activeSelf));
        Run("Test 2\nwait 59");
        Assert.Equal((2f, true), (Time.timeScale, data.IsSpeedUP));
        Run("wait 2");
        Assert.Equal((1f, false), (Time.timeScale, data.IsSpeedUP));
    }

    [Fact]
    public void MoreGamesRatingAndTheNativeClick() {
        string output = Run("MoreGame\nEvaulateGame\nOnBtnClick");
        Assert.Contains("Opening http://moregames.example/cps/c.php?c=000000", output);
        Assert.True(screen.obj.activeSelf);
        Assert.Contains("111", output);
    }
}
