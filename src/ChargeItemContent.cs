public class ChargeItemContent
{
}
