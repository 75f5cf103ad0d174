/*
 * Converts between .NET objects and JSON text with System.Text.Json. Writing goes straight through
 * JsonSerializer. Reading parses into a JsonDocument and walks it recursively into plain
 * dictionaries, lists and primitives.
 */
using System.Collections.Generic;
using System.Text.Json;

namespace TalreLin.Geometry.Json
{
    /// <summary>
    /// Objects decode to Dictionary&lt;string, object&gt;, arrays to List&lt;object&gt;, numbers to double.
    /// </summary>
    public class Json
    {
        public static string Serialize( object data, bool _pretty )
        {
            return JsonSerializer.Serialize( data, new JsonSerializerOptions { WriteIndented = _pretty } );
        }

        public static object Deserialize( string _json )
        {
            using( JsonDocument doc = JsonDocument.Parse( _json ) )
            {
                // Decode copies every value out before the using block disposes the document, so
                // the result outlives it.
                return Decode( doc.RootElement );
            }
        }

        private static object Decode( JsonElement _e )
        {
            switch( _e.ValueKind )
            {
            case JsonValueKind.Object:
                Dictionary<string, object> dico = new Dictionary<string, object>();
                // A repeated key keeps its last value, because the indexer overwrites earlier
                // ones.
                foreach( JsonProperty p in _e.EnumerateObject() ) dico[p.Name] = Decode( p.Value );
                return dico;
            case JsonValueKind.Array:
                List<object> list = new List<object>();
                foreach( JsonElement item in _e.EnumerateArray() ) list.Add( Decode( item ) );
                return list;
            case JsonValueKind.String:
                return _e.GetString();
            case JsonValueKind.Number:
                // Every number goes through GetDouble, so integers also come back as double: 3
                // becomes 3.0.
                return _e.GetDouble();
            case JsonValueKind.True:
                return true;
            case JsonValueKind.False:
                return false;
            default:
                return null;
            }
        }
    }
}
