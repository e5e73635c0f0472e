/*
 * A settings window whose two buttons flip the static music and sound flags on SoundsManager and
 * redraw their icons and captions.
 */
using UnityEngine;

public class SetMusic : MonoBehaviour
{

	 public GameObject musicbtn;
	 public GameObject soundbtn;
	 
	UISprite musicsprite;
	UILabel musicbtnlable;
	UISprite soundsprite;
		UILabel soundbtnlable;
	
	
	void Start () 
	{
		// Each button's GameObject must carry both a UISprite and a UILabel, since ShowState
		// writes to both.
		musicsprite = musicbtn.GetComponent<UISprite>();
		musicbtnlable = musicbtn.GetComponent<UILabel>();
		soundsprite = soundbtn.GetComponent<UISprite>();
		soundbtnlable = soundbtn.GetComponent<UILabel>();
		UIEventListener.Get(musicbtn).onClick = this.OnMusicBtnClick;
		UIEventListener.Get(soundbtn).onClick = this.OnSoundBtnClick;
		ShowState();
	}
	void OnMusicBtnClick(GameObject btn)
    {
		SoundsManager.musicOn = !SoundsManager.musicOn;
		ShowState();
	}
	
	void OnSoundBtnClick(GameObject btn)
	{
		SoundsManager.soundOn = !SoundsManager.soundOn;
		ShowState();
	}

	/// <summary>
	/// This only redraws from the flags, so it shows the state even after another scene has changed
	/// them.
	/// </summary>
	void ShowState()
	{
		musicsprite.spriteName = SoundsManager.musicOn ? "icon_music_on" : "icon_music_off";
		musicbtnlable.text = SoundsManager.musicOn ? "音乐：开" : "音乐：关";
		soundsprite.spriteName = SoundsManager.soundOn ? "icon_sound_on" : "icon_sound_off";
		soundbtnlable.text = SoundsManager.soundOn ? "音效：开" : "音效：关";
	}
}
