using UnityEngine;

// The coins and jewels that fly to the counters when the player earns them: two instances in the scene,
// "coinParticles" and "jewelParticles", each flying to its counter, Target.
public class CoinParticle : MonoBehaviour
{
    public static Vector3 particlePosition;

    public Transform Target;

    private static CoinParticle coins;
    private static CoinParticle jewels;

    private void Awake()
    {
        if (name.Contains("jewel"))
        {
            jewels = this;
        }
        else
        {
            coins = this;
        }
    }

    // type 0: jewels, 1: coins, 2: both; amount is the number of particles, the currency is credited by the caller.
    public static void CallNonStaticEmission(int amount, int type)
    {
        if (type != 1 && jewels != null)
        {
            jewels.Emission(amount);
        }
        if (type != 0 && coins != null)
        {
            coins.Emission(amount);
        }
    }

    private void Emission(int amount)
    {
        transform.position = particlePosition;
        GetComponent<ParticleSystem>().Emit(amount);
    }
}
