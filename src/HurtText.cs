/*
 * Holds per-digit UILabels and an enum of color styles with critical variants.
 */
using System;
using UnityEngine;

public class HurtText : MonoBehaviour
{
	public enum Type
	{
		Red,
		RedCri,
		White,
		WhiteCri,
		Yellow,
		YellowCri,
		Gray,
		GrayCri,
		Green,
		Purple,
		PurpleCri
	}

	public UILabel[] digits;
}
