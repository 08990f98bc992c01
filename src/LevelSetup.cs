/*
 * Builds a level from a grid of tile IDs. GetLevel parses rows of comma-separated IDs from a text
 * resource or a custom-level string. LoadMap loads the location's textures, then cuts the grid
 * into eight blocks and hands each block to LoadMapSegment. Each cell either becomes a textured
 * quad that AddTile appends to the vertex, UV and triangle buffers, or spawns objects into
 * GlobalSettings lists, sometimes also drawing a replacement tile. BuildMesh then turns the
 * buffers into one mesh object for each non-empty segment. Initialise must run before LoadMap,
 * because it creates the checkpoint lists that LoadMap clears.
 */
using UnityEngine;
using System.Collections;

public class LevelSetup : MonoBehaviour {
	public Transform[] tileList;

	public Transform tokenLIFE;
	public Shader fastShader;
	
	public Transform boulderMaster;
	public Transform carMaster;
	public Transform sawBladeMaster;
	
	public Transform wheelMaster;
	public Transform flamingBarrelMaster;
	public Transform arrowMaster;
	public Transform starMaster;
	public Transform cliffHangerMaster;
	public Transform whaleSpoutMaster;
	public Transform whaleJumpMaster;
	public Transform ghoulMaster;
	
	private bool addMovingObjects = true;
	
	/// <summary>
	/// Indexed [row, column]. Row 0 is the top of the level, drawn at y = 0, and later rows go
	/// towards negative y.
	/// </summary>
	public int[,] levelMap;
	
	/// <summary>
	/// AddTile fills these buffers and BuildMesh reads them; LoadMapSegment replaces them at the
	/// start of each segment, so each mesh holds only its own block's tiles.
	/// </summary>
	private ArrayList verts;
	private ArrayList uvs;
	private ArrayList tris;
	/// <summary>
	/// Index of the next vertex. It must equal verts.Count so that triangle indices point at the
	/// quad just added.
	/// </summary>
	private int vertCount;
	
	private GameObject obj;
	
	public Material tileMaterial;
	public Material backgroundMaterial;
	
	public ArrayList checkPoints;
	public ArrayList finishPoints;
	/// <summary>
	/// Maps a "column_row" key to the token Transform spawned in that cell.
	/// </summary>
	public Hashtable tokenHash = new Hashtable();
	public int carCount;
	
	public float tileWidth;
	public float tileHeight;
	
	private float debugVertCount;
	
	private int tilesWide;
	private int tilesHigh;
	
