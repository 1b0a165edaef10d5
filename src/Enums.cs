/// <summary>
/// Named value sets for a fade direction, a boss kind, a movement mode and a map kind.
/// </summary>
public enum FadeEffect
{
    FadeIn,
    FadeOut
}

public enum BossType
{
    Boss1,
    Boss2,
    BossGauTruc,
    BossDaiBang,
    Boss4
}

public enum TypeMove
{
    MovePosXPlayer,
    MoveRandom,
    FlyDown
}

public enum MapType
{
    DefaultMap
}
