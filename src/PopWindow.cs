/*
 * Closing the popup switches the screen back to landscape-left, because the gold shop switches it
 * to portrait, and then destroys the popup.
 */
using UnityEngine;

public class PopWindow : MonoBehaviour 
{
	public GameObject closeBtn;
	
	// Use this for initialization
	void Start () 
	{
		if (closeBtn)
		{
			UIEventListener.Get(closeBtn).onClick = this.OnCloseBtnClick;
		}
	}
	void OnCloseBtnClick(GameObject button)
	{

		if (Screen.orientation != ScreenOrientation.LandscapeLeft)
		Screen.orientation = ScreenOrientation.LandscapeLeft;
		
		Destroy(gameObject);
	}
}
