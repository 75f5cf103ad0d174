/*
 * Answers per-frame press, release and hold questions, either from Unity's touch array or from the
 * "Fire1" button and mouse position, with MouseFinger.m_IsMultiTouch choosing the source for every
 * class here. MouseFinger tests buttons, rects and GUI elements without keeping any state of its
 * own. MouseFingerAdv adds shared static state: a single master finger claimed on press and freed
 * on release, a rolling position log and a slide tracker. MouseMultiTouch keeps one MTouch per
 * finger and turns each finger's phase changes into MouseController event types. Rect tests
 * convert Unity's bottom-left pixel origin to a top-left one by subtracting y from Screen.height.
 */
using System.Collections.Generic;
using UnityEngine;
using TalreLin.Geometry.Utilities;
using TalreLin.Geometry.Core.Display;
using GeometryUtility = TalreLin.Geometry.Utilities.GeometryUtility;
using GUIUtility = TalreLin.Geometry.Utilities.GUIUtility;


namespace TalreLin.Geometry.Input
{
	public class MouseFinger
	{

		/// <summary>
		/// Shared switch for every class in this file: true reads Input.touches, false reads the
		/// Fire1 button and mouse position, and most methods branch on it at each call.
		/// </summary>
		public static bool m_IsMultiTouch = false;
	
			public MouseFinger () {}

		/// <summary>
		/// True when any touch began this frame; in multitouch mode with no new touch it still
		/// falls back to Fire1 button down, so a mouse click counts in both modes.
		/// </summary>
		public static bool IsTouchingSomething()
		{
			if(m_IsMultiTouch)
			{
				for (int i = 0; i < UnityEngine.Input.touches.Length; i++)
				{
					Touch touch = UnityEngine.Input.touches[i];
					if (touch.phase == TouchPhase.Began) {
						return true;
					}

				}
			}
			return UnityEngine.Input.GetButtonDown ("Fire1");
		}
		/// <summary>
		/// A null or self-inactive object never counts; otherwise the test goes to its
		/// GUITextureReplacement component. activeSelf ignores parents, so an object under an
		/// inactive parent is still tested.
		/// </summary>
		public static bool TestButtonDown(GameObject _btnGao){
			return _btnGao != null && _btnGao.activeSelf && TestButtonDown(_btnGao.GetComponent<LegacyGUIElements.GUITextureReplacement>());
		}
		public static bool TestButtonUp(GameObject _btnGao){
			return _btnGao != null && _btnGao.activeSelf && TestButtonUp(_btnGao.GetComponent<LegacyGUIElements.GUITextureReplacement>());
		}


		/// <summary>
		/// Only the first touch in Began phase is hit-tested and its result returned, so a second
		/// touch beginning in the same frame is never checked. The raw screen position is passed
		/// without y inversion, unlike the Rect overloads.
		/// </summary>
		public static bool TestButtonDown(LegacyGUIElements.GUIElementReplacement _gt){
			if (m_IsMultiTouch) {
				foreach (Touch touch in UnityEngine.Input.touches) {
					if(touch.phase == TouchPhase.Began)
						return HitTest(_gt, touch.position);
				}
			}
			else {
				if (UnityEngine.Input.GetButtonDown ("Fire1")) {
					return HitTest(_gt, UnityEngine.Input.mousePosition);
				}
			}
			return false;
		}

		public static bool TestButtonUp(LegacyGUIElements.GUIElementReplacement _gt, bool _avoidDragEnd = true){

			// A release that closes a drag is not treated as a tap: when MouseController's current
			// event is DragEnd, the release is rejected before any position test, so ending a drag
			// over the element does not trigger it.
			if(_avoidDragEnd && MouseController.Instance.m_CurrentEvt.m_Type == MouseController.Type.DragEnd)
				return false;

			if (m_IsMultiTouch) {
				foreach (Touch touch in UnityEngine.Input.touches) {
					if(touch.phase == TouchPhase.Ended)
						return HitTest(_gt, touch.position);
				}
			}
			else {
				if (UnityEngine.Input.GetButtonUp ("Fire1"))
					return HitTest(_gt, UnityEngine.Input.mousePosition);
			}
			return false;

		}

		/// <summary>
		/// Widens the 2D screen point to a Vector3 with z 0 for the element's own HitTest.
		/// </summary>
		static bool HitTest(LegacyGUIElements.GUIElementReplacement _gt, Vector2 pos){
			return _gt.HitTest(new Vector3(pos.x, pos.y, 0));
		}

