/*
 * Estimates slide speed from the last four positions, sampled at least 25 ms apart.
 */
using UnityEngine;
namespace TalreLin.Geometry.Display
{
	public class SliderController
	{
		private readonly SpeedInfo[] speeds = new SpeedInfo[4];

		/// <summary>
		/// Must be called before AddSlidePos or ComputeSpeed, since it creates the samples. Right
		/// after it, all timers are equal, so ComputeSpeed returns 0.
		/// </summary>
		public void SetStartingSlidePos(float _T)
		{
			for(int i = 0; i < speeds.Length; i++)
			{
				speeds[i] = new SpeedInfo{Pos = _T, Timer = Time.time};
			}
		}
		
		public void AddSlidePos(float _T)
		{
			if(Time.time > speeds[speeds.Length-1].Timer + SpeedInfo.Delay)
			{
				for(int i = 0; i < speeds.Length-1; i++)
				{
					speeds[i].Pos = speeds[i+1].Pos;
					speeds[i].Timer = speeds[i+1].Timer;
				}
				speeds[speeds.Length-1].Pos = _T;
				speeds[speeds.Length-1].Timer = Time.time;
			}
		}

		public float ComputeSpeed()
		{
			float _dt = speeds[speeds.Length - 1].Timer - speeds[0].Timer;
			if(_dt == 0)
				return 0;
			// Example: positions 0 and 30 in the oldest and newest samples, taken 0.09 s apart,
			// give about 333 units per second.
			return (speeds[speeds.Length - 1].Pos - speeds[0].Pos) / _dt;
		}

		class SpeedInfo
		{
			public static readonly float Delay = 25.0f / 1000.0f;

			public float Pos;
			public float Timer;
		}
	}
}
