using System.Collections.Generic;
using UnityEngine;

public class TouchInfo
{
	public Vector2 position;

	// The touches begun this frame, at the world points touched.
	public static List<TouchInfo> GetNewTouches()
	{
		List<TouchInfo> touches = new List<TouchInfo>();
		for (int i = 0; i < Input.touchCount; i++)
		{
			if (Input.GetTouch(i).phase == TouchPhase.Began)
			{
				touches.Add(new TouchInfo { position = Camera.main.ScreenToWorldPoint(Input.GetTouch(i).position) });
			}
		}
		return touches;
	}
}
