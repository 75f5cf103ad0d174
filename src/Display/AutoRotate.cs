/*
 * Spins its GameObject about its local up axis at speed degrees per second, scaled by frame time.
 */
using UnityEngine;

namespace TalreLin.Geometry.Display
{		
	public class AutoRotate : MonoBehaviour 
	{
	    public float speed = 1;
		
		void Update () 
		{
			transform.Rotate(Vector3.up, speed * Time.deltaTime);
		}
	
	}	
}
