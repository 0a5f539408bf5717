// Level type 9 is the tower level (GameRunUI shows the call button and hides the weapon skill there).
public enum LevelType
{
    LevelType_XP = 9,
}
