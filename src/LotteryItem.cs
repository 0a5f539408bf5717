public class LotteryItem
{
}
