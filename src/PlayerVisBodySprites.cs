/*
 * Swaps the player's FuelOn and FuelOff body sprites on the player's fuel events. On fuel off it
 * also starts a coroutine that runs every quarter second while the FuelOff sprite is active in the
 * hierarchy. That coroutine tilts the sprite to the ground's up vector when the player is on the
 * ground, or back to world up when not.
 */
using UnityEngine;
using System.Collections;

public class PlayerVisBodySprites : MonoBehaviour
{
    private GameObject mBodyOnSprite;
    private GameObject mBodyOffSprite;
    private Player mPlayer;

    #region Unity
    void Awake()
    {
        mBodyOnSprite = transform.FindChild("Sprites/FuelOn").gameObject;
        mBodyOffSprite = transform.FindChild("Sprites/FuelOff").gameObject;
    }

    void Start()
    {
        Game.sInstance.RequestPlayer(ref mPlayer);

        mPlayer.HandleFuelOn += OnFuelOn;
        mPlayer.HandleFuelOff += OnFuelOff;
    }

    void OnFuelOff()
    {
        mBodyOnSprite.SetActive(false);
        mBodyOffSprite.SetActive(true);

        StartCoroutine(UpdateOffUp());
    }

    void OnFuelOn()
    {
        mBodyOnSprite.SetActive(true);
        mBodyOffSprite.SetActive(false);
    }

    IEnumerator UpdateOffUp()
    {
        bool isOnGround = false;
        Vector3 up = Vector3.up;

        while (mBodyOffSprite.gameObject.activeInHierarchy)
        {
            // Resetting the flag on each pass makes a request that no handler answers read as
            // airborne.
            isOnGround = false;
            mPlayer.RequestIsOnGround(ref isOnGround);

            if (isOnGround)
            {
                mPlayer.RequestGroundUp(ref up);
                mBodyOffSprite.transform.up = up;
            }
            else
            {
                mBodyOffSprite.transform.up = Vector3.up;
            }

            yield return new WaitForSeconds(0.25f);
        }
    }

    #endregion
}
