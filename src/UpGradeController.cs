/*
 * Handles button presses for a single game screen: upgrade purchases, resets, ad rewards,
 * offline-profit claims, settings toggles and timed speed-ups. It reads and writes the shared save
 * data held by DataManager and hands most game-side work to GameManager. Each upgrade handler
 * compares the player's money with the price GameManager calculates for that upgrade type and only
 * then asks GameManager to apply it. Speed-ups run as a coroutine that changes the global time
 * scale, and the field SpeedCor tracks that coroutine so a new speed-up replaces the running one
 * instead of overlapping it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using CoreFrameWork;
using UnityEngine;

public class UpGradeController : MonoBehaviour {
    public GameObject obj;
    /// <summary>
    /// Cached in Start from the same GameObject, so AudioPlay needs an AudioSource component on
    /// this object.
    /// </summary>
    private AudioSource audio;
    public GameObject obj1;
    /// <summary>
    /// Message shown for two seconds after the ad money reward is granted.
    /// </summary>
    public GameObject text;
    /// <summary>
    /// The speed-up coroutine currently running, if any; PlaySpeedUp and Test stop it before
    /// starting a new one.
    /// </summary>
    IEnumerator SpeedCor;

    void Start() {
        audio = GetComponent<AudioSource>();
    }

    public void AudioPlay() {
        audio.Play();
    }

    /// <summary>
    /// 升级传送带
    /// </summary>
    public void UpGradeConveyorbeltLevel() {
        // Money is only compared with the price here; any deduction happens inside
        // ConveyorLevelup. The click sound below plays whether or not the purchase went through.
        if (DataManager.Instance().GameData.Money >= GameManager.Instance().CalculateNum(BuyType.ConveyorbeltLevel)) {
            GameManager.Instance().ConveyorLevelup();
        }
        AudioPlay();
        print("Conveyorbeltlevel=" + DataManager.Instance().GameData.ConveyorbeltLevel);
    }

    /// <summary>
    /// 升级齿轮
    /// </summary>
    public void UpGradeGearLevel() {
        if (DataManager.Instance().GameData.Money >= GameManager.Instance().CalculateNum(BuyType.GearLevel)) {
            GameManager.Instance().GearLevelup();
        }
        AudioPlay();
        print("Gearlevel=" + DataManager.Instance().GameData.GearLevel);
    }

    /// <summary>
    /// 重力
    /// </summary>
    public void UpGradeGravityLevel() {
        if (DataManager.Instance().GameData.Money >= GameManager.Instance().CalculateNum(BuyType.Gravity)) {
            GameManager.Instance().GravityLevelup();
        }
        AudioPlay();
        print("Gravity=" + DataManager.Instance().GameData.Gravity);
    }

    /// <summary>
    /// 技工大师，提升齿轮大小
    /// </summary>
    public void UpGradeGearSize() {
        if (DataManager.Instance().GameData.Money >= GameManager.Instance().CalculateNum(BuyType.GearSize)) {
            GameManager.Instance().GearSizeup();
        }
        AudioPlay();
        print("SizeGear=" + DataManager.Instance().GameData.GearSize);
    }

    /// <summary>
    /// 回收科技
    /// </summary>
    public void UpGradeScore() {
        if (DataManager.Instance().GameData.Money >= GameManager.Instance().CalculateNum(BuyType.ScoreRubbish)) {
            GameManager.Instance().RubbishScoreup();
        }
        AudioPlay();
        print("SizeGear=" + DataManager.Instance().GameData.ScoreRubbish);
    }
    /// <summary>
    /// 提升自动发垃圾的概率
    /// </summary>
    public void UpGradeRate() {
        if (DataManager.Instance().GameData.Money >= GameManager.Instance().CalculateNum(BuyType.UpGradeRate)) {
            GameManager.Instance().Rateup();
        }
        AudioPlay();
        print("UpGradeRate=" + DataManager.Instance().GameData.UpGradeRate);
    }
    /// <summary>
    /// 提升物品品质
    /// </summary>
    public void UpGoodsQualty() {
        if (DataManager.Instance().GameData.Money >= GameManager.Instance().CalculateNum(BuyType.GoodsQuality)) {
            GameManager.Instance().GoodsQualityup();
        }
        print("GoodsQualityup=" + DataManager.Instance().GameData.GoodsQuality);
    }
    /// <summary>
    /// 翻倍
    /// </summary>
    public void DoubleMoney21040(int i) {
        // The sound plays before the goods check, so it also plays when the player cannot afford
        // the item.
        AudioPlay();
        // The argument is both the goods price and the key that picks the effect. For example,
        // with 100 goods and i = 40, the count drops to 60 and MoneyTimes becomes 2. The values 15
        // and 150 open the time road with 4 and 7 instead of changing the multiplier.
        if (DataManager.Instance().GameData.GoodsCount >= i) {
            DataManager.Instance().GameData.GoodsCount -= i;
            switch (i) {
                case 40:
                    DataManager.Instance().GameData.MoneyTimes = 2;
                    break;
                case 300:
                    DataManager.Instance().GameData.MoneyTimes = 10;
                    break;
                case 500:
                    DataManager.Instance().GameData.MoneyTimes = 40;
                    break;
                case 15:
                    GameManager.Instance().OnBtnShowTimeRoad(4);
                    break;
                case 150:
                    GameManager.Instance().OnBtnShowTimeRoad(7);
                    break;
            }
        }
    }

    /// <summary>
    /// 重置等级
    /// </summary>
    public void ResetGearAndConveyorLevel() {
        DataManager.Instance().GameData.GearLevel = 1;
        DataManager.Instance().GameData.GearSize = 1.0f;
        DataManager.Instance().GameData.ConveyorbeltLevel = 1;
        DataManager.Instance().GameData.PlayerLevel = 1;
        DataManager.Instance().GameData.Gravity = 5; // 重力
        DataManager.Instance().GameData.Money = 5000; // 金钱
        DataManager.Instance().GameData.ScoreRubbish = 1;
        DataManager.Instance().GameData.UpGradeRate = 0.01f;
        DataManager.Instance().GameData.BuyCount = 1;
        DataManager.Instance().GameData.GoodsQuality = 0.01f;
        DataManager.Instance().GameData.GoodsCount = 0;
        DataManager.Instance().GameData.MoneyTimes = 1;
        // PlayerLevel was set to 1 just above, so the interval works out to 10 / 1 = 10.
        DataManager.Instance().GameData.GenerateRubbishInterval =
            10f / DataManager.Instance().GameData.PlayerLevel;
        GameManager.Instance().LevelTx.text = "Level " +
                                              DataManager.Instance().GameData.PlayerLevel
                                                  .ToString();
        GameManager.Instance().UpGearSizeUI();
        DataManager.Instance().GameData.CurrentLevelGetMoney = 0;
        // Restores normal speed through GameManager, and IsSpeedUP is cleared below to match. A
        // speed-up coroutine that is still running keeps counting and sets the time scale back to
        // 1 when it finishes.
        GameManager.Instance().SetOrigionSpeed();
        DataManager.Instance().GameData.IsFreshman = true;
        DataManager.Instance().GameData.IsSpeedUP = false;
        print("Gearlevel=" + DataManager.Instance().GameData.GearLevel);
        print("Conveyorbeltlevel=" + DataManager.Instance().GameData.ConveyorbeltLevel);
        print("PlayerLevel=" + DataManager.Instance().GameData.PlayerLevel);
    }

    /// <summary>
    /// 看广告加钱
    /// </summary>
    public void PlayAdvertise() {
          VungleScript.Instance().PlayRewardedAd(2);
          // The 3000 money, the message and the hide timer are granted only inside the callback,
          // so they depend on the ad manager running it.
          AdsManager.Instance.ShowAD(1, () => {
              GameManager.Instance().ChangeMoney(3000, true, true);
              text.SetActive(true);
              StartCoroutine(Delay());
          });
    }

 

    /// <summary>
    /// WaitForSeconds uses scaled time, so during a 3x speed-up the message disappears after about
    /// 0.67 real seconds.
    /// </summary>
    IEnumerator Delay() {
        yield return new WaitForSeconds(2.0f);
        text.SetActive(false);
    }

    /// <summary>
    /// 离线盈利一倍
    /// </summary>
    public void OfflineProfitOnce() {
        GameManager.Instance().OnceProfit(false);
        GameManager.Instance().ShutOfflineProfitMain();
    }

    /// <summary>
    /// 离线盈利两倍
    /// </summary>
    public void OfflineProfitTwice() {
        AdsManager.Instance.ShowAD(1, () => { // 看广告
            // offlineTime is treated as seconds. Integer division gives whole hours, so 10799
            // seconds counts as 2 hours.
            int offlineTime = GameManager.Instance().offlineTime;
            int hours = offlineTime / 3600;
            if (hours >= 3) {
                GameManager.Instance().ChangeMoney(7000, true, true);
            }
            else {
                // Under three hours the reward is a tenth of the seconds, doubled. For example,
                // 7200 seconds gives 720 * 2 = 1440. From 10800 seconds on, the reward is a flat
                // 7000.
                GameManager.Instance().ChangeMoney((offlineTime / 10) * 2, true, true);
            }
        });
    }
 
 

    /// <summary>
    /// 设置面板打开
    /// </summary>
    public void SettingPanelOpen() {
        GameManager.Instance().SettingPanelOpen();
    }

    /// <summary>
    /// 设置面板关闭
    /// </summary>
    public void SettingPanelClose() {
        GameManager.Instance().SettingPanelClose();
    }

    /// <summary>
    /// 音乐开关
    /// </summary>
    public void SoundModeChange() {
        // Flips the saved flag first, then applies the new state, so the stored value and the
        // music stay in step.
        DataManager.Instance().GameData.IsSoundOn = !DataManager.Instance().GameData.IsSoundOn;
        if (DataManager.Instance().GameData.IsSoundOn) {
            GameManager.Instance().MusicOpen();
        }
        else {
            GameManager.Instance().MusicClose();
        }
    }

    /// <summary>
    /// 震动开关
    /// </summary>
    public void ShakeModelChange() {
        DataManager.Instance().GameData.IsShakeOn = !DataManager.Instance().GameData.IsShakeOn;
        if (DataManager.Instance().GameData.IsShakeOn) {
            GameManager.Instance().ShakeOpen();
        }
        else {
            GameManager.Instance().ShakeClose();
        }
    }

    /// <summary>
    /// 退出
    /// </summary>
    public void ExitGame() {
        Application.Quit();
    }

    /// <summary>
    /// 倍速
    /// </summary>
    public void PlaySpeedUp(int i) {
        if (i == 3) {
            // The countdown is shown for the 3x option before the ad result is known, so it
            // appears even when the ad call returns false.
            GameManager.Instance().CountDown.SetActive(true);
        }
        // The speed-up only starts when the rewarded-ad call returns true.
        if (VungleScript.Instance().PlayRewardedAd(2)) {
            if (SpeedCor != null) {
                StopCoroutine(SpeedCor);
            }

            SpeedCor = SpeedUp(i);
            StartCoroutine(SpeedCor);
        }
    }

    /// <summary>
    /// 更多游戏
    /// </summary>
    public void MoreGame() {
        Application.OpenURL("http://moregames.example/cps/c.php?c=000000");
    }

    /// <summary>
    /// Native function linked into the app binary; "__Internal" resolves it from statically linked
    /// plugin code rather than a separate library.
    /// </summary>
    [DllImport("__Internal")]
    private static extern int isDiamondClick();

    /// <summary>
    /// 评价游戏
    /// </summary>
    public void EvaulateGame() {
        obj.SetActive(true);
    }

    /// <summary>
    /// 测试
    /// </summary>
    public void Test(int i) {
        // Same as PlaySpeedUp but without the ad, so it starts a speed-up directly.
        if (SpeedCor != null) {
            StopCoroutine(SpeedCor);
        }

        SpeedCor = SpeedUp(i);
        StartCoroutine(SpeedCor);
    }

    IEnumerator SpeedUp(int i) {
        Time.timeScale = i;
        DataManager.Instance().GameData.IsSpeedUP = true;
        // SpeedTime is reduced by Time.deltaTime, which is already multiplied by the time scale.
        // For i = 3 it starts at 180 and runs out after about 60 real seconds, so every factor
        // lasts about one real minute.
        DataManager.Instance().GameData.SpeedTime = i * 60;
        while (DataManager.Instance().GameData.SpeedTime > 0) {
            DataManager.Instance().GameData.SpeedTime -= Time.deltaTime;
            // Yields once per frame so the countdown runs alongside the game.
            yield return 0;
        }

        // Reached only when the countdown finishes. A coroutine stopped early by StopCoroutine
        // never gets here, and the replacing coroutine sets its own time scale.
        Time.timeScale = 1.0f;
        DataManager.Instance().GameData.IsSpeedUP = false;
    }

    public void OnBtnClick() {
            // The native result is discarded, so the button only triggers the native side.
            isDiamondClick();
            print("111");

    }
}
