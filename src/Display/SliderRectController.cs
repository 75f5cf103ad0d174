/*
 * Drives a horizontal strip of equally sized items inside a GUIRect. Dragging moves the strip,
 * releasing flings it with decaying speed, and its position is clamped between limits derived from
 * the item count. Init must run first: it sets active, and without it Update and Draw return at
 * once. Each Update reads the current MouseController event, updates slidePosition with the help
 * of a SliderController speed estimate, and reports the first item's position to
 * computePositionCallback. Draw outlines the strip and, when drawCallback has subscribers, also
 * draws a box, the callback's content and a debug label showing the position.
 */
using UnityEngine;
using System;
using TalreLin.Geometry.Input;
using TalreLin.Geometry.Utilities;

namespace TalreLin.Geometry.Display
{
	public class SliderRectController
	{
		public delegate void FuncD();
		public event FuncD drawCallback;

		public delegate void Func(Vector2 _posElem0, Rect _rctSlide);
		public event Func computePositionCallback;

		// Debug //
		private const bool drawBox = true;
		private const bool showRect = true;

		// Slider //
		private bool active;
		private readonly MouseController mouse;
		private readonly SliderController sliderController;
		private float slideDeckAnchor;
		private float speedSign = 1;
		private float speed;
		private bool isSliding;
		private float minPos;
		private float maxPos;

		private GUIRect slideRect;
		private Vector2 slidePosition = Vector2.zero;
		private Vector2 objectSize = Vector2.zero;
		private Vector2 spacingSize = Vector2.zero;
		private Vector2 totalSize = Vector2.zero;
		private int objectCount;

		// GUI
		private Rect insideRect = new Rect(0.0f, 0.0f, 0.0f, 0.0f);
		private RenderTexture renderTexture;
		private Vector2 screenSize = Vector2.zero;
		private Texture2D textureCleaner;

		public SliderRectController(MouseController _mouse)
		{
			mouse = _mouse;
			sliderController = new SliderController();
			slideRect = new GUIRect(Vector2.zero , Vector2.zero);
		}

		private void Init(GUIRect _guiRct, int _nbrObj, Vector2 _sizeObj, Vector2 _interSize)
		{
			screenSize = ScreenManager.GetScreenStandard( ).GetSizeFromRect();
			slideRect = _guiRct;
			objectCount = _nbrObj;
			objectSize = _sizeObj;
			spacingSize = _interSize;
			totalSize.x = (objectSize.x + spacingSize.x) * objectCount;
			active = true;		
			
			textureCleaner = (Texture2D) Resources.Load("Std/Tex/Simple/TextureCleaner");

			// Render texture related
			if( renderTexture != null )
				renderTexture.Release();
			renderTexture = new RenderTexture( (int)( screenSize.x ), (int) ( screenSize.y ), 0, RenderTextureFormat.ARGB32 );
			// insideRect is the slide rect in 0..1 texture coordinates with y flipped, since
			// texture rows count from the bottom; Update recomputes it every frame.
			insideRect = new Rect( slideRect.OriginRect.x / renderTexture.width, ( renderTexture.height - ( slideRect.OriginRect.y + slideRect.OriginRect.height ) ) / renderTexture.height, slideRect.OriginRect.width / renderTexture.width, slideRect.OriginRect.height / renderTexture.height );
			Graphics.Blit( textureCleaner, renderTexture);

			slidePosition = totalSize;

			// Each limit is half the total strip width away from half the rect width. With 5 items
			// 100 wide, spacing 20 and a 300-wide rect, minPos is -150 and maxPos is 450; the
			// start position of 600 is clamped to 450 and then shifted to 400 by
			// InitSlidePosXOffset.
			minPos = -(objectCount*(objectSize.x+spacingSize.x)/2f) + slideRect.OriginRect.width/2f;
			maxPos = +(objectCount*(objectSize.x+spacingSize.x)/2f) + slideRect.OriginRect.width/2f;

			CheckSlidePosLimits( );
			InitSlidePosXOffset();
		}

		public void Init( Vector2 _pos, Vector2 _size, int _nbrObj, Vector2 _sizeObj, Vector2 _interSize)
		{
			this.Init( new GUIRect( _pos, _size ), _nbrObj, _sizeObj, _interSize );
		}

		public void Init( Rect _rctSlider, int _nbrObj, Vector2 _sizeObj, Vector2 _interSize )
		{
			this.Init( new GUIRect( _rctSlider ), _nbrObj, _sizeObj, _interSize );
		}

		private void InitSlidePosXOffset() {
			slidePosition.x -= objectSize.x/2.0f;
		}

		public void SetSlidePosFromIndex(int _Index)
		{
			float d = maxPos-minPos;
			// Spreads indices evenly downward from near maxPos to minPos: with the limits above,
			// index 0 gives 330 and index 4 gives -150.
			slidePosition.x = minPos+(objectCount-(_Index+1))*d/objectCount;
		}

