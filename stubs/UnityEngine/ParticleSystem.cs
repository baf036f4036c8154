// Stand-in for UnityEngine's ParticleSystem: a particle buffer with its main and shape modules.
using System;

namespace UnityEngine
{
    public class ParticleSystem : Component
    {
        private Particle[] particles = new Particle[0];
        private int maxParticles = 1000;
        private Vector3 shapeScale = Vector3.one;

        // Modules are made on access and write through to their system.
        public MainModule main => new MainModule(this);
        public ShapeModule shape => new ShapeModule(this);

        public int particleCount => particles.Length;

        /// <summary>
        /// Nothing here simulates particles, so once emitted they never move, age or die, unlike
        /// Unity's system, which updates them every frame. Each new particle starts at the
        /// transform's position with size 1, and the shape scale is not applied.
        /// </summary>
        public void Emit(int count)
        {
            int old = particles.Length;
            Array.Resize(ref particles, Math.Max(old, Math.Min(old + count, maxParticles)));
            for (int i = old; i < particles.Length; i++)
                particles[i] = new Particle { position = transform.position, startSize = 1f };
        }

        public int GetParticles(Particle[] buffer)
        {
            int n = Math.Min(buffer.Length, particles.Length);
            Array.Copy(particles, buffer, n);
            return n;
        }

        public void SetParticles(Particle[] buffer, int size)
        {
            particles = new Particle[Math.Min(Math.Min(size, buffer.Length), maxParticles)];
            Array.Copy(buffer, particles, particles.Length);
        }

        public struct Particle
        {
            public Vector3 position;
            public float startSize;
        }

        public struct MainModule
        {
            private readonly ParticleSystem system;

            internal MainModule(ParticleSystem system)
            {
                this.system = system;
            }

            public int maxParticles
            {
                get { return system.maxParticles; }
                set { system.maxParticles = value; }
            }
        }

        public struct ShapeModule
        {
            private readonly ParticleSystem system;

            internal ShapeModule(ParticleSystem system)
            {
                this.system = system;
            }

            public Vector3 scale
            {
                get { return system.shapeScale; }
                set { system.shapeScale = value; }
            }
        }
    }
}
