/*
 * Spawns a level's items along the track as the player's trunk moves forward, and destroys them
 * once they are left behind. Start loads the prefabs for the selected level and reads the item
 * list from a text resource as flat triples of x, y and type. It then places the player at a
 * type-1 entry, reports finish data to WorldController, sizes the instance array and makes 60
 * first Create calls. FixedUpdate calls Create on every step for the first 600 steps and on every
 * sixth step after that. Create keeps two cursors into the list, one for spawning and one for
 * destroying, and moves each by at most one triple per call.
 */
using UnityEngine;
using System;
using System.IO;
using System.Collections;

public class CreateItems : MonoBehaviour {
	GameObject worldController;
	string levelselection;
	string levelpath;
	string vehicleselection;
	int frames = 0;
	/// <summary>
	/// Stays true until frame 600, so Create runs on every early step.
	/// </summary>
	bool createThisStep=true;
	string[] txtTemp;
	/// <summary>
	/// Each item takes three consecutive list entries: x, y, type.
	/// </summary>
	int itemsQuantity = 3;
	GameObject player;
	GameObject trunk;
	float playerPosX; //player's position
	GameObject[] go;
	/// <summary>
	/// List index of the x of the next triple to spawn; it is also the slot used in go.
	/// </summary>
	int optimizeIndexAdd = 0;
	/// <summary>
	/// List index of the x of the next triple to destroy.
	/// </summary>
	int optimizeIndexRemove = 0;
	GameObject itemPrefab;
	GameObject box1Prefab;
	GameObject finishPrefab;
	GameObject rock1Prefab;
	GameObject bomb1Prefab;
	GameObject poisonplant1Prefab;
	GameObject poisonplant2Prefab;
	GameObject decoration1Prefab;
	GameObject decoration2Prefab;
	GameObject coin1Prefab;
	GameObject coin2Prefab;
	GameObject diamond1randomPrefab;
	GameObject diamond1Prefab;
	GameObject diamond2Prefab;
	GameObject diamond3Prefab;
	GameObject ghostBikePrefab;
	bool addItem;
	ArrayList itemList = new ArrayList ();
	float terrainScale = 0.3f; //All height and width values are multiplied by this amount to fit the environment
	/// <summary>
	/// Multiplies a spawned item's scale; it is reset to 1 for every item and made random only for
	/// the two decoration types.
	/// </summary>
	float decorationScale = 1f;

