/*
 * Sound and music toggle panel, shown and hidden through Menus events. Each button writes its
 * toggle state into a saved bool stat. That stat's change event mutes or unmutes audio through
 * NoSoundManager, so the setting applies wherever the stat is changed.
 */
using UnityEngine;

public class MenusSounds : MonoBehaviour {

	private NoButton mSoundButton;
	private NoStatBool mIsSoundOnStat;
	private NoButton mMusicButton;
	private NoStatBool mIsMusicOnStat;

	void Awake() {
		Menus menus = transform.parent.GetComponent<Menus>();
		menus.HandleShowSounds += OnShow;
		menus.HandleHideSounds += OnHide;

		mSoundButton = transform.FindChild("Sound").GetComponent<NoButton>();
		mSoundButton.HandleButtonTriggered += OnSoundButton;
		mMusicButton = transform.FindChild("Music").GetComponent<NoButton>();
		mMusicButton.HandleButtonTriggered += OnMusicButton;
	}

	void Start() {
		Stats stats = null;
		Game.sInstance.RequestStats(ref stats);
		stats.RequestBoolStat("IsSound", ref mIsSoundOnStat);
		// Calling the handler directly applies the saved setting at startup; the subscription that
		// follows covers later changes.
		mSoundButton.SetToggle(mIsSoundOnStat.value);
		OnIsSoundOnStatChanged(mIsSoundOnStat.value);
		mIsSoundOnStat.HandleStatChanged += OnIsSoundOnStatChanged;
		stats.RequestBoolStat("IsMusic", ref mIsMusicOnStat);
		mMusicButton.SetToggle(mIsMusicOnStat.value);
		OnIsMusicOnStatChanged(mIsMusicOnStat.value);
		mIsMusicOnStat.HandleStatChanged += OnIsMusicOnStatChanged;
	}

	private void OnHide () {
		gameObject.SetActive(false);
	}

	private void OnIsMusicOnStatChanged (bool inBool) {
		if (inBool) {
			NoSoundManager.sInstance.UnMute("Music");
		}
		else {
			NoSoundManager.sInstance.Mute("Music");
		}
	}

	private void OnIsSoundOnStatChanged (bool inBool) {
		// Sound covers every named audio source except Music, which only the music toggle
		// controls, so the two settings stay independent.
		string[] sources = NoSoundManager.sInstance.audioSourceNames;
		if (inBool) {
			for (int i = 0; i < sources.Length; i++) {
				if (sources[i] != "Music") {
					NoSoundManager.sInstance.UnMute(sources[i]);
				}
			}
		}
		else {
			for (int i = 0; i < sources.Length; i++) {
				if (sources[i] != "Music") {
					NoSoundManager.sInstance.Mute(sources[i]);
				}
			}
		}
	}

	private void OnMusicButton() {
		mIsMusicOnStat.SetStat(mMusicButton.isToggleOn, true);
	}

	private void OnSoundButton() {
		mIsSoundOnStat.SetStat(mSoundButton.isToggleOn, true);
	}

	private void OnShow () {
		gameObject.SetActive(true);
	}
}