		/// <summary>
		/// Unlike the element overload, every Began touch is checked until one lands inside _Where.
		/// </summary>
		public static bool TestButtonDown(Rect _Where)
		{
			//------------------------------
			if(m_IsMultiTouch)
			{
				foreach (Touch touch in UnityEngine.Input.touches)
				{
					Vector2 pixelPos = touch.position;

					if(touch.phase == TouchPhase.Began)
					{
						// Example: on a 1080-pixel-high screen a touch at y 100 becomes y 980,
						// matching the top-left origin _Where is tested in.
						pixelPos.y = Screen.height-pixelPos.y;
						if (_Where.Contains(pixelPos))
						{
							return true;
						}
					}
				}
			}
			else
			{
				if (UnityEngine.Input.GetButtonDown ("Fire1"))
				{
					// retrieve the pixel position of the click
					Vector2 pixelPos  = UnityEngine.Input.mousePosition;
					// convert into Y inverted
					pixelPos.y = Screen.height-pixelPos.y;
					// test collision whith _Where rect
					return _Where.Contains(pixelPos);
				}
			}
			return false;
		}

		/// <summary>
		/// Multitouch checks every Ended touch; the mouse path is delegated to
		/// TestButtonUpNoMultiTouch, which on its own has no DragEnd guard.
		/// </summary>
		public static bool TestButtonUp(Rect _Where, bool _avoidDragEnd = true)
		{	
			if(_avoidDragEnd && MouseController.Instance.m_CurrentEvt.m_Type == MouseController.Type.DragEnd)
				return false;
			
			//------------------------------
			if(m_IsMultiTouch)
			{
				//------------------------------
				foreach (Touch touch in UnityEngine.Input.touches)
				{
					Vector2 pixelPos = touch.position;
					
					if(touch.phase == TouchPhase.Ended)
					{
						pixelPos.y = Screen.height-pixelPos.y;
						if (_Where.Contains(pixelPos))
						{
							return true;
						}
					}
				}
			}
			else
			{
				return TestButtonUpNoMultiTouch(_Where);
			}
			return false;
		}

		public static bool TestButtonUpNoMultiTouch(Rect _Where)
		{
			if (UnityEngine.Input.GetButtonUp ("Fire1")) 
			{
				// retrieve the pixel position of the click
				Vector2 pixelPos  = UnityEngine.Input.mousePosition;
				// convert into Y inverted
				pixelPos.y = Screen.height-pixelPos.y;
				// test collision whith _Where rect
				return _Where.Contains(pixelPos);
			}
			return false;
		}

		/// <summary>
		/// A hover test: no button needs to be down, and it returns false in multitouch mode
		/// because touches have no hover position.
		/// </summary>
		public static bool TestRect(Rect _Where)
		{
			if(m_IsMultiTouch) return false;

			// retrieve the pixel position of the click
			Vector2 pixelPos  = UnityEngine.Input.mousePosition;
			// convert into Y inverted
			pixelPos.y = Screen.height - pixelPos.y;
			// test collision whith _Where rect
			return _Where.Contains(pixelPos);
			
		}

		public static bool TestButton(Rect _Where)
		{
			//------------------------------
			if(m_IsMultiTouch)
			{
				//------------------------------
				foreach (Touch touch in UnityEngine.Input.touches)
				{
					Vector2 pixelPos = touch.position;
					
					// Any phase except Canceled counts as pressed, so Began and Ended frames match
					// as well as Moved and Stationary.
					if(touch.phase != TouchPhase.Canceled)
					{
						pixelPos.y = Screen.height-pixelPos.y;
						if (_Where.Contains(pixelPos))
						{
							return true;
						}
					}
				}
			}
			else
			{
				return TestButtonNoMultiTouch(_Where);
			}
			return false;
		}
		public static bool TestButtonNoMultiTouch(Rect _Where)
		{
			if (UnityEngine.Input.GetButton ("Fire1")) 
			{
				// retrieve the pixel position of the click
				Vector2 pixelPos  = UnityEngine.Input.mousePosition;
				// convert into Y inverted
				pixelPos.y = Screen.height-pixelPos.y;
				// test collision whith _Where rect
				return _Where.Contains(pixelPos);
				
			}
			return false;
		}
	}

