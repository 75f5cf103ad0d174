/*
 * Line skin that tracks the element's state to pick an animation atlas and, for target elements,
 * lays out spinning coin sprites along the shape. Width changes raise a flag that
 * UpdateNeedRecomputeLPnt reports once and then clears, so the mesh is rebuilt on the next poll.
 * The nested Coin class animates one coin from a shared sprite sheet and draws it with
 * Graphics.DrawTexture.
 */
using System.Collections.Generic;

using UnityEngine;

using TalreLin.Geometry.Core.Elements;
using TalreLin.Geometry.Utilities;
using TalreLin.Geometry.Display;
using GUIUtility = TalreLin.Geometry.Utilities.GUIUtility;
using GeometryUtility = TalreLin.Geometry.Utilities.GeometryUtility;

namespace TalreLin.Geometry.Skins
{
public class SkinLineBase : SkinEltBase
{
	
	protected ElementBase.State m_SkinState;
	
	public List<Coin> m_LCoin; // only for target
	
	public bool m_WidthHasChanged;
	public bool m_ForceRecomputeMesh;

	public SkinLineBase(ElementBase element) : base(element){}
	public override void SetSkinInfoFromState(ElementBase.State _State) { m_SkinState =_State; }
	
	public override SkinBase Clone()
	{
		SkinLineBase result =new SkinLineBase(element);
		result.Copy(this);
		return result;
	}
	
	/// <summary>
	/// Clone reaches this overload because `this` is statically a SkinLineBase; a call through a
	/// SkinBase reference runs only the element and colour copy. Width mesh factor, skin state and
	/// coins are not copied.
	/// </summary>
	public void Copy(SkinLineBase _Src)
	{
		base.Copy(_Src);
		m_Material =_Src.m_Material;
		m_PatchLength =_Src.m_PatchLength;
		m_Width =_Src.m_Width;
		m_PercentVisible =_Src.m_PercentVisible;
		m_InvertThreshold =_Src.m_InvertThreshold;
	}
	
	
	public void GenerateLcoin()
	{
		Debug.Log ("GenerateLcoin");
		
		// Any earlier coins are discarded, so a second call rebuilds the list from scratch.
		if (m_LCoin==null) m_LCoin =new List<Coin>();
		m_LCoin.Clear();
		
		// IsSubclassOf is false for the exact type ElementLineBase, so only derived line types
		// take this branch. It expects element to be non-null.
		if (element.GetType().IsSubclassOf(typeof(ElementLineBase)))
		{
			Vector2 vec =((ElementLineBase)element).m_P2 - ((ElementLineBase)element).m_P1;
			Vector2 dir =vec.normalized;
			float length =vec.magnitude;
			// Length 232: floor(200/64)=3, vreste=232-192=40, four coins at offsets 20, 84, 148,
			// 212. Lengths 32 to 95 give one coin at the midpoint; under 32 give none.
			float nbcoin =Mathf.FloorToInt((length - 32)/64);
			float vreste =length - nbcoin*64;
			for (int i=0; i<nbcoin+1; i++)
			{
				Vector2 pos =((ElementLineBase)element).m_P1+dir*(i*64+vreste/2) ;
				m_LCoin.Add(new Coin(pos));
				Debug.Log ("Adding a coin");
			}

			return ;
		}
		if (element is ElementCircle)
		{
			int count =0;
			List<Vector2> list =element.GetPntShape();
			// Samples every tenth shape point and keeps six of each ten samples. Counts 1-5 and 10
			// are kept and 6-9 skipped, so indices 0-40 and 90 get coins and 50-80 do not.
			for(int index=0; index<list.Count; index+=10){
				count++;
				if( count%10<6){
					m_LCoin.Add(new Coin(list[index]));
				}
			}
		}
	}
	
	public virtual void Draw()
	{
		// Coins are built lazily, once, the first time a target element's skin is drawn.
		if (element!=null && element.IsTarget() && m_LCoin==null)
		{
			GenerateLcoin();
		}
	}
	
	public override void SetWidth(float _w)
	{
		m_Width  =_w;
		m_ForceRecomputeMesh =true;
	}
	
	public override void SetWidthMeshFactor(float _w)
	{
		m_WidthMeshFactor  =_w;
		m_ForceRecomputeMesh =true;
	}
	
	public override bool UpdateNeedRecomputeLPnt()
	{
		// Reports true once and clears both flags, so an immediate second call returns false.
		if (m_WidthHasChanged || m_ForceRecomputeMesh)
		{
			m_WidthHasChanged =false;
			m_ForceRecomputeMesh =false;
			return true;
		}
		return false;
	}
	
