/*
 * Covers startup, pause, sound, saved progress and analytics events, mostly through Play.Fresh and
 * host commands. One test restarts a separate host process twice on the same data folder.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// Jobs 1, 8, 9, 16 and 17: start, pause, sound, saved progress, analytics.
public class StartTests
{
	[Fact]
	public void StartReadsSavedProgressSignsInAndShowsTheBest()
	{
		Play.Fresh();
		AppModel._data._highscore = 12;
		// Saves, clears the data, loads it back and restarts the host, so the menu is built from
		// what was read from disk; one frame later it shows the best score.
		Play.Saved();
		AppModel._data = new GameData();
		AppModel.Load();
		Host.Start();
		Engine.Frame();
		Assert.Equal("Best 12", Scenes.best.text);
		Assert.True(Scenes.menu.activeSelf);
		Assert.True(AppModel._gameServicesActive);
		Assert.Contains("gameServices=True", Play.LastEvent("startup"));
	}

	[Fact]
	public void PauseStopsTimeAudioAndInputAndThePauseButtonUndoesIt()
	{
		Play.Fresh();
		Play.Do("click Play", "wait 0.2", "click Pause");
		var y = Scenes.climber.transform.position.y;
		Assert.Equal(0, Time.timeScale);
		Assert.True(AudioListener.pause);
		Assert.False(Scenes.input.GetComponent<BoxCollider2D>().enabled);
		Assert.True(Scenes.pauseOverlay.activeSelf);
		// While paused, a second of frames leaves the distance unchanged; after unpausing, half a
		// second moves it on.
		var distance = AppModel._currentDistance;
		Play.Do("wait 1");
		Assert.Equal(distance, AppModel._currentDistance);
		Play.Do("click Pause");
		Assert.Equal(1, Time.timeScale);
		Assert.False(AudioListener.pause);
		Assert.False(Scenes.pauseOverlay.activeSelf);
		Assert.True(Scenes.input.GetComponent<BoxCollider2D>().enabled);
		Play.Do("wait 0.5");
		Assert.True(AppModel._currentDistance > distance);
	}

	[Fact]
	public void SoundButtonMutesSwapsTheIconAndSaves()
	{
		Play.Fresh();
		Play.Do("click Sound");
		Assert.Equal(0, AudioListener.volume);
		Assert.Equal("sound_off", Scenes.sound.GetComponentInChildren<UnityEngine.UI.Image>().sprite.name);
		// The mute is saved: a reload reads _soundEnabled as false.
		Play.Saved();
		AppModel.Load();
		Assert.False(AppModel._data._soundEnabled);
		Play.Do("click Sound");
		Assert.Equal(1, AudioListener.volume);
		Assert.Contains("soundOn", Play.LastEvent("soundOn"));
	}

	[Fact]
	public void ProgressSurvivesARestartOfTheHost()
	{
		var dataPath = Path.Combine(Path.GetTempPath(), "game-restart-" + System.Guid.NewGuid().ToString("N"));
		// The second host gets only a state command, so the best score, mute and coins it reports
		// must come from the first run's saved data.
		var first = Play.RunHost(dataPath, "click Sound\nclick Play\nwait 4\ntouch right\nrelease\nwait 4\nstate\n");
		Assert.Contains("menu: shown, Best 2", first);
		var second = Play.RunHost(dataPath, "state\n");
		Assert.Contains("menu: shown, Best 2", second);
		Assert.Contains("sound: off", second);
		Assert.Contains("total coins 7", second);
	}

	[Fact]
	public void EachActionReportsItsEventWithThePlayersData()
	{
		Play.Fresh();
		AppModel._data._coinCount = 3;
		// BuyNo closes the purchase dialog without buying before the run starts.
		Play.Do("click NoAds", "click BuyNo", "click Play", "click Pause", "click Pause");
		foreach (var name in new[] { "noAds", "play", "pause", "unpause" })
		{
			// Every event carries the same player fields, including the 3 coins set above.
			Assert.Contains("currentLevel=1 coinCount=3 highscore=0 gameServices=True likeState=Unset reviewState=Unset", Play.LastEvent(name));
		}
	}
}
