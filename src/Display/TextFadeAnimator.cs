/*
 * Animates a floating label once and then removes it. Start builds a series whose first step is a
 * parallel group of three animations: it raises the object 30 units over 2 s, fades m_ShapeName's
 * material alpha from 1 to 0 over 2 s, and scales the object from 0 to 1 over 0.8 s. The series
 * then runs a delegate action that destroys the game object. The ActionManager is ticked from both
 * Update and FixedUpdate.
 */
using System;
using UnityEngine;
using Random = UnityEngine.Random;
using TalreLin.Geometry.Utilities;
using TalreLin.Geometry.Actions;

namespace TalreLin.Geometry.Display
{
    public class TextFadeAnimator : MonoBehaviour
    {
        public TextMesh m_ShapeName;

        private ActionManager mActManager;
        private Vector3 m_StartPos;

        void Start()
        {
            // The start position is captured in world space and used as the origin of the rise.
            m_StartPos = this.transform.position;
            mActManager = new ActionManager();
            mActManager.Start();

            // Animation for appear and return ...
            ActionParallel actAnim = new ActionParallel();
            Vector3        UpPoint = m_StartPos;
            UpPoint.y += 30;
            ActionInterpolateVec ActUp = new ActionInterpolateVec(InterpolationUtility.Equations.Linear, m_StartPos, UpPoint, 2.0f, null);
            ActUp.m_UpdateValue += () =>
            {
                Vector3 pos = ActUp.GetValue();
                // z is forced to -8 on every step rather than interpolated.
                pos.z = -8;
                this.transform.position = pos;
            };

            // Temporal fade out ..
            ActionInterpolate ActFade = new ActionInterpolate(InterpolationUtility.Equations.ExpoEaseIn, 1f, 0f, 2.0f, null);
            ActFade.updateValueCallback += () =>
            {
                // Needs m_ShapeName to be set and to have a Renderer; only alpha changes, and the
                // other channels are kept.
                Color col = m_ShapeName.GetComponent<Renderer>().material.color;
                col.a = ActFade.GetValue();
                this.m_ShapeName.GetComponent<Renderer>().material.color = col;
            };

            ActionInterpolate ActScale = new ActionInterpolate(InterpolationUtility.Equations.BackEaseOut, 0f, 1f, 0.8f, null);
            ActScale.updateValueCallback += () => 
            {
                this.transform.localScale = Vector3.one * ActScale.GetValue();
            };

            actAnim.AddAction(ActUp);
            actAnim.AddAction(ActFade);
            actAnim.AddAction(ActScale);

            // Callback
            ActionDelegate actCallback = new ActionDelegate();
            // Placed after the parallel group in the series, so the destroy comes once the
            // animation actions have run.
            actCallback.StartActionEvent += () =>
            {
                Destroy(this.gameObject);
            };

            ActionSerie actDispose = new ActionSerie();
            actDispose.AddAction(actAnim);
            actDispose.AddAction(actCallback);

            mActManager.Add(actDispose);
        }

        void Update()
        {
            mActManager.Update();
        }

        void FixedUpdate()
        {
            mActManager.FixedUpdate();
        }
    }
}
