// The start scene is the main menu scene that LTUIInterface loads by (int)GameModel.MainMenu.
public enum SceneIndex
{
    SceneIndex_Start = (int)GameModel.MainMenu,
}
