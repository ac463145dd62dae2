/*
 * Draws one entry of a table by weight: an entry of weight 30 in a table summing to 100 comes out
 * 30 times in 100. The gacha draws its result index this way from the Percent column.
 * Entries of weight 0 never come out; the draw uses UnityEngine.Random.
 */
using System.Collections.Generic;
using UnityEngine;

public static class WeightedRandom
{
	public static KeyValuePair<T, int> GetWeightedRandom<T>(Dictionary<T, int> mWeightTable)
	{
		int iTotal = 0;
		foreach (KeyValuePair<T, int> pair in mWeightTable)
		{
			iTotal += pair.Value;
		}

		// 0 〜 合計-1 の値を引き、重みを順に足して越えたところ
		int iDraw = Random.Range(0, iTotal);
		int iSum = 0;
		KeyValuePair<T, int> result = default(KeyValuePair<T, int>);
		foreach (KeyValuePair<T, int> pair in mWeightTable)
		{
			if (pair.Value <= 0)
			{
				continue;
			}
			result = pair;
			iSum += pair.Value;
			if (iDraw < iSum)
			{
				break;
			}
		}
		return result;
	}
}
