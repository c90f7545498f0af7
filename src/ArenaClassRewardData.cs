public class ArenaClassRewardData
{
}
