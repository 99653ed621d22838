/*
 * Gives the player a limited number of water bounces after a water power-up is picked up. Picking
 * one up sets the count to mStartCount and fires the power-up start. While the count is above
 * zero, touching an item named WaterVolume or dropping below the ocean surface places the player
 * on top of that water and calls Bounce. Bounce fires the player's bounce and decrements the
 * count, firing the power-up stop when it reaches zero. Fuel going off zeroes the count and fires
 * the stop at once.
 */
using UnityEngine;

public class PlayerPowerUpWater : MonoBehaviour
{
    public int mStartCount = 3;

    private float mRadius;
    private int mCount;
    private Player mPlayer;
    private Transform mTransform;

    #region Unity

    void Awake()
    {
        mTransform = transform;
        mRadius = GetComponent<SphereCollider>().radius;
        mPlayer = GetComponent<Player>();
        mPlayer.HandleFuelOff += OnFuelOff;
    }

    void OnFuelOff()
    {
        mCount = 0;
        mPlayer.FirePowerUpStop("Water");
    }

    void Start()
    {
        Game.sInstance.HandleGameStart += OnGameStart;
    }

    void Bounce()
    {
        mPlayer.FireBounce();

        mCount--;

        if (mCount == 0)
        {
            mPlayer.FirePowerUpStop("Water");
        }
    }

    #endregion

    #region Event

    void OnGameStart()
    {
        mPlayer.HandleItemEnter += OnItemEnter;
        mPlayer.HandlePositionChanged += OnPositionChanged;
    }

    void OnItemEnter(Item inItem)
    {
        ItemPowerUp.Type powerupType = ItemPowerUp.Type.kNone;

        inItem.RequestPowerUpType(ref powerupType);

        if (powerupType == ItemPowerUp.Type.kWater)
        {
            // A new pickup resets the count instead of adding to it, so one taken with 1 bounce
            // left gives 3.
            mCount = mStartCount;

            GetComponent<Player>().FireFireParticles();
            mPlayer.FirePowerUpStart("Water");

            NoSoundManager.sInstance.Play("PowerUpC");
        }
        else if (mCount > 0 && inItem.name == "WaterVolume")
        {
            Vector3 scale = Vector3.zero;
            Vector3 pos = mTransform.position;

            inItem.RequestVolume(ref scale);
            // The new height is the volume's top plus the radius: an item at y 10 with scale.y 4
            // and radius 0.5 gives 12.5. If no handler answers, scale stays zero and the top is
            // taken as the item's y.
            pos.y = inItem.transform.position.y + scale.y * 0.5f + mRadius;
            mTransform.position = pos;

            Bounce();
        }
    }

    void OnPositionChanged(Vector3 inVector3)
    {
        const float lakeOceanY = Ocean.kSurface;

        // If anything else needs to bounce, this check will need to be fancier.
        if (mCount > 0 && inVector3.y - mRadius < lakeOceanY)
        {
            Vector3 pos = mTransform.position;

            // With radius 0.5 and the surface at 0, a position of y 0.3 has its bottom at -0.2, so
            // the player is lifted to y 0.5.
            pos.y = lakeOceanY + mRadius;
            mTransform.position = pos;
            Bounce();
        }
    }

    #endregion
}
