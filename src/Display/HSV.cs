/*
 * Holds a hue, saturation and value triple and turns it into a colour-shift material or an
 * approximate RGB colour, with JSON round-tripping. The static CreateHSVMaterial and
 * CreateFromPhotoShop convert hue from degrees to radians, divide saturation by 2π and then by
 * 100, and divide value by 100. GetMaterial instead copies the fields to the shader unchanged, so
 * it expects values that are already converted, such as those CreateFromPhotoShop returns.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using TalreLin.Geometry.Json;

namespace TalreLin.Geometry.Display
{

    public class HSV : IJsonSerializable<HSV>
    {

        public float h;
        public float s;
        public float v;

        public HSV( ) { }

        public HSV( float _h, float _s, float _v = 0.0f )
        {
            h = _h;
            s = _s;
            v = _v;
        }

        public HSV( HSV _hsvSource )
        {
            h = _hsvSource.h;
            s = _hsvSource.s;
            v = _hsvSource.v;
        }

        public Material GetMaterial()
        {
            Material mat = UnityEngine.Object.Instantiate((Material)Resources.Load("Skin/Picmin/Fx/ChangeHueMat"));
            mat.SetFloat( "_DecalHue", this.h );
            mat.SetFloat( "_DecalChroma", this.s );
            mat.SetFloat( "_DecalValue", this.v );
            return mat;
        }

        public static Material CreateHSVMaterial(float h, float s, float v = 0.0f)
        {
            Material mat       = UnityEngine.Object.Instantiate((Material)Resources.Load("Skin/Picmin/Fx/ChangeHueMat"));
            // Example: s = 100 becomes 100 / (2π) / 100 ≈ 0.159, and h = 90 becomes π/2.
            s /= 2.0f * Mathf.PI;
            s /= 100;
            mat.SetFloat("_DecalChroma", s);
            h /= 180.0f;
            h *= Mathf.PI;
            mat.SetFloat("_DecalHue"   , h);
            mat.SetFloat("_DecalValue" , v / 100);
            return mat;
        }

        public static HSV CreateFromPhotoShop(float _h, float _s, float _v)
        {
            HSV res = new HSV{h = _h, s = _s, v = _v};
            res.h   = ( res.h / 180.0f );
            res.h   = res.h * Mathf.PI;
            res.s   = res.s / ( 2 * Mathf.PI );
            res.s   = res.s / ( 100 );
            // Unlike in CreateHSVMaterial, the saturation is offset by 1 after scaling, so an
            // input of 0 is stored as 1.
            res.s   = res.s + 1.0f;
            res.v   = res.v / 100.0f;

            return res;
        }

        /// <summary>
        /// Reads h in degrees and s on the same scale as CreateHSVMaterial; the stored v is not
        /// used, and _value sets the brightness instead.
        /// </summary>
        public Color ComputeRGB(float _value = 0.8f)
        {

            // Compute h in radian
            float h = this.h;
            float s = this.s;
            h /= 180.0f;
            h *= Mathf.PI;
            // Compute s relative to matrix (0 -> 1)
            float S = s / ( 2 * Mathf.PI ) / 100;

            // Create a result Color, and init the components
            Color res = Color.black;
            // Saturation and hue form a chroma vector (aS, bS) that is added to the grey level
            // _value / √3. With s = 0, all three channels are 0.8 / √3 ≈ 0.46, and each channel is
            // clamped to 0..1.
            float aS   = S * Mathf.Cos( h );
            float bS   = S * Mathf.Sin( h );
            float lum   = _value;

            // Apply Hue2RGB matrix
            res.r = Mathf.Clamp01( lum / Mathf.Sqrt( 3 ) + 2 * aS / Mathf.Sqrt( 6 ) );
            res.g = Mathf.Clamp01( lum / Mathf.Sqrt( 3 ) - 1 * aS / Mathf.Sqrt( 6 ) + bS / Mathf.Sqrt(2) );
            res.b = Mathf.Clamp01( lum / Mathf.Sqrt( 3 ) - 1 * aS / Mathf.Sqrt( 6 ) - bS / Mathf.Sqrt(2) );

            return res;
        }

        public Material CreateHSVMaterial()
        {
            return CreateHSVMaterial( this.h, this.s, this.v );
        }


        public virtual HSV Deserialize( Dictionary<string, object> data ) 
        { 
            JsonRequest request = new JsonRequest( data ); 
            // A missing key keeps the current field value, because that value is passed to
            // OptionalFloatField as its fallback.
            h = request.OptionalFloatField("h", h);
            s = request.OptionalFloatField("s", s);
            v = request.OptionalFloatField("v", v);
            return this;
        }
        public virtual Dictionary<string, object> GetData()
        {
            Dictionary<string, object> data = new Dictionary<string, object>();
            data.Add("h", h);
            data.Add("s", s);
            data.Add("v", v);
            return data;
        }
        public virtual string Serialize() { return Json.Json.Serialize( GetData(), true ); }

        public override bool Equals(object obj)
        {
            // Only h and s are compared, so two instances that differ only in v are equal.
            if ( !(obj is HSV) )
                return false;

            HSV tester  = (HSV)obj;

            if ( h != tester.h )
                return false;

            if ( s != tester.s )
                return false;

            return true;
        }
        /// <summary>
        /// A constant hash keeps Equals and GetHashCode consistent whichever fields Equals
        /// compares.
        /// </summary>
        public override int GetHashCode() { return 0; }
    }
}
