using System;
using EfficiencyTool.Common.Utils;
using Xunit;

namespace EfficiencyTool.Tests.Common
{
    public class TimeStampUtilTests
    {
        [Fact]
        public void ATimestampWithoutAUnitCountsSecondsBothWays()
        {
            var time = new DateTime(2024, 1, 2, 3, 4, 5, DateTimeKind.Utc);
            // 2024-01-01 00:00:00 UTC is 1704067200. Adding 86400 + 10800 + 240 + 5 seconds gives
            // 1704164645.
            Assert.Equal(1704164645L, time.ToTimestamp());
            // The value is compared in UTC, so the machine's time zone doesn't matter.
            Assert.Equal(time, 1704164645L.ToDateTime().ToUniversalTime());
        }
    }
}
