/*
 * Pairs a Unity Rect with an integer Index. The rectangle can be tested for overlap against
 * another DynamicRect or a plain Rect, and ToString prints the index and bounds.
 */
using System;
using UnityEngine;

public class DynamicRect
{
	private Rect mRect;
	public int Index;

	public DynamicRect(float x, float y, float width, float height, int index)
	{
		Index = index;
		mRect = new Rect(x, y, width, height);
	}

	public bool Overlaps(DynamicRect otherRect)
	{
		return mRect.Overlaps(otherRect.mRect);
	}

	public bool Overlaps(Rect otherRect)
	{
		return mRect.Overlaps(otherRect);
	}

	public override string ToString()
	{
		return string.Format("index:{0},x:{1},y:{2},w:{3},h:{4}", Index, mRect.x, mRect.y, mRect.width, mRect.height);
	}
}
