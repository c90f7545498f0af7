using UnityEngine;

/// <summary>
/// A row of stars: as many shine as its value.
/// </summary>
public class TeldatiaUIStars : MonoBehaviour
{
	public GameObject[] stars;

	private int starCount;

	public int value
	{
		get { return starCount; }
		set
		{
			starCount = value;
			for (int i = 0; i < stars.Length; i++)
			{
				stars[i].SetActive(i < starCount);
			}
		}
	}
}
