/*
 * Plays whole runs of the game from text steps given to Play.Do, such as "click Play", "touch
 * right" and "wait 0.45", then checks the state left in AppModel, Scenes and the stub engines.
 * Each test calls Play.Fresh before anything else, and the continue and tutorial tests then seed
 * AppModel._data coin counts before clicking Play. Several tests wait with Play.Until for the
 * climber to die without touching, so they depend on an obstacle being reached on its own.
 * Positions, prices and coin values are written as literals in the asserts, so changes to the
 * game's tuning mean changing them here.
 */
using System.Linq;
using GooglePlayGames;
using GooglePlayGames.BasicApi;
using Spine.Unity;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// Jobs 2 to 7 and 14: a run, steering, coins, death, obstacles, continue, tutorials; and the rules they rest on.
public class ClimbTests
{
	private static SectionLoader[] Sections()
	{
		// Sorted by world y from low to high, so index 0 is always the lowest section still
		// active.
		return Object.FindObjectsOfType(typeof(SectionLoader)).Cast<SectionLoader>().OrderBy(s => s.transform.position.y).ToArray();
	}

	private static Vector3 Climber
	{
		get { return Scenes.climber.transform.position; }
	}

	[Fact]
	public void ARunClimbsThroughStackedSectionsInTheirOrder()
	{
		Play.Fresh();
		Play.Do("click Play");
		Assert.False(Scenes.menu.activeSelf);
		Assert.True(Scenes.buttons["Pause"].activeSelf);
		// After 25 seconds of Play.Dodge the climber must still be alive, which the sections,
		// obstacle and scenery checks below depend on.
		Play.Dodge(25);
		Assert.True(AppModel._alive);
		Assert.Equal(AppModel.GetCurrentSpeed(), AppModel._currentSpeed);
		Assert.Equal(AppModel.RoundedDistance().ToString(), Scenes.distance.text);
		string[] order = { "section_1", "section_2", "section_3" };
		var sections = Sections();
		Assert.True(sections.Length >= 2);
		for (int i = 1; i < sections.Length; i++)
		{
			// Precision 1 rounds both values to one decimal, so a gap of 19.96 still counts as 20.
			Assert.Equal(20, sections[i].transform.position.y - sections[i - 1].transform.position.y, 1);
			// The next map name is the one after the previous in order, wrapping around: after
			// section_3, index 2 + 1 = 3, and 3 % 3 = 0 gives section_1. A name not in the array
			// gives IndexOf -1, so section_1 is expected next.
			Assert.Equal(order[(System.Array.IndexOf(order, sections[i - 1]._mapFile.name) + 1) % 3], sections[i]._mapFile.name);
		}
		Assert.True(sections.Sum(s => s.GetComponentsInChildren<Obstacle>().Length) > 4);
		Assert.Equal(3, Scenes.clouds.childCount);
		Assert.Equal(2, Scenes.birds.childCount);
		Assert.Equal(1, Scenes.leaves.childCount);
	}

	private static float Alpha(GameObject layer)
	{
		// Reading material makes the renderer's own copy of sharedMaterial if it has none yet, and
		// an alpha that was never set reads as 0.
		return layer.GetComponent<MeshRenderer>().material.GetFloat(Shader.PropertyToID("_Alpha"));
	}

	[Fact]
	public void SkyFadesToDuskAndNightAndTheEasterEggShowsPast156m()
	{
		Play.Fresh();
		Play.Do("click Play");
		// The distance is set directly, and the dodge time that follows leaves the fade time to
		// finish before alphas are read.
		AppModel._currentDistance = 50;
		Play.Dodge(2.1f);
		Assert.Equal(0, Alpha(Scenes.sky._day));
		Assert.Equal(1, Alpha(Scenes.sky._dusk));
		AppModel._currentDistance = 105;
		Play.Dodge(2.1f);
		Assert.Equal(0, Alpha(Scenes.sky._dusk));
		Assert.Equal(1, Alpha(Scenes.sky._night));
		Assert.Empty(GameObject.FindGameObjectsWithTag("EasterEgg"));
		// 157 is just past the 156 m mark, and a tenth of a second is already enough for the egg
		// to appear.
		AppModel._currentDistance = 157;
		Play.Dodge(0.1f);
		Assert.Single(GameObject.FindGameObjectsWithTag("EasterEgg"));
		Play.Until(() => !AppModel._alive);
		// A new run after death must reset the sky to day.
		Play.Do("click Play", "wait 0.1");
		Assert.Equal(1, Alpha(Scenes.sky._day));
		Assert.Equal(0, Alpha(Scenes.sky._night));
	}

