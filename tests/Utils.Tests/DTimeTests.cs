/*
 * Pins down DTime's text formats, parse results, UID strings, clock-time conversions, ages and
 * date or time ranges by their expected values. Most checks use one fixed instant or midnight
 * dates in 2020. Null or empty input is expected to give null, an empty string or zero. Some
 * malformed text is expected to throw FormatException instead.
 */
using System;
using Xunit;

namespace Utils.Tests
{
    public class DTimeTests
    {
        /// <summary>
        /// The time part is nonzero, so formats that keep the time can be told apart from those
        /// that drop it.
        /// </summary>
        static readonly DTime March5 = new DTime(new DateTime(2020, 3, 5, 14, 7, 9));

        /// <summary>
        /// Dates at midnight in 2020, used as range ends.
        /// </summary>
        static DTime D(int month, int day)
        {
            return new DTime(new DateTime(2020, month, day));
        }

        [Fact]
        public void DateText_WritesAndReadsDates()
        {
            // Dates are written month first; the separator argument replaces the slash or dash.
            Assert.Equal("03/05/2020", DTime.ToMMddyyyy(March5));
            Assert.Equal("2020-03-05", DTime.ToyyyyMMdd(March5, "-"));
            Assert.Equal("03.05.20", DTime.ToMMddyy(March5, "."));
            Assert.Equal("03/05/2020 14:07:09", DTime.ToMMddyyyyHHmmSS(March5.Value, "/"));
            Assert.Equal("2020-03-05 14:07:09", DTime.Toyyyy_MM_ddHHmmSS(March5, "-"));
            Assert.Equal("03/05/2020", March5.ToString());
            Assert.Equal("03/05/2020", March5.DateText);
            // The time after the date is dropped; only 03/05/2020 is kept.
            Assert.Equal(new DateTime(2020, 3, 5), DTime.fromMMddyyyy("03/05/2020 10:30", "/").Value);
            Assert.Equal(new DateTime(2020, 3, 5, 14, 7, 9), DTime.Parse("2020-03-05T14:07:09").Value);
        }

        [Fact]
        public void DateText_EmptyAndNullGiveNothing()
        {
            // Empty or null text gives null, but text with a non-numeric month throws.
            Assert.Null(DTime.fromMMddyyyy("", "/"));
            Assert.Null(DTime.fromMMddyyyy(null, "/"));
            Assert.Null(DTime.Parse("not a date"));
            Assert.Equal("", DTime.ToMMddyyyy((DTime)null));
            Assert.Equal("", DTime.ToMMddyyyy((DateTime?)null));
            Assert.Throws<FormatException>(() => DTime.fromMMddyyyy("March/5/2020", "/"));
        }

        [Fact]
        public void Uid_RoundTripsTheTime()
        {
            // TimeUID is MMddyyyyHHmmss with no separators. SortUID puts the year first, so the
            // strings sort in time order.
            Assert.Equal("03052020140709", DTime.ToTimeUID(March5));
            Assert.Equal(March5.Value, DTime.FromTimeUID("03052020140709").Value);
            Assert.Equal("20200305140709", DTime.ToSortUID(March5));
            Assert.Equal(March5.Value, DTime.FromSortUID("20200305140709").Value);
        }

        [Fact]
        public void Uid_WrongTextGivesNullOrThrows()
        {
            // Thirteen digits give null, while a letter O in place of a zero throws.
            Assert.Null(DTime.FromTimeUID("0305202014070"));
            Assert.Null(DTime.FromTimeUID(null));
            Assert.Throws<FormatException>(() => DTime.FromTimeUID("0305202014O709"));
            Assert.Null(DTime.FromSortUID("2020"));
            // Month 13 gives null rather than an exception.
            Assert.Null(DTime.FromSortUID("20201305140709"));
            Assert.Equal("", DTime.ToTimeUID(null));
        }

        [Fact]
        public void ClockTimes_WriteAndReadHoursAndSpans()
        {
            Assert.Equal("02:05 PM", DTime.ToPM_AM_Time(new DateTime(2020, 1, 1, 14, 5, 0)));
            Assert.Equal("12:30 PM", DTime.ToPM_AM_Time(new TimeSpan(12, 30, 0)));
            // Hour zero is written as 00 AM, not 12 AM, and 12:30 stays PM.
            Assert.Equal("00:15 AM", DTime.ToPM_AM_Time(new TimeSpan(0, 15, 0)));
            // PM adds 12 hours (03:15 becomes 15:15), except for hour 12.
            Assert.Equal(new TimeSpan(15, 15, 0), DTime.PM_AMTimeFrom("03:15 PM"));
            Assert.Equal(new TimeSpan(12, 30, 0), DTime.PM_AMTimeFrom("12:30 PM"));
            // Hours do not wrap at 24, and a negative span gets a leading minus.
            Assert.Equal("26:05", DTime.ToTime(new TimeSpan(26, 5, 0)));
            Assert.Equal("-00:30", DTime.ToTime(TimeSpan.FromMinutes(-30)));
            // The minus applies to both parts, giving -1 h -30 min.
            Assert.Equal(new TimeSpan(-1, -30, 0), DTime.FromTime("-01:30"));
            Assert.Equal(new TimeSpan(12, 30, 0), DTime.FromTime("12:30"));
            // Rounding up changes only spans that have minutes; 10:00 stays 10:00.
            Assert.Equal(new TimeSpan(11, 0, 0), DTime.TimeRoundHourUp(new TimeSpan(10, 15, 0)));
            Assert.Equal(new TimeSpan(10, 0, 0), DTime.TimeRoundHourUp(new TimeSpan(10, 0, 0)));
            Assert.Equal(new TimeSpan(10, 0, 0), DTime.TimeRoundHourDown(new TimeSpan(10, 45, 0)));
        }