	// Use this for initialization
	void Start () 
	{
		worldController = GameObject.Find ("WorldController");
		LoadSettings ();
		//--------------PATHS
		trunk = GameObject.Find ("trunk_" + vehicleselection);
		player = GameObject.Find(vehicleselection+"(Clone)");

		// Order matters: the item list must be loaded before the finish, array and player setup
		// read it, and the prefabs and list must exist before Create runs.
		SetLevelItems ();
		LoadItemsTxt ();
		SetFinishPosition ();
		SetGoArray ();
		SetPlayerPosition ();
		for (int i = 0; i < 60; i++) {
			Create ();
		}
	}
	void SetLevelItems()
	{
		box1Prefab = (GameObject)Resources.Load ("Stages/" + levelpath + "/box1");
		finishPrefab = (GameObject)Resources.Load ("Prefabs/finish");
		rock1Prefab = (GameObject)Resources.Load ("Stages/" + levelpath + "/rock1");
		bomb1Prefab = (GameObject)Resources.Load ("Prefabs/bomb1");
		poisonplant1Prefab = (GameObject)Resources.Load ("Stages/" + levelpath + "/poisonplant1");
		poisonplant2Prefab = (GameObject)Resources.Load ("Stages/" + levelpath + "/poisonplant2");
		decoration1Prefab = (GameObject)Resources.Load ("Stages/" + levelpath + "/decoration1");
		decoration2Prefab = (GameObject)Resources.Load ("Stages/" + levelpath + "/decoration2");
		coin1Prefab = (GameObject)Resources.Load ("Prefabs/coin1");
		coin2Prefab = (GameObject)Resources.Load ("Prefabs/coin2");
		diamond1randomPrefab = (GameObject)Resources.Load ("Prefabs/diamond1random");
		diamond1Prefab = (GameObject)Resources.Load ("Prefabs/diamond1");
		diamond2Prefab = (GameObject)Resources.Load ("Prefabs/diamond2");
		diamond3Prefab = (GameObject)Resources.Load ("Prefabs/diamond3");
		ghostBikePrefab = (GameObject)Resources.Load ("Prefabs/GhostBike");
	}
	void LoadItemsTxt()
	{
		// Only the first line of the resource is read and split on ';'; if the resource or that
		// line is missing, itemList stays empty.
		TextAsset tempText = Resources.Load<TextAsset> ("Stages/" + levelselection + "_items");
		txtTemp = null;
		if (tempText != null) {
			using (StreamReader sr = new StreamReader (new MemoryStream (tempText.bytes))) {
				string lineTemp = sr.ReadLine ();
				if (lineTemp != null) {
					txtTemp = lineTemp.Split (';');
				}
				sr.Close ();
			}
		}

		if (txtTemp != null) {

			int j = 0;
			for (int i = 0; i < txtTemp.Length; i++) {
				j++;
				if (j <= 2) {
					// Each field is parsed as a float, and float.Parse throws FormatException on
					// text that is not a number.
					itemList.Add (float.Parse (txtTemp [i]));
				} else {
					itemList.Add (float.Parse (txtTemp [i]));
				}
				if (j == itemsQuantity) {
					j = 0;
				}
			}
		}
	}
	void SetPlayerPosition()
	{
		// Starts at index 2, the first type slot. If several entries have type 1, the last one
		// sets the position, at z -18.
		for (int a = 2; a < itemList.Count; a += itemsQuantity) {
			if ((float)itemList [a] == 1f) {
				player.transform.position = new Vector3 ((float)itemList [a - 2] * terrainScale, (float)itemList [a - 1] * terrainScale, -18f);
			}
		}
	}
	void SetFinishPosition()
	{
		int j = 0;
		float finishX = 0f;
		float finishWidth = 0f;
		for (int i = 0; i < itemList.Count; i++) {
			// j counts 0, 1, 2 within each triple; at the type slot it is set to -1 so that the
			// j++ below brings it back to 0.
			if (j == itemsQuantity - 1) {
				j = -1;
				if ((float)itemList [i] == 1) {
					finishX = (float)itemList [i - 2] * terrainScale;
				} else if ((float)itemList [i] == 3) {
					// Index i - 3 + 1 is the x of this same triple. Example: type 1 at raw x 100
					// and type 3 at raw x 1100 give finishX 30 and width 330 - 30 = 300; a type 3
					// met before any type 1 is measured from 0.
					finishWidth = (float)itemList [(i - itemsQuantity) + 1] * terrainScale - finishX;
					// Called once for each type-3 entry.
					worldController.GetComponent<WorldController> ().SetFinishPos (finishX, finishWidth);
				}
			}
			j++;
		}
	}
	void SetGoArray()
	{
		go = new GameObject[itemList.Count * itemsQuantity];
	}
	void FixedUpdate () 
	{
		frames++;
			// After 600 steps, Create runs only on steps whose count is divisible by 6.
			if (frames > 600) {
				if (frames % 6 == 0) {
					createThisStep = true;
				} else {
					createThisStep = false;
				}
			}
			if (createThisStep == true) {
				Create ();
			}
	}
	void Create()
	{
			playerPosX = trunk.transform.position.x;
		// Items are spawned in list order once their x is within 500 scaled units ahead of the
		// trunk; this assumes the list is sorted by x.
		if (optimizeIndexAdd <= itemList.Count - itemsQuantity && (float)itemList [optimizeIndexAdd] * terrainScale < playerPosX + 500 * terrainScale)
		{
			// Example of the spawn window: with the trunk at x 20, items with a raw x below (20 +
			// 150) / 0.3, about 567, qualify.
			decorationScale = 1f;
			if ((float)itemList [optimizeIndexAdd + 2] == 2) {
				itemPrefab = box1Prefab;
				addItem = true;
			} else if ((float)itemList [optimizeIndexAdd + 2] == 3) {
				itemPrefab = finishPrefab;
				addItem = true;
			} else if ((float)itemList [optimizeIndexAdd + 2] == 4) {
				itemPrefab = rock1Prefab;
				addItem = true;
			} else if ((float)itemList [optimizeIndexAdd + 2] == 11) {
				itemPrefab = bomb1Prefab;
				addItem = true;
			} else if ((float)itemList [optimizeIndexAdd + 2] == 12) {
				itemPrefab = poisonplant1Prefab;
				addItem = true;
			} else if ((float)itemList [optimizeIndexAdd + 2] == 16) {
				itemPrefab = poisonplant2Prefab;
				addItem = true;
			} else if ((float)itemList [optimizeIndexAdd + 2] == 18) {
				itemPrefab = decoration1Prefab;
				// Random.Range with integers leaves out the upper bound, so the scale is 0.8, 0.9,
				// 1.0 or 1.1.
				decorationScale = UnityEngine.Random.Range (8, 12)*0.1f;
				addItem = true;
			} else if ((float)itemList [optimizeIndexAdd + 2] == 19) {
				itemPrefab = decoration2Prefab;
				decorationScale = UnityEngine.Random.Range (8, 12)*0.1f;
				addItem = true;
			} else if ((float)itemList [optimizeIndexAdd + 2] == 20) {
				itemPrefab = coin1Prefab;
				addItem = true;
			} else if ((float)itemList [optimizeIndexAdd + 2] == 21) {
				itemPrefab = coin2Prefab;
				addItem = true;
			} else if ((float)itemList [optimizeIndexAdd + 2] == 22) {
				itemPrefab = diamond1randomPrefab;
				// Draws a number from 1 to 11; spawning only on 2 or 5 gives a 2 in 11 chance.
				int r = UnityEngine.Random.Range (1, 12);
				if (r == 2 || r == 5) {
					addItem = true;
				} else {
					addItem = false;
				}
			} else if ((float)itemList [optimizeIndexAdd + 2] == 23) {
				itemPrefab = diamond1Prefab;
				addItem = true;
			} else if ((float)itemList [optimizeIndexAdd + 2] == 24) {
				itemPrefab = diamond2Prefab;
				addItem = true;
			} else if ((float)itemList [optimizeIndexAdd + 2] == 25) {
				itemPrefab = diamond3Prefab;
				addItem = true;
			}
			else if ((float)itemList [optimizeIndexAdd + 2] == 26) {
				itemPrefab = ghostBikePrefab;
				// Draws a number from 1 to 99; only 89 spawns, a 1 in 99 chance.
				int r = UnityEngine.Random.Range (1, 100);
				if (r == 89) {
					addItem = true;
				} else {
					addItem = false;
				}
			} else {
				// Other types, including the player start type 1, spawn nothing, but the cursor
				// still moves on.
				addItem = false;
			}
			if (addItem) {
				// The position is the scaled list coordinate plus the prefab's own position as an
				// offset, and the instance is stored at the index of the triple's x.
				go[optimizeIndexAdd]= GameObject.Instantiate(itemPrefab, new Vector3 ((float)itemList [optimizeIndexAdd] * terrainScale + itemPrefab.transform.position.x, (float)itemList [optimizeIndexAdd+1] * terrainScale + itemPrefab.transform.position.y), Quaternion.identity);
					go[optimizeIndexAdd].transform.localScale = go[optimizeIndexAdd].transform.localScale * decorationScale;
			}
			
			optimizeIndexAdd+=itemsQuantity;
		}
		// Destroys the item once its scaled x is more than 75 units behind the trunk.
		if ((float)itemList [optimizeIndexRemove] * terrainScale < playerPosX - 250 * terrainScale ) 
		{
			GameObject.Destroy (go [optimizeIndexRemove]);
			// Stops moving on once it reaches the start of the last triple, so later calls keep
			// targeting that slot.
			if (optimizeIndexRemove < itemList.Count - itemsQuantity - 1) 
			{
				optimizeIndexRemove += itemsQuantity;
			}
		}
	}
	void LoadSettings()
	{
		PlayerPrefsManager.instance.Load ();
		levelselection = PlayerPrefsManager.instance.levelselection;
		levelpath = PlayerPrefsManager.instance.GetLevelPath ();
		vehicleselection = PlayerPrefsManager.instance.vehicleselection;
	}
}