	[Fact]
	public void TouchesSwitchSidesFireTheRocketAndItsTimeCountsAtDeath()
	{
		Play.Fresh();
		Play.Do("click Play", "touch right", "release", "wait 0.45");
		// Precision 2 checks x to two decimals. After one tap the climber sits at 0.85 and is
		// mirrored with a scale x of -1.
		Assert.Equal(0.85f, Climber.x, 2);
		Assert.Equal(-1, Scenes.climber.transform.localScale.x);
		// While the touch is held, height stays at 0 and the rocket's particles, audio and
		// animation are all on.
		Play.Do("touch right", "wait 0.6");
		Assert.Equal(0, Climber.y, 2);
		Assert.True(Scenes.climber._fireParticles.activeSelf);
		Assert.True(Scenes.climber._rocketAudio.isPlaying);
		Assert.Equal("Rocketpants", Scenes.climber.GetComponent<SkeletonAnimation>().AnimationName);
		Play.Do("move left", "wait 0.6");
		Assert.Equal(-2.5f, Climber.y, 2);
		Assert.False(Scenes.climber._fireParticles.activeSelf);
		Assert.False(Scenes.climber._rocketAudio.isPlaying);
		// Two touches and one release leave the climber at -0.85 without changing its height.
		Play.Do("touch right", "touch left", "release", "wait 1.2");
		Assert.Equal(-0.85f, Climber.x, 2);
		Assert.Equal(-2.5f, Climber.y, 2);
		Play.Do("touch right", "release", "wait 0.45", "touch left", "release", "wait 0.45");
		Assert.True(Scenes.climber._switchSounds[0].GetComponent<AudioSource>().isPlaying);
		Play.Until(() => !AppModel._alive);
		// The 0.6 seconds of rocket held earlier must be in the total by the time of death.
		Assert.True(AppModel._data._totalRocketTime > 0.5f);
	}

	[Fact]
	public void APassedCoinShowsItsValueAndCountsWhenThePickupEnds()
	{
		Play.Fresh();
		Play.Do("click Play");
		Text label = null;
		// The assignment inside the lambda keeps the label found; the name carries "(Clone)"
		// because the label is an instantiated copy.
		Play.Until(() => (label = Object.FindObjectsOfType(typeof(Text)).Cast<Text>().FirstOrDefault(t => t.name == "CoinValue(Clone)")) != null);
		Assert.Equal("5", label.text);
		// The coin is shown at once but counted only when the pickup ends, 0.35 s later.
		Assert.Equal(0, AppModel._data._coinCount);
		Play.Do("wait 0.35");
		Assert.Equal(5, AppModel._data._coinCount);
		Assert.Equal(5, AppModel._data._totalCoinCount);
		Assert.Equal(5, AppModel._coinsCollected);
		Assert.Equal("5", Scenes.coins.text);
		Assert.False(label.gameObject.activeSelf);
	}

	[Fact]
	public void TouchingABranchKillsShakesAndReportsTheBest()
	{
		Play.Fresh();
		Play.Do("click Play");
		Play.Until(() => !AppModel._alive);
		// The first death must come from a branch: otherwise GetComponent gives null and the next
		// line throws.
		var branch = AppModel._obstacle.GetComponent<BranchObstacle>();
		Assert.True(branch.GetComponent<SpriteRenderer>().material.GetFloat(Shader.PropertyToID("_Amount")) > 0);
		Assert.Equal("Shake", Camera.main.GetComponent<Animator>().lastTrigger);
		Assert.Equal("Death", Scenes.climber.GetComponent<SkeletonAnimation>().AnimationName);
		Assert.Equal(AppModel._currentDistance, AppModel._data._totalDistance, 3);
		Assert.Equal(1, AppModel._data._highscore);
		Assert.NotNull(Play.LastEvent("death"));
		long best = 0;
		// The assert right after needs LoadScores to call the callback before it returns.
		PlayGamesPlatform.Instance.LoadScores(GPGSIds.leaderboard_global_ranking, LeaderboardStart.TopScores, 1, LeaderboardCollection.Public, LeaderboardTimeSpan.AllTime, d => best = d.Scores[0].value);
		Assert.Equal(1, best);
		// Play.Printed returns what the call writes, so the achievement's id must appear in the
		// printed list.
		Assert.Contains(GPGSIds.achievement_almost_not_dead, Play.Printed(() => Social.ShowAchievementsUI()));
		Play.Do("wait 0.1");
		Assert.Equal("Best 1", Scenes.best.text);
		// The first continue costs 20; the same button shows 40 after a second death.
		Assert.Equal("Continue (20)", Scenes.buttons["Continue"].GetComponentInChildren<Text>().text);
	}

