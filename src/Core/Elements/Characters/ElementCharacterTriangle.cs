/*
 * Builds the character for a general triangle shape. It loads body, eye and pupil textures from
 * the triangle folder, registers sleep, idle, interact, jump-to-position and jump-win states, and
 * starts asleep.
 */
using TalreLin.Geometry.Core.Elements.Characters.Behaviour;
using TalreLin.Geometry.Core.Elements.Shapes;
using UnityEngine;

namespace TalreLin.Geometry.Core.Elements.Characters
{
    public class ElementCharacterTriangle : ElementCharacterBase
    {
        public ElementCharacterTriangle( ElementShapeTriBase elementTri ) : base( elementTri )
        {
            m_EyeWidth = 8.0f;
            m_AssetPath = "Skin/ShapesHead/inZeGame/TriangleBase/";
            // The three textures come from the same folder, differing only by file name.
            m_TexBody = Resources.Load<Texture2D>(m_AssetPath + "Body");
            m_TexEye = Resources.Load<Texture2D>(m_AssetPath + "Eye");
            m_TexPupil = Resources.Load<Texture2D>(m_AssetPath + "Pupil");
            
            m_Behavior.AddState( CharacterBehaviour.StateName.Sleeping,     new CharacterBehaviourStateSleep()      );
            m_Behavior.AddState( CharacterBehaviour.StateName.Idle,         new CharacterBehaviourStateIdle()       );
            m_Behavior.AddState( CharacterBehaviour.StateName.Interact,     new CharacterBehaviourStateInteract()   );
            m_Behavior.AddState( CharacterBehaviour.StateName.JumpToPos,    new CharacterBehaviourStateJumpToPos()  );
            m_Behavior.AddState( CharacterBehaviour.StateName.JumpWin,    	new CharacterBehaviourStateJumpWin()  );
            // This is called once every state has been added, so Sleeping can be entered.
            m_Behavior.GoToState( CharacterBehaviour.StateName.Sleeping );
        }
    }
}
