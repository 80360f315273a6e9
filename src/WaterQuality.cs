using UnityEngine;

/// <summary>
/// Values rise with quality, so comparisons like &gt;= Medium work.
/// </summary>
public enum WaterQuality : int
{
	High	= 2,
	Medium	= 1,
	Low		= 0
}
