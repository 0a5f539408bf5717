/*
 * Holds one level's completion record, which is rebuilt from and written back to its
 * underscore-joined string and sorted by level id only.
 */
using System;

/// <summary>
/// One level's record, saved as "levelId_stars_bestScore_canChallenge(0/1)".
/// </summary>
public class ModelLevelCompleteMessage : IComparable<ModelLevelCompleteMessage>
{
    public int LevelId;
    public int StarNum;
    public int BestScore;
    public bool CanChallenge;

    public ModelLevelCompleteMessage(int levelId, bool canChallenge)
    {
        LevelId = levelId;
        CanChallenge = canChallenge;
    }

    public ModelLevelCompleteMessage(string str)
    {
        // Expects at least four fields; "3_2_150_1" gives level 3, 2 stars, best score 150 and
        // challengeable, and any last field other than "1" means false.
        string[] values = str.Split('_');
        LevelId = int.Parse(values[0]);
        StarNum = int.Parse(values[1]);
        BestScore = int.Parse(values[2]);
        CanChallenge = values[3] == "1";
    }

    public int CompareTo(ModelLevelCompleteMessage other)
    {
        return LevelId.CompareTo(other.LevelId);
    }

    public override string ToString()
    {
        return LevelId + "_" + StarNum + "_" + BestScore + "_" + (CanChallenge ? 1 : 0);
    }
}
