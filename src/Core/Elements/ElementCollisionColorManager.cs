/*
 * Keeps an off-screen collision map where each selectable element is painted in its own ID color,
 * so the element under the pointer is found by reading one pixel and mapping that color back to an
 * element ID. Update counts zoom and pan changes, LateUpdate waits until the view has been still
 * for a frame before raising a flag, and Draw acts on that flag by rebuilding the map: clear,
 * render matching meshes with swapped materials, let matching shapes draw themselves, then copy
 * the result to a readable texture. GetMouseCollisionColor samples that copy and
 * GetEltFromHashColor resolves the color.
 */
using System;
using System.Collections.Generic;

using UnityEngine;

using VALROVIA.Core;

using TalreLin.Geometry.Display;
using TalreLin.Geometry.Utilities;
using TalreLin.Geometry.Core.Display;

using TalreLin.Geometry.Core.Elements.Shapes;
using TalreLin.Geometry.Skins.Fx;
using TalreLin.Geometry.Menus.Loading;

using GUIUtility = TalreLin.Geometry.Utilities.GUIUtility;

namespace TalreLin.Geometry.Core.Elements
{ 
  //####################################################################################################
  // Class ElementCollisionColorManager
  //__________________________________________________________________________________________________
  public class ElementCollisionColorManager
  {
    /// <summary>
    /// Static, so this one toggle is shared by all instances: when true, Draw paints the collision
    /// map over the whole screen.
    /// </summary>
    public static bool m_PrintCollisionMode = false;
    /// <summary>
    /// When false, ComputeCollisionTexture returns at once and the last map stays as it was.
    /// </summary>
    public static bool m_ComputeMapCollision = true;

    /// <summary>
    /// Shared by all instances and created only by the first Init, at half the standard screen
    /// size.
    /// </summary>
    private static RenderTexture m_RendTex = null;

    /// <summary>
    /// Pending-rebuild counter: Update adds one for each zoom or pan change and LateUpdate clears
    /// it once it stops growing; it is public, so raising it from outside also requests a rebuild.
    /// </summary>
    public int m_ComputeCollision = 0;

    // Texture used for computing
    private Texture2D m_TexCollision;

    // Reference the graph
    private readonly ElementGraphManager elementGraphManager;

    // Map each color to id
    public Dictionary<Color, string> m_DEltIDCol;

    public ElementCollisionColorManager(ElementGraphManager graphManager)
    {
      elementGraphManager = graphManager;
      this.Init();
    }

    private Texture2D m_TexToBlit;
    private Material m_Material;

    private readonly float m_RendSizeFactor = 2.0f;
    private bool m_DrawLength;
    private bool m_DrawLengthTmp;
    /// <summary>
    /// Set by LateUpdate and consumed by Draw, which rebuilds the map and clears it.
    /// </summary>
    private bool m_GoComputeMap = false;
    /// <summary>
    /// True in any frame where Update saw a zoom or pan change; LateUpdate will not schedule a
    /// rebuild while it is set.
    /// </summary>
    private bool m_ZoomMove = false;
    private int m_LastComputeCount = 0;

    private float m_LastZoom = 1.0f;
    private Vector2 m_LastPos = Vector2.zero;

    public Color m_ColClicked = Color.white;

    public void Init()
    {
      if (m_RendTex == null)
      {
        m_RendTex = new RenderTexture(Mathf.RoundToInt(ScreenManager.ScreenStandard.width / m_RendSizeFactor), Mathf.RoundToInt(ScreenManager.ScreenStandard.height / m_RendSizeFactor), 0, RenderTextureFormat.ARGB32, RenderTextureReadWrite.Default);
        // Point filtering keeps each pixel one exact ID color; blended edges would give colors
        // that match no element.
        m_RendTex.filterMode = FilterMode.Point;
        m_RendTex.useMipMap = false;
      }
      m_TexToBlit = (Texture2D)Resources.Load("Std/Tex/Simple/Black64");
      // CPU-side copy of the render texture at the same size, so GetPixel can be called on it.
      m_TexCollision = new Texture2D(m_RendTex.width, m_RendTex.height, TextureFormat.ARGB32, false);
      m_TexCollision.filterMode = FilterMode.Point;
      m_DEltIDCol = new Dictionary<Color, string>();
      // Starting from the current zoom keeps the first Update from counting a change that did not
      // happen.
      m_LastZoom = GUIUtility.zoomFactor;
      m_Material = (Material)Resources.Load("Std/Shader/ColorShadMat");
    }



    public void DrawGUIEltOnCollisionMap(RenderTexture _tex, params Type[] _Atype)
    {
      if (_Atype.Length == 0) return;

      List<ElementBase> AElt = elementGraphManager.GetFullElements(true);

      // The drawing calls below render into _tex until the active target is reset to null.
      RenderTexture.active = _tex;

      for (int i = 0; i < AElt.Count; i++)
      {
        if (AElt[i].m_DrawCollision)
        {
          // IsInstanceOfType also matches subclasses of a listed type.
          if (Array.Exists(_Atype, _t => _t.IsInstanceOfType(AElt[i])))
          {
            AElt[i].DrawCollision(m_Material, AElt[i].GetColorID());
          }
        }
      }
      RenderTexture.active = null;
    }