	/// <summary>
	/// Single-finger input: the first accepted Began touch becomes m_MasterFinger, and the Down
	/// overloads ignore other fingers until an Up overload frees it. In mouse mode m_MasterFinger
	/// is never read or set and Fire1 is used directly.
	/// </summary>
	public class MouseFingerAdv
	{
		/// <summary>
		/// -1 means no master finger. The InputButtonDown overloads set it and the InputButtonUp
		/// overloads free it when it lifts.
		/// </summary>
		public static int m_MasterFinger = -1;

		/// <summary>
		/// When true, InputButtonDown() lets a finger become master only if its y-inverted position
		/// lies inside one of m_LEventRect, as filled by SetLEventRect.
		/// </summary>
		public static bool m_EventRectForced = false;
		public static List<Rect> m_LEventRect = new List<Rect>();


		public MouseFingerAdv () {}

		
		//---------------------------------------------------
		// TOUCH POS INFO
		//---------------------------------------------------
		//---------------------------------------------------
		public class TouchPosInfo
		{
			public Vector2 m_Pos;
			public TouchPhase m_TouchPhase;

			//---------------------------------------------------
			public TouchPosInfo(Vector2 _pos, TouchPhase _tp)
			{
				m_Pos = _pos;
				m_TouchPhase = _tp;
			}
		};



		/// <summary>
		/// Last vertical delta read by getSlideValue; it keeps that value after the slide finger
		/// leaves.
		/// </summary>
		public static float SlideValue = 0;
		public static Vector2 SlideStart = Vector2.zero;
		public static Vector2 SlideEnd = Vector2.zero;
		/// <summary>
		/// -1 when no slide is tracked; otherwise the fingerId chosen by UpdateToucheSlide and read
		/// by getSlideValue.
		/// </summary>
		public static int m_SlideID = -1;

		/// <summary>
		/// Cap on m_LTouchPosInfo: StoreTouchPos removes the oldest entry once the count passes it,
		/// so the log holds at most 200 entries unless this is changed.
		/// </summary>
		public static int m_NbTouchPos = 200;
		/// <summary>
		/// Rolling log filled by InputPos; removal at index 0 shifts the list, so the oldest entry
		/// stays first.
		/// </summary>
		public static List<TouchPosInfo> m_LTouchPosInfo = new List<TouchPosInfo>();


		//---------------------------------------------------
		static void StoreTouchPos(Vector2 _pos, TouchPhase _tp)
		{
			//---------------------------------
			m_LTouchPosInfo.Add(new TouchPosInfo(_pos, _tp));

			//---------------------------------
			if(m_LTouchPosInfo.Count > m_NbTouchPos)
				m_LTouchPosInfo.RemoveAt(0);
			
		}


		//---------------------------------------------------
		public static Vector2 InputPos()
		{
			//---------------------------------------------------
			if(MouseFinger.m_IsMultiTouch)
			{
				//---------------------------------------------------
				if(m_MasterFinger != -1)
				{
					//---------------------------------------------------
					foreach (Touch touch in UnityEngine.Input.touches)
					{
						//---------------------------------------------------
						if(touch.fingerId == m_MasterFinger)
						{
							// Each read of the master finger is also logged with its real phase,
							// while mouse reads are always logged as Moved. With no master finger,
							// or one missing from this frame's touches, the method falls through
							// to (-1, -1).
							StoreTouchPos(touch.position, touch.phase);
							return touch.position;
						}
					}
				}
			}
			else
			{
				//---------------------------------------------------
				StoreTouchPos(UnityEngine.Input.mousePosition, TouchPhase.Moved);
				return UnityEngine.Input.mousePosition;
				
				
			}
			
			
			//---------------------------------------------------
			return new Vector2(-1, -1);
		}
		
