public enum ShowGiftsPushPageId
{
    /// <summary>
    /// Its integer value, 0, is appended to the ShowGiftsBox server key.
    /// </summary>
    主界面,
}
