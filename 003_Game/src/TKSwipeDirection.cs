/*
 * Swipe directions as combinable bit flags, with Horizontal, Vertical and All as unions.
 */
using UnityEngine;
using System;

[Flags]
public enum TKSwipeDirection
{
	Left = (1 << 0),
	Right = (1 << 1),
	Up = (1 << 2),
	Down = (1 << 4),
	
	Horizontal = Left | Right,
	Vertical = Up | Down,
	All = Horizontal | Vertical
}
