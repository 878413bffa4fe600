/*
 * Wraps a DateTime in a nullable reference type and gathers static helpers for ages, hour
 * rounding, range and overlap tests, and fixed-layout text. A null DTime argument acts as an empty
 * value: formatters return an empty string, age helpers return zero, and range and overlap tests
 * treat a null bound as open on that side. Most formatting and overlap overloads that take a
 * DateTime wrap it in a new DTime and delegate. Several text formats come in pairs that read back
 * each other's output, such as ToTimeUID with FromTimeUID, ToSortUID with FromSortUID, ToTime with
 * FromTime, and ToPM_AM_Time with PM_AMTimeFrom.
 */
using System;

public class DTime
{
    public DTime(DateTime dt)
    {
        this.value_ = dt;
    }
    private DateTime value_ = DateTime.Now;

    private static string[] months_ = new string[]{
    "January",
    "February",
    "March",
    "April",
    "May",
    "June",
    "July",
    "August",
    "September",
    "October",
    "November",
    "December"
    };

    public static DTime Today
    {
        get { return new DTime(DateTime.Now.Date); }
    }

    public static DTime Now
    {
        get { return new DTime(DateTime.Now); }
    }


    public static int Age(DTime birthday)
    {
        return AgeOn(DateTime.Now, birthday);
    }
    /// <summary>
    /// Returns {years, months} completed by dt, or {0, 0} for a null birthday. For example, a
    /// birthday of 03/15/2000 on 01/10/2024 gives 23 years, because January comes before March. The
    /// month difference is 1 - 3 = -2, then one less because day 10 is before day 15, giving -3,
    /// which wraps to 9.
    /// </summary>
    public static int[] AgeMonths(DateTime dt, DTime birthday)
    {
        if (birthday == null)
            return new int[] { 0, 0 };

        int ageMonths;
        int ageYears = dt.Year - birthday.Date.Year;
        if (dt.Month < birthday.Date.Month || dt.Month == birthday.Date.Month && dt.Day < birthday.Date.Day) ageYears--;
        ageMonths = dt.Month - birthday.Date.Month;
        if (dt.Day < birthday.Date.Day) ageMonths--;
        ageMonths = (ageMonths + 12) % 12;
        return new int[] { ageYears, ageMonths };
    }

    /// <summary>
    /// Takes one year off the year difference when dt's month and day come before the birthday's.
    /// For example, 03/15/2000 on 03/10/2024 gives 24 - 1 = 23.
    /// </summary>
    public static int AgeOn(DateTime dt, DTime birthday)
    {
        if (birthday == null)
            return 0;
        int age = dt.Year - birthday.Date.Year;
        if (dt.Month < birthday.Date.Month || dt.Month == birthday.Date.Month && dt.Day < birthday.Date.Day) age--;
        return age;
    }

    public static string[] Months
    {
        get { return DTime.months_; }
    }

    //---------------- time ---------
    public static TimeSpan TimeRoundHourUp(TimeSpan ts)
    {
        // Any minutes or seconds push the value up to the next hour. Both branches rebuild from
        // the Hours component alone, so days and milliseconds are dropped: 09:00:30 becomes 10:00,
        // and 09:00:00 stays 09:00.
        if (ts.Minutes > 0 || ts.Seconds > 0)
        {
            ts = new TimeSpan(ts.Hours + 1, 0, 0);
        }
        else
        {
            ts = new TimeSpan(ts.Hours, 0, 0);
        }
        return ts;
    }

    public static TimeSpan TimeRoundHourDown(TimeSpan ts)
    {
        // Only a value with minutes or seconds is rebuilt from its Hours component; an exact hour
        // comes back unchanged, with its days and milliseconds.
        if (ts.Minutes > 0 || ts.Seconds > 0)
        {
            ts = new TimeSpan(ts.Hours, 0, 0);
        }
        return ts;
    }

    /// <summary>
    /// The empty string from a null end is removed by the trim, so a null d2 gives just the first
    /// date, and two nulls give an empty string.
    /// </summary>
    public static string IntervalText(DTime d1, DTime d2)
    {
        return (ToMMddyyyy(d1, "/") + " - " + ToMMddyyyy(d2, "/")).Trim(new char[] { ' ', '-' });
    }

    public static string IntervalText(DateTime d1, DateTime d2)
    {
        return (ToMMddyyyy(d1, "/") + " - " + ToMMddyyyy(d2, "/")).Trim(new char[] { ' ', '-' });
    }

