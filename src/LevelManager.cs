/*
 * Places the player for the level chosen in GameConstants. In test mode, Awake can override the
 * level and character with inspector values. Start picks the small or large player car on the gpm
 * object and binds the camera to it. Then loadLevel activates the matching level object, moves the
 * player to its starting point and fills gpm.firstObj and gpm.secondObj by tag. The car swap runs
 * before loadLevel, so the car that gets positioned is the one in use.
 */
using UnityEngine;

public class LevelManager : MonoBehaviour {
	/// <summary>
	/// When set in the inspector, currentLevel and currentCharacter replace the shared
	/// GameConstants values, so one level can be played straight from this scene.
	/// </summary>
	public	bool testMode;
	public	GamePlay gpm;
	/// <summary>
	/// Indexed by level number minus one, in step with startingPoints, so both arrays need an entry
	/// for every level in use; level 25 reads index 24.
	/// </summary>
	public	GameObject[]	levels;
	public	GameObject[]	startingPoints;
	public	int	currentLevel = 1;
	public	int	currentCharacter = 1;
	// Use this for initialization
	void Awake () {

		// Runs in Awake so the override is in place before the scene's Start methods, including
		// this one and GamePlayManager's, read activeLevel.
		if (testMode) {
			GameConstants.activeCharacter = currentCharacter;
			GameConstants.activeLevel = currentLevel;
		}
	}

	void Start () {
		// Characters 4 and 5 use the large car: it replaces gpm.player, the RCC camera is pointed
		// at it, backCam2 replaces backCam, and activeCar 2 records the choice. Every other
		// character keeps the default player and activeCar 1.
		if (GameConstants.activeCharacter == 4 || GameConstants.activeCharacter == 5) {
			gpm.largePlayer.SetActive (true);
			gpm.player = gpm.largePlayer;
			gpm.MainCam.GetComponent<RCC_Camera> ().SetPlayerCar (gpm.player);
			gpm.backCam = gpm.backCam2;
			GameConstants.activeCar = 2;
		} else {
			gpm.player.SetActive (true);
			GameConstants.activeCar = 1;
		}
		// Called after the car choice so the chosen car is the one moved to the start point.
		loadLevel ();
	}

