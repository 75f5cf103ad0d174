/*
 * Point skin whose look depends on element state, a stoned flag and a normal or minimized visual
 * state. Every state setter funnels into SetState_LL, which records when the combination last
 * changed so subclasses can time transitions. LoadTex and Draw are empty hooks for styled
 * subclasses.
 */
using UnityEngine;

using TalreLin.Geometry.Debugging;
using TalreLin.Geometry.Utilities;
using TalreLin.Geometry.Core.Elements;
using TalreLin.Geometry.Skins.Fx;
using TalreLin.Geometry.Core.Levels;
using TalreLin.Geometry.Skins.Nigth;
using TalreLin.Geometry.Skins.Day;

namespace TalreLin.Geometry.Skins
{
public class SkinPntBase : SkinEltBase
{
	public enum VisualState
	{
		Normal,
		Minimized
	}

	protected ElementBase.State m_SkinState;
	
	protected bool m_IsStoned;

	protected VisualState m_VisualState;

	protected VisualState m_VisualStatePrec;

	protected float m_StateStartTime;

	public static bool m_ShowPnt= true ;

	public override void Copy(SkinBase _Src)
	{
		base.Copy(_Src);

		// The skin state itself is not copied here.
		m_IsStoned =((SkinPntBase)_Src).m_IsStoned;
		m_VisualState =((SkinPntBase)_Src).m_VisualState;
	}

	public SkinPntBase(ElementBase element) : base(element) { }

	public override SkinBase Clone()
	{
		SkinPntBase result =new SkinPntBase(element);
		result.Copy(this);
		return result;
	}

	public virtual void LoadTex()
	{

	}

	public virtual void SetState(ElementBase.State _State)
	{
		SetState_LL(_State, m_IsStoned, m_VisualState);
	}

	public void RefreshState()
	{
		if (element!=null)
		{
			// Prefers the live element state; without an element it re-applies the stored state.
			SetState_LL(element.GetState(), m_IsStoned, m_VisualState);
		}
		else
		{
			SetState_LL(m_SkinState, m_IsStoned, m_VisualState);
		}
	}

	public virtual void SetIsStoned(bool _value)
	{
		SetState_LL(m_SkinState, _value, m_VisualState);
	}

	public virtual void SetVisualState(VisualState _state)
	{
		// Unlike SetMinimized, this bypasses SetState_LL and does not reset the state timer.
		m_VisualState =_state;
	}

	public bool GetIsStoned()
	{
		return m_IsStoned;
	}
	
	public virtual void SetMinimized(bool _b)
	{
		if (_b)
		{
			SetState_LL(m_SkinState, m_IsStoned, VisualState.Minimized);
		}
		else
		{
			SetState_LL(m_SkinState, m_IsStoned, VisualState.Normal);
		}
	}

	public virtual bool IsMinimized()
	{
		return m_VisualState == VisualState.Minimized;
	}
	
	public virtual void SetState_LL(ElementBase.State _State, bool _IsStoned, VisualState _VisualState)
	{
		// The timer restarts only when something actually differs, so repeating the same state
		// keeps animations running from the first change.
		if (m_SkinState != _State	|| m_IsStoned != _IsStoned || m_VisualState!=_VisualState)
		{
			m_SkinState	= _State;
			m_VisualState	= _VisualState;
			m_IsStoned	= _IsStoned;

			m_StateStartTime	= Time.time;
		}
	}

	public virtual void Draw(Vector2 _RealPos, Vector2 _Zoom)
	{
	
	}

	public override void SetSkinInfoFromState(ElementBase.State _State)
	{
		SetState(_State);
	}
}
}
