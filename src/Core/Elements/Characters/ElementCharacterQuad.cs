/*
 * Builds the character for a general quadrilateral. It loads body, eye and pupil textures from its
 * Resources folder, registers sleep, idle, interact, jump-to-position and jump-win states, and
 * starts asleep.
 */
using TalreLin.Geometry.Core.Elements.Characters.Behaviour;
using TalreLin.Geometry.Core.Elements.Shapes;
using UnityEngine;

namespace TalreLin.Geometry.Core.Elements.Characters
{
    public class ElementCharacterQuad : ElementCharacterBase
    {
        public ElementCharacterQuad( ElementShapeQuadBase elementQuad ) : base( elementQuad )
        {
            m_EyeWidth = 8.0f;
            m_AssetPath = "Skin/ShapesHead/inZeGame/Quadrilatere/";
            // Each texture is looked up by folder path plus file name under a Resources folder.
            m_TexBody = Resources.Load<Texture2D>(m_AssetPath + "Body");
            m_TexEye = Resources.Load<Texture2D>(m_AssetPath + "Eye");
            m_TexPupil = Resources.Load<Texture2D>(m_AssetPath + "Pupil");
            m_Behavior.AddState( CharacterBehaviour.StateName.Sleeping,     new CharacterBehaviourStateSleep()      );
            m_Behavior.AddState( CharacterBehaviour.StateName.Idle,         new CharacterBehaviourStateIdle()       );
            m_Behavior.AddState( CharacterBehaviour.StateName.Interact,     new CharacterBehaviourStateInteract()   );
            m_Behavior.AddState( CharacterBehaviour.StateName.JumpToPos,    new CharacterBehaviourStateJumpToPos()  );
            m_Behavior.AddState( CharacterBehaviour.StateName.JumpWin,    	new CharacterBehaviourStateJumpWin()  );

            // This runs last so the state it switches to is already registered.
            m_Behavior.GoToState( CharacterBehaviour.StateName.Sleeping );
        }
    }
}
