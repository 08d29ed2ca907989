/*
 * A weighted bag of ints. roll() draws one value with a chance in proportion to its weight, among
 * the values not yet used; a draw uses the value up unless replacement is set. use() takes a value
 * out by hand, reset() puts every value back and clear() empties the bag. Draws come from
 * UnityEngine.Random, so they follow its seed.
 */
using System.Collections.Generic;
using UnityEngine;

public class RandomSet
{
	private class Bucket
	{
		public int value;
		public int weight;
		public bool used;
	}

	public bool replacement = false;

	private List<Bucket> buckets = new List<Bucket>();

	public static int singleInRange(int min, int max)
	{
		return Random.Range(min, max + 1);
	}

	public void add(int value, int weight)
	{
		buckets.Add(new Bucket { value = value, weight = weight });
	}

	public void addIntRange(int min, int max)
	{
		for (int i = min; i <= max; i++)
		{
			add(i, 1);
		}
	}

	public int roll()
	{
		return roll(!replacement);
	}

	// Returns -1 when no value is left to draw.
	public int roll(bool useIt)
	{
		int total = 0;
		foreach (Bucket b in buckets)
		{
			total += b.used ? 0 : b.weight;
		}
		if (total <= 0)
		{
			return -1;
		}
		int r = Random.Range(0, total);
		foreach (Bucket b in buckets)
		{
			if (b.used)
			{
				continue;
			}
			r -= b.weight;
			if (r < 0)
			{
				b.used = useIt;
				return b.value;
			}
		}
		return -1;
	}

	public void use(int value)
	{
		foreach (Bucket b in buckets)
		{
			if (b.value == value)
			{
				b.used = true;
			}
		}
	}

	public void reset()
	{
		foreach (Bucket b in buckets)
		{
			b.used = false;
		}
	}

	public void clear()
	{
		buckets.Clear();
	}

	public int count()
	{
		return buckets.Count;
	}

	public int remainingCount()
	{
		return buckets.FindAll(b => !b.used).Count;
	}

	public string getUsed()
	{
		List<string> used = new List<string>();
		foreach (Bucket b in buckets)
		{
			if (b.used)
			{
				used.Add(b.value.ToString());
			}
		}
		return string.Join(",", used.ToArray());
	}

	public void printBuckets()
	{
		foreach (Bucket b in buckets)
		{
			Debug.Log("RandomSet: " + b.value + " weight " + b.weight + (b.used ? " used" : string.Empty));
		}
	}
}
