/*
 * Drives a pool of up to 5000 particles by hand instead of letting the ParticleSystem simulate
 * them. OnAwake emits the whole pool once and keeps a copy of the system's particles. EmitParticle
 * then fills pool slots in ring order and returns the slot index, so a caller can retarget that
 * particle later. Each Update moves every live slot along a curve from its start, through a
 * distortion point, to its target. It packs the live slots into the front of the copy and hands
 * the system only that many to draw.
 */
using UnityEngine;
using Jalsaro;

[UnitySingleton(UnitySingletonAttribute.Type.ExistsInScene)]
public class ParticleController : UnitySingleton<ParticleController>
{
    // INTERNAL VAR
    private ParticleSystem particleSystem;
    /// <summary>
    /// Next pool slot to fill; after the last slot it wraps to 0 and overwrites the oldest
    /// particle.
    /// </summary>
    private int particleIdx;
    /// <summary>
    /// Buffer handed to SetParticles; only its first idx entries are drawn each frame.
    /// </summary>
    private ParticleSystem.Particle[] systemParticles;
    private Particle[] particles;

    // CONSTANT VAR
    private int maxNumberOfParticles = 5000;


    protected override void OnAwake()
    {
        particleSystem = GetComponent<ParticleSystem>();
        var main = particleSystem.main;
        main.maxParticles = maxNumberOfParticles;

        // Emitting the full pool once creates the particle structs that Update later repositions.
        particleSystem.Emit(maxNumberOfParticles);

        systemParticles = new ParticleSystem.Particle[particleSystem.particleCount];
        particleSystem.GetParticles(systemParticles);

        particles = new Particle[particleSystem.particleCount];
        for (int i = 0; i < particles.Length; i++)
            particles[i].lifeTime = -1f;
    }

    public int EmitParticle(Vector2 pos, float lifeTime, Vector2 target, Vector2 distortionPos, float size)
    {
        int particleIdx = this.particleIdx;

        particles[particleIdx].pos = pos;
        particles[particleIdx].lifeTime = lifeTime;
        particles[particleIdx].target = target;
        particles[particleIdx].distortionPos = distortionPos;
        particles[particleIdx].timer = 0f;
        particles[particleIdx].size = size;

        // compute initial distance to target
        var vec = target - pos;
        float initDist = vec.magnitude;
        particles[particleIdx].initDistance = initDist;

        // incremet index
        this.particleIdx = (this.particleIdx + 1) % maxNumberOfParticles; 

        // Slot index for UpdateParticleTarget; it stays valid until the ring wraps and the slot is
        // reused.
        return particleIdx;
    }

    public void UpdateParticleTarget(int particleIdx, Vector2 targetPos)
    {
        particles[particleIdx].target = targetPos;
    }

    private void Update()
    {
        int idx = 0; // count the used particles for the particle system
        // for each particle
        for (int i = 0; i < maxNumberOfParticles; i++)
        {            
            // update particles
            if (particles[i].timer < particles[i].lifeTime)
            {
                // t runs from 0 to 1 over the particle's life.
                float t = particles[i].timer / particles[i].lifeTime;

                var particlepos = Vector2.Lerp(particles[i].pos, particles[i].distortionPos, t);
                // Nested lerp gives a curved path: at t = 0.5 the position is 0.25·pos +
                // 0.25·distortionPos + 0.5·target.
                var newPos = Vector2.Lerp(
                    particlepos,
                    particles[i].target,
                    t
                );

                // Live particles are packed into the front of the buffer, so an idle slot leaves
                // no gap.
                systemParticles[idx].position = new Vector3(newPos.x, newPos.y, -2f);
                // Size shrinks linearly with age, for example to 0.75 of size at t = 0.25.
                float startSize = particles[i].size * (1f - t);
                systemParticles[idx].startSize = Mathf.Min(startSize, particles[i].size);
                particles[i].timer += Time.deltaTime;
                idx++;
            }
        }

        particleSystem.SetParticles(systemParticles, idx);
    }

    private void OnDrawGizmos()
    {
        Gizmos.color = Color.white;
        Gizmos.DrawCube(transform.position, Vector3.one * 0.3f);
    }

    private struct Particle
    {
        public Vector2 pos;
        public Vector2 target;
        public Vector2 distortionPos;
        public float lifeTime;
        public float timer;
        public float initDistance;
        public float size;
    }
}