		//---------------------------------------------------
		public static bool InputButtonDown()
		{
			//---------------------------------------------------
			if(MouseFinger.m_IsMultiTouch)
			{
				//---------------------------------------------------
				if(m_MasterFinger == -1)
				{
					//---------------------------------------------------
					foreach (Touch touch in UnityEngine.Input.touches)
					{
						//---------------------------------------------------
						if(m_MasterFinger == -1 && touch.phase == TouchPhase.Began)
						{

							// With forced rects, only the first Began touch is considered: if it
							// lies outside every rect the method returns false without trying
							// later touches.
							if(m_EventRectForced)
							{
								Vector2 pos = touch.position;
								pos.y = Screen.height-pos.y;
								foreach(Rect r in m_LEventRect)
								{
									if(r.Contains(pos))
									{
										m_MasterFinger = touch.fingerId;
										return true;
									}
								}
								return false;
							}
							// Without forced rects the first Began touch claims mastery wherever
							// it is. While a master exists the whole search is skipped, so a
							// second finger never reports a press.
							m_MasterFinger = touch.fingerId;
							return true;
						}
					}
				}
			}
			else
			{
				//---------------------------------------------------
				if (UnityEngine.Input.GetButtonDown ("Fire1"))
					return true;
			}
			
			
			//---------------------------------------------------
			return false;
		}
		
		//---------------------------------------------------
		public static bool InputButtonDown(Rect _rect)
		{
			//---------------------------------------------------
			if(MouseFinger.m_IsMultiTouch)
			{
				//---------------------------------------------------
				if(m_MasterFinger == -1)
				{
					//---------------------------------------------------
					foreach (Touch touch in UnityEngine.Input.touches)
					{
						//---------------------------------------------------
						if(m_MasterFinger == -1 && touch.phase == TouchPhase.Began)
						{
							// Each Began touch is tried until one lies inside _rect; touches
							// outside leave m_MasterFinger at -1.
							Vector2 pos = touch.position;
							pos.y = Screen.height-pos.y;
							if(_rect.Contains(pos))
							{
								m_MasterFinger = touch.fingerId;
								return true;
							}
						}
					}
				}
			}
			else
			{
				//---------------------------------------------------
				if (UnityEngine.Input.GetButtonDown ("Fire1"))
				{
					// Mouse mode has no master finger, so only the click position is tested.
					Vector2 pos = UnityEngine.Input.mousePosition;
					pos.y = Screen.height-pos.y;
					if(_rect.Contains(pos))
						return true;
				}
			}
			
			
			//---------------------------------------------------
			return false;
		}
		
		//---------------------------------------------------
		public static bool InputButtonUp()
		{
			//---------------------------------------------------
			if(MouseFinger.m_IsMultiTouch)
			{
				//---------------------------------------------------
				if(m_MasterFinger != -1)
				{
					//---------------------------------------------------
					bool stillPresent = false;
					// With no master finger the multitouch path reports true on every frame; with
					// one, a release is reported when it ends or is canceled.
					foreach (Touch touch in UnityEngine.Input.touches)
					{
						//---------------------------------------------------
						if(touch.fingerId == m_MasterFinger)
						{
							stillPresent = true;
							if(touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled)
							{
								m_MasterFinger = -1;
								return true;
							}
						}
					}
					// A master finger that has left the touch list without an Ended or Canceled
					// phase is freed and reported as released too.
					if(!stillPresent)
					{
						m_MasterFinger = -1;
						return true;
					}
				}
				else
					return true;

			}
			else
			{
				//---------------------------------------------------
				if (UnityEngine.Input.GetButtonUp ("Fire1"))
					return true;
			}
			
			
			//---------------------------------------------------
			return false;
		}
		
		//---------------------------------------------------
		public static bool InputButtonUp(Rect _rect)
		{
			//---------------------------------------------------
			if(MouseFinger.m_IsMultiTouch)
			{
				//---------------------------------------------------
				if(m_MasterFinger != -1)
				{
					//---------------------------------------------------
					foreach (Touch touch in UnityEngine.Input.touches)
					{
						//---------------------------------------------------
						if(touch.fingerId == m_MasterFinger && (touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled))
						{
							// A master finger that vanishes without an Ended or Canceled phase is
							// not reported here. One that lifts outside the rect is freed all the
							// same.
							m_MasterFinger = -1;
							Vector2 pos = touch.position;
							pos.y = Screen.height-pos.y;
							if(_rect.Contains(pos))
								return true;
						}
					}
				}
			}
			else
			{
				//---------------------------------------------------
				if (UnityEngine.Input.GetButtonUp ("Fire1"))
				{
					
					Vector2 pos = UnityEngine.Input.mousePosition;
					pos.y = Screen.height-pos.y;
					if(_rect.Contains(pos))
						return true;
					
				}
			}
			
			
			//---------------------------------------------------
			return false;
		}


