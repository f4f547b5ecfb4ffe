/*
 * Time spans Daily, Weekly and Monthly, with General as 3.
 */
#region

#endregion

public enum PeriodType
{
    Daily,
    Weekly,
    Monthly,
    General
}
