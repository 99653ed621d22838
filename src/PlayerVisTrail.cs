/*
 * Drives a fire trail and a rainbow trail behind the player from thrust and multiplier events.
 * Awake creates both as children offset by kDepth along world z, saves the fire trail's emission
 * rate and sets both rates to zero. Each trail is then switched on or off by setting its rate to
 * the saved value or to zero. While the player thrusts, the fire trail emits, except for
 * kMultiplierTrailTime seconds after each multiplier change, when the rainbow trail emits instead.
 */
using UnityEngine;
using System.Collections;

public class PlayerVisTrail : MonoBehaviour
{
    private const float kDepth = 4.0f;
    private const float kMultiplierTrailTime = 5;

    private ParticleSystem mFireParticleSystem;
    private ParticleSystem mRainbowParticleSystem;
    private bool mIsThrustOn;
    private bool mIsMultiplierOn;
    private float mEmissionRate;

    #region Unity

    void Awake()
    {
        GameObject trailGO = Instantiate(Resources.Load("Particles/FireTrail")) as GameObject;
        trailGO.transform.parent = transform;
        trailGO.transform.position = transform.position;
        trailGO.transform.Translate(0, 0, kDepth, Space.World);
        mFireParticleSystem = trailGO.GetComponent<ParticleSystem>();
        // This saved rate is used for the rainbow trail as well, so the rainbow prefab's own rate
        // is never used.
        mEmissionRate = mFireParticleSystem.emissionRate;
        mFireParticleSystem.emissionRate = 0;

        trailGO = Instantiate(Resources.Load("Particles/RainbowTrail")) as GameObject;
        trailGO.transform.parent = transform;
        trailGO.transform.position = transform.position;
        trailGO.transform.Translate(0, 0, kDepth, Space.World);
        mRainbowParticleSystem = trailGO.GetComponent<ParticleSystem>();
        mRainbowParticleSystem.emissionRate = 0;
    }
 
    void Start()
    {
        Player player = null;
        Game.sInstance.RequestPlayer(ref player);

        player.HandleThrustStart += OnThrustStart;
        player.HandleThrustStop += OnThrustStop;
        Game.sInstance.HandleMultiplierChanged += OnMultiplierChanged;

        World world = null;
        float depth = 0.0f;
        Game.sInstance.RequestWorld(ref world);
        world.RequestDepth(WorldDepth.Layer.kItem, ref depth);

        Vector3 pos = transform.position;
        pos.z = depth;
        // Start moves this object to the item layer depth, and the trails keep their kDepth offset
        // because they are its children.
        transform.position = pos;
    }
    #endregion

    #region Event

    void OnMultiplierChanged(int inInt)
    {
        mIsMultiplierOn = true;
        mFireParticleSystem.emissionRate = 0;

        if (mIsThrustOn)
        {
            mRainbowParticleSystem.emissionRate = mEmissionRate;
        }

        // Restarted on each change, thrusting or not, so the rainbow lasts its full time after the
        // latest change.
        StopAllCoroutines();
        StartCoroutine(UpdateMultiplierTrail());
    }

    void OnThrustStart()
    {
        mIsThrustOn = true;

        // A multiplier still inside its timed window selects the rainbow trail.
        if (mIsMultiplierOn)
        {
            mRainbowParticleSystem.emissionRate = mEmissionRate;
        }
        else
        {
            mFireParticleSystem.emissionRate = mEmissionRate;
        }
    }

    void OnThrustStop()
    {
        mIsThrustOn = false;
        mFireParticleSystem.emissionRate = 0;
        mRainbowParticleSystem.emissionRate = 0;
    }

    IEnumerator UpdateMultiplierTrail()
    {
        yield return new WaitForSeconds(kMultiplierTrailTime);
        // When the window ends, a thrust that is still going switches back to the fire trail.
        mIsMultiplierOn = false;
        mRainbowParticleSystem.emissionRate = 0;

        if (mIsThrustOn)
        {
            mFireParticleSystem.emissionRate = mEmissionRate;
        }

    }
    #endregion
}
