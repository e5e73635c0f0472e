// The fight scene and its prefabs (heroes, enemies, bullets, effects, drops, backgrounds), built in code.
using System.Collections.Generic;
using UnityEngine;

public static partial class Scenes
{
	static void BuildGamePrefabs()
	{
	}

	static void GameScene()
	{
		Camera2D();
	}
}
