/*
 * Serializable groups of named audio clips with per-clip volume, each group handing out one clip
 * chosen at random.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

[Serializable]
public class CustomAudioClipItem
{
    public string itemName;
    [HideInInspector]
    public bool open;
    public List<CustomAudioClip> clips;

    public CustomAudioClipItem()
    {
        this.clips = new List<CustomAudioClip>();
    }

    public CustomAudioClip GetRandomClip()
    {
        // Integer Range excludes the upper bound, so the index stays in the list; an empty list
        // throws.
        return this.clips[UnityEngine.Random.Range(0, this.clips.Count)];
    }
}

[Serializable]
public class CustomAudioClip
{
    public AudioClip clip;
    public float volume = 1f;
}
