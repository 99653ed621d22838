/*
 * Waits half a second, then acts by mode: in the loading scene it cleans up and loads Game,
 * otherwise it reports that loading finished and hides itself.
 */
using UnityEngine;
using System.Collections;

public class MenusLoading : MonoBehaviour {

	public bool mIsLoadingScene = false;

	IEnumerator Start () {
		if (mIsLoadingScene) {
			yield return new WaitForSeconds(0.5f);
			NoUtil.Cleanup();
			Application.LoadLevel("Game");
		}
		else {
			yield return new WaitForSeconds(0.5f);
			transform.parent.GetComponent<Menus>().FireFinishedLoading();
			gameObject.SetActive(false);
		}
	}
}
