/*
 * Contract for a tab header: a settable count tied to one error type.
 */
using 华融校对Api;

namespace 文本纠错.wpf
{
    public interface ITabHeader
    {
        int Num { set; get; }

        ErrorTypeEnum ErrorType { set; get; }
    }
}
