using System;
using UnityEngine;

/// <summary>
/// One entry of AudioManager's list: the key it plays under, its source, and the base volume
/// AudioManager.Awake takes from the source.
/// </summary>
[Serializable]
public class AudioSound
{
    public AudioKey key;

    public AudioSource source;

    public float volume;
}
