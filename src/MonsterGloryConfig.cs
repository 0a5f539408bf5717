// The glory levels of the contest mode: level i+1 is named names[i] and needs minutes[i] minutes played.
public class MonsterGloryConfig
{
    public string[] names;
    public int[] minutes;
}