		//---------------------------------------------------
		public static bool CheckStillTouching(int _touchID)
		{
			// Ended still counts as touching; only a Canceled phase or absence from the touch list
			// yields false. It reads touches whatever m_IsMultiTouch is.
			foreach (Touch touch in UnityEngine.Input.touches) {
				if (touch.fingerId == _touchID && touch.phase != TouchPhase.Canceled) {
					return true;
				}
			}
			return false;
		}


		//---------------------------------------------------
		public static void SetLEventRect(List<Rect> _Lrect)
		{
			if(m_LEventRect != null)
				m_LEventRect.Clear();
			
			// Rect is a struct, so the list holds its own copies; each is then replaced in place
			// by its expanded and adapted version, and InputButtonDown() compares those processed
			// rects with y-inverted touch positions. A new call discards the previous set.
			m_LEventRect.AddRange(_Lrect);

			for(int i=0; i<m_LEventRect.Count; i++)
			{
				Rect r = m_LEventRect[i];
				//------ expand
				r = GeometryUtility.ExpandRect(r, 20f);
				//------- adapt
				r = GUIUtility.AdaptToScreenR(r, false);

				m_LEventRect[i] = r;
			}
		}

		//---------------------------------------------------
		public static bool InputButton()
		{
			//---------------------------------------------------
			if(MouseFinger.m_IsMultiTouch)
			{
				//---------------------------------------------------
				if(m_MasterFinger != -1)
				{
					//---------------------------------------------------
					foreach (Touch touch in UnityEngine.Input.touches)
					{
						//---------------------------------------------------
						if(touch.fingerId == m_MasterFinger)
						{
							// Only Moved or Stationary counts as held, so the press frame (Began)
							// and release frame (Ended) both return false for the master finger.
							if(touch.phase == TouchPhase.Moved || touch.phase == TouchPhase.Stationary)
								return true;
						}
					}
				}
				else
					return false;
			}
			else
			{
				//---------------------------------------------------
				if (UnityEngine.Input.GetButton ("Fire1"))
					return true;
			}
			
			
			//---------------------------------------------------
			return false;
		}
		
		//---------------------------------------------------
		public static bool InputButton(Rect _rect)
		{
			//---------------------------------------------------
			if(MouseFinger.m_IsMultiTouch)
			{
				//---------------------------------------------------
				if(m_MasterFinger != -1)
				{
					//---------------------------------------------------
					foreach (Touch touch in UnityEngine.Input.touches)
					{
						//---------------------------------------------------
						if(touch.fingerId == m_MasterFinger)
						{
							// Same held rule as InputButton(), plus a y-inverted containment test;
							// a finger that slides out of _rect stays master but stops reporting.
							if(touch.phase == TouchPhase.Moved || touch.phase == TouchPhase.Stationary)
							{
								Vector2 pos = touch.position;
								pos.y = Screen.height-pos.y;
								if(_rect.Contains(pos))
									return true;
							}
						}
					}
				}
				else
					return false;
			}
			else
			{
				//---------------------------------------------------
				if (UnityEngine.Input.GetButton ("Fire1"))
				{
					
					Vector2 pos = UnityEngine.Input.mousePosition;
					pos.y = Screen.height-pos.y;
					if(_rect.Contains(pos))
						return true;
					
				}
			}
			
			
			//---------------------------------------------------
			return false;
		}

		/// <summary>
		/// Returns the held position as a 0..1 fraction of the screen with a top-left origin, or
		/// the centre (0.5, 0.5) when nothing is held. In multitouch it takes the first Moved or
		/// Stationary touch of any finger, not the master. Example: on 1920x1080, mouse at (480,
		/// 270) becomes (480, 810), then (0.25, 0.75).
		/// </summary>
		public static Vector2 GetTouchPosRatio()
		{
			//---------------------------------------------------
			if(MouseFinger.m_IsMultiTouch)
			{
				//---------------------------------------------------
				foreach (Touch touch in UnityEngine.Input.touches)
				{
					//---------------------------------------------------
					if(touch.phase == TouchPhase.Moved || touch.phase == TouchPhase.Stationary)
					{
						Vector2 pos = touch.position;
						pos.y = Screen.height-pos.y;

						pos.x = pos.x / Screen.width;
						pos.y = pos.y / Screen.height;

						return pos;
					}
				}
				
			}
			else
			{
				//---------------------------------------------------
				if (UnityEngine.Input.GetButton ("Fire1"))
				{
					Vector2 pos = UnityEngine.Input.mousePosition;
					pos.y = Screen.height-pos.y;
					pos.x = pos.x / Screen.width;
					pos.y = pos.y / Screen.height;
					return pos;
				}
			}
			return new Vector2 (0.5f, 0.5f);
		}


