/*
 * Gives the player a timed upward push after a wind power-up. The component stays disabled until a
 * pickup, and while enabled FixedUpdate adds mForce only when the rigidbody is falling. Each
 * pickup adds mTime to mGoalTime. Only a pickup that finds mT at zero starts UpdateTime, which
 * counts mT up each frame. When mT reaches the goal, UpdateTime fires the stop, zeroes both times
 * and disables the component again.
 */
using UnityEngine;
using System.Collections;

public class PlayerPowerUpWind : MonoBehaviour
{
    public float mTime = 15.0f;
    public Vector3 mForce = new Vector3(0, 20, 0);

    private bool mIsRunning;
    private float mGoalTime;
    private float mT;
    private Player mPlayer;
    private Rigidbody mRigidbody;

    #region Unity

    void Awake()
    {
        mRigidbody = rigidbody;
    }

    void Start()
    {
        Game.sInstance.HandleGameStart += OnGameStart;
        enabled = false;
    }

    void FixedUpdate()
    {
        if (mRigidbody.velocity.y < 0)
        {
            mRigidbody.AddForce(mForce, ForceMode.Force);
        }
    }
    #endregion

    #region Event

    void OnFuelOff()
    {
        if (mIsRunning)
        {
            // Setting mT to the goal ends the timer loop at its next check.
            mT = mGoalTime;
        }
    }

    void OnGameStart()
    {
        mPlayer = GetComponent<Player>();
        mPlayer.HandleItemEnter += OnItemEnter;
        mPlayer.HandleFuelOff += OnFuelOff;
    }

    void OnItemEnter(Item inItem)
    {
        ItemPowerUp.Type powerup = ItemPowerUp.Type.kNone;
        inItem.RequestPowerUpType(ref powerup);

        if (powerup != ItemPowerUp.Type.kWind)
        {
            return;
        }

        mPlayer.FireFireParticles();

        enabled = true;
        // Times stack: with the default 15 s, pickups at 0 s and 5 s give a goal of 30 s, so the
        // push ends 30 s after the first one.
        mGoalTime += mTime;

        if (mT == 0)
        {
            StartCoroutine(UpdateTime());
            mPlayer.FirePowerUpStart("Wind");
            NoSoundManager.sInstance.Play("PowerUpA");
        }
    }

    #endregion

    IEnumerator UpdateTime()
    {
        mIsRunning = true;
        while (mT < mGoalTime)
        {
            mT += Time.deltaTime;
            yield return null;
        }

        mIsRunning = false;
        mPlayer.FirePowerUpStop("Wind");
        mT = 0;
        mGoalTime = 0;
        enabled = false;
    }
}
