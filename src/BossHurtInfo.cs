// One hit on the endless boss, as the level reports it.
public class BossHurtInfo
{
    public int hurt;
    public bool isCrit;
}
