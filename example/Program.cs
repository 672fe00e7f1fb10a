// The start: the build's scene list (each scene's name and the components on its one
// GameObject) and the player started on MainScene, where the learner signs in.
using System;
using System.Collections.Generic;
using UnityEngine;

public static class Program
{
	// HHFtimer is on every test scene: it counts pubvar.timeRemaining down
	public static Dictionary<string, Type[]> Scenes = new Dictionary<string, Type[]>
	{
		{ "MainScene", new[] { typeof(mainscenecode1) } },
		{ "CopyrightScene", new[] { typeof(CopyrightScene) } },
		{ "selecttestScene", new[] { typeof(selecttestSceneCode) } },
		{ "t1Scene", new[] { typeof(t1SceneCode), typeof(HHFtimer) } },
		{ "t2Scene", new[] { typeof(t2SceneCode), typeof(HHFtimer) } },
		{ "t3Scene", new[] { typeof(t3SceneCode), typeof(HHFtimer) } },
		{ "t4Scene", new[] { typeof(t4SceneCode), typeof(HHFtimer) } },
		{ "t5Scene", new[] { typeof(t5SceneCode), typeof(HHFtimer) } },
		{ "t6Scene", new[] { typeof(t6SceneCode), typeof(HHFtimer) } },
	};

	static void Main()
	{
		Player.Run(Scenes, "MainScene", Console.In);
	}
}
