/// <summary>
/// Game modes; each value's number is its scene's index in the build's list.
/// </summary>
public enum GameModel
{
    NormalType,
    无尽模式,
    怪兽大乱斗,
    LevelModel,
    活动,
    MainMenu,
    BossEndless,
    MazeEndLess,
}
