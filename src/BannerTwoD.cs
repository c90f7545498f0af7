using UnityEngine;

/// <summary>
/// The homepage's 2D banner board; the homepage shows and hides it with its animator.
/// </summary>
public class BannerTwoD : MonoBehaviour
{
}
