/*
 * Cycles its renderer's main texture through LTexture, showing each entry for DeltaTime seconds
 * and looping.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Random = UnityEngine.Random;
using TalreLin.Geometry.Utilities;

namespace TalreLin.Geometry.Display
{
    public class RendererTextureAnimator : MonoBehaviour
    {
        public List<Texture2D> LTexture = new List<Texture2D>();
        public float DeltaTime = 1.0f;

        void Start()
        {
            // Doing nothing for now ..
        }

        void Update()
        {
            Texture2D anim = null;
            // Needs a non-empty list and a positive DeltaTime. With 4 textures and DeltaTime 0.5,
            // time 2.7 wraps to 0.7, which picks index 1.
            float t = Time.time % ( LTexture.Count * DeltaTime );

            // Find right texture
            anim = LTexture[(int)(t / DeltaTime)];

            // Use it (directly)
            GetComponent<Renderer>( ).material.mainTexture = anim;
        }
    }
}
