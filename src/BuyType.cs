/// <summary>
/// What a purchase on the upgrade screen buys; its order sets the base price.
/// </summary>
public enum BuyType {
    ConveyorbeltLevel,
    GearLevel,
    Gravity,
    GearSize,
    ScoreRubbish,
    UpGradeRate,
    GoodsQuality
}
