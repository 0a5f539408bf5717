public static class Payment
{
    /// <summary>
    /// Mirrors RESULT_CODE.RESULT_OK as a plain int constant.
    /// </summary>
    public const int RESULT_OK = (int)RESULT_CODE.RESULT_OK;
}
