/*
 * Shows up to three coloured markers for the player's active power-ups. Awake records the Fire,
 * Water and Wind sprites' own colours and hides all three. Start and stop events add or remove a
 * name in mActiveNames, and UpdateColors then fills the slots in list order. Slot i takes the
 * colour of the i-th active power-up, and slots past the list's length are hidden.
 */
using UnityEngine;
using System.Collections.Generic;

public class PlayerVisPowerUpSprites : MonoBehaviour
{
    private tk2dSprite[] mSprites;
    private Color mFireColor;
    private Color mWaterColor;
    private Color mWindColor;
    private List<string> mActiveNames;

    #region Unity

    void Awake()
    {
        mActiveNames = new List<string>();
        mSprites = new tk2dSprite[3];

        mSprites[0] = transform.FindChild("Sprites/Fire").GetComponent<tk2dSprite>();
        mFireColor = mSprites[0].color;

        mSprites[1] = transform.FindChild("Sprites/Water").GetComponent<tk2dSprite>();
        mWaterColor = mSprites[1].color;

        mSprites[2] = transform.FindChild("Sprites/Wind").GetComponent<tk2dSprite>();
        mWindColor = mSprites[2].color;

        for (int i = 0; i < mSprites.Length; ++i)
        {
            mSprites[i].gameObject.SetActive(false);
        }
    }

    void Start()
    {
        Player player = null;
        Game.sInstance.RequestPlayer(ref player);

        player.HandlePowerUpStart += OnPowerUpStart;
        player.HandlePowerUpStop += OnPowerUpStop;
    }

    void OnPowerUpStart(string inString)
    {
        // Ignoring a name that is already listed keeps a repeated start from taking a second slot.
        if (mActiveNames.Contains(inString))
        {
            return;
        }

        mActiveNames.Add(inString);

        UpdateColors();
    }

    void OnPowerUpStop(string inString)
    {
        mActiveNames.Remove(inString);

        UpdateColors();
    }

    private void UpdateColors()
    {
        // Example: with Water then Fire active, slot 0 shows Water's colour and slot 1 Fire's;
        // stopping Water shifts Fire to slot 0 and hides slot 1.
        for (int i = 0; i < mSprites.Length; ++i)
        {
            if (i < mActiveNames.Count)
            {
                mSprites[i].gameObject.SetActive(true);

                // A name other than these three shows its slot with whatever colour the slot last
                // had.
                switch (mActiveNames[i])
                {
                    case "Fire":
                        mSprites[i].color = mFireColor;
                        break;
                    case "Water":
                        mSprites[i].color = mWaterColor;
                        break;
                    case "Wind":
                        mSprites[i].color = mWindColor;
                        break;
                }
            }
            else
            {
                mSprites[i].gameObject.SetActive(false);
            }
        }
    }
    #endregion
}
