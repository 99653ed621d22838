using UnityEngine;

/// <summary>
/// Keeps small pools of lava and rock explosion particles and plays a free one each time fire or
/// rock particles are fired.
/// </summary>
public class PlayerVisImpactParticles : MonoBehaviour
{
    private const float kDepth = -1.0f;
    /// <summary>
    /// Pool size; when all instances are still playing, further impacts show nothing.
    /// </summary>
    private const int kCount = 2;

    private bool mIsFuelOn;
    private ParticleSystem[] mLavaParticleSystems;
    private ParticleSystem[] mRockParticleSystems;
    /// <summary>
    /// Fuel state and rock readiness are tracked but never read.
    /// </summary>
    bool mIsRockReady = true;

    #region Unity

    void Awake()
    {
        Object lava = Resources.Load("Particles/LavaExplosion");
        mLavaParticleSystems = new ParticleSystem[kCount];

        for (int i = 0; i < kCount; i++)
        {
            GameObject lavaGO = Instantiate(lava) as GameObject;
            mLavaParticleSystems[i] = lavaGO.GetComponent<ParticleSystem>();
        }

        Object rock = Resources.Load("Particles/RockExplosion");
        mRockParticleSystems = new ParticleSystem[kCount];

        for (int i = 0; i < kCount; i++)
        {
            GameObject rockGO = Instantiate(rock) as GameObject;
            mRockParticleSystems[i] = rockGO.GetComponent<ParticleSystem>();
        }
    }

    void Start()
    {
        Player player = null;
        Game.sInstance.RequestPlayer(ref player);

        // Fire particles use the lava pool and rock particles use the rock pool.
        player.HandleFireParticles += OnFireParticles;
        player.HandleRockParticles += OnRockParticles;
        player.HandleFuelOn += OnFuelOn;
        player.HandleFuelOff += OnFuelOff;
    }

    void OnFuelOff()
    {
        mIsFuelOn = false;
    }

    void OnFuelOn()
    {
        mIsFuelOn = true;
    }

    void OnRockParticles()
    {
        for (int i = 0; i < mRockParticleSystems.Length; ++i)
        {
            // Only a stopped system is reused, so an effect already playing is never cut short.
            if (mRockParticleSystems[i].isStopped)
            {
                Vector3 localpos = transform.position;
                // Fixed depth keeps the effect drawn in front whatever the player's z.
                localpos.z = kDepth;
                mRockParticleSystems[i].transform.position = localpos;

                mRockParticleSystems[i].Play();
                break;
            }
        }            
    }

    void OnFireParticles()
    {
        for (int i = 0; i < mLavaParticleSystems.Length; ++i)
        {
            if (mLavaParticleSystems[i].isStopped)
            {
                Vector3 localpos = transform.position;
                localpos.z = kDepth;
                mLavaParticleSystems[i].transform.position = localpos;

                mLavaParticleSystems[i].Play();
                break;
            }
        }
    }

    #endregion
}
