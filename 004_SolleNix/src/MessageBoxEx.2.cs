/*
 * Button sets for an extended message box, the last two adding YesAll and NoAll, plus a zero-based
 * choice of default button among up to five.
 */
namespace SolleNix
{
    public enum MessageBoxExButtons
    {
        OK,
        OKCancel,
        AbortRetryIgnore,
        YesNoCancel,
        YesNo,
        RetryCancel,
        YesYesAllNoNoAll,
        YesYesAllNoNoAllCancel
    }

    public enum MessageBoxExDefaultButton
    {
        Button1 = 0,
        Button2 = 1,
        Button3 = 2,
        Button4 = 3,
        Button5 = 4
    }
}
