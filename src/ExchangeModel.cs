/*
 * Data for one exchange: the item to exchange for, a debris item, a number, and whether the
 * exchange is made again.
 */
namespace OpenEgg
{
    public class ExchangeModel
    {
        public Item exchangeItem;
        public Item debrisItem;
        public int exchangeNum;
        public bool isExchangeAgain;
    }
}
