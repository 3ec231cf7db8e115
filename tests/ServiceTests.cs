/*
 * Drives the upgrade screen, the review prompt, the remove-ads purchase, ads and game services
 * through host commands, then checks scene objects and what the services print. Most tests start
 * from Play.Fresh. The purchase-failure test runs the host as its own process instead. DieAt ends
 * runs at a chosen distance, so prompts and ad counts can be triggered without real climbing.
 */
using System;
using System.IO;
using System.Linq;
using Spine.Unity;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using Xunit;

// Jobs 10 to 13 and 15: upgrades, the review prompt, remove-ads, ads, leaderboards and achievements.
public class ServiceTests
{
	/// <summary>
	/// Starts a run, jumps its distance straight to the given value, waits until the climber dies,
	/// then waits 0.1 s for the end screen.
	/// </summary>
	private static void DieAt(float distance)
	{
		Play.Do("click Play");
		AppModel._currentDistance = distance;
		Play.Until(() => !AppModel._alive);
		Play.Do("wait 0.1");
	}

	private static string Label(string button)
	{
		return Scenes.buttons[button].GetComponentInChildren<Text>().text;
	}

	[Fact]
	public void UpgradesCostCoinsAreFreeOnceBoughtAndChangeTheClimber()
	{
		Play.Fresh();
		// The button is moved to y -300 so the marker check near the end can expect a child
		// between -315 and -285.
		Scenes.buttons["Upgrades"].transform.position = new Vector3(200, -300);
		AppModel._data._coinCount = 400;
		Play.Do("click Upgrades");
		Assert.Equal("Level: 1", Scenes.level.text);
		Assert.Equal("Upgrade (100)", Label("Upgrade"));
		Assert.Equal("400", Scenes.upgradeCoins.text);
		// Level 1 to 2 costs 100, leaving 300; the next level is priced at 250.
		Play.Do("click Upgrade");
		Assert.Equal(300, AppModel._data._coinCount);
		Assert.Equal("Level: 2", Scenes.level.text);
		Assert.Equal("Upgrade (250)", Label("Upgrade"));
		Assert.Equal(2, Scenes.climber.GetComponent<CombinedSkin>()._level);
		Assert.Equal("arms_1/hand", Scenes.climber.GetComponent<SkeletonAnimation>().skeleton.Skin.GetAttachment(2, "hand").Name);
		Assert.Contains("ACHIEVEMENT_ID_PLACEHOLDER_1 100%", Play.Printed(() => Social.ShowAchievementsUI()));
		// After a downgrade, the level already bought is free again: the free step plus the 250
		// step leave 300 − 250 = 50 coins, too few for the 500 step.
		Play.Do("click Downgrade");
		Assert.Equal("Upgrade (FREE)", Label("Upgrade"));
		Play.Do("click Upgrade", "click Upgrade");
		Assert.Equal(50, AppModel._data._coinCount);
		Assert.Equal("Upgrade (500)", Label("Upgrade"));
		Assert.False(Scenes.buttons["Upgrade"].GetComponent<ButtonScript>()._enabled);
		// The disabled button leaves the level at 3.
		Play.Do("click Upgrade");
		Assert.Equal(3, AppModel._data._currentLevel);
		Play.Do("click Back");
		Assert.False(Scenes.upgrade.gameObject.activeInHierarchy);
		Play.Do("click Play", "touch right", "wait 0.2");
		Assert.Equal(0.85f, Scenes.climber.transform.position.x, 2);
		// Coins raised during the run make the Upgrades button show its marker and set
		// CanAffordUpgrade on the next death.
		AppModel._data._coinCount = 5000;
		Play.Until(() => !AppModel._alive);
		Play.Do("wait 0.1");
		Assert.Equal(1, Scenes.buttons["Upgrades"].transform.GetChild(1).childCount);
		Assert.InRange(Scenes.buttons["Upgrades"].transform.GetChild(1).GetChild(0).position.y, -315, -285);
		Assert.True(Scenes.buttons["Upgrades"].GetComponent<Animator>().GetBool("CanAffordUpgrade"));
		Play.Do("click Upgrades", "click Upgrade", "click Upgrade");
		// Reopening the screen leaves a single UpgradeScene object, and at level 5 the Upgrade
		// button is deactivated.
		Assert.Single(GameObject.FindGameObjectsWithTag("UpgradeScene"));
		Assert.Equal(5, AppModel._data._currentLevel);
		Assert.False(Scenes.buttons["Upgrade"].activeSelf);
		Assert.Contains("ACHIEVEMENT_ID_PLACEHOLDER_2 100%", Play.Printed(() => Social.ShowAchievementsUI()));
	}

	[Fact]
	public void LikingAndRatingOpensTheStorePage()
	{
		Play.Fresh();
		// On fresh data, a death at 50 m brings up the review prompt.
		DieAt(50);
		Assert.True(Scenes.review.activeSelf);
		Assert.Equal("Good rocket panting!\nDo you like it?", Scenes.reviewText.text);
		Play.Do("click ReviewYes");
		Assert.Equal("Great!\nWould you like\nto rate it?", Scenes.reviewText.text);
		Play.Do("click ReviewYes");
		Assert.False(Scenes.review.activeSelf);
		Assert.Equal("market://details?id=com.example.treegame", Application.openedURL);
	}