	public override int GetNbAtlasLine()
	{
		switch (m_SkinState)
		{
		case ElementBase.State.Target:
		case ElementBase.State.Contextible:
			return 48;
		case ElementBase.State.Starter:
		case ElementBase.State.TargetComplete:
		case ElementBase.State.Constructed:
			return 56;
		default:
			return 1;
		}
	}
	public override float GetAtlasSpeed()
	{
		switch (m_SkinState)
		{
		case ElementBase.State.Target:
		case ElementBase.State.Contextible:
			return 25;
		case ElementBase.State.Starter:
		case ElementBase.State.TargetComplete:
		case ElementBase.State.Constructed:
			return 30;
		default:
			return 1;
		}
	}
	
	
	public class Coin
	{
		/// <summary>
		/// Static and loaded when the first coin is built, so every coin shares one sheet.
		/// </summary>
		private static Texture m_TexSheet; // texture containing all the animation
		private int m_Index; // current frame index in the anim
		private Rect m_RctCrop =new Rect(0,0,0,0); //rectange utilisé pour cropper chaque frame
		public RealRect m_Rct; // where to draw the anim.
		private readonly Vector2 m_Size =Vector2.zero;
		private float m_StartTime;// start of the current spin
		private bool m_Animate= false;
		private readonly bool m_ForceAnim=false;
		
		
		private readonly int m_NbrFrame=24; // number of frame in this anim
		private readonly float m_Duration=0.10f; // duration of each frame
		
		public Coin(Vector2 _pos, bool _forceAnim =false)
		{
			if (m_TexSheet==null)
			{
				m_TexSheet =(Texture2D)Resources.Load("Skin/Mario/atlascoinspinJaune");
			}
			m_Size =new Vector2(115, 115);
			
			m_StartTime =Time.time;
			m_Rct =new RealRect(new Rect(_pos.x-16, _pos.y-16, 32, 32));
			m_Index =0;
			SetIndex(m_Index);
			m_ForceAnim =_forceAnim;
		}
		
		void Update ()
		{
			// Picks the frame from elapsed time; e.g. 1.25 s after start at 0.10 s per frame gives
			// frame 12.
			m_Index =(int)((Time.time-m_StartTime)/m_Duration);
			m_Index =m_Index%m_NbrFrame;
			SetIndex(m_Index);
			
			
			// Reaching the last of the 24 frames ends the spin and shows frame 0 again, so one
			// spin lasts about 2.3 s.
			if (m_Index ==m_NbrFrame-1)
			{
				m_Animate =false;
				
				m_Index =0;
				SetIndex(m_Index);//reset
			}
		}
		
		
		
		public void SetPos(Vector2 _pos)
		{
			m_Rct.SetOriginRect(
				new Rect(
					_pos.x -m_Rct.OriginRect.width/2,
					_pos.y -m_Rct.OriginRect.height/2,
					m_Rct.OriginRect.width,
					m_Rct.OriginRect.height)
				);
		}
		public void SetScreenPos(Vector2 _pos)
		{
			m_Rct.SetOriginRect(
				new Rect(
					GUIUtility.AdaptScreenToIpad(_pos).x -m_Rct.OriginRect.width/2,
					GUIUtility.AdaptScreenToIpad(_pos).y -m_Rct.OriginRect.height/2,
					m_Rct.OriginRect.width,
					m_Rct.OriginRect.height)
				);
		}
		public void  SetIndex(int _index)
		{
			m_RctCrop.width =1.0f/m_NbrFrame;
			m_RctCrop.height =1;
			m_RctCrop.y =0;

			// The crop is in texture coordinates: width is one frame's share of the sheet, and x
			// is the frame's pixel offset divided by the sheet width.
			m_RctCrop.x =_index*m_Size.x/m_TexSheet.width;
		}
		
		public void Draw()
		{
			if (m_Animate || m_ForceAnim) Update();
			if (!m_Animate)
			{
				// An idle coin starts a spin with odds of 1 in 1000 per Draw call, since
				// Random.Range with int bounds never returns 1000.
				m_Animate =Random.Range(0, 1000)>=999;
				
				if (m_Animate)
				{
					m_Index =0;
					m_StartTime =Time.time;
				}
			}
			
			// Keeps the sprite 32 pixels on screen at any zoom by resizing its world rect and
			// re-centring it on the same point.
			float w=32/GUIUtility.zoomFactor;
			float h=32/GUIUtility.zoomFactor;
			m_Rct.SetOriginRect(
				new Rect(
					m_Rct.OriginRect.x +m_Rct.OriginRect.width/2 -w/2,
					m_Rct.OriginRect.y +m_Rct.OriginRect.height/2 -h/2,
					w,
					h)
				);
			
			Graphics.DrawTexture(GeometryUtility.ZoomRect(m_Rct.ScreenRect, 1),
				m_TexSheet,
				m_RctCrop,
				0, 0, 0, 0);
		}
	}
}
}
