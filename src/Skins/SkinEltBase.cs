/*
 * Skin tied to one geometry element. It holds the element, a material and width settings used when
 * meshing, and turns the element's shape into the point list the mesh is built from. GetLPntShape
 * copies the element's points, reorders four-point shapes, then pushes any endpoint near the world
 * border far outward. Kill tears down the mesh object this skin drove.
 */
using System.Collections.Generic;

using UnityEngine;

using TalreLin.Geometry.Core.Elements;
using TalreLin.Geometry.Skins.Fx;
using TalreLin.Geometry.Core.Levels;
using TalreLin.Geometry.Debugging;

namespace TalreLin.Geometry.Skins
{
public class SkinEltBase : SkinBase
{
	public bool m_DoDecreaseOpacity =true;

	public ElementBase element;
	protected Material m_Material;
	public SkinMeshEltBaseBehaviour m_SkinFxMeshBehaviour;
	
	protected float m_Width =5;
	protected float m_WidthMeshFactor =1;
	protected float m_PatchLength =-1;
	
	public float m_PercentVisible =10; // 10% de la longueur de l'element
	
	public float m_InvertThreshold =-1;

	public SkinEltBase(ElementBase element)
	{
		this.element =element;
	}

	public override void Copy(SkinBase _Src)
	{
		base.Copy(_Src);
		// Requires _Src to be a SkinEltBase; any other SkinBase makes this cast throw.
		element =((SkinEltBase)_Src).element;
	}
	
	public virtual SkinBase Clone()
	{
		SkinEltBase result =new SkinEltBase(element);
		result.Copy(this);
		return result;
	}

	public virtual List<Vector2> GetLPntShape()
	{
		List<Vector2> lpnt =new List<Vector2>();
		
		if (element!=null) lpnt.AddRange(element.GetPntShape());

		// Only four-point shapes are sorted and get their last two points swapped.
		if (lpnt.Count ==4) PrepareListPnt(ref lpnt);
		PatchEndOfWorld(ref lpnt);
		return lpnt;
	}
	void PrepareListPnt(ref List<Vector2> _lpnt)
	{
		ElementFunction.TriLPnt(ref _lpnt);

		Vector2 tmpPos =_lpnt[_lpnt.Count -1];
		Vector2 tmpPos2 =_lpnt[_lpnt.Count -2];

		_lpnt[_lpnt.Count -1] =tmpPos2;
		_lpnt[_lpnt.Count -2] =tmpPos;
	}
	bool PntIsAtEndOfWorld(Vector2 _Pnt)
	{
		// A point counts as at the border when either coordinate's absolute value is within 10 of
		// WorldEnd, on either side of the origin.
		float dx =Mathf.Abs(Mathf.Abs(_Pnt.x)-ElementCargoLine.WorldEnd);
		float dy =Mathf.Abs(Mathf.Abs(_Pnt.y)-ElementCargoLine.WorldEnd);
		return dx<10 || dy<10;
	}
	void PatchEndOfWorld(ref List<Vector2> _lpnt)
	{
		if(_lpnt.Count<2){ return; }
		if (PntIsAtEndOfWorld(_lpnt[0]))
		{
			// Pushes the first point 10000 units past the second along the same direction; e.g.
			// first (WorldEnd-5, 0) and second (0, 0) gives (10000, 0).
			Vector2 dir =_lpnt[0]-_lpnt[1];
			dir.Normalize();
			_lpnt[0] =_lpnt[1] +dir*10000;				
		}
		int nb =_lpnt.Count;
		// Same for the last point, measured from the one before it.
		if (PntIsAtEndOfWorld(_lpnt[nb -1]))
		{
			Vector2 dir2 =_lpnt[nb-1]-_lpnt[nb-2];
			dir2.Normalize();
			_lpnt[nb -1] =_lpnt[nb-2] +dir2*10000;
		}		
	}

	public virtual bool IsVisible()
	{
		return element!=null && element.IsShowMesh();
	}
	public virtual void Reset()
	{
		if (element!=null)	element.ResetSkin();
	}

	public virtual bool UpdateNeedRecomputeLPnt()
	{
		return false;
	}

	public virtual Material GetMaterial()
	{
		return m_Material;
	}
	public virtual void SetMaterial(Material _mat)
	{
		m_Material =_mat;
	}
	public virtual float GetWidth()
	{
		return m_Width;
	}
	public virtual void SetWidth(float _w)
	{
		m_Width =_w;
	}
	public virtual float GetWidthMeshFactor()
	{
		return m_WidthMeshFactor;
	}
	public virtual void SetWidthMeshFactor(float _w)
	{
		m_WidthMeshFactor =_w;
	}
	public virtual float GetPatchLength()
	{
		return m_PatchLength;
	}
	public virtual int GetNbAtlasLine()
	{
		return 1;
	}
	public virtual float GetAtlasSpeed()
	{
		return 30;
	}

	public virtual bool DrawLineWithParticle()
	{
		return true;
	}

    public void SetScale(float _x, float _y)
    {
    }
	public virtual void Kill()
	{
		if((m_SkinFxMeshBehaviour!=null)&&(m_SkinFxMeshBehaviour.gameObject!=null)){
			// Hides the object at once, since Object.Destroy only takes effect at the end of the
			// frame.
			m_SkinFxMeshBehaviour.gameObject.SetActive(false);
			if (element!=null && element is ElementAngleBase)
			{
				// For angle elements the whole object three parents above the mesh is destroyed.
				Object.Destroy(m_SkinFxMeshBehaviour.gameObject
					.transform.parent//fxMesh empty
					.transform.parent//skinnedFxMesh
					.transform.parent//angleSkin
					.gameObject);
			} else
			{
				Object.Destroy(m_SkinFxMeshBehaviour.gameObject);
			}
		}
	}

	public void SetEltMeshLayer(float _layer)
	{
		if (m_SkinFxMeshBehaviour!=null)
		{
			Vector3 temp =m_SkinFxMeshBehaviour.gameObject.transform.position;
			// Only z changes, so this sets draw depth without moving the mesh in x or y.
			temp.z = _layer;
			m_SkinFxMeshBehaviour.gameObject.transform.position =temp;
		}
	}
}
}
