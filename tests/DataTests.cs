/*
 * Checks sheet data: one tab-separated line parsed by DataFactory.Create into a MissionListData,
 * and the opening and ending times that IntervalData computes.
 */
using System;
using Xunit;

public class DataTests
{
    [Fact]
    public void ASheetLineFillsTheRowsFieldsInOrderAndLeavesEmptyCellsUnset()
    {
        // The cells are split on tabs: id comes from cell 0, the comma list from cell 4, group
        // from cell 8 and bonusAmount from cell 12, and the last cell's 1 reads as true.
        MissionListData row = (MissionListData)DataFactory.Create("MissionListData",
            "5\t\tfirst\t\ta,b\t\t1\t2\t3\t4\t5\t\t6\t\t\t7\t1");

        Assert.Equal(5, row.id);
        Assert.Null(row.belong);
        Assert.Equal("first", row.preconditionDec);
        Assert.Equal(new[] { "a", "b" }, row.nextMissionList);
        Assert.Equal(3, row.group);
        Assert.Equal(6, row.bonusAmount);
        Assert.True(row.isCompleted);
    }

    [Fact]
    public void AnIntervalOpenAllDayOpensAtItsStartDateAndEndsEachDayAtMidnight()
    {
        IntervalData interval = new IntervalData() { startDateTime = "2020/01/01 00:00", endDateTime = "-1", startTime = "-1", endTime = "-1" };

        Assert.Equal(new DateTime(2020, 1, 1), interval.GetNextOpening(new DateTime(2019, 6, 1)));
        Assert.Equal(new DateTime(2021, 3, 5), interval.GetNowEnding(new DateTime(2021, 3, 4, 12, 0, 0)));
    }
}
