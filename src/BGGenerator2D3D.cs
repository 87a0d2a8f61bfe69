/*
 * Builds a looping scrolling background from template objects and keeps it cycling as the camera
 * moves. Start clones each template numberOfBG times along the axis chosen by movingDirection.
 * Each physics step, GetPlayerDirection compares the tagged main camera's position with the
 * previous step to set direction. LoopObj then moves every tile by its speed and jumps any tile
 * that has passed the -distance/distance viewport threshold on the trailing side forward by tile
 * size times tile count. A fixed set of tiles therefore stands in for an endless strip.
 * UpdateObjectStatus then advances indexcall and flags the tile's ObjectBehaviour.
 */
using UnityEngine;

public class BGGenerator2D3D : MonoBehaviour
{

	/// <summary>
	/// Set by GetPlayerDirection from camera movement. Vertical maps rising y to down and
	/// runForward maps rising z to up, and LoopObj tests against these same mappings.
	/// </summary>
	public enum PlayerDirection
	{
		forward,
		backward,
		down,
		up,
		idle
	}

	[HideInInspector]
	public enum MovingDirection
	{
		Horizontal,
		Vertical,
		idle,
		runForward
	}


	public enum TypeOfGame{
		game3D,
		game2D
	}


	public bool needResize;
	public TypeOfGame Gametype;
	public MovingDirection movingDirection = MovingDirection.Horizontal;
	public int numberOfBG;
	public GameObject BGSprite;
	public GameObject ParalexBGSprite;
	public GameObject MainCamera;
	public float zOffset;
	/// <summary>
	/// A tile wraps once its viewport coordinate drops below -distance or rises above distance.
	/// With 1.5 that is one and a half screens past the left or bottom edge, or half a screen past
	/// the right or top edge.
	/// </summary>
	public float distance = 1.5f;
	public GameObject[] BG;
	public GameObject[] ParallexBG;
	public bool[] IsBGUpdated;
	public float speedOfBG;
	public float speedOfParallexBG;

	float widthRel;
	float heightRel;

	Vector3 currentPosition;
	Vector3 PreviousPosition;
	public PlayerDirection direction;
	/// <summary>
	/// Bounds size of the template most recently passed to Generate, read only there to space the
	/// clones.
	/// </summary>
	Vector3 size;

	/// <summary>
	/// Cycles 0..BG.Length-1, advanced once per wrapped tile by UpdateObjectStatus.
	/// </summary>
	public int indexcall;

	void Awake()
	{

	}

	void Start()
	{
		if (BGSprite != null)
		{
			// Both tile sets use numberOfBG and the same axis; IsBGUpdated is sized to match BG.
			BG = Generate(BGSprite,numberOfBG,movingDirection).ToArray();
			IsBGUpdated = new bool[numberOfBG];
		}
		if (ParalexBGSprite != null)
		{
			ParallexBG = Generate(ParalexBGSprite,numberOfBG,movingDirection).ToArray();
		}
		// The tagged camera replaces any inspector value, and its position seeds PreviousPosition
		// so the first step's delta starts from where the camera actually is.
		MainCamera = GameObject.FindGameObjectWithTag("MainCamera");
		PreviousPosition = MainCamera.transform.position;
	}

	void FixedUpdate()
	{
		// Direction must be refreshed before looping, because LoopObj only wraps tiles on the side
		// opposite the camera's movement.
		GetPlayerDirection(movingDirection);
		
		if (BG.Length > 0){
			LoopObj(BG,direction,movingDirection,speedOfBG);
		}
		if (ParallexBG.Length > 0){
			Debug.Log("dd");
			LoopObj(ParallexBG,direction,movingDirection,speedOfParallexBG);
		}
		// Saving the position after looping makes each delta span one fixed step. If MainCamera is
		// null, currentPosition keeps its last value.
		PreviousPosition = currentPosition;
	}

	System.Collections.Generic.List<GameObject> Generate(GameObject obj , int numberOfTiles , MovingDirection movingDirection)
	{
		System.Collections.Generic.List<GameObject> objs = new System.Collections.Generic.List<GameObject>();

		// Resizing the template before cloning means every clone inherits the new scale, and size
		// below is read from the resized bounds.
		if (needResize)
		{
			Resize(obj,movingDirection);
		}
		// 3D mode reads collider bounds and 2D mode reads SpriteRenderer bounds, so the template
		// needs the matching component.
		if (Gametype == TypeOfGame.game3D) {
			size = obj.renderer.collider.bounds.size;
		}else{
			size = obj.GetComponent<SpriteRenderer>().bounds.size;
		}

		for (int i = 0; i < numberOfTiles; i++)
		{

			// Integer division applies to numberOfTiles / 2. With 3 tiles of width 4 from x = 0,
			// the clones land at -1, 3 and 7, and z is forced to 0.
			if (movingDirection == MovingDirection.Horizontal)
			{	
				objs.Add(Instantiate(obj,new Vector3(obj.transform.position.x + size.x * i - numberOfTiles / 2,obj.transform.position.y,
				0),Quaternion.identity) as GameObject);
			}
			else if (movingDirection == MovingDirection.runForward)
			{	
				// Each step adds size.z plus zOffset. With size.z 10, zOffset 2 and 3 tiles from z
				// = 0, the clones sit at -1, 11 and 23.
				objs.Add(Instantiate(obj,new Vector3(obj.transform.position.x ,obj.transform.position.y,obj.transform.position.z + size.z * i - numberOfTiles / 2 + zOffset * i),Quaternion.identity) as GameObject);
			}
			else
			{
				objs.Add(Instantiate(obj, new Vector3(obj.transform.position.x, obj.transform.position.y + size.y * i, 0), Quaternion.identity) as GameObject);
			}
		}
		return objs;
	}