		public void SetSlidePos( Vector2 _Pos ) {
			slidePosition = _Pos;
		}

		public Vector2 GetSlidePos()
		{
			return slidePosition;
		}

		/// <summary>
		/// Checks the screen size.
		/// </summary>
		public void CheckScreenSize() {
			Vector2 screenSize = ScreenManager.GetScreenStandard( ).GetSizeFromRect();
			if( screenSize.x != this.screenSize.x || screenSize.y != this.screenSize.y ) {
				this.screenSize = ScreenManager.GetScreenStandard( ).GetSizeFromRect();
				renderTexture.Release();
				renderTexture = new RenderTexture( (int)( screenSize.x ), (int) ( screenSize.y ), 0, RenderTextureFormat.ARGB32 );
			}
		}

		public void Update( )
		{
			if( !active )
				return;

			CheckScreenSize();
			insideRect.x = slideRect.OriginRect.x / renderTexture.width;
			insideRect.y = ( renderTexture.height - ( slideRect.OriginRect.y + slideRect.OriginRect.height ) ) / renderTexture.height;
			insideRect.width = slideRect.OriginRect.width / renderTexture.width;
			insideRect.height = slideRect.OriginRect.height / renderTexture.height;

			if( mouse != null )
			{
				if(mouse.m_CurrentEvt.m_Type == MouseController.Type.DragStart && slideRect.ContainsScreenPnt(mouse.m_CurrentEvt.m_MousePos))
				{
					// The anchor is the position when a drag starts inside the strip; later moves
					// add the total pointer offset to it rather than per-frame deltas.
					slideDeckAnchor = slidePosition.x;
					sliderController.SetStartingSlidePos(slideDeckAnchor);
					speed = 0;
				}
				// A move counts only if the drag began inside the strip and is more horizontal
				// than vertical.
				if(mouse.m_CurrentEvt.m_Type == MouseController.Type.DragMove && slideRect.ContainsScreenPnt(mouse.m_CurrentEvt.m_MouseStartPos) && Mathf.Abs(mouse.m_CurrentEvt.m_RealPos.x-mouse.m_CurrentEvt.m_StartRealPos.x) > Mathf.Abs(mouse.m_CurrentEvt.m_RealPos.y-mouse.m_CurrentEvt.m_StartRealPos.y))
				{
					isSliding = true;
					slidePosition.x = slideDeckAnchor+mouse.m_CurrentEvt.m_RealPos.x-mouse.m_CurrentEvt.m_StartRealPos.x;
					sliderController.AddSlidePos(slidePosition.x);
				}
				if(mouse.m_CurrentEvt.m_Type == MouseController.Type.DragEnd && mouse.m_DoEmit && isSliding)
				{
					speed = sliderController.ComputeSpeed();
					// The fling speed is capped at Screen.width units per second in either
					// direction.
					if(Mathf.Abs(speed) > Screen.width)
					{
						speed = Mathf.Sign(speed) * Screen.width;
					}
					speedSign = Mathf.Sign(speed);
				}
				if(speed != 0)
				{
					if(mouse.m_CurrentEvt.m_Type == MouseController.Type.ClicUp && mouse.m_DoEmit)
					{
						speed = 0;
						isSliding = false;
					}
					
					slidePosition.x += speed*Time.deltaTime;
					// Decelerates by Screen.width per second, against the fling direction, and the
					// fling stops once the sign flips. Starting from 800 on a 1024-wide screen, it
					// lasts about 0.78 s.
					speed -= Time.deltaTime*Screen.width*speedSign;
					if(Mathf.Sign(speed) != speedSign)
					{
						speed = 0;
						isSliding = false;
					}
				}
				// Hitting either limit clamps the position and also ends any fling or slide.
				if( CheckSlidePosLimits( ) )
				{
					speed = 0;
					isSliding = false;
				}
			}

			// The first item's left edge is the rect's x, minus half the strip width, plus
			// slidePosition; vertically, the items are centred in the rect.
			if( computePositionCallback != null)
				computePositionCallback( new Vector2( slideRect.OriginRect.x - totalSize.x / 2 + slidePosition.x , slideRect.OriginRect.y + (slideRect.OriginRect.height - objectSize.y) / 2), slideRect.OriginRect );
		}

		private bool CheckSlidePosLimits( )
		{
			if( slidePosition.x < minPos)
			{
				slidePosition.x = minPos;
				return true;
			}
			if( slidePosition.x > maxPos)
			{
				slidePosition.x = maxPos;
				return true;
			}
			return false;
		}

		public void Draw()
		{
			if( !active )
				return;

			if( drawCallback != null )
      		{
				GUI.Box( slideRect.ScreenRect, "");
				drawCallback( );
				FontManager.Instance.GUILabel( new Rect(300, 0, 200, 50), slidePosition.ToString(), 0, TextAnchor.UpperLeft, false, true);
			}

			Geometry.Utilities.GUIUtility.GUIDrawRect( slideRect.ScreenRect, Color.white );
		}
	}
}