		/// <summary>
		/// Only updates m_SlideID and returns 0 on every path; the slide amount is read through
		/// getSlideValue.
		/// </summary>
		public static float UpdateToucheSlide() {
			if (m_SlideID == -1) {
				//Find a new touch
				foreach (Touch touch in UnityEngine.Input.touches) {
					//---------------------------------------------------
					if(touch.phase == TouchPhase.Began)
					{
						// The loop does not stop at a match, so if several touches begin in one
						// frame the last one in the array is adopted.
						m_SlideID = touch.fingerId;
					}
				}
			} else {
				//Check there is a slide active
				bool slideStillRunning = false;
				foreach (Touch touch in UnityEngine.Input.touches) {
					//---------------------------------------------------
					if(touch.fingerId == m_SlideID)
					{
						slideStillRunning = true;
						if(touch.phase == TouchPhase.Canceled || touch.phase == TouchPhase.Ended)
						{
							//End the curent slide
							m_SlideID = -1;
						}
					}
				}
				// A slide finger missing from the touch list ends the slide even without an Ended
				// or Canceled phase.
				if (!slideStillRunning) {
					m_SlideID = -1;
				}
			}

			return 0.0f;

		}

		public static float getSlideValue() {
			if (m_SlideID != -1) {
				foreach (Touch touch in UnityEngine.Input.touches) {
					//---------------------------------------------------
					if(touch.fingerId == m_SlideID)
					{
						// deltaPosition.y is Unity's vertical change for the finger, positive when
						// it moves up the screen.
						SlideValue = touch.deltaPosition.y;
					}
				}
			}
			// Negated, so upward movement yields a negative value; with no active slide the last
			// stored value is still returned, not zero.
			return -SlideValue;
		}

		//---------------------------------------------------
		static void GUIDrawDebug()
		{
		}
	}


	/// <summary>
	/// Tracks every touching finger as an MTouch; Update must run each frame for the list,
	/// m_NbrTouch and the averaged positions to reflect the current touches.
	/// </summary>
	public class MouseMultiTouch
	{
		//---------------------------------------------------
		public List<MTouch> m_LTouch;
		/// <summary>
		/// Refreshed only at the end of Update from the list count.
		/// </summary>
		public int m_NbrTouch;
		/// <summary>
		/// Debug colours indexed by fingerId in Draw.
		/// </summary>
		public Color[] m_LCol;
		//---------------------------------------------------
		public MouseMultiTouch()
		{
			m_LTouch = new List<MTouch>();
			m_LCol = new Color[10];
			m_LCol[0] = Color.black;
			m_LCol[1] = Color.blue;
			m_LCol[2] = Color.cyan;
			m_LCol[3] = Color.green;
			m_LCol[4] = Color.gray;
			m_LCol[5] = Color.white;
			m_LCol[6] = Color.yellow;
			m_LCol[7] = Color.magenta;
			m_LCol[8] = Color.red;
			m_LCol[9] = Color.grey;
		
		}
		//---------------------------------------------------
		public void Update()
		{
			// New fingers are added first so their MTouch gets its first Update in the same frame;
			// killed entries are removed inside UpdateMTouch before the count is taken.
			TrackNewTouch();
			UpdateMTouch();
			m_NbrTouch = m_LTouch.Count;
		}
		//---------------------------------------------------
		void TrackNewTouch()
		{
			foreach (Touch touch in UnityEngine.Input.touches)
			{
				// Negative finger ids are skipped, and a finger already tracked is not added
				// twice.
				if(touch.fingerId >= 0 
				   && !ContainTouch(touch.fingerId))
					m_LTouch.Add(new MTouch(touch));
			}
		}
		//---------------------------------------------------
		void UpdateMTouch()
		{
			for(int i=0; i<m_LTouch.Count; i++)
			{
				if(m_LTouch[i] != null)
					m_LTouch[i].Update();
				if(m_LTouch[i] == null || m_LTouch[i].m_KillMe)
				{
					m_LTouch.RemoveAt(i);
					// Stepping back after RemoveAt keeps the element that shifted into slot i from
					// being skipped.
					i--;
				}
			}
		}
		//---------------------------------------------------
		bool ContainTouch(int _fingerID)
		{
			for(int i=0; i<m_LTouch.Count; i++)
			{
				if(m_LTouch[i].m_ID == _fingerID)
					return true;
			}
			return false;
		}
		//---------------------------------------------------
		public override string ToString()
		{
			string s = "--MultiTouch--  NbrT :"+m_NbrTouch.ToString()+"\n";
			for(int i=0; i<m_LTouch.Count; i++)
			{
				s+="\t"; 
				s+=m_LTouch[i].ToString();
				s+="\n";
			}
			return s; 
		}
		//---------------------------------------------------
		public void Draw()
		{
			for(int i=0; i<m_LTouch.Count; i++)
			{
				// Draws a 40x40 square centred on each finger's top-left-origin position, coloured
				// by its fingerId.
				GUIUtility.GUIDrawRect(new Rect(
					m_LTouch[i].m_CurrentEvt.m_MousePos.x-20, 
					m_LTouch[i].m_CurrentEvt.m_MousePos.y-20, 
					40, 
					40), 
				                       m_LCol[m_LTouch[i].m_ID]);
			}
		}