	void Resize(GameObject obj,MovingDirection movingDirection)
	{

		// With orthographicSize 5 on a 1920x1080 screen, the view is 10 units high and about 17.78
		// wide. A 4-unit sprite in 2D mode then gets scale about 4.44 on x and y.
		float worldScreenHeight = Camera.main.orthographicSize * 2;
		float worldScreenWidth = worldScreenHeight / Screen.height * Screen.width;

		// In 3D the factor multiplies the current scale, because collider bounds already include
		// it. In 2D sprite.bounds is the unscaled sprite size, so the factor is the absolute
		// scale. Either way the width fits the screen, aspect is kept and z becomes 1.
		if (movingDirection == MovingDirection.Vertical)
		{
			if(Gametype == TypeOfGame.game3D){
				obj.transform.localScale = new Vector3(worldScreenWidth / obj.renderer.collider.bounds.size.x * obj.transform.localScale.x , worldScreenWidth / obj.renderer.collider.bounds.size.x * obj.transform.localScale.y , 1);
			}else{
				SpriteRenderer sprit = obj.GetComponent<SpriteRenderer>();
				obj.transform.localScale = new Vector3(worldScreenWidth / sprit.sprite.bounds.size.x , worldScreenWidth / sprit.sprite.bounds.size.x , 1);
			}
		}else{
			if(Gametype == TypeOfGame.game3D){
				obj.transform.localScale = new Vector3(worldScreenWidth / obj.transform.collider.bounds.size.x * obj.transform.localScale.x , worldScreenWidth / obj.transform.collider.bounds.size.x * obj.transform.localScale.y , 1);
			}else{
				SpriteRenderer sprit = obj.GetComponent<SpriteRenderer>();
				obj.transform.localScale = new Vector3(worldScreenWidth / sprit.sprite.bounds.size.x , worldScreenWidth / sprit.sprite.bounds.size.x , 1);
			}
		}

	}

