/*
 * Sends named custom analytics events, each carrying the same snapshot of level, coins, highscore,
 * game-services status and the like and review states, read from AppModel at call time.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.Analytics;

public static class RPAnalytics
{
	public static void TrackEvent(string name)
	{
		Analytics.CustomEvent(name, GetEventData());
	}

	private static IDictionary<string, object> GetEventData()
	{
		var eventData = new Dictionary<string, object>();

		eventData.Add ("currentLevel", AppModel._data._currentLevel);
		eventData.Add ("coinCount", AppModel._data._coinCount);
		eventData.Add ("highscore", AppModel._data._highscore);
		eventData.Add ("gameServices", AppModel._gameServicesActive);
		// Enum states are sent as their names.
		eventData.Add ("likeState", AppModel._data._likeState.ToString());
		eventData.Add ("reviewState", AppModel._data._reviewState.ToString());

		return eventData;
	}
}