		//---------------------------------------------------
		public Vector2 GetMousePos()
		{
			// Averages over all tracked fingers to give their centroid, or (0, 0) with none.
			// Example: fingers at (100, 200) and (300, 400) give (200, 300).
			Vector2 pos = Vector2.zero;
			if(m_LTouch.Count > 0)
			{
				for(int i=0; i<m_LTouch.Count; i++)
					pos += m_LTouch[i].m_CurrentEvt.m_MousePos;
				pos /= m_LTouch.Count;
			}
			return pos;
		}
		//---------------------------------------------------
		public Vector2 GetMouseStartPos()
		{
			// Same averaging as GetMousePos, over each finger's start position.
			Vector2 pos = Vector2.zero;
			if(m_LTouch.Count > 0)
			{
				for(int i=0; i<m_LTouch.Count; i++)
					pos += m_LTouch[i].m_CurrentEvt.m_MouseStartPos;
				pos /= m_LTouch.Count;
			}
			return pos;
		}

		//---------------------------------------------------
		public Vector2 GetRealPos()
		{
			// Same averaging, over each finger's converted real position.
			Vector2 pos = Vector2.zero;
			if(m_LTouch.Count > 0)
			{
				for(int i=0; i<m_LTouch.Count; i++)
					pos += m_LTouch[i].m_CurrentEvt.m_RealPos;
				pos /= m_LTouch.Count;
			}
			return pos;
		}
		//---------------------------------------------------
		public Vector2 GetStartRealPos()
		{
			Vector2 pos = Vector2.zero;
			if(m_LTouch.Count > 0)
			{
				for(int i=0; i<m_LTouch.Count; i++)
					pos += m_LTouch[i].m_CurrentEvt.m_StartRealPos;
				pos /= m_LTouch.Count;
			}
			return pos;
		}

		//---------------------------------------------------
		//---------------------------------------------------
		//---------------------------------------------------
		public class MTouch
		{
			/// <summary>
			/// Touch is a struct, so this is a snapshot that RefreshTouch replaces each frame by
			/// matching fingerId.
			/// </summary>
			public Touch m_Touch;
			public int m_ID;
			public MouseController.Evt m_CurrentEvt;
			/// <summary>
			/// A clone taken before each recompute, so it never shares an object with m_CurrentEvt
			/// and the type logic can compare against last frame.
			/// </summary>
			public MouseController.Evt m_PrecEvt;
			/// <summary>
			/// True only on frames where ComputeCurrentEvtType produced an event for this finger.
			/// </summary>
			public bool m_DoEmit = false;
			/// <summary>
			/// Set when the finger is gone or released without a drag; MouseMultiTouch removes the
			/// MTouch in the same UpdateMTouch pass.
			/// </summary>
			public bool m_KillMe = false;

			/// <summary>
			/// Becomes true on the first Moved frame and is never reset, so later Stationary frames
			/// report DragMove.
			/// </summary>
			bool m_IsDraging = false;
			
