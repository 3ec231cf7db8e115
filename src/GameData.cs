/*
 * Persistent player progress and settings. Every public property writes its private field and then
 * calls AppModel.Save, so each assignment triggers a save. A compound assignment such as += runs
 * the setter once, so it also saves once. Level and purchased level start at 1 and sound starts
 * enabled; the other counters and flags start at zero or false.
 */
using System;

[Serializable]
public class GameData 
{
	/// <summary>
	/// Changing several values in a row saves once per value, not once for the batch.
	/// </summary>
	private int currentLevel = 1, 
	purchasedLevel = 1, 
	coinCount, 
	totalCoinCount, 
	totalContinueCount, 
	highscore;

	private float totalDistance;
	private float totalRocketTime;

	private bool soundEnabled = true,
	noAdsPurchased,
	tutorialSwitch,
	tutorialRocket,
	tutorialContinue,
	tutorialPreUpgrade,
	tutorialUpgrade;

	private LikeState likeState;
	private ReviewState reviewState;
	/// <summary>
	/// Nullable, so it holds no time until one is assigned.
	/// </summary>
	private DateTime? lastReviewRequest;

	public int _currentLevel
	{
		get 
		{
			return currentLevel;
		}
		set 
		{
			currentLevel = value;
			// The setter saves immediately, and every property below follows the same pattern.
			AppModel.Save();
		}
	}

	public int _purchasedLevel
	{
		get 
		{
			return purchasedLevel;
		}
		set 
		{
			purchasedLevel = value;
			AppModel.Save();
		}
	}

	public int _coinCount
	{
		get 
		{
			return coinCount;
		}
		set 
		{
			coinCount = value;
			AppModel.Save();
		}
	}

	public int _totalCoinCount
	{
		get 
		{
			return totalCoinCount;
		}
		set 
		{
			totalCoinCount = value;
			AppModel.Save();
		}
	}

	public int _totalContinueCount
	{
		get 
		{
			return totalContinueCount;
		}
		set 
		{
			totalContinueCount = value;
			AppModel.Save();
		}
	}

	/// <summary>
	/// ShowMainMenu reads this value for the Best label.
	/// </summary>
	public int _highscore
	{
		get 
		{
			return highscore;
		}
		set 
		{
			highscore = value;
			AppModel.Save();
		}
	}

	public float _totalDistance
	{
		get 
		{
			return totalDistance;
		}
		set 
		{
			totalDistance = value;
			AppModel.Save();
		}
	}

	public float _totalRocketTime
	{
		get 
		{
			return totalRocketTime;
		}
		set 
		{
			totalRocketTime = value;
			AppModel.Save();
		}
	}

	public bool _soundEnabled
	{
		get 
		{
			return soundEnabled;
		}
		set 
		{
			soundEnabled = value;
			AppModel.Save();
		}
	}

	public LikeState _likeState
	{
		get 
		{
			return likeState;
		}
		set 
		{
			likeState = value;
			AppModel.Save();
		}
	}

	public ReviewState _reviewState
	{
		get 
		{
			return reviewState;
		}
		set 
		{
			reviewState = value;
			AppModel.Save();
		}
	}

	public DateTime? _lastReviewRequest
	{
		get 
		{
			return lastReviewRequest;
		}
		set
		{
			lastReviewRequest = value;
			AppModel.Save();
		}
	}

	public bool _noAdsPurchased
	{
		get 
		{
			return noAdsPurchased;
		}
		set 
		{
			noAdsPurchased = value;
			AppModel.Save();
		}
	}

	public bool _tutorialSwitch
	{
		get 
		{
			return tutorialSwitch;
		}
		set 
		{
			tutorialSwitch = value;
			AppModel.Save();
		}
	}

	public bool _tutorialRocket
	{
		get 
		{
			return tutorialRocket;
		}
		set 
		{
			tutorialRocket = value;
			AppModel.Save();
		}
	}

	public bool _tutorialContinue
	{
		get 
		{
			return tutorialContinue;
		}
		set 
		{
			tutorialContinue = value;
			AppModel.Save();
		}
	}

	public bool _tutorialPreUpgrade
	{
		get 
		{
			return tutorialPreUpgrade;
		}
		set 
		{
			tutorialPreUpgrade = value;
			AppModel.Save();
		}
	}

	public bool _tutorialUpgrade
	{
		get 
		{
			return tutorialUpgrade;
		}
		set 
		{
			tutorialUpgrade = value;
			AppModel.Save();
		}
	}
}
