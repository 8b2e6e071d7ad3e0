using UnityEngine;

/// <summary>
/// Builds a grid of background tiles centred on the player and, as the player climbs, switches
/// whole rows off below and on above.
/// </summary>
public class stars_controls : MonoBehaviour
{
	// Public Variables
	public bool enablePlayerProgressOptimization;
	public bool bgTileUpdatesEnabled;


	public GameObject bgTile;

	// Private Variables
	private int gridWidth;
	private int gridHeight;
	private int numOfbgTiles;
	private int bgTileCount;
	private int startBlockSize;

	private int tempModulus;

	private int firstTileOfRow;
	private int lastTileOfRow;

	private GameObject[] bgTiles;
	private GameObject nextBgTile;

	private float bgTileSize;
	private Transform nextBgTileTransform;
	private Vector3 bgTilePosition;

	private Transform player;
	private float playerStartYPos;
	private float playerCurrentYPos;
	private float verticalUnitsTraveled;
	private int numOfVertUnitsTraveled;
	private int cachedNumOfVertUnitsTraveled;
	private int zero;

	private int flipChance;
	private int verticalOffset;

	private int topRow;
	private int bottomRow;
	private int i, j, k; // loop counters.

	private int gridRowFirstRockIndex;
	private int gridRowLastRockIndex;
	private int nextRowToEnable;
	private int nextRowToDisable;
	private int rowStart;
	private int rowEnd;
	private bool playerReachedTop;



	private float cachedDeltaTime = 0.02f;

	private int hundred = 100;
	private float highDeltaTime = 0.05f;

	// Use this for initialization
	void Start()
	{
		// INITIALISE VALUES
		bgTileSize = 5;
		player = GameObject.Find("player_pivot_point").GetComponent<Transform>();
		playerStartYPos = player.position.y;
		flipChance = 50;
		verticalOffset = 2;
		gridWidth = 17;
		gridHeight = 32;
		numOfbgTiles = gridHeight * gridWidth;

		startBlockSize = 6;

		bgTileCount = 0;
		bgTiles = new GameObject[numOfbgTiles];
		tempModulus = (gridWidth % 2);
		// With gridWidth 17: tempModulus is 1, firstTileOfRow is -8 and lastTileOfRow is 9, so
		// columns -8..8 give 17 tiles per row, centred on the player.
		firstTileOfRow = -((gridWidth - tempModulus)/ 2);
		lastTileOfRow = ((gridWidth - tempModulus) / 2) + 1;
		// Rows run from -2 to 29, which is 32 rows; the two rows below the player keep the start
		// area covered.
		topRow = gridHeight - (verticalOffset + 1);
		bottomRow = -verticalOffset;

		// Rows are stored from bottomRow up, so the first hidden row is stored row 8.
		nextRowToEnable = startBlockSize - bottomRow;
		nextRowToDisable = 0;

		

		// CREATE GRID OF BG TILES
		for (i = bottomRow; i <= topRow; i++)
		{
			for (j = firstTileOfRow; j < lastTileOfRow; j++)
			{
				bgTilePosition.x = player.position.x + (bgTileSize * j);
				bgTilePosition.y = player.position.y + (bgTileSize * i);
				bgTilePosition.z = 0;

				nextBgTile = Instantiate(bgTile, bgTilePosition, Quaternion.identity) as GameObject;
				nextBgTileTransform = nextBgTile.GetComponent<Transform>();

				bgTiles[bgTileCount] = nextBgTile;

				// FLIP BG TILES (for aesthetic purposes) BY CHANCE.
				if (Random.Range(zero, hundred) < flipChance)
				{
					nextBgTile.GetComponent<SpriteRenderer>().flipY = true;
				}

				if (Random.Range(zero, hundred) < flipChance)
				{
					nextBgTile.GetComponent<SpriteRenderer>().flipX = true;
				}

				nextBgTileTransform.parent = this.transform;

				// This compares the row offset i, not the stored row index, so rows 6 and up start
				// hidden while rows -2..5 (eight rows) start shown.
				if (i >= startBlockSize)
				{
					nextBgTile.SetActive(false);
				}

				bgTileCount++;
			}
		}

		System.GC.Collect();
	}

	// Update is called once per frame
	void Update ()
	{
		cachedDeltaTime = Time.deltaTime;
		playerCurrentYPos = player.position.y;
		// Progress is counted in whole tile heights; with a tile size of 5, a climb of 12.6 units
		// rounds to 3 tiles.
		verticalUnitsTraveled = (playerCurrentYPos - playerStartYPos) / bgTileSize;
		numOfVertUnitsTraveled = Mathf.RoundToInt(verticalUnitsTraveled);

		// One row is moved up per rise in the rounded tile count, and nothing is moved after the top
		// is reached.
		if (!playerReachedTop && (enablePlayerProgressOptimization) && (cachedNumOfVertUnitsTraveled < numOfVertUnitsTraveled)) 
		{
			rowStart = nextRowToDisable * gridWidth;
			rowEnd = rowStart + gridWidth;

			for (k = rowStart; k < rowEnd; k++)
			{
				if (bgTileUpdatesEnabled)
				{
					// The disable pass has no bounds check; nextRowToDisable trails
					// nextRowToEnable by eight rows, so it stays inside the array while the
					// enable pass is still running.
					bgTiles[k].SetActive(false);
				}
			}

			rowStart = nextRowToEnable * gridWidth;
			rowEnd = rowStart + gridWidth;

			for (k = rowStart; k < rowEnd; k++)
			{
				// I needed the check on numOfbgTiles so I could stop this section from trying to access an out-of-bounds index when approaching the top.
				if (k < numOfbgTiles) 
				{
					if (bgTiles[k])
					{
						bgTiles[k].SetActive(true);
					}
				}
				else
				{
					// Reaching past the last tile stops all further row updates from the next
					// frame onwards.
					playerReachedTop = true;
				}
			}

			nextRowToEnable += 1;
			nextRowToDisable += 1;
		}

		// Going back down (as on a restart) moves the band down a row for each tile height lost:
		// its top row is switched off and the row below it on.
		while (!playerReachedTop && enablePlayerProgressOptimization && nextRowToDisable > zero && cachedNumOfVertUnitsTraveled > numOfVertUnitsTraveled)
		{
			nextRowToEnable -= 1;
			nextRowToDisable -= 1;

			for (k = nextRowToEnable * gridWidth; k < (nextRowToEnable + 1) * gridWidth; k++)
			{
				if (bgTileUpdatesEnabled)
				{
					bgTiles[k].SetActive(false);
				}
			}

			for (k = nextRowToDisable * gridWidth; k < (nextRowToDisable + 1) * gridWidth; k++)
			{
				bgTiles[k].SetActive(true);
			}

			cachedNumOfVertUnitsTraveled -= 1;
		}

		

		// This must run every frame, even when no rows moved, so the next frame only reacts to a
		// new change.
		cachedNumOfVertUnitsTraveled = numOfVertUnitsTraveled;

	}

}
