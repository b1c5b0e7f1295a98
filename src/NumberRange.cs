using System;

/// <summary>
/// A whole-number range, both ends included, for a Randomizer.
/// </summary>
[Serializable]
public struct NumberRange
{
	public int min;
	public int max;
}