    /// <summary>
    /// Follows the first child at each level down to a node with no children; for root, A, B it
    /// returns B. Only that leaf has its material and layer changed by the caller.
    /// </summary>
    private Transform GetEndOfBranch(Transform _t)
    {
      Transform t = _t;
      while (t.childCount > 0)
      {
        t = t.GetChild(0);
      }
      return t;
    }

    /// <summary>
    /// Two passes over the root's children must visit the same leaves in the same order with the
    /// same tests: the first saves each leaf's layer and each swapped material in lists, the second
    /// restores them by index, so a change to one test must be made to the other.
    /// </summary>
    public void DrawMeshOnCollisionMap(RenderTexture _tex, params Type[] _Atype)
    {
      if (_Atype.Length == 0) return;

      List<Material> _AMaterial = new List<Material>();

      GameObject obj = ShapeManager.Instance.m_ObjRoot;

      if (obj == null || !obj.activeInHierarchy) return;

      UnityEngine.Random.seed = (int)Time.realtimeSinceStartup;

      List<int> _AOldID = new List<int>();
      foreach (Transform tElt in obj.gameObject.transform)
      {
        Transform t = GetEndOfBranch(tElt);
        _AOldID.Add(t.gameObject.layer);

        if (t.gameObject.GetComponent<SkinMeshEltBaseBehaviour>() != null)
        {
          SkinMeshEltBaseBehaviour sO = t.gameObject.GetComponent<SkinMeshEltBaseBehaviour>();
          if (sO.m_SkinLB.element != null && sO.m_SkinLB.element.m_DrawCollision)
          {
            if (Array.Exists(_Atype, _t => _t.IsInstanceOfType(sO.m_SkinLB.element)))
            {
              _AMaterial.Add(t.GetComponent<Renderer>().material);
              ElementBase elt = sO.m_SkinLB.element;
              if (elt.m_CollisionMaterial == null) elt.ComputeCollisionMaterial();

              t.GetComponent<Renderer>().material = elt.m_CollisionMaterial;
            }
            else
            {
              // Leaves whose element is not of a listed type go to layer 0, while the collision
              // camera draws.
              t.gameObject.layer = 0;
            }
          }
          else
          {
            t.gameObject.layer = 0;
          }
        }
        else
        {
          t.gameObject.layer = 0;
        }
      }

      // Renders while the collision materials are in place; the restore loop runs only after this
      // call.
      ShapeManager.Instance.DrawCollisionCam(_tex);

      int _cpt = 0;
      int u = 0;
      foreach (Transform tElt in obj.gameObject.transform)
      {
        Transform t = GetEndOfBranch(tElt);

        if (t.gameObject.GetComponent<SkinMeshEltBaseBehaviour>() != null)
        {
          SkinMeshEltBaseBehaviour sO = t.gameObject.GetComponent<SkinMeshEltBaseBehaviour>();

          if (sO.m_SkinLB.element != null && sO.m_SkinLB.element.m_DrawCollision)
          {
            if (Array.Exists(_Atype, _t => _t.IsInstanceOfType(sO.m_SkinLB.element)))
            {
              t.GetComponent<Renderer>().material = _AMaterial[_cpt];
              _cpt++;
            }
          }
        }
        // Every leaf's layer is restored by position, whichever branch it took in the first pass.
        t.gameObject.layer = _AOldID[u++];
      }
    }

    /// <summary>
    /// If another element already holds the same color, the ID stored first is kept.
    /// </summary>
    public Color GenerateColorFromID(ElementBase element)
    {
      Color _col = element.GetColorID();
      if (!m_DEltIDCol.ContainsKey(_col)) m_DEltIDCol.Add(_col, element.m_ID);
      return _col;
    }

    /// <summary>
    /// Exact cache hit first; otherwise the first element in LElt whose color is within tolerance
    /// on all four channels wins and is cached under the read color, so the next lookup of that
    /// pixel is exact. Returns null when nothing matches.
    /// </summary>
    public ElementBase GetEltFromHashColor(Color _col, List<ElementBase> LElt)
    {
      if (m_DEltIDCol.ContainsKey(_col)) return elementGraphManager.GetEltByID(m_DEltIDCol[_col]);
      else
      {
        for (int i = 0; i < LElt.Count; i++)
        {
          if (CompareColorsWithTolerance(LElt[i].GetColorID(), _col))
          {
            m_DEltIDCol.Add(_col, LElt[i].m_ID);
            return LElt[i];
          }
        }
      }
      return null;
    }

    /// <summary>
    /// Slightly above one 8-bit step (1/255, about 0.0039), so channels read back from the ARGB32
    /// map one step apart still match, while two steps (about 0.0078) do not.
    /// </summary>
    private readonly float colorComparisonTolerance = 0.0045f;

    private bool CompareColorsWithTolerance(Color color1, Color color2)
    {
      return CompareFloatColorsWithTolerance(color1.r, color2.r) &&
           CompareFloatColorsWithTolerance(color1.g, color2.g) &&
           CompareFloatColorsWithTolerance(color1.b, color2.b) &&
           CompareFloatColorsWithTolerance(color1.a, color2.a);
    }

