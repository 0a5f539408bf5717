/// <summary>
/// An equipment entry with per-level CD and damage lists. Its getters clamp the level to 1..Length,
/// so level 0 reads the first entry and a level past the end reads the last.
/// </summary>
public class EquipConfig
{
    public int id;
    public int roleId;
    public int priceID;
    public int oneKeyPriceID;
    public string model;
    public float[] levelCD;
    public string[] demageAdd;

    // Per-level lists start at level 1.
    public string GetDemageAdd(int level)
    {
        return demageAdd[UnityEngine.Mathf.Clamp(level, 1, demageAdd.Length) - 1];
    }

    public float GetCD(int level)
    {
        return levelCD[UnityEngine.Mathf.Clamp(level, 1, levelCD.Length) - 1];
    }
}
