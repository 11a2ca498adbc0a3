/*
 * Runs single components on EngineHost, which Reset clears and Step advances by one frame. The
 * tests check that BugReportManager turns logged script exceptions into reports through its regex,
 * and that PluginManager reads the device id and the iOS major version from SystemInfo. They also
 * check that SpringFestivalTutorialEnemy moves, bobs and turns its enemy, and that
 * PlayMovieForBralaRix plays its movie and loads the next level.
 */
using System;
using UnityEngine;
using Xunit;

public class EngineJobsTests
{
	/// <summary>
	/// xUnit builds a new instance for every test, so each test begins on a freshly reset host.
	/// </summary>
	public EngineJobsTests() { EngineHost.Reset(); }

	class Thrower : MonoBehaviour
	{
		public Exception toThrow;
		/// <summary>
		/// Throws on every frame while toThrow is set, so each Step adds one more logged exception.
		/// </summary>
		void Update() { if (toThrow != null) throw toThrow; }
	}

	class Oops : Exception { public Oops(string m) : base(m) { } }

	static BugReportManager NewManager()
	{
		BugReportManager manager = new GameObject("bugs").AddComponent<BugReportManager>();
		// errorClass only matches a name that ends in "Exception", so a type such as Oops falls
		// through to the unmatched path.
		manager.regexString = @"^(?<errorClass>\w+Exception): (?<message>.*)$";
		return manager;
	}

	[Fact]
	public void BugReportRecordsExceptionsThrownByScripts()
	{
		BugReportManager manager = NewManager();
		new GameObject("a").AddComponent<Thrower>().toThrow = new InvalidOperationException("  broken state ");
		Debug.Log("plain");
		Debug.LogError("an error");
		DateTime before = DateTime.UtcNow;
		EngineHost.Step();

		// Only the thrown exception becomes a report; the plain log and the LogError line add
		// none.
		BugReportData data = Assert.Single(manager.bugReport.reports);
		Assert.Equal("InvalidOperationException", data.errorClass);
		// The captured message is trimmed: "  broken state " becomes "broken state".
		Assert.Equal("broken state", data.errorMessage);
		Assert.Contains("Update", data.stackTrace);
		Assert.InRange(data.time, before, DateTime.UtcNow);
		Assert.Equal(DateTimeKind.Utc, data.time.Kind);
		Assert.Equal(SystemInfo.deviceUniqueIdentifier, data.device);
		Assert.False(data.uploaded);
	}

	[Fact]
	public void BugReportKeepsUnmatchedLineWholeAndStopsWhenDisabled()
	{
		BugReportManager manager = NewManager();
		Thrower thrower = new GameObject("a").AddComponent<Thrower>();
		thrower.toThrow = new Oops("odd");
		EngineHost.Step();
		// "Oops: odd" does not fit the pattern, so the whole line is kept as errorClass and
		// errorMessage stays null.
		Assert.Equal("Oops: odd", manager.bugReport.reports[0].errorClass);
		Assert.Null(manager.bugReport.reports[0].errorMessage);

		manager.enabled = false;
		EngineHost.Step();
		Assert.Single(manager.bugReport.reports);
		// The thrower keeps throwing after the manager is disabled, so two exceptions reach the
		// log while the report still holds one.
		Assert.Equal(2, EngineHost.Logs.FindAll(l => l.type == LogType.Exception).Count);
	}

	[Fact]
	public void PluginManagerReadsDeviceIdAndIOSVersionAsWritten()
	{
		PluginManager plugins = new GameObject("plugins").AddComponent<PluginManager>();
		SystemInfo.deviceUniqueIdentifier = "device-42";
		Assert.Same(plugins, PluginManager.Instance());
		Assert.Equal("device-42", plugins.GetDeviceId());

		SystemInfo.operatingSystem = "iPhone OS 7.1";
		// Only the whole-number part is kept: "7.1" gives 7 and "10.3" gives 10, and a non-iPhone
		// string gives 0.
		Assert.Equal(7f, plugins.iOSVersion());
		SystemInfo.operatingSystem = "iPhone OS 10.3";
		Assert.Equal(10f, plugins.iOSVersion());
		SystemInfo.operatingSystem = "Android OS 4.4";
		Assert.Equal(0f, plugins.iOSVersion());
	}

	[Fact]
	public void TutorialEnemyMovesBobsAndTurnsAtTheEdge()
	{
		Transform enemy = new GameObject("enemy").transform;
		new GameObject("tutorial").AddComponent<SpringFestivalTutorialEnemy>().tutorialEnemy = enemy;
		EngineHost.Step();
		Assert.Equal(-4f, enemy.localPosition.x, 3);
		Assert.Equal(Mathf.Sin(Time.time), enemy.localPosition.y, 3);

		// Past the left edge at -1251, the enemy flips its x scale to -1 and moves 4 to the right,
		// to -1247.
		enemy.localPosition = new Vector3(-1251, 0, 0);
		EngineHost.Step();
		Assert.Equal(-1f, enemy.localScale.x);
		Assert.Equal(-1247f, enemy.localPosition.x, 3);
		Assert.InRange(enemy.localPosition.y, -301f, 301f);
	}

	[Fact]
	public void OpeningMoviePlaysThenAsksForLoading()
	{
		new GameObject("movie").AddComponent<PlayMovieForBralaRix>();
		// Adding the component is enough, with no Step, to play the movie and request the
		// "Loading" level.
		Assert.Equal(new[] { "tencentTVshow.mp4" }, Handheld.moviesPlayed);
		Assert.Equal("Loading", Application.loadedLevelName);
	}
}
