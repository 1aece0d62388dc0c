/*
 * Every 0.025 seconds, stops each particle that has fallen to the height stored in its Custom1.x.
 * It flattens the particle to 60% height and drifts it left by 0.01 units per tick, about 0.4
 * units per second.
 */
using System.Collections.Generic;
using UnityEngine;

public class FoodParticlesToWater : MonoBehaviour 
{
    ParticleSystem system;
    int particleCount;
    /// <summary>
    /// Static buffer shared by all instances. GetParticles fills at most its 1000 slots, and the
    /// returned num bounds both the loop and SetParticles.
    /// </summary>
    static ParticleSystem.Particle[] particles = new ParticleSystem.Particle[1000];
    List<Vector4> customData = new List<Vector4>();

    void Start()
    {
        if (system == null)
        {
            system = GetComponent<ParticleSystem>();
        }

        InvokeRepeating("MoveParticles", 0, 0.025f);
        particleCount = system.particleCount;
    }

    void MoveParticles()
    {
        if (system.particleCount > 0)
        {
            int num = system.GetParticles(particles);
            system.GetCustomParticleData(customData, ParticleSystemCustomData.Custom1);
            for (int i = 0; i < num; i++)
            {
                ParticleSystem.Particle particle = particles[i];

                if (particle.position.y <= customData[i].x)
                {
                    particle.velocity = Vector3.zero;
                    particle.startSize3D = new Vector3(particle.GetCurrentSize(system), particle.GetCurrentSize(system) * 0.6f);
                    particle.position -= new Vector3(0.01f, 0f, 0f);
                }
                
                particles[i] = particle;
            }
            system.SetParticles(particles, num);
        }
    }
}
