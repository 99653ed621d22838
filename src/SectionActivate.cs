/*
 * Turns the whole section GameObject on and off in response to the section's activate and
 * deactivate events.
 */
using UnityEngine;

public class SectionActivate : MonoBehaviour
{
    #region Unity

    void Awake()
    {
        Section section = GetComponent<Section>();
        section.HandleActivate += OnActivate;
        section.HandleDeactivate += OnDeactivate;
    }
    #endregion

    #region Event
    void OnDeactivate()
    {
        gameObject.SetActive(false);
    }

    void OnActivate()
    {
        gameObject.SetActive(true);
    }
    #endregion
}
