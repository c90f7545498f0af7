public class ArenaClassScoreData
{
}