	[Fact]
	public void ObstaclesActAsTheyComeIntoView()
	{
		Play.Fresh();
		Play.Do("click Play");
		bool shocked = false, angry = false, tongue = false, crashed = false;
		Play.Dodge(25, () =>
		{
			foreach (var o in Object.FindObjectsOfType(typeof(Obstacle)).Cast<Obstacle>())
			{
				var sprite = o.GetComponent<SpriteRenderer>()?.sprite?.name;
				if (o is WoodpeckerObstacle w && sprite == "woodpecker_shocked" && w._poo.activeSelf) shocked |= w._poo.transform.position.y < w.transform.position.y;
				if (o is SquirrelObstacle s && sprite == "squirrel_angry") angry |= s._side != (s.transform.position.x < 0 ? Side.Right : Side.Left) || s._side == AppModel._climberSide;
				if (o is ChameleonObstacle c && sprite == "chameleon") tongue |= c._tongue.activeSelf;
				if (o is HangGliderObstacle g && g.GetComponent<SkeletonAnimation>().state.GetCurrent(0) == "Crash") crashed |= g.transform.position.x > -0.9f && g.transform.position.x < -0.8f;
			}
		});
		Assert.True(AppModel._alive);
		Assert.True(shocked);
		Assert.True(angry);
		Assert.True(tongue);
		Assert.True(crashed);
	}

	[Fact]
	public void ContinuePaysScrollsBackFadesInAndATouchClimbsOn()
	{
		Play.Fresh();
		AppModel._data._coinCount = 40;
		Play.Do("click Play");
		Play.Until(() => !AppModel._alive);
		Play.Do("wait 0.1");
		var coins = AppModel._data._coinCount;
		var obstacleY = AppModel._obstacle.transform.position.y;
		Assert.True(Scenes.buttons["Continue"].GetComponent<ButtonScript>()._enabled);
		// Starting from 40 coins, the click must take exactly 20, and after 1.3 s the climber sits
		// more than 0.3 below the obstacle that killed it.
		Play.Do("click Continue", "wait 1.3");
		Assert.Equal(coins - 20, AppModel._data._coinCount);
		Assert.True(AppModel._obstacle.transform.position.y - Climber.y > 0.3f);
		// The skeleton alpha is below 1 while fading in and must be back at 1 after 3.5 s more.
		Assert.True(Scenes.climber.GetComponent<SkeletonAnimation>().skeleton.a < 1);
		Play.Do("wait 3.5");
		Assert.Equal(1, Scenes.climber.GetComponent<SkeletonAnimation>().skeleton.a);
		Assert.Equal("Shown", Scenes.climber._continueHint.GetComponent<Animator>().state);
		var distance = AppModel._currentDistance;
		Play.Do("touch right", "release", "wait 1");
		Assert.True(AppModel._currentDistance > distance);
		Play.Until(() => !AppModel._alive);
		Play.Do("wait 0.1");
		Assert.Equal("Continue (40)", Scenes.buttons["Continue"].GetComponentInChildren<Text>().text);
		// With the button disabled, a click takes no coins, keeps the climber dead and leaves
		// clip_b as the button's sound.
		Assert.False(Scenes.buttons["Continue"].GetComponent<ButtonScript>()._enabled);
		coins = AppModel._data._coinCount;
		Play.Do("click Continue");
		Assert.Equal(coins, AppModel._data._coinCount);
		Assert.False(AppModel._alive);
		Assert.Equal("clip_b", Scenes.buttons["Continue"].GetComponent<AudioSource>().clip.name);
	}

