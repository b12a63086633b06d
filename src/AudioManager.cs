using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Plays one random clip of a named item in a named group through its audio source.
/// </summary>
public class AudioManager : MonoBehaviour {

	public static AudioManager instance;
	public AudioSource audioSource;
	public List<CustomAudioClipGroup> groups;

	void Awake() {
		instance = this;
	}

	public void PlayClip(string group, string item, float volume = 1f) {
		CustomAudioClipGroup g = groups.Find(cg => string.Equals(cg.groupName, group, System.StringComparison.OrdinalIgnoreCase));
		CustomAudioClip c = g.items.Find(i => i.itemName == item).GetRandomClip();
		audioSource.PlayOneShot(c.clip, c.volume * volume);
	}
}

[System.Serializable]
public class CustomAudioClipGroup {
	public string groupName;
	public List<CustomAudioClipItem> items;
}
