public class BossHurtInfo
{
}
