/*
 * Instantiates every section prefab under Sections as many times as it asks for and deactivates
 * each copy. Each copy is announced to World as loaded, then the world as a whole is announced as
 * loaded. The first yield waits one frame, so subscribers set up in other components' Start
 * methods are in place before any event fires.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class WorldLoader : MonoBehaviour
{
    public bool mIsLocatorsOn;

    IEnumerator Start()
    {
        yield return null;

        int count = 1;

        Object[] prefabs = Resources.LoadAll("Sections");
        World world = GetComponent<World>();

        for (int index = 0; index < prefabs.Length; index++ )
        {
            GameObject go = Instantiate(prefabs[index]) as GameObject;
            go.name = prefabs[index].name;

            if (!mIsLocatorsOn)
                TurnOffLocators(go);

            go.SetActive(false);

            Section section = go.GetComponent<Section>();
            // Example: an instance count of 3 gives this copy plus two from the loop; a count of 1
            // or less gives only this one.
            section.RequestInstanceCount(ref count);

            world.FireSectionLoaded(section);

            for (int i = 1; i < count; ++i)
            {
                go = Instantiate(prefabs[index]) as GameObject;
                go.name = prefabs[index].name;

                if (!mIsLocatorsOn)
                    TurnOffLocators(go);

                go.SetActive(false);

                section = go.GetComponent<Section>();
                world.FireSectionLoaded(section);
            }
        }

        world.FireWorldLoaded();
    }

    void TurnOffLocators(GameObject inGameObject)
    {
        // Hides the Locators child under NoTileMap when present; prefabs without it are left
        // alone.
        Transform locators = inGameObject.transform.FindChild("NoTileMap/Locators");

        if (locators != null)
            locators.gameObject.SetActive(false);
    }
}