    /// <summary>
    /// Prints a single date only when the two full DateTime values are equal, so two different
    /// times on the same day still print that date twice as a range.
    /// </summary>
    public static string IntervalTextEx(DateTime d1, DateTime d2)
    {
        var str = ToMMddyyyy(d1, "/");
        if (d1 != d2)
            str += " - " + ToMMddyyyy(d2, "/");
        return str;
    }

    public override string ToString()
    {
        return DTime.ToMMddyyyy(this, "/");
    }

    /// <summary>
    /// Reads the eight-character shape ToPM_AM_Time writes, by position: "01:30 PM" gives 13:30 and
    /// "12:15 AM" gives 00:15. Any other length, or digits that fail to convert, yields
    /// TimeSpan.Zero.
    /// </summary>
    public static TimeSpan PM_AMTimeFrom(string s)
    {
        if (s.Length == 8)
        {
            try
            {
                int hh = Convert.ToInt32(s.Substring(0, 2));
                if (hh != 12 && s.Contains("PM")) hh += 12;
                else if (hh == 12 && s.Contains("AM")) hh = 0;
                hh %= 24;
                int mm = Convert.ToInt32(s.Substring(3, 2));
                return new TimeSpan(hh, mm, 0);
            }
            catch (Exception)
            {
            }
        }
        return TimeSpan.Zero;
    }

    public static bool IsBetween(DateTime dt, DateTime dt1, DateTime dt2)
    {
        return dt1 <= dt && dt2 >= dt;
    }
    /// <summary>
    /// A null bound leaves that side open, and two nulls accept every date. Bounds are compared
    /// through their Date property, at midnight.
    /// </summary>
    public static bool IsBetween(DateTime dt, DTime dt1, DTime dt2)
    {
        return (dt1 == null && dt2 == null)
     || (dt1 == null && dt <= dt2.Date)
     || (dt2 == null && dt >= dt1.Date)
     || (dt1 != null && dt2 != null && dt <= dt2.Date && dt >= dt1.Date);
    }

    /// <summary>
    /// TimeSpan.Zero stands for a missing bound, so a bound at exactly midnight is treated as open,
    /// not as 00:00.
    /// </summary>
    public static bool IsBetween(TimeSpan dt, TimeSpan dt1, TimeSpan dt2)
    {
        return (dt1 == TimeSpan.Zero && dt2 == TimeSpan.Zero)
            || (dt1 == TimeSpan.Zero && dt <= dt2)
            || (dt2 == TimeSpan.Zero && dt >= dt1)
            || (dt1 != TimeSpan.Zero && dt2 != TimeSpan.Zero && dt <= dt2 && dt >= dt1);
    }

    /// <summary>
    /// Treats TimeSpan.Zero on any end as open. The checks run from the most open cases down to two
    /// closed ranges, and each return relies on the cases before it having been excluded.
    /// </summary>
    public static bool HasIntersection(TimeSpan from1, TimeSpan to1, TimeSpan from2, TimeSpan to2)
    {
        // A range open on both ends, or two ranges open on the same end, always share some time.
        if ((from1 == TimeSpan.Zero && to1 == TimeSpan.Zero) || (from1 == TimeSpan.Zero && from2 == TimeSpan.Zero)
            || (to1 == TimeSpan.Zero && to2 == TimeSpan.Zero) || (from2 == TimeSpan.Zero && to2 == TimeSpan.Zero))
            return true;

        if (from1 == TimeSpan.Zero && to2 == TimeSpan.Zero)
            return to1 >= from2;

        if (from2 == TimeSpan.Zero && to1 == TimeSpan.Zero)
            return to2 >= from1;

        if (from1 == TimeSpan.Zero)
            return to1 >= from2;

        if (from2 == TimeSpan.Zero)
            return to2 >= from1;

        if (to1 == TimeSpan.Zero)
            return from1 <= to2;

        if (to2 == TimeSpan.Zero)
            return from2 <= to1;

        // All four bounds are nonzero here, so IsBetween uses its closed test. For example,
        // 09:00-11:00 and 10:00-12:00 overlap because 10:00 lies inside the first range.
        return IsBetween(from1, from2, to2) || IsBetween(to1, from2, to2) ||
            IsBetween(from2, from1, to1) || IsBetween(to2, from1, to1);

    }

