/*
 * Builds the character that sits on a parallelogram shape. The constructor loads the body, eye and
 * pupil textures from one Resources folder and logs a warning for each one that fails to load. It
 * then registers five behaviour states and starts in Sleeping.
 */
using TalreLin.Geometry.Core.Elements.Characters.Behaviour;
using TalreLin.Geometry.Core.Elements.Shapes;
using UnityEngine;

namespace TalreLin.Geometry.Core.Elements.Characters
{
    public class ElementCharacterParall : ElementCharacterBase
    {
        public ElementCharacterParall( ElementShapeQuadBase elementParall ) : base( elementParall )
        {
            m_EyeWidth = 8.0f;
            m_AssetPath = "Skin/ShapesHead/inZeGame/Parallelogram/";
            // Resources.Load takes a path under a Resources folder without an extension, and
            // returns null when nothing matches; the checks below report that case.
            m_TexBody = Resources.Load<Texture2D>(m_AssetPath + "Body");
            m_TexEye = Resources.Load<Texture2D>(m_AssetPath + "Eye");
            m_TexPupil = Resources.Load<Texture2D>(m_AssetPath + "Pupil");
            if( m_TexBody == null ) Debug.LogWarning("couldn't load body texture at " + m_AssetPath + "Body" );
            if( m_TexEye == null ) Debug.LogWarning("couldn't load eye texture at " + m_AssetPath + "Eye" );
            if( m_TexPupil == null ) Debug.LogWarning("couldn't load pupil texture at " + m_AssetPath + "Pupil" );            
            m_Behavior.AddState( CharacterBehaviour.StateName.Sleeping,     new CharacterBehaviourStateSleep()      );
            m_Behavior.AddState( CharacterBehaviour.StateName.Idle,         new CharacterBehaviourStateIdle()       );
            m_Behavior.AddState( CharacterBehaviour.StateName.Interact,     new CharacterBehaviourStateInteract()   );
            m_Behavior.AddState( CharacterBehaviour.StateName.JumpToPos,    new CharacterBehaviourStateJumpToPos()  );
            m_Behavior.AddState( CharacterBehaviour.StateName.JumpWin,    	new CharacterBehaviourStateJumpWin()  );
            // This comes after the states are registered, so Sleeping already exists when it
            // becomes the starting state.
            m_Behavior.GoToState( CharacterBehaviour.StateName.Sleeping );
        }
    }
}
