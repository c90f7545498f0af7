public class DynamicBatchingTexture
{
}
