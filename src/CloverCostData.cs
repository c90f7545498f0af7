public class CloverCostData
{
}
