/*
 * Keeps a lazily created singleton holding three animated material lines and advances their atlas
 * animation when UpdateMat is called. Each MatLine wraps one material, and UpdateMat skips any
 * line that is still null.
 */
using UnityEngine;

namespace TalreLin.Geometry.Display
{
    public class MaterialManager
    {
        private static MaterialManager instance;

        public MatLine m_MatStarter;
        public MatLine m_Constructed;
        public MatLine m_Contextible;

        public bool m_IsInit;


        public static MaterialManager Instance { get { return instance ?? (instance = new MaterialManager()); } }

        private MaterialManager()
        {

        }

        public void UpdateMat()
        {
            m_MatStarter?.Update();
            m_Constructed?.Update();
            m_Contextible?.Update();
        }

        public class MatLine
        {
            private const float percentVisible = 100f;
            private const float invertThreshold = -1f;

            private float atlasLineOffset = 0f;

            public readonly Material material;
            public int nbAtlasLine = 56;
            public float atlasSpeed = 30f;

            public float patchLength = invertThreshold; //-1 pour ne pas prendre.

            public MatLine(Material material)
            {
                this.material = material;
                // The constructor sets these two shader values once; Update only changes the atlas
                // parameters.
                this.material.SetFloat("_PourcentHidden", percentVisible);
                this.material.SetFloat("_InvertThreshold", invertThreshold);
            }

            public void Update()
            {
                // The atlas row ping-pongs between 0 and nbAtlasLine - 1 at atlasSpeed rows per
                // second, rounded to the nearest row. With 56 rows and speed 30, t = 1 gives row
                // 30, and t = 2 gives 60, which folds back to 50. A single row skips PingPong and
                // stays at 0.
                atlasLineOffset = nbAtlasLine == 1 ? 0 : Mathf.FloorToInt(0.5f + Mathf.PingPong(Time.time * atlasSpeed, nbAtlasLine - 1));
                material.SetFloat("_UVDivider", nbAtlasLine);
                material.SetFloat("_UVOffset", atlasLineOffset);
            }

            public void SetColor(Color _col)
            {
                material.SetColor( "_Color", _col );
                material.SetColor( "_EmisColor", _col );
            }
        }
    }
}
