/*
 * Singleton that plays looping background music and one-shot effects through the two AudioSources
 * on its object. The static musicOn and soundOn flags are checked by every play call.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 音乐管理组件
/// </summary>
public class SoundsManager : MonoBehaviour
{
    public AudioClip bossInMusic;
    public List<AudioClip> fightMusics = new List<AudioClip>();
    public List<AudioClip> bossMusics = new List<AudioClip>();
    public List<AudioClip> gameSounds = new List<AudioClip>();

	AudioSource audioMusic;
	AudioSource audioSound;
	public static SoundsManager Instance;
	// 设置界面的音乐、音效开关
	public static bool musicOn = true;
	public static bool soundOn = true;
    // Use this for initialization
    void Awake()
    {
        Instance = this;
    }

	// Use this for initialization
    void Start()
    {
		AudioSource[] audios = gameObject.GetComponents<AudioSource>();
		// Needs at least two AudioSource components, and their order matters: index 0 loops music
		// and index 1 plays effects.
		audioMusic = audios[0];
		audioMusic.loop = true;
		audioSound = audios[1];

		PlayFightMusic();
    }
	
	public void PlayFightMusic()
	{
		if(fightMusics.Count == 0 || !musicOn)
		{
			return;	
		}
		
		int randomValue = Random.Range(0, 100);
		// A roll of 0 to 99, taken modulo the count, picks the track: with three tracks, a roll of
		// 47 picks index 2.
		AudioClip curMusic = fightMusics[randomValue%fightMusics.Count];
		if(curMusic != null)
		{
		    audioMusic.clip = curMusic;
		    audioMusic.Play();
		}
	}

    public void PlayBossInMusic()
    {
        if (bossInMusic != null && musicOn)
        {
            audioMusic.clip = bossInMusic;
            audioMusic.Play();
        }
    }
    public void PlayBossMusic()
    {
        if (bossMusics.Count == 0 || !musicOn)
        {
            return;
        }

        int randomValue = Random.Range(0, 100);
        AudioClip curMusic = bossMusics[randomValue % bossMusics.Count];
        if (curMusic != null)
        {
            audioMusic.clip = curMusic;
            audioMusic.Play();
        }
    }
	
	public void PlaySound(int soundId)
	{
		// Ids at or beyond the list length are ignored.
		if(gameSounds.Count <= soundId || !soundOn)
		{
			return;	
		}
		
		AudioClip soundClip = gameSounds[soundId];
		if(soundClip != null)
		{
            audioSound.PlayOneShot(soundClip);
		}
	}
	

}
