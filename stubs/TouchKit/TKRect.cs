// Stand-in for the TouchKit plugin: TKRect, a screen rectangle in TouchKit's scaled units.
using UnityEngine;

public struct TKRect
{
	public float x, y, width, height;

	public TKRect(float x, float y, float width, float height)
	{
		this.x = x;
		this.y = y;
		this.width = width;
		this.height = height;
	}

	public bool contains(Vector2 point)
	{
		return point.x >= x && point.x <= x + width && point.y >= y && point.y <= y + height;
	}
}
