using UnityEngine;

/// <summary>
/// Shows a number with one digit sprite a digit, highest digit first; digits the number lacks
/// are hidden. A number at its maximum shows in MaxColor.
/// </summary>
public class ShowNumberBySprite : MonoBehaviour
{
	public ChangeNumber[] Numbers;
	public Color NormalColor = Color.white;
	public Color MaxColor = new Color(1f, 0f, 0f, 1f);

	public void SetupValue(int value, bool isMax)
	{
		string digits = value.ToString();
		for (int i = 0; i < Numbers.Length; i++)
		{
			Numbers[i].gameObject.SetActive(i < digits.Length);
			if (i < digits.Length)
			{
				Numbers[i].SetValueToObjs(digits[i]);
				Numbers[i].GetComponent<UISprite>().color = isMax ? MaxColor : NormalColor;
			}
		}
	}
}
