/*
 * Button sets for an extended message box, YesYesAllNoNoAll and YesYesAllNoNoAllCancel adding
 * YesAll and NoAll, OKDontAskAgain adding the "do not ask again" check box to OK and YesNoIgnore
 * adding Ignore to Yes and No, plus a zero-based choice of default button among up to five.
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
        YesYesAllNoNoAllCancel,
        OKDontAskAgain,
        YesNoIgnore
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