			//---------------------------------------------------
			public MTouch(Touch _touch)
			{
				m_Touch = _touch;
				m_ID = _touch.fingerId;
				m_CurrentEvt = new MouseController.Evt();
				m_PrecEvt = new MouseController.Evt();
				m_KillMe = false;
				m_IsDraging=false;
			}
			//---------------------------------------------------
			public void Update()
			{
				// When RefreshTouch finds no matching finger, the event state is left as it was.
				RefreshTouch();
				if(!m_KillMe)
				{
					m_PrecEvt = m_CurrentEvt.Clone();
					ComputeCurrentEvtType();
					ComputeCurrentEvt();
				}
			}
			
			//---------------------------------------------------
			bool RefreshTouch()
			{
				bool found = false;
				foreach (Touch touch in UnityEngine.Input.touches)
				{
					if(touch.fingerId == m_Touch.fingerId)
					{
						m_Touch = touch;
						found = true;
					}
				}
				if(!found)
					m_KillMe = true;
				
				return found;
			}
			//---------------------------------------------------
			public void ComputeCurrentEvt()
			{
				m_CurrentEvt.m_MousePos = m_Touch.position;
				// Position is y-inverted to a top-left origin before conversion through
				// GUIUtility.AdaptScreenToReal.
				m_CurrentEvt.m_MousePos.y = Screen.height - m_CurrentEvt.m_MousePos.y;
				
				//--- Real Pos
				m_CurrentEvt.m_RealPos = GUIUtility.AdaptScreenToReal(m_CurrentEvt.m_MousePos);
				
				// Start positions are captured on the press (ClicUp) and again when a drag starts,
				// so a drag's start is where movement began, not where the finger first landed.
				if(m_CurrentEvt.m_Type == MouseController.Type.ClicUp || m_CurrentEvt.m_Type == MouseController.Type.DragStart)
				{
					m_CurrentEvt.m_MouseStartPos = m_CurrentEvt.m_MousePos;
					m_CurrentEvt.m_StartRealPos = m_CurrentEvt.m_RealPos;
					
				}
			}
			//---------------------------------------------------
			public void ComputeCurrentEvtType()
			{
				m_DoEmit = false;
				switch(m_Touch.phase)
				{
				// A new finger is reported as ClicUp and emitted.
				case TouchPhase.Began:
					m_CurrentEvt.m_Type = MouseController.Type.ClicUp;
					m_DoEmit = true;
					break;
				case TouchPhase.Moved:
					if(m_IsDraging)
					{
						m_DoEmit = true;
						m_CurrentEvt.m_Type = MouseController.Type.DragMove;
					}
					else
					{
						m_IsDraging =  true;
						m_CurrentEvt.m_Type = MouseController.Type.DragStart;
						m_DoEmit = true;
					}
					break;
				case TouchPhase.Ended:
				case TouchPhase.Canceled:
					// Only a finger whose previous event was DragMove ends with DragEnd; a tap, a
					// long press, or a finger released on the frame right after DragStart is
					// killed with no end event. After DragEnd, RefreshTouch kills the MTouch once
					// the finger leaves the touch list.
					if(m_PrecEvt.m_Type == MouseController.Type.DragMove)
					{
						m_CurrentEvt.m_Type = MouseController.Type.DragEnd;
						m_DoEmit = true;
					}
					else
						m_KillMe = true;
					break;
				case TouchPhase.Stationary:
					if(m_IsDraging)
					{
						m_DoEmit = true;
						m_CurrentEvt.m_Type = MouseController.Type.DragMove;
					}
					else
					{
						// LongClic is emitted only on the first Stationary frame directly after
						// ClicUp; on later Stationary frames the previous type is LongClic, so
						// nothing is emitted and the type stays LongClic.
						if(m_PrecEvt.m_Type == MouseController.Type.ClicUp)
						{
							m_DoEmit = true;
							m_CurrentEvt.m_Type = MouseController.Type.LongClic;
						}
					}
					break;
				}
			}
			//---------------------------------------------------
			public override string ToString()
			{
				string s =    "Finger : "+m_ID.ToString() 
					+"-\tCurrentEvt : "+m_CurrentEvt.m_Type
					+"-\tPrecEvt : "	+m_PrecEvt.m_Type
					+"-\tDoEmit : "		+m_DoEmit
					+"-\tMousePos : "	+m_CurrentEvt.m_MousePos.ToString()
					+"-\tMouseStartPos : " +m_CurrentEvt.m_MouseStartPos.ToString();
				
				return s;
			}
		}
		//---------------------------------------------------
		//---------------------------------------------------
		//---------------------------------------------------
	}


}