	private string locationNumber = string.Empty;
	// Use this for initialization
	void Start () {
		Initialise();	
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	public void Initialise()
	{
		if(addMovingObjects)
		{
			GlobalSettings.cliffHangerList.Clear();
			GlobalSettings.whaleSpoutList.Clear();
			GlobalSettings.shroomList.Clear();
			GlobalSettings.boulderList.Clear();
			GlobalSettings.whaleJumpList.Clear();
			GlobalSettings.ghoulList.Clear();
			GlobalSettings.sawList.Clear();
			GlobalSettings.flamingBarrelList.Clear();
			// Fresh 50-slot wheel arrays, indexed by LoadMapSegment's per-segment moveable-object
			// count.
			GlobalSettings.lhsWheelList = new Transform[50];
			GlobalSettings.rhsWheelList = new Transform[50];
			GlobalSettings.boulderStartPositions.Clear();
		
		
		
		}
		verts = new ArrayList(10000);
		uvs = new ArrayList(10000);
		tris = new ArrayList(20000);
		
		vertCount = 0;
		
		if(obj != null)
		{
			// obj refers only to the most recent mesh object, because BuildMesh reassigns it for
			// every segment it builds.
			Destroy(obj);
		}
		
		obj = new GameObject("MapMesh");
		
		checkPoints = new ArrayList();
		finishPoints = new ArrayList();
		
	}
	
	/// <summary>
	/// Appends one quad with its top-left corner at pos, extending width to the right and height
	/// downwards, with vertices clockwise from the top-left. tileIndex picks a cell of the atlas,
	/// read row by row.
	/// </summary>
	public void AddTile(Vector3 pos, float width, float height, int tileIndex)
	{
		
		
		// This local is the atlas width in tiles; the map width is the tilesWide field.
		int atlasTilesWide = 11;
		
		verts.Add(pos);
		verts.Add(pos + new Vector3(width, 0, 0));
		verts.Add(pos + new Vector3(width, -height, 0));
		verts.Add(pos + new Vector3(0, -height, 0));
		
		debugVertCount += 4;
		
		// The modulo and division are done on ints before conversion to float. For example,
		// tileIndex 25 gives tx = 3 and ty = 2.
		float tx = tileIndex % atlasTilesWide;
		float ty = tileIndex / atlasTilesWide;
		
		
		int tu = 0;
		
		if (tileIndex >= atlasTilesWide)
		{
			tu = tileIndex % atlasTilesWide;	
		}
		else
		{
			tu = tileIndex;
		}
		
		int tv = tileIndex / atlasTilesWide;
		
		float u1 = (tu) * 0.08984375f;
		float v1 = (tv) * 0.08984375f;
		float u2 = (tu + 1.0f) * 0.08984375f;
		float v2 = (tv + 1.0f) * 0.08984375f;
		
		
		float tileSize = 1;
		// Each atlas cell spans 92 of 1024 texels, so dividing a cell coordinate by this ratio
		// gives a UV. overlap pulls each edge 0.00685 of a cell inwards, and V is taken from 1
		// because atlas row 0 is at the top while UV origin is bottom-left. For tile 25 the left u
		// is about 0.2701 and the top v about 0.8197.
		float tileRatio = 1024f / 92f;
		float overlap = 0.00685f;
		
		uvs.Add(new Vector2((tx + overlap) / tileRatio, 1.0f - (ty + overlap) / tileRatio));
		uvs.Add(new Vector2((tx + tileSize - overlap)/ tileRatio, 1.0f - (ty + overlap) / tileRatio));
		uvs.Add(new Vector2((tx + tileSize - overlap) / tileRatio, 1.0f - (ty + tileSize - overlap) / tileRatio));
		uvs.Add(new Vector2((tx + overlap) / tileRatio, 1.0f - (ty + tileSize - overlap) / tileRatio));

		
		// Triangles (0,1,2) and (2,3,0) are offset by the quad's first vertex. Both run clockwise
		// when viewed looking along +z, which Unity renders as the front face.
		tris.Add(vertCount);
		tris.Add(vertCount+1);
		tris.Add(vertCount+2);
		
		
		tris.Add(vertCount + 2);
		tris.Add(vertCount + 3);
		tris.Add(vertCount);
		
		vertCount += 4;
	}
	
	private void BuildMesh()
	{

		obj = new GameObject();

		obj.AddComponent(typeof(MeshRenderer));
		
		
		// Editing sharedMaterial changes the material asset itself, so this filter mode and shader
		// apply to every renderer that uses tileMaterial.
		obj.renderer.sharedMaterial = tileMaterial;
		obj.renderer.sharedMaterial.mainTexture.filterMode = FilterMode.Bilinear;
		obj.renderer.sharedMaterial.mainTexture.anisoLevel = 0;
		
		
		obj.renderer.sharedMaterial.shader = Shader.Find ("Transparent/Diffuse");
		
		MeshFilter tilesMF = obj.AddComponent(typeof(MeshFilter)) as MeshFilter;
		Mesh mesh = new Mesh();
		tilesMF.mesh = mesh;

		// Vertices are assigned before triangles because Unity rejects triangle indices beyond the
		// current vertex count.
		mesh.vertices = ArrayListToVector3(verts);
		mesh.uv = ArrayListToVector2(uvs);
		mesh.triangles = ArrayListToInt(tris);
		mesh.RecalculateNormals();

	}
	
	/// <summary>
	/// Each element is unboxed by cast and throws InvalidCastException if it holds another type.
	/// </summary>
	private int[] ArrayListToInt(ArrayList targetList)
	{
		int[] target = new int[targetList.Count];
		for(int i = 0; i < targetList.Count; i++)
		{
			target[i] = (int)targetList[i];
		}
		
		return target;		
	}
	
	
	private Vector2[] ArrayListToVector2(ArrayList targetList)
	{
		Vector2[] target = new Vector2[targetList.Count];
		for(int i = 0; i < targetList.Count; i++)
		{
			target[i] = (Vector2)targetList[i];
		}
		
		return target;
	}
	
	private Vector3[] ArrayListToVector3(ArrayList targetList)
	{
		Vector3[] target = new Vector3[targetList.Count];
		for(int i = 0; i < targetList.Count; i++)
		{
			target[i] = (Vector3)targetList[i];
		}
		
		return target;
	}
	
	public void LoadMap()
	{
		// Stored as a string for the resource names below; LoadMapSegment parses it back to an
		// int.
		locationNumber = string.Empty + (GlobalSettings.levelSelectCurrentLocationNumber);
		
		
		tileMaterial.mainTexture = (Texture)Resources.Load("location" + locationNumber 
							+ "_tiles_SD", typeof(Texture));
		backgroundMaterial.mainTexture 
			= (Texture)Resources.Load("location" + locationNumber + "_background", typeof(Texture));
				
		// These lists are null until Initialise has created them.
		checkPoints.Clear();
		finishPoints.Clear();
		tokenHash.Clear();
		tokenHash = new Hashtable();
		
		tileWidth = GlobalSettings.tileWidth;
		tileHeight = GlobalSettings.tileHeight;
		
		levelMap = GetLevel(GlobalSettings.levelSelectCurrentLocationNumber, 
							GlobalSettings.levelSelectCurrentLevelNumber);
        
			
		
		// Dimension 1 is columns and dimension 0 is rows, matching the [row, column] layout
		// GetLevel builds.
		tilesWide = levelMap.GetLength(1);
		tilesHigh = levelMap.GetLength(0);
		
		GlobalSettings.maxTilesWide = tilesWide;
		GlobalSettings.maxTilesHigh = tilesHigh;
		
		
		int tileDivisions = 4;
		int verticalDivisions = 2;
		
		// Splits the map into 4 × 2 parts, each with its own mesh. The last part in each direction
		// also takes the remainder: with 103 columns the parts are 25, 25, 25 and 28 wide.
		int tilePartWidth = tilesWide / tileDivisions;
		int tilePartHeight = tilesHigh / verticalDivisions;
		
		for(int j = 0; j < verticalDivisions; j++)
		{
			for(int i = 0; i < tileDivisions; i++)
			{
				int tileXStart = tilePartWidth * i;	
				int tileXEnd = (i == tileDivisions - 1) ? tilesWide : tileXStart + tilePartWidth;
				
				int tileYStart = tilePartHeight * j;
				int tileYEnd = (j == verticalDivisions - 1) ? tilesHigh : tileYStart + tilePartHeight;
				
				LoadMapSegment(tileXStart, tileYStart, tileXEnd,  tileYEnd);
			}
		}
		
	}
	
	
	public void LoadMapSegment(int tileXStart, int tileYStart, int tileXEnd, int tileYEnd)
	{
		vertCount = 0;
		
		int tileID = 0;
		Vector3 tileStart = new Vector3(0,0,0);
		Vector3 tileOrigin = new Vector3(0,0,0);
		Vector3 tilePos;
		
		
		verts = new ArrayList();
		uvs = new ArrayList();
		tris = new ArrayList();
		
		int moveableObjectCount = 0;
		
		// locID decides which tile IDs spawn objects. The same ID is drawn as a plain tile in
		// other locations.
		int locID = int.Parse(locationNumber);
		
		Transform tokenMaster = null;
		
		int finishTileID = 0;
		
		bool isEmptySegment = true;
		
		for(int j = tileYStart; j < tileYEnd; j++)
		{
			for(int i = tileXStart; i < tileXEnd; i++)
			{
				tileID = levelMap[j, i];		
				// Each cell is centred on (i * tileWidth, -j * tileHeight). With both sizes 1, i =
				// 3 and j = 2, the top-left corner is (2.5, -1.5) and the quad reaches (3.5,
				// -2.5).
				tileStart.x = tileOrigin.x + i * tileWidth;
				tileStart.y = tileOrigin.y - j * tileHeight;
			
				tileStart.x -= tileWidth/2;
				tileStart.y += tileHeight/2;	
			
				tilePos = tileStart;
				
				//If the tile is not blank
				if(tileID > 0)
				{
					isEmptySegment = false;
					
					// Finish and checkpoint cells are stored as grid (column, row), not as world
					// positions. Finish is tested first, and tile 111 counts as a checkpoint only
					// in location 4.
					if(tileID == GlobalSettings.finishTileID)
					{
						finishPoints.Add(new Vector2(i, j));	
					}
					else if(tileID == GlobalSettings.checkpointTileID1
							||
							tileID == GlobalSettings.checkpointTileID2
							)
					{
						checkPoints.Add(new Vector2(i, j));
					}
					else if(tileID == 111 && locID == 4)
					{
						checkPoints.Add(new Vector2(i, j));	
					}
					
					// Any ID not excluded here is drawn and skips the rest through continue.
					// Excluded IDs, some only in one location, fall through to the spawning
					// branches. Arrow, star and collect-token cells draw no tile.
					if(tileID != GlobalSettings.collectTokenID
							&& tileID != GlobalSettings.arrowBoostID
							&& tileID != GlobalSettings.starTokenID
							&& !(tileID == GlobalSettings.sawBladeID && locID == 2)
							&& !(tileID == GlobalSettings.policeCarID && locID == 4)
							&& tileID != GlobalSettings.flamingBarrelID
							&& !(tileID == GlobalSettings.boulderTerrain1ID && locID == 1)
							&& !(tileID == GlobalSettings.cliffHangerTileID && locID == 3)
							&& !(tileID == GlobalSettings.whaleSpoutID && locID == 3)
							&& !(tileID == GlobalSettings.whaleJumpID && locID == 3))
					{
						//A plain tile, draw it as part of the tileset
						AddTile(tilePos, tileWidth, tileHeight, tileID);
						continue;
					}
					
					// spawnPos is the bottom-centre of the cell.
					Transform masterTran = boulderMaster;
					Vector3 spawnPos = tilePos;
					spawnPos.x += tileWidth/2;
					spawnPos.y -= tileHeight;
					
					//IF THE TILE IS THE SPINNING SAW BLADE, CONSTRUCT A SEPERATE OBJECT AS WELL AS THE TILE
				
					if(tileID == GlobalSettings.sawBladeID && locID == 2)
					{
						if(addMovingObjects)
						{
							Vector3 sawStartPos = tilePos;
							sawStartPos.x += tileWidth/5;
							sawStartPos.y -= tileWidth/1.5f;
							sawStartPos.z = 0.3f;
							// The saw is spawned as a separate object, and its tile is still drawn
							// beneath it.
							GlobalSettings.sawList.Add((Transform)Instantiate(sawBladeMaster, 
										sawStartPos, sawBladeMaster.rotation));
						}				
														
						AddTile(tilePos, tileWidth, tileHeight, tileID);	
					
					}
					
					//ADD IN THE BOOST ARROW TILE!
					if(tileID == GlobalSettings.arrowBoostID)
					{
						Vector3 arrowPos = tilePos;
						arrowPos.x += tileWidth/1.75f;
						arrowPos.y -= tileWidth/2;
						arrowPos.z = 0.01f;

						Instantiate(arrowMaster, arrowPos,  arrowMaster.rotation);
						
					}
					
					if(tileID == GlobalSettings.starTokenID)
					{
						tokenMaster = starMaster;
						// Hashtable.Add throws on a duplicate key. Keys stay unique because
						// LoadMap empties tokenHash and then visits each cell once.
						tokenHash.Add(i + "_" + j, 
						(Transform)Instantiate(tokenMaster, spawnPos, tokenMaster.rotation));
					}
					
					if(tileID == GlobalSettings.whaleJumpID && locID == 3)
					{
						
						if(addMovingObjects)
						{
						
							Vector3 startPos = tilePos;
							startPos.x += tileWidth/2;
							startPos.y -= tileWidth;
							startPos.z = 0.3f;
						
							GlobalSettings.whaleJumpList.Add(
								(Transform)Instantiate(whaleJumpMaster, 
										startPos, whaleJumpMaster.rotation));

							Debug.Log ("ADDED WHALE JUMP:" + startPos + " T" + Time.time);		}							
						
					
						// Draws atlas tile 67 in place of the whale-jump ID.
						AddTile(tilePos, tileWidth, tileHeight, 67);
													
					}
					
					if(tileID == GlobalSettings.collectTokenID)
					{
						tokenMaster = tokenLIFE; 
						tokenHash.Add(i + "_" + j, 
						(Transform)Instantiate(tokenMaster, spawnPos, tokenMaster.rotation));
					}
					else if(tileID == GlobalSettings.flamingBarrelID && locID == 4)
					{
						
						// Barrel offsets differ by location. Locations 4 and 3 spawn only when
						// addMovingObjects is set, but the final branch spawns in every other
						// location regardless.
						if(addMovingObjects)
						{
							Vector3 startPos = tilePos;
							startPos.x += tileWidth/2.1f;
							startPos.y = startPos.y;
							startPos.z -= 0.92f;
							
						
							GlobalSettings.flamingBarrelList.Add(
								(Transform)Instantiate(flamingBarrelMaster, 
										startPos, flamingBarrelMaster.rotation));
						}
						
						AddTile(tilePos, tileWidth, tileHeight, tileID);
					}
					else if(tileID == GlobalSettings.flamingBarrelID && locID == 3)
					{
						if(addMovingObjects)
						{
							Vector3 startPos = tilePos;
							startPos.x += tileWidth/2.15f;
							startPos.y += tileWidth/115f;
							startPos.z -= 0.92f;
							
							GlobalSettings.flamingBarrelList.Add(
								(Transform)Instantiate(flamingBarrelMaster, 
										startPos, flamingBarrelMaster.rotation));	
						}							
						
						AddTile(tilePos, tileWidth, tileHeight, tileID);										
					}
					else if(tileID == GlobalSettings.flamingBarrelID)
					{
						Vector3 startPos = tilePos;
						startPos.x += tileWidth/2.15f;
						startPos.y += tileWidth/55f;
						startPos.z -= 0.92f;
						
						GlobalSettings.flamingBarrelList.Add(
							(Transform)Instantiate(flamingBarrelMaster, 
							        startPos, flamingBarrelMaster.rotation));
						
						AddTile(tilePos, tileWidth, tileHeight, tileID);			
					}
					else if(tileID == GlobalSettings.whaleSpoutID && locID == 3)
					{
						// The spout is instantiated at the master's position and then moved to its
						// cell offset.
						Transform spoutTran = (Transform)Instantiate(whaleSpoutMaster, 
									whaleSpoutMaster.position, whaleSpoutMaster.rotation);
							
						Vector3 startPos = tilePos;
						startPos.x += tileWidth/1.0f;
						startPos.y += tileWidth/1.37f;
						startPos.z -= 0.92f;
						
						spoutTran.position = startPos;
						
						
						GlobalSettings.whaleSpoutList.Add(spoutTran);
						
						AddTile(tilePos, tileWidth, tileHeight, GlobalSettings.whaleSpoutReplacementTileID);			
						
						Debug.Log ("ADDED WHALE SPOUT HERE:");
					}
					else if(tileID == GlobalSettings.cliffHangerTileID && locID == 3)
					{
							
						Transform cliffTran = (Transform)Instantiate(cliffHangerMaster, 
									cliffHangerMaster.position, cliffHangerMaster.rotation);
							
						Vector3 startPos = tilePos;
						startPos.x += tileWidth /2.15f;	
						startPos.y -= tileWidth / 1.4f;
						startPos.z -= 0.92f;
						
						cliffTran.position = startPos;
						
						
						GlobalSettings.cliffHangerList.Add(cliffTran);
						
						AddTile(tilePos, tileWidth, tileHeight, GlobalSettings.cliffHangerReplacementTileID);			
						
						Debug.Log ("ADDED CLIFFHANGER HERE:");								
					}
					else if(tileID == GlobalSettings.boulderTerrain1ID)
					{		
						// Reached only with locID 1, since the filter sends boulder IDs in other
						// locations to plain drawing. The boulder is raised tileHeight/1.42 above
						// the cell's bottom-centre.
						moveableObjectCount += 1;
						
						if(locID == 1)
						{
							masterTran = boulderMaster;
							spawnPos.y += tileHeight/1.42f;
						}
						
						if(addMovingObjects)
						{
							Transform boulderTran = 
								(Transform)Instantiate(masterTran, masterTran.position
											, masterTran.rotation);
							boulderTran.tag = "boulder";
						
						
							boulderTran.position = new Vector3(spawnPos.x, spawnPos.y, -0.6f);
													
							// Both lists are appended together, so the same index pairs an object
							// with its start position. Cars share these lists.
							GlobalSettings.boulderList.Add(boulderTran);
							GlobalSettings.boulderStartPositions.Add(boulderTran.position);
						
						}
						
						AddTile(tilePos, tileWidth, tileHeight, 
						        GlobalSettings.boulderTerrain1ReplacementID);
					}
					else if(tileID == GlobalSettings.policeCarID 
							&& locID == 4)
					{
						// Boulders and cars both raise this count, which restarts each segment. A
						// car that follows one boulder in the same segment uses wheel slot 1, and
						// slot 0 stays unset.
						moveableObjectCount += 1;
						masterTran = carMaster;
						carCount += 1;
						spawnPos.y += tileHeight/1.34f;
						
						Transform carTran = (Transform)Instantiate(masterTran, 
								masterTran.position, masterTran.rotation);
						
						carTran.position = new Vector3(spawnPos.x, spawnPos.y, -0.6f);
						carTran.tag = "car";
						
						GlobalSettings.boulderList.Add(carTran);
						GlobalSettings.boulderStartPositions.Add(carTran.position);
						
						
						Transform wheel1 = (Transform)Instantiate(wheelMaster, 
								wheelMaster.position, wheelMaster.rotation);
						
						Transform wheel2 = (Transform)Instantiate(wheelMaster, 
								wheelMaster.position, wheelMaster.rotation);
								
						Car carScript = (Car)carTran.GetComponent(typeof(Car));
						carScript.lhsWheel = wheel1;	
						carScript.rhsWheel = wheel2;
				
						GlobalSettings.lhsWheelList[moveableObjectCount-1] = wheel1;	
						GlobalSettings.rhsWheelList[moveableObjectCount-1] = wheel2;
								
								
						// Draws atlas tile 1 under the car.
						AddTile(tilePos, tileWidth, tileHeight, 1);
					}
				}			
			}
		}
		
		// A segment with no positive tile builds no mesh. A segment holding only token or arrow
		// cells still builds one, with empty buffers.
		if(!isEmptySegment)
		{
			BuildMesh();
		}
					
	}
	
	public int[,] GetLevel(int locationNumber, int levelNumber)
	{
		int[,] result = null;
		
		string filePath = string.Empty;
		
		// Level 0 is treated as 1. In level-select mode it also resets the global selection to
		// location 1, level 1, though this call keeps its locationNumber argument.
		if(levelNumber == 0)
		{
			if(GlobalSettings.levelSelectMode)
			{
				GlobalSettings.levelSelectCurrentLevelNumber = 1;
				GlobalSettings.levelSelectCurrentLocationNumber = 1;	
				
				levelNumber = 1;
			}
			
			else
			{
				levelNumber = 1;
			}
		}
		
		string input = string.Empty;
		
		
		if(GlobalSettings.liteMode && !GlobalSettings.freeFullVersion)
		{
			filePath = "LiteLevels/Location" + locationNumber + "/Level";	
		}
		else
		{
			filePath = "Levels/Location" + locationNumber  + "/Level";
		}
		
		TextAsset textAsset = (TextAsset)Resources.Load(filePath + levelNumber, typeof(TextAsset));
		input = textAsset.text;
		
		// The resource is loaded, and must exist, even when non-blank custom level text then
		// replaces it.
		if(GlobalSettings.useCustomLevel
            && !GlobalSettings.currentCustomLevel.Trim().Equals(string.Empty))
		{
			input = GlobalSettings.currentCustomLevel;
		}
		

		
		// Trim strips a trailing '\r', so CRLF text parses. Leading blank lines are skipped, and
		// rows end at the next blank line.
		string [] lines = input.TrimStart().Split('\n');         			

		// Counts only the lines before the first blank one.
		int rows = 0;
		
		for(int i = 0; i < lines.Length; i++)
		{
			string line = lines[i].Trim();
			
			if(!line.Equals(string.Empty))
			{
				rows += 1;
			}
			else
			{
				break;
			}
		}
		
		bool resultCreated = false;
		int cols = 0;
		int maxRows = rows;
		
		for(int i = 0; i < rows; i++)
		{
			string line = lines[i].Trim();
			string [] tileArr = line.Split(',');	
			
			// The first row fixes the column count. Later shorter rows leave zeros, and longer
			// rows index out of range. For "1,2,3\n4,5,6\n\n7" the result is 2×3 and "7" is
			// ignored. With no non-blank line, result stays null.
			if(!resultCreated)
			{
				cols = tileArr.Length;
				result = new int[maxRows, cols];
				resultCreated = true;
			}
			
			for(int j = 0; j < tileArr.Length; j++)
			{
				// int.Parse throws FormatException on any non-numeric entry.
				result[i,j] = int.Parse(tileArr[j].Trim());				
			}
		}			
		
		return result;
	}
	
}
