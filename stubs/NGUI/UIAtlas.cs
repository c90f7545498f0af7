// Stand-in for the NGUI kit: UIAtlas, the sprite sheet sprites are cut from.
using UnityEngine;

public class UIAtlas : MonoBehaviour
{
}
