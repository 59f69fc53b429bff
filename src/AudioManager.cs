/*
 * Plays music and sound effects through a lazily created singleton. The first access to Instance
 * finds or creates the manager object and adds one looping music source and three effect sources.
 * On that first access it also loads every clip under Resources/Sounds into a name-keyed table
 * shared by all callers. PlayMusic swaps and restarts the music source only when needed. The
 * PlaySound overloads look clips up by name and log an error for unknown names.
 */
using UnityEngine;
using System.Collections.Generic;

public class AudioManager : MonoBehaviour
{
	static AudioManager instance;
	const int MAX_AUDIO_SOURCES=3;
	AudioSource musicSource;
	AudioSource[] audioSources;
	static Dictionary<string, AudioClip> audioClips = null;
	#region Singletone
	/// <summary>
	/// Finds an existing AudioManager or creates one, and runs Init for it.
	/// </summary>
	static AudioManager Instance
	{
		get
		{
			if (instance == null)
			{
				instance = GameObject.FindObjectOfType<AudioManager>();
				if (instance == null)
				{
					instance = new GameObject("AudioManager").AddComponent<AudioManager>();
				}
				instance.Init();
			}
			return instance;
		}
	}
	#endregion
	void Init()
	{
		musicSource=gameObject.AddComponent<AudioSource>();
		musicSource.playOnAwake=false;
		musicSource.loop=true;
		musicSource.maxDistance = 3000;
		musicSource.minDistance = 2000;
        musicSource.rolloffMode = AudioRolloffMode.Linear;
		audioSources=new AudioSource[MAX_AUDIO_SOURCES];
		for(int i=0;i<audioSources.Length;i++)
		{
			audioSources[i]=gameObject.AddComponent<AudioSource>();
			audioSources[i].playOnAwake=false;
            audioSources[i].spatialBlend = 0f;
			audioSources[i].maxDistance = 3000;
			audioSources[i].minDistance = 2000;
            audioSources[i].rolloffMode = AudioRolloffMode.Linear;
            audioSources[i].volume = 1f;
		}
		// The clip table is static and filled only while still null, so a manager created later
		// reuses the clips already loaded.
		if(audioClips==null)
		{
			audioClips=new Dictionary<string, AudioClip>();
			UnityEngine.AudioClip[] clips= Resources.LoadAll<AudioClip>("Sounds/");
			foreach(AudioClip clip in clips)
			{
				// Assigning through the indexer means two clips with the same name keep the last
				// one loaded instead of throwing.
				audioClips[clip.name]=clip;
			}
		}
	}
	/// <summary>
	/// Returns the first effect source that is not playing, or null when all three are busy, in
	/// which case the sound is dropped.
	/// </summary>
	AudioSource GetFreeAudioSource()
	{
		foreach(AudioSource source in audioSources)
		{
			if(!source.isPlaying)return source;
		}
		return null;
	}
    #region Public methods
    public static void PlayMusic(string fileName, float volume = 0.5f)
	{
		if(Instance==null)return;
		if (audioClips.ContainsKey(fileName))
		{
			AudioClip clip=audioClips[fileName];
			// Restarts only for a different clip or a stopped one, so calling again with the
			// playing track leaves it running and just changes its volume.
			if (Instance.musicSource.clip != clip || (Instance.musicSource.clip==clip && !Instance.musicSource.isPlaying))
			{
				Instance.musicSource.clip = clip;
				Instance.musicSource.Play();
			}
            Instance.musicSource.volume = volume;
		}
		else Debug.LogError("Не загружен аудио клип \"" + fileName + "\"");
	}
	public static void StopMusic()
	{
		Instance.musicSource.Stop();
	}
	public static void PlaySound(string fileName, float volume=1f)
	{
        Debug.Log("Sound");
		if(Instance==null)return;
		if (audioClips.ContainsKey(fileName))
		{
			AudioSource audioSource=Instance.GetFreeAudioSource();
			if(audioSource!=null)
				audioSource.PlayOneShot(audioClips[fileName], volume);
		}
		else Debug.LogError("Не загружен аудио клип \"" + fileName + "\"");
	}
	public static void PlaySound(string fileName, Vector3 position, float volume=1f)
	{
        if (Instance == null)return;
		if (audioClips.ContainsKey(fileName))
		{
			AudioSource audioSource=Instance.GetFreeAudioSource();
			// Plays through a temporary object at the given position rather than through the found
			// source; the free-source check only drops the sound when all three pool sources are
			// busy.
			if(audioSource!=null)
				AudioSource.PlayClipAtPoint(audioClips[fileName], position, volume);
		}
		else Debug.LogError("Не загружен аудио клип \"" + fileName + "\"");
	}
    #endregion
}
