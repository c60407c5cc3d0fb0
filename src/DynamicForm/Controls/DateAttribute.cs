/*
 * Renders a date picker whose allowed range is computed from the current local time each time the
 * params are requested. Each bound starts at DateTime.Now and applies its year, month and day
 * offsets in that order. AddMonths clamps the day, so one month after the 31st lands on the next
 * month's last day when that month is shorter. All offsets at zero give today as both minimum and
 * maximum.
 */
namespace Sysato.AspNetCore.MP.DynamicForm.Controls;

public class DateAttribute : ControlAttribute
{
    public override string GetClientType()
    {
        return "datepicker";
    }

    public int MaxYearOffset { get; set; }
    public int MaxMonthOffset { get; set; }
    public int MaxDayOffset { get; set; }

    public int MinYearOffset { get; set; }
    public int MinMonthOffset { get; set; }
    public int MinDayOffset { get; set; }

    public override object GetClientParams()
    {
        // Both bounds are read from the clock at call time, so cached params would drift from the
        // intended range.
        var minTime = DateTime.Now;
        if (MinYearOffset != 0)
        {
            minTime = minTime.AddYears(MinYearOffset);
        }

        if (MinMonthOffset != 0)
        {
            minTime = minTime.AddMonths(MinMonthOffset);
        }

        if (MinDayOffset != 0)
        {
            minTime = minTime.AddDays(MinDayOffset);
        }

        var maxTime = DateTime.Now;
        if (MaxYearOffset != 0)
        {
            maxTime = maxTime.AddYears(MaxYearOffset);
        }

        if (MaxMonthOffset != 0)
        {
            maxTime = maxTime.AddMonths(MaxMonthOffset);
        }

        if (MaxDayOffset != 0)
        {
            maxTime = maxTime.AddDays(MaxDayOffset);
        }

        // Only the calendar date is sent; the time part of DateTime.Now is dropped by the format.
        return new
        {
            minTime = minTime.ToString("yyyy-MM-dd"),
            maxTime = maxTime.ToString("yyyy-MM-dd"),
        };
    }
}