	[Fact]
	public void NotRatingNowAsksAgainAfterThreeDaysThenNoMeansNever()
	{
		Play.Fresh();
		// With ads removed, the fourth death's ad can't get in the way of these four deaths.
		AppModel._data._noAdsPurchased = true;
		DieAt(50);
		Play.Do("click ReviewYes", "click ReviewNo");
		Assert.False(Scenes.review.activeSelf);
		Assert.Equal(ReviewState.No, AppModel._data._reviewState);
		DieAt(50);
		// Answering "not now" sets ReviewState.No; the prompt stays away until more than three
		// days have passed since the last request.
		Assert.False(Scenes.review.activeSelf);
		AppModel._data._lastReviewRequest = DateTime.Now.AddDays(-3.1);
		DieAt(50);
		Assert.Equal("Good game this.\nWould you like\nto rate it?", Scenes.reviewText.text);
		Play.Do("click ReviewNo");
		Assert.Equal(ReviewState.Never, AppModel._data._reviewState);
		// Once the state is Never, even a four-day gap brings no prompt.
		AppModel._data._lastReviewRequest = DateTime.Now.AddDays(-4);
		DieAt(50);
		Assert.False(Scenes.review.activeSelf);
	}

	[Theory]
	[InlineData("ReviewYes", "mailto:feedback@studio.example?subject=Rocket%20Pants%20feedback&body=")]
	[InlineData("ReviewNo", null)]
	public void NotLikingItOffersFeedbackByMailOrClosesForGood(string answer, string mail)
	{
		Play.Fresh();
		// openedURL is static, so a value left by an earlier test is cleared first.
		Application.openedURL = null;
		DieAt(50);
		Play.Do("click ReviewNo");
		Assert.Equal("We're sorry to hear that, care to let us know why?", Scenes.reviewText.text);
		// After a dislike, yes opens the feedback mail and no opens nothing; either way the prompt
		// never returns.
		Play.Do("click " + answer);
		Assert.False(Scenes.review.activeSelf);
		Assert.Equal(mail, Application.openedURL);
		DieAt(50);
		Assert.False(Scenes.review.activeSelf);
	}

	[Fact]
	public void RemoveAdsShowsThePriceAndTheStoreAnswersUnpaid()
	{
		// Runs in its own host process with its own data folder. The store answers with a failure,
		// so ProcessPurchase never runs, and the last dialog line shows it hidden with the NoAds
		// button back.
		var output = Play.RunHost(Path.Combine(Path.GetTempPath(), "game-ads-" + Guid.NewGuid().ToString("N")),
			"click NoAds\nstate\nclick BuyYes\nwait 0.1\nstate\nclick NoAds\nclick BuyNo\nstate\n");
		Assert.Contains("purchase dialog: shown \"Remove all ads for only $0.99!\"", output);
		Assert.Contains("OnPurchaseFailed: FAIL. Product: 'rocket_pants_remove_ads'", output);
		Assert.Contains("analytics: transaction rocket_pants_remove_ads", output);
		Assert.DoesNotContain("ProcessPurchase", output);
		Assert.Equal("purchase dialog: hidden, NoAds button shown", output.Split('\n').Last(l => l.StartsWith("purchase dialog")).Trim());
	}

	[Fact]
	public void ACompletedPurchaseHidesNoAdsAndStopsAds()
	{
		Play.Fresh();
		var product = new Product(new ProductDefinition("rocket_pants_remove_ads", "rocket_pants_remove_ads"), new ProductMetadata("$0.99"), true);
		// Calls ProcessPurchase directly with a built product, standing in for a completed store
		// purchase.
		Scenes.purchase.ProcessPurchase(new PurchaseEventArgs(product));
		Play.Do("wait 0.1");
		Assert.True(AppModel._data._noAdsPurchased);
		Assert.False(Scenes.buttons["NoAds"].activeSelf);
		// Three deaths past 10 m would set _showAd without the purchase.
		DieAt(11);
		DieAt(11);
		DieAt(11);
		Assert.False(AppModel._showAd);
	}

	[Fact]
	public void EveryThirdDeathPast10mShowsAnAdOnTheNextPlay()
	{
		Play.Fresh();
		DieAt(11);
		// Only deaths past 10 m count: 11, 5, 11 is two, so the third death at 11 m is what sets
		// _showAd.
		DieAt(5);
		DieAt(11);
		Assert.False(AppModel._showAd);
		DieAt(11);
		Assert.True(AppModel._showAd);
		// The ad plays on the next Play, its backdrop clears after 0.1 s, and the flag resets.
		var printed = Play.Printed(() => Play.Do("click Play"));
		Assert.Contains("ad: an ad plays", printed);
		Assert.True(Scenes.adBackdrop.activeSelf);
		Play.Do("wait 0.1");
		Assert.False(Scenes.adBackdrop.activeSelf);
		Assert.False(AppModel._showAd);
	}

	[Fact]
	public void LeaderboardAndAchievementsShowAndScoresStandAlongTheTree()
	{
		Play.Fresh();
		DieAt(0);
		// Removing \r makes the check pass whatever line endings are printed.
		Assert.Contains("leaderboard YOUR_LEADERBOARD_ID:\n  1: Player 1", Play.Printed(() => Play.Do("click Leaderboards")).Replace("\r", ""));
		var achievements = Play.Printed(() => Play.Do("click Achievements"));
		Assert.Contains("ACHIEVEMENT_ID_TOP_10_LEADERBOARD 100%", achievements);
		Assert.Contains("ACHIEVEMENT_ID_PAT_YOURSELF_ON_THE_BACK 100%", achievements);
		Play.Do("click Play");
		var label = Scenes.scoreCanvas.transform.GetChild(0);
		Assert.Equal("1: Player", label.GetComponent<Text>().text);
		// A score of 1 puts the label at −2 + 1 / 0.1391 ≈ 5.19, compared after rounding to whole
		// units.
		Assert.Equal(-2f + 1 / 0.1391f, label.position.y, 0);
	}
}
