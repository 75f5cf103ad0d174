/*
 * Round-trips Vector2 and Vector3 through ToJson, Json text and DecodeJson, then checks how keys
 * missing from a dictionary are filled.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;
using TalreLin.Geometry.Utilities;
using J = TalreLin.Geometry.Json.Json;

public class VectorJsonTests
{
    [Fact]
    public void VectorJson_RoundTripAndOneShotDefaults()
    {
        try
        {
            var d = (Dictionary<string, object>)J.Deserialize(J.Serialize(new Vector2(1.5f, -2.25f).ToJson(), false));
            // When every key is present, the decoded value replaces the receiver's (9,9)
            // completely.
            Assert.Equal(new Vector2(1.5f, -2.25f), new Vector2(9, 9).DecodeJson(d));
            d = (Dictionary<string, object>)J.Deserialize(J.Serialize(new Vector3(1, 2, 0.1f).ToJson(), true));
            Assert.Equal(new Vector3(1, 2, 0.1f), Vector3.zero.DecodeJson(d));
            var x = new Dictionary<string, object> { ["x"] = 4.0 };
            VectorExtensions.m_Vector2Default = new Vector2(7, 8);
            VectorExtensions.m_Vector3Default = new Vector3(7, 8, 9);
            // Missing y and z come from the static defaults (7,8) and (7,8,9), not from the
            // receiver.
            Assert.Equal(new Vector2(4, 8), Vector2.one.DecodeJson(x));
            Assert.Equal(new Vector3(4, 8, 9), Vector3.one.DecodeJson(x));
            // The defaults are used only once: the next decode with the same missing keys falls
            // back to zero.
            Assert.Equal(new Vector2(4, 0), Vector2.one.DecodeJson(x));
            Assert.Equal(new Vector3(4, 0, 0), Vector3.one.DecodeJson(x));
        }
        finally
        {
            // Both defaults are set back to zero even on failure, so other tests decode with zero
            // defaults.
            VectorExtensions.m_Vector2Default = Vector2.zero;
            VectorExtensions.m_Vector3Default = Vector3.zero;
        }
    }
}
