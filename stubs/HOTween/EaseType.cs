// Stand-in for HOTween: EaseType, the curves a tween can follow.
namespace Holoville.HOTween
{
    public enum EaseType
    {
        Linear,
        EaseInQuad,
        EaseOutQuad,
        EaseInOutQuad,
        EaseInQuart,
    }
}
