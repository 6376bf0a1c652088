/// <summary>
/// The balls' numbers. The cue ball is Ball_W; White is the same ball under the name that
/// GameController uses.
/// </summary>
public enum BallNumber
{
    None,
    Ball_1,
    Ball_2,
    Ball_3,
    Ball_4,
    Ball_5,
    Ball_6,
    Ball_7,
    Ball_8,
    Ball_9,
    Ball_10,
    Ball_11,
    Ball_12,
    Ball_13,
    Ball_14,
    Ball_W,
    White = Ball_W,
}
