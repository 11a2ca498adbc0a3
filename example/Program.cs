// The start: does the engine's host part for a short scene and prints what the game computed.
using System;
using UnityEngine;

static class Program
{
	static void Main()
	{
		EngineHost.Reset();
		Transform enemy = new GameObject("tutorialEnemy").transform;
		new GameObject("tutorial").AddComponent<SpringFestivalTutorialEnemy>().tutorialEnemy = enemy;
		EngineHost.Run(1f);
		Console.WriteLine("tutorial enemy after 1 s: " + enemy.localPosition);
	}
}
