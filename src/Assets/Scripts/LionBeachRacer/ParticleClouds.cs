/*
 * Pauses or resumes every particle system in its list together.
 */
using System.Collections.Generic;
using UnityEngine;

namespace LionBeachRacer
{
    public class ParticleClouds : MonoBehaviour
    {
        public List<ParticleSystem> systems;

        public void PauseSystems()
        {
            systems.ForEach(s => s.Pause());
        }

        public void ResumeSystems()
        {
            systems.ForEach(s => s.Play());
        }
    }
}
