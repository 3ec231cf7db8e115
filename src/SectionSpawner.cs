/*
 * Streams tree sections upward as the player climbs. Start reads section map names from a
 * Resources XML file, makes a pool of three section objects and spawns the first one. Update adds
 * the next section once the last one drops below y 10, converts how far that section has moved
 * into distance, and spawns a one-time easter egg past LevelLength. Each new section is stacked on
 * the previous one when its loader reports that it has loaded. Leaderboard labels are placed on a
 * canvas at the height of each score's distance.
 */
using UnityEngine;
using System.Collections.Generic;

public delegate void OnSectionLoaded(GameObject go);

public class SectionSpawner : MonoBehaviour {
	
	public GameObject _sectionPrefab;
	
	public GameObject _scoreLabelPrefab;
	public GameObject _scoreCanvas;
	
	public GameObject _easterEggPrefab;
	
	private List<string> sections = new List<string>();
	
	private int currentIndex = 0;
	
	private GameObject previousSection;
	private float previousSectionY;
	
	private bool sectionLoading = false;
	private bool easterEggShown = false;
	
	/// <summary>
	/// Converts world units scrolled into distance units: 10 units of downward movement add 1.391
	/// distance.
	/// </summary>
	const float DistanceRatio = 0.1391f;
	
	private EZObjectPool objectPool;
	
	private SectionLoader lastSectionLoader = null;
	
	private bool scoresSpawned = false;
	
	void Start () 
	{
		TextAsset xmlDoc = (TextAsset)Resources.Load("level_sections");
		TinyXmlReader xmlReader = new TinyXmlReader(xmlDoc.text);
		
		objectPool = EZObjectPool.CreateObjectPool(_sectionPrefab, "Prefabs/" + _sectionPrefab.name, 3, true, true, true);
		
		while (xmlReader.Read())
		{
			if (xmlReader.isOpeningTag && xmlReader.tagName == "section")
			{
				sections.Add(xmlReader.content);
			}
		}
		
		SpawnNextSection();
	}
	
	void Update()
	{
		if (AppModel._alive && previousSection != null)
		{
			// Update distance travelled
			var sectionY = previousSection.transform.position.y;
			
			// Sections move down, so the old Y minus the new Y is positive while climbing.
			var change = previousSectionY - sectionY;
			
			AppModel._currentDistance += change * DistanceRatio;
			
			previousSectionY = sectionY;
			
			// sectionLoading stays true until PositionSection runs, so only one section loads at a
			// time.
			if (!sectionLoading && previousSection != null)
			{
				if (previousSection.transform.position.y < 10)
				{
					SpawnNextSection();
				}
			}
			
			if (AppModel._currentDistance > AppModel.LevelLength && !easterEggShown)
			{
				SpawnEasterEgg();
			}
		}
	}
	
	void SpawnNextSection()
	{
		// The later spawn Y is provisional; PositionSection moves the section onto the previous
		// one once it has loaded.
		Vector3 position = (previousSection == null) ? new Vector3(-4.07f, 8.5f) : new Vector3(-4.07f, 30f);
		
		// Leaderboard labels are refreshed each time the section list starts over from index 0.
		if (currentIndex == 0)
		{
			scoresSpawned = false;
		}
		
		if (!scoresSpawned && AppModel._gameServicesActive)
		{
			SpawnScoreLabels();
		}
		
		sectionLoading = true;
		TextAsset mapFile = (TextAsset)Resources.Load("Tilemaps/" + sections[currentIndex]);
		
		GameObject go;
		if (objectPool.TryGetNextObject(position, Quaternion.identity, out go))
		{
			lastSectionLoader = go.GetComponent<SectionLoader>();
			
			lastSectionLoader._mapFile = mapFile;
			lastSectionLoader._sectionLoaded = delegate(GameObject section)
			{
				PositionSection(section);
			};
			
			go.transform.SetParent(transform, false);
			
			lastSectionLoader.LoadMap();
		}
		
		// Wraps to 0 after the last section, so the list repeats in order.
		currentIndex++;
		
		if (currentIndex >= sections.Count)
		{
			currentIndex = 0;
		}
	}
	
	void SpawnEasterEgg()
	{
		Vector3 pos = new Vector3(2f, 8f);
		Instantiate(_easterEggPrefab, pos, Quaternion.identity);
		
		easterEggShown = true;
	}
	
