/*
 * Central event hub for the menu screens. Sibling menu scripts subscribe to its events, and any
 * script holding this component calls a Fire method to notify every subscriber. Show events ask a
 * screen to appear, Finished events report that a screen is done, and MenusDisplay chains them
 * into the menu flow.
 */
using UnityEngine;

public class Menus : MonoBehaviour {

	public delegate void OnAction();
	public event OnAction HandleShowMain;
	public event OnAction HandleShowOfferings;
	public event OnAction HandleShowResults;
	public event OnAction HandleShowTutorial;
	public event OnAction HandleShowSounds;
	public event OnAction HandleHideSounds;
	public event OnAction HandleFinishedTutorial;
	public event OnAction HandleFinishedLoading;
	public event OnAction HandleFinishedOfferings;
	public event OnAction HandleFinishedMain;
	public event OnAction HandleFinishedResults;

	/// <summary>
	/// Each Fire method checks for null first, because invoking an event with no subscribers would
	/// throw. With subscribers, every handler runs synchronously in subscription order.
	/// </summary>
	public void FireShowMain() { if (HandleShowMain != null) { HandleShowMain(); } }
	public void FireShowOfferings() { if (HandleShowOfferings != null) { HandleShowOfferings(); } }
	public void FireShowResults() { if (HandleShowResults != null) { HandleShowResults(); } }
	public void FireShowTutorial() { if (HandleShowTutorial != null) { HandleShowTutorial(); } }
	public void FireShowSounds() { if (HandleShowSounds != null) { HandleShowSounds(); } }
	public void FireFinishedTutorial() { if (HandleFinishedTutorial != null) { HandleFinishedTutorial(); } }
	public void FireFinishedLoading() { if (HandleFinishedLoading != null) { HandleFinishedLoading(); } }
	public void FireFinishedOfferings() { if (HandleFinishedOfferings != null) { HandleFinishedOfferings(); } }
	public void FireFinishedMain() { if (HandleFinishedMain != null) { HandleFinishedMain(); } }
	public void FireFinishedResults() { if (HandleFinishedResults != null) { HandleFinishedResults(); } }
	public void FireHideSounds() { if (HandleHideSounds != null) { HandleHideSounds(); } }
}