    /// <summary>
    /// Wrapping a DateTime never produces null, so only from2 and to2 can be open. The shared
    /// overload compares by Date, so times of day are ignored.
    /// </summary>
    public static bool HasIntersection(DateTime from1, DateTime to1, DTime from2, DTime to2)
    {
        return HasIntersection(new DTime(from1), new DTime(to1), from2, to2);
    }

    public static bool HasIntersection(DateTime from1, DateTime to1, DateTime from2, DateTime to2)
    {
        return HasIntersection(new DTime(from1), new DTime(to1), new DTime(from2), new DTime(to2));
    }

    public static bool HasIntersection(DTime from1, DTime to1, DTime from2, DTime to2)
    {
        if ((from1 == null && to1 == null) || (from1 == null && from2 == null)
            || (to1 == null && to2 == null) || (from2 == null && to2 == null))
            return true;

        if (from1 == null && to2 == null)
            return to1.Date >= from2.Date;

        if (from2 == null && to1 == null)
            return to2.Date >= from1.Date;

        if (from1 == null)
            return to1.Date >= from2.Date;

        if (from2 == null)
            return to2.Date >= from1.Date;

        if (to1 == null)
            return from1.Date <= to2.Date;

        if (to2 == null)
            return from2.Date <= to1.Date;

        return IsBetween(from1.Date, from2.Date, to2.Date) || IsBetween(to1.Date, from2.Date, to2.Date) ||
            IsBetween(from2.Date, from1.Date, to1.Date) || IsBetween(to2.Date, from1.Date, to1.Date);

    }


    public DateTime Value
    {
        get { return value_; }
    }
    /// <summary>
    /// The setter stores only the date part, so assigning through it also clears the time of day
    /// that Value reports.
    /// </summary>
    public DateTime Date
    {
        get { return value_.Date; }
        set { value_ = value.Date; }
    }
    public string DateText
    {
        get { return DTime.ToMMddyyyy(value_, "/"); }
    }

    /// <summary>
    /// Returns null for a null or empty string. Otherwise it reads the first three fields as month,
    /// day and year, and a non-numeric field or an impossible date throws.
    /// </summary>
    public static DTime fromMMddyyyy(string s, string delimeter)
    {
        if (s == null || s.Length == 0) return null;
        // Also splitting on spaces and colons lets "03/04/2024 10:15:00" parse; the time fields
        // are ignored and the result is at midnight.
        var arr = s.Split(new string[] { delimeter, " ", ":" }, StringSplitOptions.None);

        var mm = Convert.ToInt32(arr[0]);
        var dd = Convert.ToInt32(arr[1]);
        var yy = Convert.ToInt32(arr[2]);

        return new DTime(new DateTime(yy, mm, dd, 0, 0, 0));
    }

    public static string ToMMddyyyy(DateTime? dt, string delimeter = "/")
    {
        return ToMMddyyyy(dt == null ? null : new DTime(dt.Value), delimeter);
    }
    /// <summary>
    /// Zero-pads month and day to two digits and leaves the year as is; for example, March 4, 2024
    /// with "-" gives "03-04-2024".
    /// </summary>
    public static string ToMMddyyyy(DTime dt, string delimeter = "/")
    {
        if (dt == null) return "";
        string s = "";
        if (dt.Date.Month < 10) s += "0";
        s += dt.Date.Month.ToString();
        s += delimeter;
        if (dt.Date.Day < 10) s += "0";
        s += dt.Date.Day.ToString();
        s += delimeter;
        s += dt.Date.Year.ToString();
        return s;
    }

    public static string ToyyyyMMdd(DTime dt, string delimeter)
    {
        if (dt == null) return "";
        string s = "";
        s += dt.Date.Year.ToString();
        s += delimeter;
        if (dt.Date.Month < 10) s += "0";
        s += dt.Date.Month.ToString();
        s += delimeter;
        if (dt.Date.Day < 10) s += "0";
        s += dt.Date.Day.ToString();
        return s;
    }
    public static string ToMMddyy(DTime dt, string delimeter)
    {
        if (dt == null) return "";
        string s = "";
        if (dt.Date.Month < 10) s += "0";
        s += dt.Date.Month.ToString();
        s += delimeter;
        if (dt.Date.Day < 10) s += "0";
        s += dt.Date.Day.ToString();
        s += delimeter;
        s += dt.Date.Year.ToString().Substring(2);
        return s;
    }
    public static string ToMMddyyyyHHmmSS(DateTime dt, string delimeter)
    {
        return ToMMddyyyyHHmmSS(new DTime(dt), delimeter);
    }

