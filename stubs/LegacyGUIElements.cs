// Stand-in for Unity's removed GUIElement/GUITexture (Unity can't run here): hit-testable screen rectangles.
using UnityEngine;

namespace LegacyGUIElements;

public class GUIElementReplacement : MonoBehaviour
{
    public Rect pixelInset;

    public bool HitTest(Vector3 screenPos) => pixelInset.Contains(screenPos);
}

public class GUITextureReplacement : GUIElementReplacement
{
}
