using UnityEngine;

namespace TalreLin.Geometry.Skins.Fx
{
/// <summary>
/// Sits on an element's mesh object and points back to its skin.
/// </summary>
public class SkinMeshEltBaseBehaviour : MonoBehaviour
{
	public SkinLineBase m_SkinLB;
}
}
