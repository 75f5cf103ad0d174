/*
 * Reads an element's ID and state from decoded JSON, and gives subclasses helpers to read points.
 * It links a skin to the element and builds its mesh object under the shape root; ResetSkin does
 * nothing until SetSkinMesh has set a skin. A colour derived from the ID fills both the collision
 * material and the outline that DrawCollision paints into the active render texture.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using TalreLin.Geometry.Json;
using TalreLin.Geometry.Utilities;
using TalreLin.Geometry.Core.Display;
using TalreLin.Geometry.Core.Elements.Characters;
using TalreLin.Geometry.Skins;
using TalreLin.Geometry.Skins.Fx;

namespace TalreLin.Geometry.Core.Elements
{
    /// <summary>
    /// An element of the level, read from its saved data by ElementFactory.
    /// </summary>
    public class ElementBase
    {
        public enum State { Starter, Constructed, Contextible, Target, TargetComplete }

        public string m_ID = "";
        public State m_State = State.Starter;
        public float m_TimeOfCreation;

        public bool m_DrawCollision = true;
        public Material m_CollisionMaterial;

        protected SkinLineBase m_Skin;

        public virtual ElementBase Deserialize( Dictionary<string, object> data )
        {
            JsonRequest request = new JsonRequest( data );
            m_ID = request.OptionalStringField( "m_ID", m_ID );
            // A missing or non-string "m_State" keeps the current state. A name not in State makes
            // Enum.Parse throw.
            m_State = (State)Enum.Parse( typeof( State ), request.OptionalStringField( "m_State", m_State.ToString() ) );
            return this;
        }

        protected static Vector2 ReadPnt( Dictionary<string, object> data, string _name )
        {
            // The field must exist and hold a JSON object, or the lookup or cast throws.
            return Vector2.zero.DecodeJson( (Dictionary<string, object>)data[_name] );
        }

        protected static List<Vector2> ReadLPnt( Dictionary<string, object> data, string _name )
        {
            List<Vector2> lpnt = new List<Vector2>();
            // Each entry must be a JSON object; the points keep the saved order.
            foreach( object pnt in (List<object>)data[_name] )
            {
                lpnt.Add( Vector2.zero.DecodeJson( (Dictionary<string, object>)pnt ) );
            }
            return lpnt;
        }

        /// <summary>
        /// The outline, in real coordinates.
        /// </summary>
        public virtual List<Vector2> GetPntShape()
        {
            // An empty outline makes DrawCollision draw nothing.
            return new List<Vector2>();
        }

        public State GetState() { return m_State; }

        public bool IsTarget()
        {
            return m_State == State.Target || m_State == State.TargetComplete;
        }

        public bool IsShowMesh() { return true; }

        public virtual ElementCharacterBase GetCharacter() { return null; }

        /// <summary>
        /// Gives the element's state to its skin, if it has one.
        /// </summary>
        public void ResetSkin()
        {
            if( m_Skin != null ) m_Skin.SetSkinInfoFromState( m_State );
        }

        /// <summary>
        /// Takes the skin and builds its mesh object under the shape root, below the named empty
        /// parents.
        /// </summary>
        protected void SetSkinMesh( SkinLineBase _skin, params string[] _parents )
        {
            m_Skin = _skin;
            m_Skin.element = this;
            Transform parent = ShapeManager.Instance.m_ObjRoot.transform;
            // Each name makes a new empty nested in the previous one, so ("A", "B") gives
            // root/A/B/mesh; existing objects are never reused.
            foreach( string name in _parents )
            {
                GameObject empty = new GameObject( name );
                empty.transform.parent = parent;
                parent = empty.transform;
            }
            GameObject mesh = new GameObject( GetType().Name + " " + m_ID );
            mesh.transform.parent = parent;
            mesh.AddComponent<Renderer>().material = m_Skin.GetMaterial();
            m_Skin.m_SkinFxMeshBehaviour = mesh.AddComponent<SkinMeshEltBaseBehaviour>();
            m_Skin.m_SkinFxMeshBehaviour.m_SkinLB = m_Skin;
            // Runs last, once the mesh behaviour points back at the skin.
            ResetSkin();
        }

        /// <summary>
        /// A stable colour from m_ID: opaque, never black, in whole 8-bit steps.
        /// </summary>
        public Color GetColorID()
        {
            // FNV-1a over the ID's chars, with uint arithmetic wrapping. For "a" the hash is
            // 0xE40C292C, giving r=0x2C, g=0x29, b=0x0C out of 255.
            uint hash = 2166136261;
            foreach( char c in m_ID ) hash = ( hash ^ c ) * 16777619;
            // Zero in the low 24 bits would give black; 1 gives (1/255, 0, 0) instead.
            if( ( hash & 0xFFFFFF ) == 0 ) hash = 1;
            // The high byte of the hash is dropped.
            return new Color( ( hash & 0xFF ) / 255.0f, ( ( hash >> 8 ) & 0xFF ) / 255.0f, ( ( hash >> 16 ) & 0xFF ) / 255.0f, 1.0f );
        }

        public void ComputeCollisionMaterial()
        {
            // Each element gets its own copy, so setting the colour leaves the loaded asset
            // unchanged.
            m_CollisionMaterial = UnityEngine.Object.Instantiate( Resources.Load<Material>( "Std/Shader/ColorShadMat" ) );
            m_CollisionMaterial.color = GetColorID();
        }

        /// <summary>
        /// Fills the outline in _col on the active render texture, the collision map: standard
        /// coordinates halved, rows from the bottom, as GetMouseCollisionColor reads it back.
        /// </summary>
        public void DrawCollision( Material _mat, Color _col )
        {
            RenderTexture tex = RenderTexture.active;
            List<Vector2> lpnt = GetPntShape();
            // Needs a render texture set as active and at least 3 points.
            if( tex == null || lpnt.Count < 3 ) return;
            GL.PushMatrix();
            GL.LoadPixelMatrix();
            GL.Begin( GL.TRIANGLES );
            GL.Color( _col );
            // Triangle fan from point 0: n points give n-2 triangles. The fan covers the outline
            // when every triangle lies inside it, as in a convex shape.
            for( int i = 1; i < lpnt.Count - 1; i++ )
            {
                foreach( Vector2 pnt in new[] { lpnt[0], lpnt[i], lpnt[i + 1] } )
                {
                    // At zoom 1 with zoomPosition (512,384), real (512,384) maps to std (512,384)
                    // and then to pixel (256,192), with y written as tex.height - 192.
                    Vector2 pos = pnt.AdaptRealToStd() / 2.0f;
                    GL.Vertex3( pos.x, tex.height - pos.y, 0 );
                }
            }
            GL.End();
            GL.PopMatrix();
        }
    }
}
