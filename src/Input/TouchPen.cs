/*
 * Records one user-drawn stroke as a LineRenderer under ShapeManager's root object. DragStart
 * resets the point lists and creates the renderer, DragUpdate appends the current MouseController
 * position converted to camera space, and DragEnd marks the stroke released. Each point carries
 * the Time.time it was added, and Update trims the oldest point once it is over three seconds old
 * or whenever the stroke is not held, so the line shrinks from its tail. While the Morpher reports
 * morphing, trimming stops.
 */
using UnityEngine;
using System.Collections.Generic;

using TalreLin.Geometry.Utilities;
using TalreLin.Geometry.Core.Display;
using GUIUtility = TalreLin.Geometry.Utilities.GUIUtility;



namespace TalreLin.Geometry.Input
{	
	public class TouchPen
	{		
		private LineRenderer LRender;
		
		/// <summary>
		/// Parallel to m_LPointTime: index i there is when point i here was added, and both are
		/// trimmed together.
		/// </summary>
		public List<Vector2> 	m_LPointHistory = new List<Vector2>();
		public List<float> 		m_LPointTime = new List<float>();

		public Color		    m_StartColor = new Color(0.5f, 0.5f, 0.5f, 0.15f);
		public GameObject 	    m_CurrentShapeDrawnByUser;

		private bool isHold = false;

		public Morpher m_Morpher = null;



		public TouchPen()
		{
			m_Morpher = new Morpher(this);
		}

		public bool IsHold()
		{
			return isHold;
		}

		public bool IsDrawn()
		{
			if(m_CurrentShapeDrawnByUser != null && m_CurrentShapeDrawnByUser.GetComponent<Renderer>().enabled == true)
				return true;
			return false;
		}

		public void DragStart()
		{
			m_LPointHistory.Clear();
			m_LPointTime.Clear();
			
			CreateLineRenderer();
			if(m_Morpher != null)
			{
				m_Morpher.Clean();
			}
			
			DragUpdate();

		}
		
		public void DragUpdate()
		{
			isHold = true;
			Vector2 pos2d = MouseController.Instance.m_CurrentEvt.m_RealPos;

			Vector3 posPencil = GUIUtility.V2RealToV3Cam(pos2d);
			pos2d = new Vector2(posPencil.x, posPencil.y);

			AddPointToLineRenderer(pos2d);
		}
		
		public void DragEnd()
		{
			isHold = false;
		}
		
		public void Update() 
		{
			m_Morpher.MorphUserShape();
			if(m_LPointTime.Count>0 && !m_Morpher.isMorphing)
			{
				// At most one point is removed per frame, so a released stroke of 60 points drains
				// over 60 frames.
				if(m_LPointTime[0] + 3f  < Time.time 
				   || !isHold)
				{
					m_LPointTime.RemoveAt(0);
					m_LPointHistory.RemoveAt(0);
					UpdateMesh(m_LPointHistory);
				}
			}
		}

		public void Cancel() {
			isHold = false;
			if (m_CurrentShapeDrawnByUser) {
				m_CurrentShapeDrawnByUser.GetComponent<Renderer>().enabled = false;
			}
		}
		
		private void CreateLineRenderer()
		{
			
			GameObject objRoot = ShapeManager.Instance.m_ObjRoot;
			
			if(m_CurrentShapeDrawnByUser)
			{
				GameObject.Destroy(m_CurrentShapeDrawnByUser);
			}
			
			if(objRoot == null 
			   || objRoot.activeInHierarchy == false) return;
			m_CurrentShapeDrawnByUser = 
				new GameObject("UserShape");
			m_CurrentShapeDrawnByUser.transform.parent = objRoot.transform;
			m_CurrentShapeDrawnByUser.layer = 10;
			LRender = 
				m_CurrentShapeDrawnByUser.AddComponent<LineRenderer>();
			LRender.material = 
				Resources.Load<Material>("Fx/Mat_UserLine");
			LRender.material.SetColor("_TintColor", m_StartColor);
			LRender.SetWidth(3.5f , 3.5f);
			LRender.useWorldSpace = false;		
		}
		
		public void AddPointToLineRenderer(Vector2 _newPt)
		{			
			if(MustBeWrite(m_LPointHistory,_newPt))
			{
				m_LPointHistory.Add(_newPt);	
				m_LPointTime.Add(Time.time);
			}
			else return;
			
			UpdateMesh(m_LPointHistory);
		}
		
		private void CleanTrail()
		{
			if(SwipeTrail.m_LPointHistory.Count < 10) return;
			for(int i = Mathf.Max(SwipeTrail.m_LPointHistory.Count-20,0); i<SwipeTrail.m_LPointHistory.Count-4; i++)
				SwipeTrail.m_LPointHistory[i] = (SwipeTrail.m_LPointHistory[i] + SwipeTrail.m_LPointHistory[i+3] )/2;
		}	
		

		public bool MustBeWrite(List<Vector2> _lPt, Vector2 _newPt)
		{
			if(_lPt.Count == 0)return true;
			
			Vector2 LastPt = _lPt[_lPt.Count-1];
			
			// Points within 2 units of the last kept point are dropped, which thins the line when
			// the finger moves slowly.
			if(Vector2.Distance(LastPt,_newPt)>2)
				return true;
			
			return false;
		}
		public void UpdateMesh(List<Vector2> _lPt)
		{
			if(_lPt.Count==0)
				return;
			// Recreates the stroke object if it is gone, then rewrites every vertex; an empty list
			// returns early and leaves the renderer as it was.
			if (m_CurrentShapeDrawnByUser == null && _lPt.Count != 0)
			{
				CreateLineRenderer();
			}
			if (LRender == null) return;
			LRender.SetVertexCount(_lPt.Count);
			for(int i = 0; i<_lPt.Count; i++)
			{
				if (LRender) LRender.SetPosition(i, _lPt[i]);
			}
		}	
	}	
}