    private bool CompareFloatColorsWithTolerance(float a, float b)
    {
      // Window around a, clamped to 0..1: for a = 0.5, b passes from 0.4955 to 0.5045.
      return b >= Mathf.Max(a - colorComparisonTolerance, 0f) && b <= Mathf.Min(a + colorComparisonTolerance, 1f);
    }

    public Color GetMouseCollisionColor(Vector2 _pos)
    {
      // Maps the real position to standard coordinates and halves it to the map's resolution:
      // standard (400, 300) becomes (200, 150) before the flip.
      Vector2 pos = _pos.AdaptRealToStd() / m_RendSizeFactor;
      // Texture2D rows start at the bottom, so y is flipped against the texture height.
      m_ColClicked = m_TexCollision.GetPixel(Mathf.RoundToInt(pos.x), m_TexCollision.height - Mathf.RoundToInt(pos.y));

      return m_ColClicked;
    }

    public void Draw()
    {
      // Nothing is rebuilt or shown while loading; a pending rebuild flag stays set until loading
      // ends.
      if (GOLoader.m_IsLoading) return;

      if (m_GoComputeMap)
      {
        ComputeCollisionTexture();
        m_GoComputeMap = false;
      }
      if (m_PrintCollisionMode) GUI.DrawTexture(ScreenManager.ScreenStandard.AdaptToScreenR(), m_TexCollision);
    }

    public void SetDrawLength(bool _value)
    {
      // Compares with the last requested value; the new mode only takes effect at the next
      // rebuild.
      if (m_DrawLengthTmp != _value)
      {
        m_DrawLength = m_DrawLengthTmp = _value;
      }
    }



    public void ComputeCollisionTexture()
    {
      if (!m_ComputeMapCollision) return;

      // Blitting the black texture clears the map, so pixels with no element read as that
      // background.
      Graphics.Blit(m_TexToBlit, m_RendTex);

      // Length elements join the mesh pass only in this mode; the angle types are drawn either
      // way.
      if (m_DrawLength)
      {
        DrawMeshOnCollisionMap(m_RendTex, typeof(ElementLength), typeof(ElementAngleBase), typeof(ElementAngle30), typeof(ElementAngle45), typeof(ElementAngle60), typeof(ElementAngleRight), typeof(ElementAngleFlat));
      }
      else
      {
        DrawMeshOnCollisionMap(m_RendTex, typeof(ElementAngleBase), typeof(ElementAngle30), typeof(ElementAngle45), typeof(ElementAngle60), typeof(ElementAngleRight), typeof(ElementAngleFlat));
      }

      // Shape elements are drawn after the meshes, into the same target.
      DrawGUIEltOnCollisionMap(m_RendTex, typeof(ElementShapeTriBase), typeof(ElementShapeTriIso), typeof(ElementShapeTriEquil), typeof(ElementShapeTriRect), typeof(ElementMacaron),
                  typeof(ElementShapeQuadBase), typeof(ElementShapeQuadParallelogram), typeof(ElementShapeQuadSquare), typeof(ElementShapeQuadDiamond), typeof(ElementShapeQuadRect), typeof(ElementShapeQuadTrapeze));

      // ReadPixels copies from the active render texture, so it must be set first.
      RenderTexture.active = m_RendTex;
      m_TexCollision.ReadPixels(new Rect(0, 0, m_RendTex.width, m_RendTex.height), 0, 0, false);
      m_TexCollision.Apply();
      RenderTexture.active = null;
    }

    public void Update()
    {
      bool tmpZoom = false;
      bool tmpMove = false;
      // Each change adds one to the counter and marks this frame as moving.
      if (m_LastZoom != GUIUtility.zoomFactor)
      {
        m_ComputeCollision++;
        m_LastZoom = GUIUtility.zoomFactor;
        tmpZoom = true;
      }
      if (m_LastPos != GUIUtility.zoomPosition)
      {
        m_ComputeCollision++;
        m_LastPos = GUIUtility.zoomPosition;
        tmpMove = true;
      }
      m_ZoomMove = tmpMove || tmpZoom;
    }

    public void LateUpdate()
    {
      // While the counter still changes between frames, only remember it. Example: a zoom in frame
      // 1 makes the count 1, stored here; in frame 2 with no change the count equals 1, m_ZoomMove
      // is false, and the block below sets m_GoComputeMap.
      if (m_ComputeCollision != 0 && m_LastComputeCount != m_ComputeCollision)
      {
        m_LastComputeCount = m_ComputeCollision;
        return;
      }
      // The rebuild is requested once and both counters return to zero.
      if (!m_GoComputeMap && m_ComputeCollision > 0 && !m_ZoomMove)
      {
        m_GoComputeMap = true;
        m_ComputeCollision = 0;
        m_LastComputeCount = 0;
      }
    }

  }
  // End of ElementCollisionColorManager class
  //__________________________________________________________________________________________________

}
// End of namespace TalreLin.Geometry.Core.Elements
//####################################################################################################
