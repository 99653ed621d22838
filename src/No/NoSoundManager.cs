using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Plays sounds by name. Each child object is named after its sound and holds its AudioSource.
/// </summary>
public class NoSoundManager : MonoBehaviour {

	public static NoSoundManager sInstance;

	private string[] mAudioSourceNames;
	private Dictionary<string, AudioSource> mAudioSources;

	public string[] audioSourceNames {
		get {
			return mAudioSourceNames;
		}
	}

	void Awake () {
		sInstance = this;

		List<string> names = new List<string>();
		mAudioSources = new Dictionary<string, AudioSource>();
		for (int i = 0; i < transform.childCount; i++) {
			Transform child = transform.GetChild(i);
			AudioSource source = child.GetComponent<AudioSource>();
			if (source != null && !mAudioSources.ContainsKey(child.name)) {
				names.Add(child.name);
				mAudioSources.Add(child.name, source);
			}
		}
		mAudioSourceNames = names.ToArray();
	}

	public void Play (string inName) {
		AudioSource source = GetAudioSource(inName);
		if (source != null) {
			source.Play();
		}
	}

	public void Play (string inName, float inPitch) {
		AudioSource source = GetAudioSource(inName);
		if (source != null) {
			source.pitch = inPitch;
			source.Play();
		}
	}

	public void Pause (string inName) {
		AudioSource source = GetAudioSource(inName);
		if (source != null) {
			source.Pause();
		}
	}

	public void Stop (string inName) {
		AudioSource source = GetAudioSource(inName);
		if (source != null) {
			source.Stop();
		}
	}

	public void Mute (string inName) {
		AudioSource source = GetAudioSource(inName);
		if (source != null) {
			source.mute = true;
		}
	}

	public void UnMute (string inName) {
		AudioSource source = GetAudioSource(inName);
		if (source != null) {
			source.mute = false;
		}
	}

	/// <summary>
	/// The source for a sound name, or null for a name it doesn't know.
	/// </summary>
	private AudioSource GetAudioSource (string inName) {
		AudioSource source = null;
		if (inName != null) {
			mAudioSources.TryGetValue(inName, out source);
		}
		return source;
	}
}
