using UnityEngine;
using GUIUtility = TalreLin.Geometry.Utilities.GUIUtility;

namespace TalreLin.Geometry.Input
{
	/// <summary>
	/// Turns the pointer (mouse or master finger) into one event a frame, as MouseMultiTouch.MTouch
	/// does for each finger. m_DoEmit tells whether this frame's event is new.
	/// </summary>
	public class MouseController
	{
		public enum Type { None, ClicUp, LongClic, DragStart, DragMove, DragEnd }

		public class Evt
		{
			public Type m_Type = Type.None;
			public Vector2 m_MousePos;      // screen pixels, top-left origin
			public Vector2 m_MouseStartPos;
			public Vector2 m_RealPos;
			public Vector2 m_StartRealPos;

			public Evt Clone()
			{
				return (Evt)MemberwiseClone();
			}
		}

		private static MouseController instance;
		public static MouseController Instance { get { return instance ?? (instance = new MouseController()); } }

		public Evt m_CurrentEvt = new Evt();
		public Evt m_PrecEvt = new Evt();
		public bool m_DoEmit = false;

		private bool m_IsDraging = false;
		private Vector2 m_LastInputPos;

		public void Update()
		{
			m_PrecEvt = m_CurrentEvt.Clone();
			m_DoEmit = false;
			// The press picks the master finger, whose position is read next.
			bool down = MouseFingerAdv.InputButtonDown();
			Vector2 inputPos = MouseFingerAdv.InputPos();

			if(down)
			{
				m_IsDraging = false;
				m_CurrentEvt.m_Type = Type.ClicUp;
				m_DoEmit = true;
			}
			else if(MouseFingerAdv.InputButton())
			{
				if(m_IsDraging)
				{
					m_CurrentEvt.m_Type = Type.DragMove;
					m_DoEmit = true;
				}
				else if(inputPos != m_LastInputPos)
				{
					m_IsDraging = true;
					m_CurrentEvt.m_Type = Type.DragStart;
					m_DoEmit = true;
				}
				else if(m_PrecEvt.m_Type == Type.ClicUp)
				{
					// Held still right after the press: one LongClic.
					m_CurrentEvt.m_Type = Type.LongClic;
					m_DoEmit = true;
				}
			}
			else if(MouseFingerAdv.InputButtonUp())
			{
				m_IsDraging = false;
				if(m_PrecEvt.m_Type == Type.DragMove)
				{
					m_CurrentEvt.m_Type = Type.DragEnd;
					m_DoEmit = true;
				}
			}
			m_LastInputPos = inputPos;

			m_CurrentEvt.m_MousePos = new Vector2(inputPos.x, Screen.height - inputPos.y);
			m_CurrentEvt.m_RealPos = GUIUtility.AdaptScreenToReal(m_CurrentEvt.m_MousePos);
			if(m_DoEmit && (m_CurrentEvt.m_Type == Type.ClicUp || m_CurrentEvt.m_Type == Type.DragStart))
			{
				m_CurrentEvt.m_MouseStartPos = m_CurrentEvt.m_MousePos;
				m_CurrentEvt.m_StartRealPos = m_CurrentEvt.m_RealPos;
			}
		}
	}
}
