/*
 * Holds 2D points in one public static list shared program-wide.
 */
using System.Collections.Generic;
using UnityEngine;

namespace TalreLin.Geometry.Input
{
	public class SwipeTrail
	{
		public static List<Vector2> m_LPointHistory = new List<Vector2>();
	}
}
