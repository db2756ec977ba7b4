/// <summary>
/// Defines three values, IDLE, FOLLOW and FALL, numbered 0 to 2.
/// </summary>
public enum myEnum
{
    IDLE,
    FOLLOW,
    FALL
}