	[Theory]
	[InlineData("branch", 3f)]
	[InlineData("woodpecker", 4.2f)]
	[InlineData("poo", 4.0f)]
	public void ContinueScrollsBackFartherForTheWoodpeckerAndItsPoo(string obstacle, float distance)
	{
		Play.Fresh();
		AppModel._data._coinCount = 100;
		Play.Do("click Play");
		Play.Until(() => !AppModel._alive);
		// First throws if no woodpecker is active at this point.
		var woodpecker = Object.FindObjectsOfType(typeof(WoodpeckerObstacle)).Cast<WoodpeckerObstacle>().First();
		// The death obstacle and position are overwritten with the woodpecker or its poo, so the
		// continue runs as if that had been hit.
		if (obstacle != "branch") AppModel._obstacle = obstacle == "poo" ? woodpecker._poo : woodpecker.gameObject;
		AppModel._climberDeathPosition = AppModel._obstacle.transform.position;
		var section = Sections()[0].transform;
		var y = section.position.y;
		Play.Do("click Continue", "wait 1.3");
		// The scroll-back is measured on the lowest section: 3 for a branch, 4.2 for the
		// woodpecker, 4.0 for its poo, each within 0.1.
		Assert.InRange(section.position.y - y, distance - 0.1f, distance + 0.1f);
	}

	[Fact]
	public void CoinKindFollowsTheMapNameBelow156mAndIsRaisedFrom156m()
	{
		Play.Fresh();
		Play.Do("wait 0.2");
		// Sorted coin values of the lowest section; below 156 m this gives 1, 1, 5.
		var first = Sections()[0].GetComponentsInChildren<CoinObstacle>().Select(c => c._value).OrderBy(v => v);
		Assert.Equal(new[] { 1, 1, 5 }, first);
		AppModel._currentDistance = 160;
		// The scene is started again at 160 m so that the first section's coins are made past the
		// mark.
		Host.Start();
		Play.Do("wait 0.2");
		var raised = Sections()[0].GetComponentsInChildren<CoinObstacle>().Select(c => c._value).OrderBy(v => v);
		Assert.Equal(new[] { 5, 5, 10 }, raised);
	}

	[Fact]
	public void TutorialsShowInTheirOrderAndHideOnlyAfterTwoSeconds()
	{
		Play.Fresh(tutorialsSeen: false);
		AppModel._data._coinCount = 30;
		Play.Do("click Play");
		Play.Until(() => AppModel._tutorialVisible || !AppModel._alive);
		Assert.True(AppModel._alive);
		Assert.True(Scenes.tutorial._switch.activeSelf);
		// A time scale of 0 shows the game is paused while the tutorial is up.
		Assert.Equal(0, Time.timeScale);
		Play.Do("wait 1", "touch right", "release");
		Assert.True(Scenes.tutorial._switch.activeSelf);
		// A touch hides the tutorial only after two seconds: one touch at 1 s keeps it, and one at
		// 1 + 1.1 = 2.1 s hides it and restores time scale 1.
		Play.Do("wait 1.1", "touch right", "release");
		Assert.False(Scenes.tutorial._switch.activeSelf);
		Assert.Equal(1, Time.timeScale);
		// At 10.5 m the rocket tutorial must show.
		AppModel._currentDistance = 10.5f;
		Play.Do("wait 0.1");
		Assert.True(Scenes.tutorial._rocket.activeSelf);
		Play.Do("wait 2.1", "touch left", "release");
		Play.Until(() => !AppModel._alive);
		Play.Do("wait 0.1");
		Assert.True(Scenes.tutorial._continue.activeSelf);
		Assert.False(Scenes.buttons["Continue"].activeSelf);
		var coins = AppModel._data._coinCount;
		// The tutorial's own continue button replaces the usual one and takes the same 20 coins.
		Play.Do("click TutorialContinue", "wait 1.5");
		Assert.False(Scenes.tutorial._continue.activeSelf);
		Assert.Equal(coins - 20, AppModel._data._coinCount);
		// With 100 coins, the next death brings the upgrade tutorial instead of the Upgrades
		// button.
		AppModel._data._coinCount = 100;
		Play.Do("touch right", "release");
		Play.Until(() => !AppModel._alive);
		Play.Do("wait 0.1");
		Assert.True(Scenes.tutorial._upgrade.activeSelf);
		Assert.False(Scenes.buttons["Upgrades"].activeSelf);
		Assert.True(AppModel._data._tutorialPreUpgrade);
		Play.Do("click TutorialUpgrade", "wait 0.1");
		Assert.False(Scenes.tutorial._upgrade.activeSelf);
		Assert.True(Scenes.upgrade.gameObject.activeInHierarchy);
	}
}
