// Figures of the run in progress, written by the running game.
public static class DynamicData
{
    public static float RunDistance;
    public static float RunTime;
    public static float RunScore;
}
