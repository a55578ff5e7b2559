/*
 * Numeric severities matching the errorType number in each Datum from the server.
 */
namespace 华融校对Api
{
    public enum ErrorTypeEnum
    {
        None = 0,
        错误 = 1,
        疑似错误 = 2,
        严重错误 = 3
    }
}
