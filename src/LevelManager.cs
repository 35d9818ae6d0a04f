/*
 * Sets up a level. In Awake it registers the static instance and places Player at a random child
 * of playerPositions. In Start it resets the static progress counters, reads the mode and level
 * number from PlayerPrefs, and fills the target counts for city mode (Modes 1) or jungle mode.
 * Those counts are sent to UIManager and summed into totalTasks. Other scripts raise levelTasks
 * and call CheckLevelComplete, which raises GameCompleteEvent two seconds after the two counts
 * match.
 */
using UnityEngine;

public class LevelManager : MonoBehaviour {

	/// <summary>
	/// This is the sum of the level's target counts, set at the end of CityMode or JungleMode.
	/// </summary>
	public static int totalTasks;
	/// <summary>
	/// Scripts such as EnemyAi raise this count, and CheckLevelComplete compares it with
	/// totalTasks.
	/// </summary>
	public static int levelTasks;
	public int BuildingCount, StreetLightsCount, VehicleCount, HumanCount, TreesCount;
	public int HipoCounts, ZebraCounts, LionCounts, ElephantCount, BearCount, GorilaCount;

	public GameObject Player;
	public GameObject playerPositions;
	int levelNumber;
	int rand;
	void Awake()
	{
		// Unity runs the Awake of every object active at load before any Start, so other scripts'
		// Start methods can already use instance.
		instance = this;

		// Range with int max is exclusive, so every spawn point can be picked.
		rand = Random.Range (0,playerPositions.transform.childCount);
		// Position and rotation both use the same rand, so both come from a single spawn point.
		Player.transform.position = playerPositions.transform.GetChild (rand).transform.position;
		Player.transform.rotation = playerPositions.transform.GetChild (rand).transform.rotation;
	}


	public void CheckLevelComplete()
	{
		// The test is exact equality, so it fires when the last task brings levelTasks up to
		// totalTasks.
		if (totalTasks == levelTasks) 
		{
			// Invoke runs on scaled time, so the 2 second delay stretches if Time.timeScale
			// changes.
			Invoke ("DelayComplete", 2);
		}
	}
	void DelayComplete()
	{
		EventManager.GameCompleteEvent.Invoke ();
	}

	public static LevelManager instance = null;

	// Use this for initialization
	void Start () {
		// Time is set back to 1 here because the end and pause handlers freeze it, and the value
		// persists across loads.
		Time.timeScale = 1;
		// These are static and would keep the last level's state across reloads without this
		// reset.
		levelTasks = 0;
		Constants.levelComplete = false;
		AICharacterControl._humanCount = 0;

		// The key has the form "mode" + Modes + "levelno", so Modes 1 reads "mode1levelno".
		levelNumber = PlayerPrefs.GetInt ("mode" + PlayerPrefs.GetInt ("Modes") + "levelno");
		Debug.Log ("Level Num : " + PlayerPrefs.GetInt ("mode" + PlayerPrefs.GetInt ("Modes") + "levelno"));
		if (PlayerPrefs.GetInt ("Modes") == 1) {
			CityMode ();
		} else {


			// Children of this object are level layouts in order, and level n activates child n-1;
			// a level number above the child count activates none.
			if (levelNumber <= this.transform.childCount) {
				transform.GetChild (PlayerPrefs.GetInt ("mode" + PlayerPrefs.GetInt ("Modes") + "levelno") - 1).transform.gameObject.SetActive (true);
			}
			JungleMode ();
		}
	}

