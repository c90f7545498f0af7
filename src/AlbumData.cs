public class AlbumData
{
}
