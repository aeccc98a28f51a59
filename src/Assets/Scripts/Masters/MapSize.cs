/*
 * An axis-aligned rectangle; IsInsideMap widens it by margin on every side, so a negative margin
 * shrinks it.
 */
using UnityEngine;

public class MapSize
{
	public Vector2 min;
	public Vector2 max;

	public MapSize(Vector2 min, Vector2 max)
	{
		this.min = min;
		this.max = max;
	}

	public bool IsInsideMap(Vector3 position, float margin)
	{
		return position.x >= min.x - margin && position.x <= max.x + margin && position.y >= min.y - margin && position.y <= max.y + margin;
	}
}