	void CityMode()
	{
		// Only levels 1 to 10 assign counts; any field a branch leaves out keeps its Inspector
		// value.
		if (levelNumber == 1) {
			VehicleCount = 1;
			StreetLightsCount = 2;
		}
		else if(levelNumber == 2)
		{
			VehicleCount = 2;
			StreetLightsCount = 3;
			TreesCount = 1;
		}
		else if(levelNumber == 3)
		{
			VehicleCount = 3;
			TreesCount = 3;
			HumanCount = 1;
		}
		else if(levelNumber == 4)
		{
			VehicleCount = 2;
			TreesCount = 4;
			HumanCount = 2;
			BuildingCount = 2;
		}
		else if(levelNumber == 5)
		{
			VehicleCount = 3;
			TreesCount = 5;
			HumanCount = 1;
			BuildingCount = 3;
			StreetLightsCount = 5;
		}
		else if(levelNumber == 6)
		{
			VehicleCount = 4;
			TreesCount = 3;
			HumanCount = 2;
			BuildingCount = 4;
			StreetLightsCount = 5;
		}
		else if(levelNumber == 7)
		{
			VehicleCount = 3;
			TreesCount = 6;
			HumanCount = 3;
			BuildingCount = 3;
			StreetLightsCount = 3;
		}
		else if(levelNumber == 8)
		{
			VehicleCount = 6;
			TreesCount = 4;
			HumanCount = 4;
			BuildingCount = 2;
			StreetLightsCount = 5;
		}
		else if(levelNumber == 9)
		{
			VehicleCount = 5;
			TreesCount = 6;
			HumanCount = 3;
			BuildingCount = 4;
			StreetLightsCount = 6;
		}
		else if(levelNumber == 10)
		{
			VehicleCount = 8;
			TreesCount = 10;
			HumanCount = 5;
			BuildingCount = 10;
			StreetLightsCount = 15;
		}
		EventManager.ObjectiveDialogeEvent.Invoke (true,string.Empty);
		// Each call passes a type, the count done so far (0 at the start) and the target count;
		// EnemyAi later updates the human entry.
		UIManager.instance.AddCityTargets (ObjectTypes.human,0, instance.HumanCount);
		UIManager.instance.AddCityTargets (ObjectTypes.vehicle,0, instance.VehicleCount);
		UIManager.instance.AddCityTargets (ObjectTypes.pole,0, instance.StreetLightsCount);
		UIManager.instance.AddCityTargets (ObjectTypes.tree,0, instance.TreesCount);
		UIManager.instance.AddCityTargets (ObjectTypes.building,0, instance.BuildingCount);
		// For level 5 this gives 5 + 5 + 3 + 1 + 3 = 17 tasks.
		totalTasks = StreetLightsCount + TreesCount + VehicleCount + HumanCount + BuildingCount;
	}
	void JungleMode()
	{
		if (levelNumber <= this.transform.childCount) {
			transform.GetChild (PlayerPrefs.GetInt ("mode" + PlayerPrefs.GetInt ("Modes") + "levelno") - 1).transform.gameObject.SetActive (true);
		}
		// Each branch sets only some animal counts; the others keep their Inspector values.
		if (levelNumber == 1) {
			HipoCounts = 3;
			Debug.Log ("hipo count : "+HipoCounts);
		}
		else if(levelNumber == 2)
		{
			HipoCounts = 1;
			ZebraCounts = 2;

		}
		else if(levelNumber == 3)
		{
			LionCounts = 1;
			GorilaCount = 2;
			ElephantCount = 1;
		}
		else if(levelNumber == 4)
		{
			BearCount = 2;
			LionCounts = 2;

		}
		else if(levelNumber == 5)
		{
			BearCount = 1;
			LionCounts = 1;
			ElephantCount = 2;
			HipoCounts = 1;
		}
		else if(levelNumber == 6)
		{
			ZebraCounts = 2;
			LionCounts = 1;
			ElephantCount = 1;
			HipoCounts = 3;
		}
		else if(levelNumber == 7)
		{
			ZebraCounts = 3;
			GorilaCount = 2;
			ElephantCount = 1;
			HipoCounts = 1;
		}
		else if(levelNumber == 8)
		{
			ZebraCounts = 2;
			GorilaCount = 3;
			ElephantCount = 2;
			HipoCounts = 2;
			LionCounts = 2;
			BearCount = 1;
		}
		else if(levelNumber == 9)
		{
			ZebraCounts = 1;
			GorilaCount = 2;
			ElephantCount = 3;
			HipoCounts = 3;
			LionCounts =1;
			BearCount = 2;
		}
		else if(levelNumber == 10)
		{
			ZebraCounts = 3;
			GorilaCount = 2;
			ElephantCount = 3;
			HipoCounts = 3;
			LionCounts =2;
			BearCount = 2;
		}
		EventManager.ObjectiveDialogeEvent.Invoke (true,string.Empty);
		// The argument order here is type, target count and then 0, which differs from
		// AddCityTargets, where the current count comes before the target.
		UIManager.instance.AddTarget (AnimalType.Gorila,instance.GorilaCount,0);
		UIManager.instance.AddTarget (AnimalType.Bear,instance.BearCount,0);
		UIManager.instance.AddTarget (AnimalType.Elephant,instance.ElephantCount,0);
		UIManager.instance.AddTarget (AnimalType.Hipo,instance.HipoCounts,0);
		UIManager.instance.AddTarget (AnimalType.Lion,instance.LionCounts,0);
		UIManager.instance.AddTarget (AnimalType.Zebra,instance.ZebraCounts,0);
		// For level 8 this gives 2 + 2 + 2 + 2 + 1 + 3 = 12 tasks.
		totalTasks = HipoCounts+ZebraCounts+LionCounts+ElephantCount+BearCount+GorilaCount;
	}
}
