using System;

/// <summary>
/// Math helpers.
/// </summary>
public static class MathUtils
{
	static readonly Random random = new Random();

	/// <summary>
	/// Random integer from min (inclusive) to max (exclusive), so GetRandomInt(0, list.Count) is a
	/// valid index.
	/// </summary>
	public static int GetRandomInt(int min, int max)
	{
		return random.Next(min, max);
	}
}
