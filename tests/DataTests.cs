/*
 * Builds one mission row from a tab-separated line by its type name and checks the parsed fields.
 */
using Xunit;

public class DataTests
{
    [Fact]
    public void ASheetLineFillsTheRowsFieldsInOrderAndLeavesEmptyCellsUnset()
    {
        // Empty cells stay unset, so belong is null, and "a,b" splits on the comma into
        // nextMissionList.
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
}
