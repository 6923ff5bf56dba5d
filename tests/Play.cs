/*
 * Base class for the level tests. Its constructor gives each test a new prefs file, resets shared
 * engine state and loads the start level. The helpers send typed commands and look up objects by
 * name.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test plays the start program's levels with its typed commands, on PlayerPrefs of its own.
public abstract class Play {

	protected Play(){
		// A new temp file for each test keeps PlayerPrefs from leaking between tests.
		Environment.SetEnvironmentVariable("PLAYERPREFS", Path.GetTempFileName());
		Time.timeScale = 1;
		Engine.quit = false;
		Engine.sounds.Clear();
		Program.Levels();
		Engine.Load("start");
	}

	protected static string Run(params string[] commands){
		// Each command's output is joined, so one call can act and also return the shown screen.
		return string.Concat(commands.Select(Program.Do));
	}

	protected static void EnterMain(){
		Run("tap Start", "wait 0.1");
		Assert.Equal("main", Application.loadedLevelName);
	}

	protected static void Shoot(string name, int shots){
		Run("look " + name);
		for(int i = 0; i < shots; i++){
			Run("tap Fire");
		}
	}

	protected static T Get<T>(string name){
		return GameObject.Find(name).GetComponent<T>();
	}

	protected static int Count(string name){
		// Counts only active objects with exactly this name, such as fire(Clone).
		return Engine.objects.Count(o => o.activeSelf && o.name == name);
	}
}
