/*
 * Three cancel periods, never, day and week, numbered 0 to 2.
 */
namespace ScheduledLaunch
{
    public enum CancelOptions
    {
        never = 0,
        day = 1,
        week = 2
    }
}
