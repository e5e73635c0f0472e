/*
 * Title screen that locks landscape orientation and the frame rate, then on a tap sets the scene
 * Loading should open and loads the loading scene.
 */
using UnityEngine;

/// <summary>
/// 游戏开始界面.
/// </summary>
public class GameLoginUI : MonoBehaviour {

	// Use this for initialization
	void Start () {
		Screen.orientation = ScreenOrientation.LandscapeLeft;
		Application.targetFrameRate = Global.gameFrameRate;
	}

    void OnTap(TapGesture gesture)
    {
        Loading.load_scene = Global.game_start;
        Application.LoadLevel(Global.loading);
    }
}
