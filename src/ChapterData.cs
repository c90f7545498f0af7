public class ChapterData
{
}
