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
		musicsprite = musicbtn.GetComponent<UISprite>();
		musicbtnlable = musicbtn.GetComponent<UILabel>();
		soundsprite = musicbtn.GetComponent<UISprite>();
		soundbtnlable = musicbtn.GetComponent<UILabel>();
		UIEventListener.Get(musicbtn).onClick = this.OnMusicBtnClick;
		UIEventListener.Get(soundbtn).onClick = this.OnSoundBtnClick;
	}
	void OnMusicBtnClick(GameObject btn)
    {
	}
	
	void OnSoundBtnClick(GameObject btn)
	{
	}
}
