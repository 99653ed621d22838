/*
 * Plays one shared water splash at the player whenever the player enters or leaves water. The same
 * particle system is moved and replayed for both events, so each event restarts it at the new
 * spot.
 */
using UnityEngine;

public class PlayerVisWaterParticles : MonoBehaviour
{
    private ParticleSystem mWaterExplosion;

    #region Unity
    void Awake()
    {
        GameObject waterGO = Instantiate(Resources.Load("Particles/WaterExplosion")) as GameObject;
        mWaterExplosion = waterGO.GetComponent<ParticleSystem>();
    }
 
    void Start()
    {
        Player player = null;
        Game.sInstance.RequestPlayer(ref player);

        player.HandleWaterEnter += OnWaterEnter;
        player.HandleWaterExit += OnWaterExit;
    }
    #endregion

    #region Event

    void OnWaterEnter()
    {
        Vector3 position = transform.position;
        // adjust for water volume
        position.y -= 1.0f;
        // to keep order in layer trail behind
        position.z += 1;
        mWaterExplosion.transform.position = position;
        // Both handlers place the system one unit below the player and one unit further along z,
        // then advance it by a hundredth of a second before calling Play.
        mWaterExplosion.Simulate(0.01f);
        mWaterExplosion.Play();
    }

    void OnWaterExit()
    {
        Vector3 position = transform.position;
        // adjust for water volume
        position.y -= 1.0f;
        // to keep order in layer trail behind
        position.z += 1;
        mWaterExplosion.transform.position = position;
        mWaterExplosion.Simulate(0.01f);
        mWaterExplosion.Play();
    }
    #endregion
}
