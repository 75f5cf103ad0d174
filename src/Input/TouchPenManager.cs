/*
 * Keeps a list of TouchPen strokes behind a static Instance: each DragStart adds a new pen, and
 * DragUpdate and DragEnd reach only the newest one. Update ticks every pen, then destroys and
 * removes pens that are not morphing and have no points left. While inactive, new strokes and
 * updates are ignored, but DragEnd still reaches the newest pen.
 */
using System.Collections.Generic;
using UnityEngine;

namespace TalreLin.Geometry.Input
{	
	
	public class TouchPenManager	
	{
		private bool m_IsActive = true;
		public static TouchPenManager Instance = new TouchPenManager();
		public List<TouchPen> touches = new List<TouchPen>();
		public TouchPenManager ()
		{
			Instance = this;
		}

		public void SetActive(bool _Active)
		{
			m_IsActive = _Active;
		}
		
		public void DragStart()
		{
			if(!m_IsActive) return;
			touches.Add(new TouchPen());
			touches[touches.Count - 1].DragStart();
		}
		
		public void DragUpdate()
		{
			if(!m_IsActive) return;

			if(touches.Count != 0)
			{
				touches[touches.Count - 1].DragUpdate();
			}
			
			
			
		}
		
		public void DragEnd()
		{
			if(touches.Count != 0)
			{
				touches[touches.Count - 1].DragEnd();
			}
			
		}
		
		public void Update() 
		{
			if(!m_IsActive) return;
			for(int i = 0 ; i < touches.Count ; i++)
				touches[i].Update();
			for(int i = 0 ; i < touches.Count ; i++)
			{
				if(!touches[i].m_Morpher.isMorphing)
				{
					if(touches[i].m_LPointTime.Count<=0)
					{
						GameObject.Destroy(touches[i].m_CurrentShapeDrawnByUser);
						touches.Remove(touches[i]);
						// Stepping back keeps the pen that shifted into slot i from being skipped.
						i--;
					}
				}
			}
			
		}	
		
		public bool IsDrawing()
		{
			if(touches.Count>0)
			{
				if(touches[touches.Count-1].IsDrawn())
					return true;
			}
			return false;
		}
	}
}
