/*
 * Destroys its game object once the attached particle system has had emission disabled for more
 * than two seconds.
 */
using System;
using UnityEngine;
using Random = UnityEngine.Random;
using TalreLin.Geometry.Utilities;

namespace TalreLin.Geometry.Display
{
    public class ParticleSelfDestruction : MonoBehaviour
    {
        private float m_TimeStart = -1.0f;
        private readonly float m_durationAfterEmissionStop = 2.0f;

        void Start()
        {

        }

        void Update()
        {
            // -1 marks that no stop time has been recorded yet; the first frame with emission off
            // records the time and returns.
            if ( !this.gameObject.GetComponent<ParticleSystem>( ).enableEmission && m_TimeStart == -1.0f )
            {
                m_TimeStart = Time.time;
                return;
            }

            if ( !this.gameObject.GetComponent<ParticleSystem>( ).enableEmission && Time.time - m_TimeStart > m_durationAfterEmissionStop )
                Destroy( gameObject );
        }
    }
}