	public void loadLevel(){

		// Level N activates levels[N-1] and places the player at startingPoints[N-1]; level 7, for
		// example, uses index 6 of both arrays.
		switch (GameConstants.activeLevel) {
		case 1:
			// The level is activated before the tag lookups, since FindGameObjectWithTag returns
			// only active objects.
			levels [0].SetActive (true);

			// Copying both position and rotation puts the car at the start point, facing the way
			// the marker faces.
			gpm.player.transform.position = startingPoints [0].gameObject.transform.position;
			gpm.player.transform.rotation = startingPoints [0].gameObject.transform.rotation;
			// Levels 1 to 11 have one objective, found by the tag one.
			gpm.firstObj = GameObject.FindGameObjectWithTag ("one");

			break;
		case 2:
			levels [1].SetActive (true);

			gpm.player.transform.position = startingPoints [1].gameObject.transform.position;
			gpm.player.transform.rotation = startingPoints [1].gameObject.transform.rotation;
			gpm.firstObj = GameObject.FindGameObjectWithTag ("one");
			break;
		case 3:
			levels [2].SetActive (true);

			gpm.player.transform.position = startingPoints [2].gameObject.transform.position;
			gpm.player.transform.rotation = startingPoints [2].gameObject.transform.rotation;
			gpm.firstObj = GameObject.FindGameObjectWithTag ("one");
			break;
		case 4:
			levels [3].SetActive (true);

			gpm.player.transform.position = startingPoints [3].gameObject.transform.position;
			gpm.player.transform.rotation = startingPoints [3].gameObject.transform.rotation;
			gpm.firstObj = GameObject.FindGameObjectWithTag ("one");
			break;
		case 5:
			levels [4].SetActive (true);

			gpm.player.transform.position = startingPoints [4].gameObject.transform.position;
			gpm.player.transform.rotation = startingPoints [4].gameObject.transform.rotation;
			gpm.firstObj = GameObject.FindGameObjectWithTag ("one");
			break;
		case 6:
			levels [5].SetActive (true);

			gpm.player.transform.position = startingPoints [5].gameObject.transform.position;
			gpm.player.transform.rotation = startingPoints [5].gameObject.transform.rotation;
			gpm.firstObj = GameObject.FindGameObjectWithTag ("one");
			break;
		case 7:
			levels [6].SetActive (true);

			gpm.player.transform.position = startingPoints [6].gameObject.transform.position;
			gpm.player.transform.rotation = startingPoints [6].gameObject.transform.rotation;
			gpm.firstObj = GameObject.FindGameObjectWithTag ("one");
			break;
		case 8:
			levels [7].SetActive (true);

			gpm.player.transform.position = startingPoints [7].gameObject.transform.position;
			gpm.player.transform.rotation = startingPoints [7].gameObject.transform.rotation;
			gpm.firstObj = GameObject.FindGameObjectWithTag ("one");
			break;
		case 9:
			levels [8].SetActive (true);

			gpm.player.transform.position = startingPoints [8].gameObject.transform.position;
			gpm.player.transform.rotation = startingPoints [8].gameObject.transform.rotation;
			gpm.firstObj = GameObject.FindGameObjectWithTag ("one");
			break;
		case 10:
			levels [9].SetActive (true);

			gpm.player.transform.position = startingPoints [9].gameObject.transform.position;
			gpm.player.transform.rotation = startingPoints [9].gameObject.transform.rotation;
			gpm.firstObj = GameObject.FindGameObjectWithTag ("one");
			break;
		case 11:
			levels [10].SetActive (true);

			gpm.player.transform.position = startingPoints [10].gameObject.transform.position;
			gpm.player.transform.rotation = startingPoints [10].gameObject.transform.rotation;
			gpm.firstObj = GameObject.FindGameObjectWithTag ("one");
			break;
		// From level 12, most levels also carry a second objective tagged two.
		case 12:
			levels [11].SetActive (true);

			gpm.player.transform.position = startingPoints [11].gameObject.transform.position;
			gpm.player.transform.rotation = startingPoints [11].gameObject.transform.rotation;
			gpm.firstObj = GameObject.FindGameObjectWithTag ("one");
			// secondObj is looked up while it is active and then hidden. Once inactive it can no
			// longer be found by tag, so gpm keeps the reference for later.
			gpm.secondObj = GameObject.FindGameObjectWithTag ("two");
			gpm.secondObj.SetActive (false);
			break;
		// Level 13 only activates the level and places the player; firstObj and secondObj are not
		// set here and keep whatever gpm already holds.
		case 13:
			levels [12].SetActive (true);

			gpm.player.transform.position = startingPoints [12].gameObject.transform.position;
			gpm.player.transform.rotation = startingPoints [12].gameObject.transform.rotation;
			break;
		case 14:
			levels [13].SetActive (true);

			gpm.player.transform.position = startingPoints [13].gameObject.transform.position;
			gpm.player.transform.rotation = startingPoints [13].gameObject.transform.rotation;
			gpm.firstObj = GameObject.FindGameObjectWithTag ("one");
			gpm.secondObj = GameObject.FindGameObjectWithTag ("two");
			gpm.secondObj.SetActive (false);
			break;
		case 15:
			levels [14].SetActive (true);

			gpm.player.transform.position = startingPoints [14].gameObject.transform.position;
			gpm.player.transform.rotation = startingPoints [14].gameObject.transform.rotation;
			gpm.firstObj = GameObject.FindGameObjectWithTag ("one");
			gpm.secondObj = GameObject.FindGameObjectWithTag ("two");
			gpm.secondObj.SetActive (false);
			break;
		case 16:
			levels [15].SetActive (true);

			gpm.player.transform.position = startingPoints [15].gameObject.transform.position;
			gpm.player.transform.rotation = startingPoints [15].gameObject.transform.rotation;
			gpm.firstObj = GameObject.FindGameObjectWithTag ("one");
			gpm.secondObj = GameObject.FindGameObjectWithTag ("two");
			gpm.secondObj.SetActive (false);
			break;
		// Like level 13, level 17 sets no objective references.
		case 17:
			levels [16].SetActive (true);

			gpm.player.transform.position = startingPoints [16].gameObject.transform.position;
			gpm.player.transform.rotation = startingPoints [16].gameObject.transform.rotation;
			break;
		case 18:
			levels [17].SetActive (true);

			gpm.player.transform.position = startingPoints [17].gameObject.transform.position;
			gpm.player.transform.rotation = startingPoints [17].gameObject.transform.rotation;
			gpm.firstObj = GameObject.FindGameObjectWithTag ("one");
			gpm.secondObj = GameObject.FindGameObjectWithTag ("two");
			gpm.secondObj.SetActive (false);
			break;
		case 19:
			levels [18].SetActive (true);

			gpm.player.transform.position = startingPoints [18].gameObject.transform.position;
			gpm.player.transform.rotation = startingPoints [18].gameObject.transform.rotation;
			gpm.firstObj = GameObject.FindGameObjectWithTag ("one");
			gpm.secondObj = GameObject.FindGameObjectWithTag ("two");
			gpm.secondObj.SetActive (false);
			break;
		// Level 20 also sets no objective references.
		case 20:
			levels [19].SetActive (true);

			gpm.player.transform.position = startingPoints [19].gameObject.transform.position;
			gpm.player.transform.rotation = startingPoints [19].gameObject.transform.rotation;
			break;
		case 21:
			levels [20].SetActive (true);

			gpm.player.transform.position = startingPoints [20].gameObject.transform.position;
			gpm.player.transform.rotation = startingPoints [20].gameObject.transform.rotation;
			gpm.firstObj = GameObject.FindGameObjectWithTag ("one");
			gpm.secondObj = GameObject.FindGameObjectWithTag ("two");
			gpm.secondObj.SetActive (false);
			break;
		case 22:
			levels [21].SetActive (true);

			gpm.player.transform.position = startingPoints [21].gameObject.transform.position;
			gpm.player.transform.rotation = startingPoints [21].gameObject.transform.rotation;
			gpm.firstObj = GameObject.FindGameObjectWithTag ("one");
			gpm.secondObj = GameObject.FindGameObjectWithTag ("two");
			gpm.secondObj.SetActive (false);
			break;
		case 23:
			levels [22].SetActive (true);

			gpm.player.transform.position = startingPoints [22].gameObject.transform.position;
			gpm.player.transform.rotation = startingPoints [22].gameObject.transform.rotation;
			gpm.firstObj = GameObject.FindGameObjectWithTag ("one");
			gpm.secondObj = GameObject.FindGameObjectWithTag ("two");
			gpm.secondObj.SetActive (false);
			break;
		case 24:
			levels [23].SetActive (true);

			gpm.player.transform.position = startingPoints [23].gameObject.transform.position;
			gpm.player.transform.rotation = startingPoints [23].gameObject.transform.rotation;
			gpm.firstObj = GameObject.FindGameObjectWithTag ("one");
			gpm.secondObj = GameObject.FindGameObjectWithTag ("two");
			gpm.secondObj.SetActive (false);
			break;
		// Level 25 is the highest case, so levels and startingPoints need at least 25 entries for
		// it.
		case 25:
			levels [24].SetActive (true);

			gpm.player.transform.position = startingPoints [24].gameObject.transform.position;
			gpm.player.transform.rotation = startingPoints [24].gameObject.transform.rotation;
			gpm.firstObj = GameObject.FindGameObjectWithTag ("one");
			gpm.secondObj = GameObject.FindGameObjectWithTag ("two");
			gpm.secondObj.SetActive (false);
			break;
		// Level 0, negative values and anything above 25 activate no level and leave the player
		// where the scene put it.
		default:
			break;
		}}}
