/// <summary>
/// Three kinds of evolution, named Evolue_Normal, Evolue_Suipian and Evolue_Level.
/// </summary>
public enum EvoleType
{
    Evolue_Normal,
    Evolue_Suipian,
    Evolue_Level,
}
