using System;
using UnityEngine;

// The coins and jewels that fly to the counters when the player earns them. Two instances in the
// scene, told apart by their object's name: "coinParticles" and "jewelParticles", the names of the
// fields that reference them (FishCollectorButton, HomeAquariumButton). Target is the counter they
// fly to; the callers point it at the counters of the main menu or of the aquarium.
public class CoinParticle : MonoBehaviour
{
    public static Vector3 particlePosition;

    public Transform Target;

    private static CoinParticle coins;
    private static CoinParticle jewels;

    // Units a particle flies per second on its way to Target.
    const float flySpeed = 12f;
    private static ParticleSystem.Particle[] flying = new ParticleSystem.Particle[1000];

    private void Awake()
    {
        if (IsJewels(name))
        {
            jewels = this;
        }
        else if (IsCoins(name))
        {
            coins = this;
        }
        else
        {
            Debug.Log("CoinParticle on \"" + name + "\": the name says neither coins nor jewels");
        }
    }

    private void OnDestroy()
    {
        if (coins == this)
        {
            coins = null;
        }
        if (jewels == this)
        {
            jewels = null;
        }
    }

    // The particles fly from where they were emitted to Target, and go out when they reach it.
    private void LateUpdate()
    {
        if (Target == null)
        {
            return;
        }
        ParticleSystem system = GetComponent<ParticleSystem>();
        int count = system.GetParticles(flying);
        if (count == 0)
        {
            return;
        }
        int kept = 0;
        for (int i = 0; i < count; i++)
        {
            ParticleSystem.Particle particle = flying[i];
            particle.position = Vector3.MoveTowards(particle.position, Target.position, flySpeed * Time.deltaTime);
            if (particle.position != Target.position)
            {
                flying[kept] = particle;
                kept++;
            }
        }
        system.SetParticles(flying, kept);
    }

    // type 0: jewels, 1: coins, 2: both. amount is the number of particles of each kind, emitted at
    // particlePosition; the currency itself is credited by the caller.
    public static void CallNonStaticEmission(int amount, int type)
    {
        if (type == 0 || type == 2)
        {
            Emission(jewels != null ? jewels : Find("jewelParticles"), amount);
        }
        if (type == 1 || type == 2)
        {
            Emission(coins != null ? coins : Find("coinParticles"), amount);
        }
    }

    private static void Emission(CoinParticle instance, int amount)
    {
        if (instance == null)
        {
            Debug.Log("CoinParticle: no particle system to emit " + amount + " particles");
            return;
        }
        instance.transform.position = particlePosition;
        instance.GetComponent<ParticleSystem>().Emit(amount);
    }

    // No instance has registered yet: the one on the scene object of that name, if there is one.
    private static CoinParticle Find(string objectName)
    {
        GameObject particles = GameObject.Find(objectName);
        if (particles == null)
        {
            return null;
        }
        return particles.GetComponent<CoinParticle>();
    }

    private static bool IsJewels(string objectName)
    {
        return objectName.IndexOf("jewel", StringComparison.OrdinalIgnoreCase) >= 0;
    }

    private static bool IsCoins(string objectName)
    {
        return objectName.IndexOf("coin", StringComparison.OrdinalIgnoreCase) >= 0;
    }
}
