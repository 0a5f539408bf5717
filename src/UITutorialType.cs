// Tower tutorial steps follow the waves (GameRunUI shows (UITutorialType)waveId): missile, bomb, Shoot.
public enum UITutorialType
{
    None,
    missile,
    bomb,
    Shoot,
    slectRole,
    callUltra,
}
