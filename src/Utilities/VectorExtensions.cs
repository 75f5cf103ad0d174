/*
 * Converts Unity vectors to and from JSON dictionaries with x, y and z entries. Decoding ignores
 * the vector it is called on and fills missing fields from static defaults that a caller may set
 * just before decoding.
 */
using TalreLin.Geometry.Json;
using UnityEngine;
using System.Collections.Generic;

namespace TalreLin.Geometry.Utilities
{
    public static class VectorExtensions
    {
        public static Vector2 m_Vector2Default = Vector2.zero;
        public static Vector3 m_Vector3Default = Vector3.zero;

        public static Dictionary<string, object> ToJson(this Vector2 vec)
        {
            Dictionary<string, object> result = new Dictionary<string, object>();
            result.Add("x", vec.x);
            result.Add("y", vec.y);
            return result;
        }
        public static Vector2 DecodeJson(this Vector2 _vec, Dictionary<string, object> _dico)
        {
            // The infinities are always overwritten, since each field falls back to the default
            // when absent.
            Vector2 v = new Vector2(float.NegativeInfinity, float.NegativeInfinity);

            JsonRequest jsonRequest = new JsonRequest(_dico);
            v.x = jsonRequest.OptionalFloatField("x", m_Vector2Default.x);
            v.y = jsonRequest.OptionalFloatField("y", m_Vector2Default.y);
            // The default resets to zero after every decode, so a custom default applies to one
            // call only; being static, it is shared by all callers.
            m_Vector2Default = Vector2.zero;
            return v;
        }

        public static Dictionary<string, object> ToJson(this Vector3 _vec)
        {
            Dictionary<string, object> result = new Dictionary<string, object>();
            result.Add("x", _vec.x);
            result.Add("y", _vec.y);
            result.Add("z", _vec.z);
            return result;
        }
        public static Vector3 DecodeJson(this Vector3 _vec, Dictionary<string, object> _dico)
        {
            Vector3 v = Vector3.zero;

            JsonRequest jsonRequest = new JsonRequest(_dico);
            v.x = jsonRequest.OptionalFloatField("x", m_Vector3Default.x);
            v.y = jsonRequest.OptionalFloatField("y", m_Vector3Default.y);
            v.z = jsonRequest.OptionalFloatField("z", m_Vector3Default.z);
            m_Vector3Default = Vector3.zero;
            return v;
        }
    }
}