    /// <summary>
    /// Builds MMddyyyyHHmmss with no separators and a 24-hour clock; for example, 09:05:07 on March
    /// 4, 2024 gives "03042024090507", the fourteen characters FromTimeUID reads.
    /// </summary>
    public static string ToTimeUID(DTime dt)
    {
        if (dt == null) return "";
        string s = "";
        if (dt.Date.Month < 10) s += "0";
        s += dt.Date.Month.ToString();
        if (dt.Date.Day < 10) s += "0";
        s += dt.Date.Day.ToString();
        s += dt.Date.Year.ToString();
        if (dt.Value.Hour < 10) s += "0";
        s += dt.Value.Hour.ToString();
        if (dt.Value.Minute < 10) s += "0";
        s += dt.Value.Minute.ToString();
        if (dt.Value.Second < 10) s += "0";
        s += dt.Value.Second.ToString();
        return s;
    }
    /// <summary>
    /// Returns null for null or any length other than 14, then reads fixed positions. Digits that
    /// fail to convert, or that form no valid date, throw.
    /// </summary>
    public static DTime FromTimeUID(string s)
    {
        if (s == null || s.Length != 14) return null;

        var MM = Convert.ToInt32(s.Substring(0, 2));
        var dd = Convert.ToInt32(s.Substring(2, 2));
        var yyyy = Convert.ToInt32(s.Substring(4, 4));
        var hh = Convert.ToInt32(s.Substring(8, 2));
        var mm = Convert.ToInt32(s.Substring(10, 2));
        var ss = Convert.ToInt32(s.Substring(12, 2));

        return new DTime(new DateTime(yyyy, MM, dd, hh, mm, ss));
    }
    /// <summary>
    /// Orders the fields from year down to second, so for four-digit years, comparing these strings
    /// as text matches comparing the times.
    /// </summary>
    public static string ToSortUID(DTime dt)
    {
        if (dt == null) return "";
        string s = "";
        s += dt.Date.Year.ToString();
        if (dt.Date.Month < 10) s += "0";
        s += dt.Date.Month.ToString();
        if (dt.Date.Day < 10) s += "0";
        s += dt.Date.Day.ToString();
        if (dt.Value.Hour < 10) s += "0";
        s += dt.Value.Hour.ToString();
        if (dt.Value.Minute < 10) s += "0";
        s += dt.Value.Minute.ToString();
        if (dt.Value.Second < 10) s += "0";
        s += dt.Value.Second.ToString();
        return s;
    }
    /// <summary>
    /// A malformed value or impossible date inside a 14-character string yields null instead of an
    /// exception.
    /// </summary>
    public static DTime FromSortUID(string s)
    {
        if (s.Length != 14) return null;
        DateTime dt;
        try
        {
            dt = new DateTime(Convert.ToInt32(s.Substring(0, 4)), Convert.ToInt32(s.Substring(4, 2)), Convert.ToInt32(s.Substring(6, 2)),
                Convert.ToInt32(s.Substring(8, 2)), Convert.ToInt32(s.Substring(10, 2)), Convert.ToInt32(s.Substring(12, 2)));

        }
        catch (Exception)
        {
            return null;
        }
        return new DTime(dt);
    }

    /// <summary>
    /// Accepts any form DateTime.TryParse understands for the current culture, and returns null
    /// when parsing fails.
    /// </summary>
    public static DTime Parse(string s)
    {
        DateTime dt;
        if (DateTime.TryParse(s, out dt))
        {
            return new DTime(dt);
        }
        else return null;
    }
    public static string ToMMddyyyyHHmmSS(DTime dt, string delimeter)
    {
        if (dt == null) return "";
        string s = "";
        if (dt.Date.Month < 10) s += "0";
        s += dt.Date.Month.ToString();
        s += delimeter;
        if (dt.Date.Day < 10) s += "0";
        s += dt.Date.Day.ToString();
        s += delimeter;
        s += dt.Date.Year.ToString();
        s += " ";
        if (dt.Value.Hour < 10) s += "0";
        s += dt.Value.Hour.ToString();
        s += ":";
        if (dt.Value.Minute < 10) s += "0";
        s += dt.Value.Minute.ToString();
        s += ":";
        if (dt.Value.Second < 10) s += "0";
        s += dt.Value.Second.ToString();
        return s;
    }

