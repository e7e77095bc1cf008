/*
 * Dialog results with explicit values 0 to 9, adding YesAll and NoAll.
 */
namespace SolleNix
{
    public enum DialogResultEx
    {
        Abort = 0,
        Cancel = 1,
        Ignore = 2,
        No = 3,
        None = 4,
        OK = 5,
        Retry = 6,
        Yes = 7,
        YesAll = 8,
        NoAll = 9
    }
}
