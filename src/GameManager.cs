using System;
using CoreFrameWork;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Runs the scene: prices, level-ups, money, offline profit, speed and settings.
/// </summary>
public class GameManager : MonoBehaviour {
    private static GameManager instance;
    public Text LevelTx;
    public Text GearSizeTx;
    public GameObject CountDown;
    public GameObject SettingPanel;
    public GameObject OfflineProfitMain;
    public GameObject ShakeOff;
    public int offlineTime;

    private static GameData Data {
        get { return DataManager.Instance().GameData; }
    }

    /// <summary>
    /// The scene's GameManager.
    /// </summary>
    public static GameManager Instance() {
        return instance;
    }

    void Awake() {
        instance = this;
    }

    void Start() {
        LevelTx.text = "Level " + Data.PlayerLevel;
        UpGearSizeUI();
        if (!Data.IsSoundOn) {
            MusicClose();
        }
        if (!Data.IsShakeOn) {
            ShakeClose();
        }
        if (Data.ExitTime > 0) {
            offlineTime = (int)(DateTimeOffset.UtcNow.ToUnixTimeSeconds() - Data.ExitTime);
            OfflineProfitMain.SetActive(true);
        }
    }

    void OnApplicationQuit() {
        Data.ExitTime = DateTimeOffset.UtcNow.ToUnixTimeSeconds();
        DataManager.Instance().Save();
    }

    /// <summary>
    /// The price of the next purchase of this type.
    /// </summary>
    public int CalculateNum(BuyType type) {
        return ((int)type + 1) * 100 * Data.BuyCount;
    }

    /// <summary>
    /// Buys a conveyor belt level.
    /// </summary>
    public void ConveyorLevelup() {
        Data.ConveyorbeltLevel += 1;
        Pay(BuyType.ConveyorbeltLevel);
    }

    /// <summary>
    /// Buys a gear level.
    /// </summary>
    public void GearLevelup() {
        Data.GearLevel += 1;
        Pay(BuyType.GearLevel);
    }

    /// <summary>
    /// Buys a gravity level.
    /// </summary>
    public void GravityLevelup() {
        Data.Gravity += 1;
        Pay(BuyType.Gravity);
    }

    /// <summary>
    /// Buys 0.1 of gear size.
    /// </summary>
    public void GearSizeup() {
        Data.GearSize += 0.1f;
        UpGearSizeUI();
        Pay(BuyType.GearSize);
    }

    /// <summary>
    /// Buys a point of rubbish score.
    /// </summary>
    public void RubbishScoreup() {
        Data.ScoreRubbish += 1;
        Pay(BuyType.ScoreRubbish);
    }

    /// <summary>
    /// Buys 0.01 of rubbish rate.
    /// </summary>
    public void Rateup() {
        Data.UpGradeRate += 0.01f;
        Pay(BuyType.UpGradeRate);
    }

    /// <summary>
    /// Buys 0.01 of goods quality.
    /// </summary>
    public void GoodsQualityup() {
        Data.GoodsQuality += 0.01f;
        Pay(BuyType.GoodsQuality);
    }

    private void Pay(BuyType type) {
        int price = CalculateNum(type);
        Data.BuyCount += 1;
        ChangeMoney(-price, false, true);
    }

    /// <summary>
    /// Adds money, times MoneyTimes where isTimes; saves where isSave.
    /// </summary>
    public void ChangeMoney(int money, bool isTimes, bool isSave) {
        Data.Money += isTimes ? money * Data.MoneyTimes : money;
        if (isSave) {
            DataManager.Instance().Save();
        }
    }

    /// <summary>
    /// Pays 3500 from 3 hours away, else offlineTime / 10; twice where isDouble.
    /// </summary>
    public void OnceProfit(bool isDouble) {
        int pay = offlineTime / 3600 >= 3 ? 3500 : offlineTime / 10;
        ChangeMoney(isDouble ? pay * 2 : pay, true, true);
    }

    /// <summary>
    /// Hides the offline profit panel.
    /// </summary>
    public void ShutOfflineProfitMain() {
        OfflineProfitMain.SetActive(false);
    }

    /// <summary>
    /// Offers the given hours as offline profit.
    /// </summary>
    public void OnBtnShowTimeRoad(int hours) {
        offlineTime = hours * 3600;
        OfflineProfitMain.SetActive(true);
    }

    /// <summary>
    /// Shows the gear size.
    /// </summary>
    public void UpGearSizeUI() {
        GearSizeTx.text = Data.GearSize.ToString();
    }

    /// <summary>
    /// Normal speed; a speed-up ends on its next frame.
    /// </summary>
    public void SetOrigionSpeed() {
        Time.timeScale = 1.0f;
        Data.SpeedTime = 0;
    }

    /// <summary>
    /// Shows the settings panel.
    /// </summary>
    public void SettingPanelOpen() {
        SettingPanel.SetActive(true);
    }

    /// <summary>
    /// Hides the settings panel.
    /// </summary>
    public void SettingPanelClose() {
        SettingPanel.SetActive(false);
    }

    /// <summary>
    /// Sound on.
    /// </summary>
    public void MusicOpen() {
        AudioListener.volume = 1f;
    }

    /// <summary>
    /// Sound off.
    /// </summary>
    public void MusicClose() {
        AudioListener.volume = 0f;
    }

    /// <summary>
    /// Vibration on: hides its off mark.
    /// </summary>
    public void ShakeOpen() {
        ShakeOff.SetActive(false);
    }

    /// <summary>
    /// Vibration off: shows its off mark.
    /// </summary>
    public void ShakeClose() {
        ShakeOff.SetActive(true);
    }
}