    /// <summary>
    /// Subtracts 12 from hours above 12, so 15:07 gives "03:07 PM" and 12:30 gives "12:30 PM".
    /// </summary>
    public static string ToPM_AM_Time(DateTime dt)
    {
        var ret = "";

        var h = dt.Hour;
        var h12 = (h > 12) ? (h - 12) : h;
        if (h12 < 10) ret += "0";
        ret += h12.ToString();

        ret += ":";

        if (dt.Minute < 10) ret += "0";
        ret += dt.Minute.ToString();

        ret += " ";

        if (dt.Hour >= 12)
        {
            ret += "PM";
        }
        else
        {
            ret += "AM";
        }
        return ret;
    }

    public static string ToPM_AM_Time(TimeSpan dt)
    {
        var ret = "";

        var h = dt.Hours;
        var h12 = (h > 12) ? (h - 12) : h;
        if (h12 < 10) ret += "0";
        ret += h12.ToString();

        ret += ":";

        if (dt.Minutes < 10) ret += "0";
        ret += dt.Minutes.ToString();

        ret += " ";

        if (dt.Hours >= 12)
        {
            ret += "PM";
        }
        else
        {
            ret += "AM";
        }
        return ret;
    }
    public static string Toyyyy_MM_ddHHmmSS(DTime dt, string delimeter)
    {
        if (dt == null) return "";
        string s = "";
        s += dt.Date.Year.ToString();
        s += delimeter;
        if (dt.Date.Month < 10) s += "0";
        s += dt.Date.Month.ToString();
        s += delimeter;
        if (dt.Date.Day < 10) s += "0";
        s += dt.Date.Day.ToString();
        s += " ";
        if (dt.Value.Hour < 10) s += "0";
        s += dt.Value.Hour.ToString();
        s += ":";
        if (dt.Value.Minute < 10) s += "0";
        s += dt.Value.Minute.ToString();
        s += ":";
        if (dt.Value.Second < 10) s += "0";
        s += dt.Value.Second.ToString();
        return s;
    }

    public static string ToMMddyyyy(DateTime dt, string delimeter = "/")
    {
        return ToMMddyyyy(new DTime(dt), delimeter);
    }
    public static string ToMMddyy(DateTime dt, string delimeter = "/")
    {
        return ToMMddyy(new DTime(dt), delimeter);
    }


    /// <summary>
    /// Hours come from TotalHours, so they can exceed 24; for example, 26 hours 5 minutes gives
    /// "26:05". For -30 minutes, hh is 0 and mm is -30, so the sign comes from mm and the result is
    /// "-00:30".
    /// </summary>
    public static string ToTime(TimeSpan ts)
    {
        var mm = ts.Minutes;
        var hh = (int)ts.TotalHours;
        int sign = (mm < 0 || hh < 0) ? -1 : 1;
        var s = Math.Abs(hh).ToString() + ":";
        if (Math.Abs(mm) < 10) s += "0";
        if (Math.Abs(hh) < 10) s = "0" + s;
        s += Math.Abs(mm).ToString();
        s = (sign < 0 ? "-" : " ") + s;
        return s.Trim();
    }

    /// <summary>
    /// Turns spaces into zeros and left-pads short text to six characters, so "05:30" becomes
    /// "005:30" while "-05:30" stays as it is. Hours are then read at index 1 and minutes at index
    /// 4, and the sign applies to both.
    /// </summary>
    public static TimeSpan FromTime(string s)
    {
        var ss = s.Replace(" ", "0");
        if (ss.Length < 6) ss = new string('0', 6 - ss.Length) + ss;
        var sign = ss[0] == '-' ? -1 : 1;
        var hh = Convert.ToInt32(ss.Substring(1, 2));
        var mm = Convert.ToInt32(ss.Substring(4, 2));
        return new TimeSpan(sign * hh, sign * mm, 0);
    }
    /// <summary>
    /// Listed Sunday first to match the numeric values of DayOfWeek, so (int)date.DayOfWeek indexes
    /// it.
    /// </summary>
    public static string[] WeekDayNames3 = new string[]{
        "Sun",
        "Mon",
        "Tue",
        "Wed",
        "Thu",
        "Fri",
        "Sat"
    };
}