	/// <summary>
	/// A null array returns without work. Every tile moves each call, but at most one wrap per tile
	/// is applied per call.
	/// </summary>
	void LoopObj(GameObject[] arrayOfObj , PlayerDirection direction , MovingDirection movingDirection, float speed)
	{
		if (arrayOfObj != null)
		{
			for (int i = 0; i < arrayOfObj.Length; i++)
			{
				Vector3 position = arrayOfObj[i].transform.position;
				// Horizontal moves along x; every other mode, runForward included, moves along y.
				if (movingDirection == MovingDirection.Horizontal)
				{
					position.x += speed * Time.deltaTime;
				}
				else
				{
					position.y += speed * Time.deltaTime;
				}
				arrayOfObj[i].transform.position = position;

				if (movingDirection == MovingDirection.Horizontal)
				{
					// Example: 3 tiles each 4 wide, camera moving forward, a tile beyond -distance
					// on the left gains 4 * 3 = 12 on x and reappears after the last tile on the
					// right.
					if (Camera.main.WorldToViewportPoint(arrayOfObj[i].transform.position).x < -distance && direction == PlayerDirection.forward)
					{
						Vector3 temp = arrayOfObj[i].transform.position;
						if(Gametype == TypeOfGame.game3D){
							temp.x += arrayOfObj[i].transform.collider.bounds.size.x * arrayOfObj.Length;
						}else{
							temp.x += arrayOfObj[i].GetComponent<SpriteRenderer>().bounds.size.x * arrayOfObj.Length;
						}
						arrayOfObj[i].transform.position = temp;
						
						UpdateObjectStatus(arrayOfObj[i]);

					}
					else if (Camera.main.WorldToViewportPoint(arrayOfObj[i].transform.position).x > distance && direction == PlayerDirection.backward)
					{
						Vector3 temp = arrayOfObj[i].transform.position;
						if(Gametype == TypeOfGame.game3D){
							temp.x -= arrayOfObj[i].transform.collider.bounds.size.x * arrayOfObj.Length;
						}else{
							temp.x -= arrayOfObj[i].GetComponent<SpriteRenderer>().bounds.size.x * arrayOfObj.Length;
						}
						arrayOfObj[i].transform.position = temp;
						
						UpdateObjectStatus(arrayOfObj[i]);

					}
				}
				else if (movingDirection == MovingDirection.Vertical)
				{
					// The camera rising in y yields direction down, so tiles that fall below the
					// view are lifted by tile height times count.
					if (Camera.main.WorldToViewportPoint(arrayOfObj[i].transform.position).y < -distance && direction == PlayerDirection.down)
					{
						Vector3 temp = arrayOfObj[i].transform.position;
						if(Gametype == TypeOfGame.game3D){
							temp.y += arrayOfObj[i].transform.collider.bounds.size.y * arrayOfObj.Length;
						}else{
							temp.y += arrayOfObj[i].GetComponent<SpriteRenderer>().bounds.size.y * arrayOfObj.Length;
						}
						arrayOfObj[i].transform.position = temp;
						
						UpdateObjectStatus(arrayOfObj[i]);

					}
					else if (Camera.main.WorldToViewportPoint(arrayOfObj[i].transform.position).y > distance && direction == PlayerDirection.up)
					{
						Vector3 temp = arrayOfObj[i].transform.position;
						if(Gametype == TypeOfGame.game3D){
							temp.y -= arrayOfObj[i].transform.collider.bounds.size.y * arrayOfObj.Length;
						}else{
							temp.y -= arrayOfObj[i].GetComponent<SpriteRenderer>().bounds.size.y * arrayOfObj.Length;
						}
						arrayOfObj[i].transform.position = temp;
						
						UpdateObjectStatus(arrayOfObj[i]);

					}
				}
				else if (movingDirection == MovingDirection.runForward)
				{
					// Viewport z is depth from the camera in world units, not a 0..1 fraction. The
					// jump of (size.z + zOffset) * count matches the spacing Generate used.
					if (Camera.main.WorldToViewportPoint(arrayOfObj[i].transform.position).z < -distance && direction == PlayerDirection.up)
					{
						Vector3 temp = arrayOfObj[i].transform.position;
						if(Gametype == TypeOfGame.game3D){
							temp.z += (arrayOfObj[i].transform.collider.bounds.size.z + zOffset) * arrayOfObj.Length;
						}else{
							temp.z += (arrayOfObj[i].GetComponent<SpriteRenderer>().bounds.size.z + zOffset) * arrayOfObj.Length;
						}
						arrayOfObj[i].transform.position = temp;
						
						UpdateObjectStatus(arrayOfObj[i]);

					}
					else if (Camera.main.WorldToViewportPoint(arrayOfObj[i].transform.position).z > distance && direction == PlayerDirection.down)
					{
						Vector3 temp = arrayOfObj[i].transform.position;
						if(Gametype == TypeOfGame.game3D){
							temp.z -= (arrayOfObj[i].transform.collider.bounds.size.z + zOffset) * arrayOfObj.Length;
						}else{
							temp.z -= (arrayOfObj[i].GetComponent<SpriteRenderer>().bounds.size.z + zOffset) * arrayOfObj.Length;
						}
						arrayOfObj[i].transform.position = temp;
						
						UpdateObjectStatus(arrayOfObj[i]);

					}
				}

			}
		}
		else
		{
			return;
		}

	}

	/// <summary>
	/// A zero delta on the watched axis leaves direction unchanged, so wrapping continues in the
	/// last direction the camera moved.
	/// </summary>
	void GetPlayerDirection(MovingDirection movingDirection)
	{
			if (MainCamera == null)
			{
				return;
			}

			currentPosition = MainCamera.transform.position;
			if (movingDirection == MovingDirection.Horizontal)
			{
				if (currentPosition.x - PreviousPosition.x > 0)
				{
					direction = PlayerDirection.forward;
				}
				else if (currentPosition.x - PreviousPosition.x < 0)
				{
					direction = PlayerDirection.backward;
				}
			}
			else if (movingDirection == MovingDirection.Vertical)
			{

				if (currentPosition.y - PreviousPosition.y > 0)
				{
					direction = PlayerDirection.down;
				}
				else if (currentPosition.y - PreviousPosition.y < 0)
				{
					direction = PlayerDirection.up;
				}


			}
			else if (movingDirection == MovingDirection.runForward)
			{
				if (currentPosition.z - PreviousPosition.z > 0)
				{
					direction = PlayerDirection.up;
				}
				else if (currentPosition.z - PreviousPosition.z < 0)
				{
					direction = PlayerDirection.down;
				}
			}
		
	}

	/// <summary>
	/// The Vector2 position converts to a Vector3 with z = 0.
	/// </summary>
	GameObject ObjInst(GameObject obj, Vector2 Position)
	{
		return Instantiate(obj, Position, Quaternion.identity) as GameObject;
	}

	/// <summary>
	/// indexcall wraps using BG.Length even when the tile comes from ParallexBG. With 3 BG tiles it
	/// runs 0, 1, 2, 0.
	/// </summary>
	void UpdateObjectStatus(GameObject Obj)
	{
		if (indexcall < (BG.Length - 1))
		{
			indexcall++;
		}
		else
		{
			indexcall = 0;
		}
		if (Obj.GetComponent<ObjectBehaviour>() != null)
		{
			Obj.GetComponent<ObjectBehaviour>().isUpdated = true;
		}
	}



}
