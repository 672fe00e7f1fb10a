using System;
using System.Diagnostics;
using System.IO;
using System.Text.RegularExpressions;
using System.Threading;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// drives the scenes through the player and the example's scene list, with the console's commands
public abstract class Play
{
	protected string screen;
	protected StringWriter log = new StringWriter();   // all the player printed: screens, addresses opened, clips played

	protected Play()
	{
		// pubvar's fields are static and outlive each test, so every test starts signed out.
		pubvar.LoginSuccessFlag = 0;
	}

	protected void Start(string scene)
	{
		pubvar.MyYNdiag = pubvar.MyYesBtn = false;
		pubvar.myMsg = string.Empty;
		Player.Out = log;
		screen = Player.Load(Program.Scenes, scene);
	}

	protected void Go(string command) => screen = Player.Command(command);

	// clicks the nth button showing this label
	protected void Click(string label, int nth = 0)
	{
		// The label must fill the whole line after "[n] ".
		var found = Regex.Matches(screen, @"^\[(\d+)\] " + Regex.Escape(label) + "$", RegexOptions.Multiline);
		Assert.True(found.Count > nth, label + " is not on the screen:\n" + screen);
		Go("click " + found[nth].Groups[1].Value);
	}

	// runs frames until the web service's answer has come
	protected void Until(Func<bool> done)
	{
		var clock = Stopwatch.StartNew();
		// Waits at most 10 s of real time. Each round sleeps so the web task can finish, then
		// plays 0.1 s of frames.
		while (!done() && clock.Elapsed.TotalSeconds < 10)
		{
			Thread.Sleep(10);
			Go("wait 0.1");
		}
		Assert.True(done(), "no answer:\n" + screen);
	}
}
