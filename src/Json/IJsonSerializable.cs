/*
 * Implementers write themselves as JSON text, expose their data, and build a T from decoded data.
 */
using System.Collections.Generic;

namespace TalreLin.Geometry.Json
{
    public interface IJsonSerializable<T>
    {
        T Deserialize( Dictionary<string, object> data );
        string Serialize();
        Dictionary<string, object> GetData();
    }
}
