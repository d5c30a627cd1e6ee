/*
 * Nine positions in a 3x3 grid, so value = row*3 + column.
 */
using UnityEngine;

public enum ScreenPosition {
		UpperLeft, UpperMiddle, UpperRight,
		Left, Middle, Right,
		LowerLeft, LowerMiddle, LowerRight,
	}
