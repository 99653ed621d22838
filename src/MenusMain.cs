using UnityEngine;

public class MenusMain : MonoBehaviour {

	void Awake () {
		// Subscribing here, before Start hides the object, lets the parent Menus reactivate this
		// panel later.
		this.transform.parent.GetComponent<Menus> ().HandleShowMain += OnShowMain;
		//Initializes all sub buttons
		this.transform.FindChild("PlayButton").GetComponent<NoButton>().HandleButtonTriggered += OnPlayButton;

	}
	void Start()
	{
		this.gameObject.SetActive (false);
	}

	void OnPlayButton()
	{
		// Notifies the parent Menus that the main menu is done, then hides this panel.
		this.transform.parent.GetComponent<Menus> ().FireFinishedMain ();
		this.gameObject.SetActive (false);
	}
	void OnShowMain()
	{
		this.gameObject.SetActive (true);
	}
}
