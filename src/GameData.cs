using System;

namespace CoreFrameWork;

/// <summary>
/// The saved game; a new one holds what ResetGearAndConveyorLevel sets.
/// </summary>
[Serializable]
public class GameData {
    public int Money = 5000;
    public int ConveyorbeltLevel = 1;
    public int GearLevel = 1;
    public int Gravity = 5;
    public int ScoreRubbish = 1;
    public int BuyCount = 1;
    public int GoodsCount;
    public int MoneyTimes = 1;
    public int PlayerLevel = 1;
    public int CurrentLevelGetMoney;
    public float GearSize = 1.0f;
    public float UpGradeRate = 0.01f;
    public float GoodsQuality = 0.01f;
    public float GenerateRubbishInterval = 10f;
    public float SpeedTime;
    public bool IsFreshman = true;
    public bool IsSpeedUP;
    public bool IsSoundOn = true;
    public bool IsShakeOn = true;
    public long ExitTime; // Unix seconds of the last exit; 0 = never
}
