/// <summary>
/// Weighted dice.
/// </summary>
public static class D100
{
	/// <summary>
	/// An index picked at random, each with the chance of its weight; weights below zero count as
	/// zero. 0 when all weights are zero.
	/// </summary>
	public static int GetIndex(int[] weights)
	{
		int total = 0;
		foreach (int weight in weights)
		{
			if (weight > 0)
				total += weight;
		}
		if (total <= 0)
			return 0;

		int roll = UnityEngine.Random.Range(0, total);
		for (int i = 0; i < weights.Length; i++)
		{
			if (weights[i] <= 0)
				continue;
			if (roll < weights[i])
				return i;
			roll -= weights[i];
		}
		return 0;
	}
}