        [Fact]
        public void ClockTimes_MalformedTextGivesZero()
        {
            // Non-digits or a one-digit hour give TimeSpan.Zero instead of an exception.
            Assert.Equal(TimeSpan.Zero, DTime.PM_AMTimeFrom("ab:cd PM"));
            Assert.Equal(TimeSpan.Zero, DTime.PM_AMTimeFrom("3:15 PM"));
        }

        [Fact]
        public void Age_CountsWholeYearsAndMonths()
        {
            var born = new DTime(new DateTime(2000, 3, 15));
            // A birthday counts only from its own day: on 2010-03-14 the age is still 9.
            Assert.Equal(10, DTime.AgeOn(new DateTime(2010, 3, 15), born));
            Assert.Equal(9, DTime.AgeOn(new DateTime(2010, 3, 14), born));
            // Born on 29 February, a child is still 0 on 28 February of the next year.
            Assert.Equal(0, DTime.AgeOn(new DateTime(2001, 2, 28), new DTime(new DateTime(2000, 2, 29))));
            // On 2010-02-10 the age is 9 years and 10 months: 2009-03-15 to 2010-01-15 makes 10
            // months, and 2010-02-15 is not reached.
            Assert.Equal(new[] { 9, 10 }, DTime.AgeMonths(new DateTime(2010, 2, 10), born));
            // Age measures against today.
            Assert.Equal(30, DTime.Age(new DTime(DateTime.Now.Date.AddYears(-30))));
            Assert.Equal(0, DTime.AgeOn(DateTime.Now, null));
            Assert.Equal(new[] { 0, 0 }, DTime.AgeMonths(DateTime.Now, null));
        }

        [Fact]
        public void Ranges_TextAndBetween()
        {
            Assert.Equal("03/05/2020 - 03/07/2020", DTime.IntervalText(D(3, 5), D(3, 7)));
            // A missing start leaves just the end date; two nulls give an empty string.
            Assert.Equal("03/05/2020", DTime.IntervalText(null, D(3, 5)));
            Assert.Equal("", DTime.IntervalText((DTime)null, null));
            // IntervalTextEx writes a single date when both ends are equal.
            Assert.Equal("03/05/2020", DTime.IntervalTextEx(D(3, 5).Value, D(3, 5).Value));
            Assert.Equal("03/05/2020 - 03/07/2020", DTime.IntervalTextEx(D(3, 5).Value, D(3, 7).Value));
            Assert.True(DTime.IsBetween(D(3, 5).Value, D(3, 5).Value, D(3, 7).Value));
            Assert.False(DTime.IsBetween(D(3, 8).Value, D(3, 5).Value, D(3, 7).Value));
            // A null end leaves that side open.
            Assert.True(DTime.IsBetween(D(3, 1).Value, null, D(3, 5)));
            // The bound D(3,5) is midnight, so 14:07 on that day falls after it.
            Assert.False(DTime.IsBetween(March5.Value, null, D(3, 5)));
            Assert.True(DTime.IsBetween(D(9, 1).Value, D(3, 5), null));
            Assert.True(DTime.IsBetween(new TimeSpan(9, 0, 0), TimeSpan.Zero, new TimeSpan(10, 0, 0)));
            Assert.False(DTime.IsBetween(new TimeSpan(11, 0, 0), new TimeSpan(9, 0, 0), new TimeSpan(10, 0, 0)));
        }

        [Fact]
        public void Ranges_IntersectWithOpenOrClosedEnds()
        {
            // Ends that touch on the same day count as an intersection.
            Assert.True(DTime.HasIntersection(D(3, 1), D(3, 5), D(3, 5), D(3, 9)));
            Assert.False(DTime.HasIntersection(D(3, 1), D(3, 4), D(3, 5), D(3, 9)));
            Assert.True(DTime.HasIntersection(D(3, 1), D(3, 9), D(3, 3), D(3, 4)));
            // A null start is open, but the range 3/1 to 3/4 still misses one that starts on 3/5.
            Assert.True(DTime.HasIntersection(null, D(3, 5), D(3, 5), D(3, 9)));
            Assert.False(DTime.HasIntersection(null, D(3, 4), D(3, 5), D(3, 9)));
            Assert.True(DTime.HasIntersection(D(3, 1), D(3, 5), D(3, 4), null));
            // An open range from 3/6 misses one that ends on 3/5.
            Assert.False(DTime.HasIntersection(D(3, 6), null, D(3, 1), D(3, 5)));
            Assert.False(DTime.HasIntersection(D(3, 1).Value, D(3, 4).Value, null, D(2, 1)));
            // A range with both ends null meets any range.
            Assert.True(DTime.HasIntersection(null, null, D(3, 1), D(3, 2)));
            Assert.True(DTime.HasIntersection(D(3, 1).Value, D(3, 4).Value, D(3, 4).Value, D(3, 5).Value));

            TimeSpan h9 = new TimeSpan(9, 0, 0), h10 = new TimeSpan(10, 0, 0), h11 = new TimeSpan(11, 0, 0);
            // Time ranges that touch at 10:00 intersect.
            Assert.True(DTime.HasIntersection(h9, h10, h10, h11));
            Assert.False(DTime.HasIntersection(h9, h10, new TimeSpan(10, 30, 0), h11));
            // TimeSpan.Zero as a start is midnight, so 0:00 to 9:00 misses 10:00 to 11:00.
            Assert.False(DTime.HasIntersection(TimeSpan.Zero, h9, h10, h11));
            // A range from 10:00 that ends at TimeSpan.Zero is still expected to meet 9:00 to
            // 11:00.
            Assert.True(DTime.HasIntersection(h9, h11, h10, TimeSpan.Zero));
        }
    }
}