	public void SpawnScoreLabels()
	{
		scoresSpawned = true;
		
		RemoveAllScoreLabels();

		// Requests up to 20 top all-time public scores; user names are looked up before any labels
		// are spawned.
		GooglePlayGames.PlayGamesPlatform.Instance.LoadScores(
		"YOUR_LEADERBOARD_ID",
			GooglePlayGames.BasicApi.LeaderboardStart.TopScores,
			20,
			GooglePlayGames.BasicApi.LeaderboardCollection.Public,
			GooglePlayGames.BasicApi.LeaderboardTimeSpan.AllTime,
			(GooglePlayGames.BasicApi.LeaderboardScoreData data) =>
			{
				if (data.Scores.Length > 0)
				{
					List<string> userIds = new List<string>();
					foreach (var myScore in data.Scores)
					{
						userIds.Add(myScore.userID);
					}
					LoadPlayers(data.Scores, userIds);
				}
			});
	}
	
	void LoadPlayers(UnityEngine.SocialPlatforms.IScore[] scores, List<string> userIds)
	{
		Social.LoadUsers(userIds.ToArray(), (UnityEngine.SocialPlatforms.IUserProfile[] users) =>
		{
		foreach (var score in scores)
		{
			UnityEngine.SocialPlatforms.IUserProfile user = FindUser(users, score.userID);
			// Scores whose user was not returned get no label.
			if (user == null) continue;
			SpawnScoreLabel(score.rank, score.value, user.userName);
		}
		});
	}
	
	UnityEngine.SocialPlatforms.IUserProfile FindUser(UnityEngine.SocialPlatforms.IUserProfile[] users, string userID)
	{
		UnityEngine.SocialPlatforms.IUserProfile user = null;
		
		// There is no early exit, so with duplicate ids the last match wins.
		foreach (var u in users)
		{
			if (u.id == userID)
			{
				user = u;
			}
		}
		
		return user;
	}
	
	void RemoveAllScoreLabels()
	{
		foreach (Transform t in _scoreCanvas.transform)
		{
			Destroy(t.gameObject);
		}
	}
	
	void SpawnScoreLabel(int rank, float distance, string name)
	{
		/* -2f is the start vertical offset. Score data is shifted by the current traveled distance and then put into Camera space. */
		float startingDistance = -2f;
		// Inverse of DistanceRatio: a score 13.91 ahead of the current distance is 100 world units
		// above, so the label Y starts at 98.
		float inGameDistanceTravelled = (distance - AppModel._currentDistance) / DistanceRatio;
		
		Vector2 positionWorld = new Vector2(20, startingDistance + inGameDistanceTravelled);
		
		/* Canvas label is positioned to the correct z-coordinate and the appropriate coordinates. Right coordinate is 20 as anything outside of the screen should be
		 hidden by the camera, but still appear when the user scrolls the map to that distance. */
		
		/* Convert X and Y to screen coordinates */
		Vector2 screenPoint = Camera.main.WorldToScreenPoint(positionWorld);

		Vector2 position;
				RectTransformUtility.ScreenPointToLocalPointInRectangle(_scoreCanvas.GetComponent<RectTransform>(), screenPoint, Camera.main, out position);
		
		// Only the canvas-local Y is kept; X is fixed at 20.
		Vector3 pos = new Vector3(20, position.y, 0);
		
		// Spawn label
		GameObject scoreLabel = Instantiate(_scoreLabelPrefab, pos, Quaternion.identity);
		
		/* Set the parent to the canvas; this way the screen space should work properly and everything works as expected. */
		scoreLabel.transform.SetParent(_scoreCanvas.transform, false);
		
		scoreLabel.GetComponent<UnityEngine.UI.Text>().text = rank + ": " + name;
	}
	
	void PositionSection(GameObject section)
	{
		if (previousSection != null)
		{
			var pos = section.transform.position;
			
			// Stacks the new section on top at the previous Y plus the full height of the
			// just-loaded trunk, for example 5 + 2 × 20 extents = 45.
			pos.y = previousSection.transform.position.y + (lastSectionLoader._renderer.bounds.extents.y * 2);
			
			section.transform.position = pos;
		}
		
		previousSection = section;
		previousSectionY = previousSection.transform.position.y;
		sectionLoading = false;
	}
	
	float PreviousSectionY()
	{
		return Camera.main.WorldToScreenPoint(previousSection.transform.position).y;
	}
	
	public void ResetLevel()
	{
		// Cleared before the respawn below, because SpawnNextSection uses a null previousSection
		// to pick the starting position.
		previousSection = null;
		currentIndex = 0;
		easterEggShown = false;
	
		foreach (Transform t in transform)
		{
			t.GetComponent<SectionLoader>().DisableObstacles();
		}
		
		SpawnNextSection();
	}
}
