using System;
using System.Collections.Generic;

namespace TalreLin.Geometry.Json
{
    /// <summary>
    /// Typed reads of a decoded JSON object. A missing key, or a value of another type, gives the
    /// default.
    /// </summary>
    public class JsonRequest
    {
        private readonly Dictionary<string, object> m_Data;

        public JsonRequest( Dictionary<string, object> data )
        {
            m_Data = data;
        }

        public string OptionalStringField( string _name, string _default )
        {
            return m_Data != null && m_Data.TryGetValue( _name, out object value ) && value is string s ? s : _default;
        }

        /// <summary>
        /// Takes any boxed number.
        /// </summary>
        public float OptionalFloatField( string _name, float _default )
        {
            if( m_Data == null || !m_Data.TryGetValue( _name, out object value ) ) return _default;
            switch( value )
            {
            case double _: case float _: case int _: case long _: case decimal _: case short _: case byte _:
                return Convert.ToSingle( value );
            default:
                return _default;
            }
        }
    }
}
