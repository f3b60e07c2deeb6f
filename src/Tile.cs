using UnityEngine;

/// <summary>
/// Tile the player drags onto a board slot. A tile that does not fit flies back to its start point,
/// fades out, and is then destroyed.
/// </summary>
public class Tile : MonoBehaviour {
	/// <summary>
	/// Draw orders: a dragged tile (10) draws over a returning tile (5), which draws over placed
	/// tiles (4).
	/// </summary>
	private static int BASIC_ORDER = 4;
	private static int SELECTED_ORDER = 10;
	private static int RETURN_ORDER = 5;

	public AudioClip click;
	private Camera cam;

	public Sprite[] pTileSprites;			//each kind of color will use different sprite
	public Sprite[] pSecondLayerSprites;	//second tile sprite
	private GameObject pSmallTile;			//when tile destroy, small tile will display (can back to the board)

	private float fOffsetY;					//offset y of the position (when touch a tile)
	private int iType;						//color of this tile	
	private int iSlotID = -1;				//id of the board that used by this tile

	private bool isSelected = false;		//tile is touched
	private bool isAnim = false;			//tile will be destroyed
	private bool isUse = false;				//tile has been used
	private bool isLocked = false;			//can not be touched

	private Vector3 startPos;				//tile position at start game
	private float fScale = 1.0f;			//tile will be reduced when destroy

	//animation
	private float fSpeedX;					//reduce x
	private float fSpeedY;					//reduce y
	private float fAnimFrame;				//num frame that utile release (full frame = 30) 
	private float fScaleSpeed; 				//reduced when tile destroy

	private void SfxPlay () {
		GameObject game = GameObject.FindGameObjectWithTag ("Game");
		// A clip that is already playing is not restarted, so quick repeated clicks play one
		// sound.
		if (game.GetComponent<Game> ().GetSoundActive () && !this.GetComponent<AudioSource> ().isPlaying) {
			this.GetComponent<AudioSource> ().clip = click;
			this.GetComponent<AudioSource> ().Play ();
		}
	}

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {

		//don't update when board locked
		if (isLocked)
			return;

		// The release check comes first. On the frame the button goes up, the tile is placed
		// instead of being moved again.
		if (isAnim) {
			AnimTile ();
		} else {
			if (isSelected) {
				if (Input.GetMouseButtonUp (0)) {
					isSelected = false;
					CheckLogic ();
				} else {
					MoveTile (Input.mousePosition);
				}
			} else if (Input.GetMouseButtonDown (0)) {
				CheckTile (Input.mousePosition);
			}
		}
	}

	//back to the start position, then destroy
	public void TileBack () {
		// Locked tiles never return.
		if (isLocked)
			return;

		Vector3 vector = this.transform.localPosition;
		fAnimFrame = 30.0f;
		fScale = 1.0f;
		// Step per frame toward startPos. Subtracting it 30 times lands exactly on startPos.
		fSpeedX = (vector.x - startPos.x) / fAnimFrame;
		fSpeedY = (vector.y - startPos.y) / fAnimFrame;
		fScaleSpeed = 1.0f / fAnimFrame;
		isAnim = true;

		gameObject.GetComponent<SpriteRenderer> ().sortingOrder = RETURN_ORDER;

		// The slot is cleared before iSlotID is reset, because ClearSlot needs the old id.
		if (isUse) {
			GameObject board = GameObject.FindGameObjectWithTag ("Board");
			BoardLogic bl = board.GetComponent<BoardLogic> ();
			bl.ClearSlot (iSlotID);
		}

		iSlotID = -1;
		isUse = false;
	}

	//check the used board position
	private void CheckLogic () {
		GameObject board = GameObject.FindGameObjectWithTag ("Board");
		BoardLogic bl = board.GetComponent<BoardLogic> ();
		Vector3 vector = this.transform.localPosition;

		float fBoardX = bl.GetBoardX ();
		float fBoardY = bl.GetBoardY ();
		float fTileSize = bl.GetTileSize ();
		// This converts the position to board cells and rounds to the nearest cell. For example,
		// 2.7 becomes 3 and 2.4 becomes 2.
		float fX = vector.x / fTileSize - fBoardX;
		float fY = -vector.y / fTileSize - fBoardY;
		int iX = (int)System.Math.Floor (fX);
		int iY = (int)System.Math.Floor (fY);
		float fX_2 = fX - iX;
		float fY_2 = fY - iY;

		if (fX_2 > 0.5)
			iX++;

		if (fY_2 > 0.5)
			iY++;

		// Slot ids are row-major. With width 5, iX 2 and iY 3 give slot 17.
		iSlotID = iX + iY * bl.GetBoardWidth ();
		if (iX < 0 || iX >= bl.GetBoardWidth ())
			iSlotID = -1;

		//snap
		vector.x = iX * fTileSize + fBoardX * fTileSize;
		vector.y = -iY * fTileSize - fBoardY * fTileSize;
		this.transform.localPosition = vector;

		if (bl.CheckSlot (iSlotID, iType, gameObject)) {
			SfxPlay ();

			isUse = true;

			gameObject.GetComponent<SpriteRenderer> ().sortingOrder = BASIC_ORDER;
		} else {
			TileBack ();
		}
	}

	//animation
	private void AnimTile () {
		if (fAnimFrame > 0) {
			Color color = gameObject.GetComponent<SpriteRenderer> ().color;
			// Alpha drops by 1/30 per frame, so the tile is fully transparent when the move ends.
			color.a -= fScaleSpeed;

			if (color.a < 0)
				color.a = 0.0f;

			gameObject.GetComponent<SpriteRenderer> ().color = color;

			Vector3 vector = this.transform.localPosition;
			vector.x -= fSpeedX;
			vector.y -= fSpeedY;
			this.transform.localPosition = vector;

			fScale -= fScaleSpeed;

			if (fScaleSpeed < 0)
				fScaleSpeed = 0.0f;

			fAnimFrame--;
		} else {
			//create small tile
			pSmallTile.GetComponent<SmallTile> ().TileBack ();

			// The small tile takes over once this tile is gone.
			Destroy (gameObject);
		}
	}

	//check the select tile
	private void CheckTile (Vector3 touchPosition) {
		Vector3 position = cam.ScreenToWorldPoint (touchPosition);
		Vector2 touchPos = new Vector2 (position.x, position.y);

		// OverlapPoint returns one collider, so only that tile reacts when tiles overlap.
		if (GetComponent<Collider2D> () == Physics2D.OverlapPoint (touchPos)) {
			SfxPlay ();

			GameObject board = GameObject.FindGameObjectWithTag ("Board");
			BoardLogic bl = board.GetComponent<BoardLogic> ();
			// The tile's slot is emptied while it is dragged.
			bl.ClearSlot (iSlotID);

			isSelected = true;
			isUse = false;

			gameObject.GetComponent<SpriteRenderer>().sprite = pTileSprites[0];
			gameObject.GetComponent<SpriteRenderer> ().sortingOrder = SELECTED_ORDER;
		}
	}

	//move tile
	private void MoveTile (Vector3 touchPosition) {
		Vector3 position = cam.ScreenToWorldPoint (touchPosition);
		Vector3 vector = this.transform.localPosition;
		vector.x = position.x;
		vector.y = position.y + fOffsetY;
		this.transform.localPosition = vector;
	}

	//set tile color
	public void SetColor (int color) {
		// Input -1..3 maps to sprites 1..4. Sprite 0 is the one set by Init, CheckTile and
		// SetLockedTile.
		color++;

		if (color >= 0 && color <= 4) {
			gameObject.GetComponent<SpriteRenderer>().sprite = pTileSprites[color];
		}
	}

	//set second tile color
	public void SetSecondColor (int color, int secondColor) {
		color++;

		//tile has second tile
		if (secondColor >= 0) {
			// Index = secondColor*5 + color+1. For example, secondColor 2 and color 1 give 12. A
			// negative secondColor leaves the sprite unchanged.
			secondColor *= 5; 	//have 5 kind of tile colors

			//double color (tile and second tile cannot have the same color)
			if (color >= 0) {
				secondColor += color;
			}

			if (secondColor >= 0 && secondColor <= 20) {
				gameObject.GetComponent<SpriteRenderer>().sprite = pSecondLayerSprites[secondColor];
			}
		}
	}

	//locked
	public void SetLockedTile (int slotID, Camera c, int type, GameObject smallTile) {
		iSlotID = slotID;
		pSmallTile = smallTile;
		iType = type;
		cam = c;
		isSelected = false;
		isUse = true;
		isLocked = true;

		GameObject board = GameObject.FindGameObjectWithTag ("Board");
		BoardLogic bl = board.GetComponent<BoardLogic> ();
		bl.SetSlot (iSlotID, iType, gameObject);

		int iY = slotID / bl.GetBoardWidth ();
		int iX = slotID - iY * bl.GetBoardWidth ();
		Vector3 vector = new Vector3 (0, 0, 0);
		Vector3 boardVector = board.transform.localPosition;
		float fBoardX = bl.GetBoardX ();
		float fBoardY = bl.GetBoardY ();
		float fTileSize = bl.GetTileSize ();

		vector.x = iX * fTileSize + fBoardX * fTileSize;
		vector.y = boardVector.y - iY * fTileSize - fBoardY * fTileSize;

		gameObject.GetComponent<SpriteRenderer>().sprite = pTileSprites[0];
		gameObject.GetComponent<SpriteRenderer> ().sortingOrder = BASIC_ORDER;
		this.transform.localPosition = vector;
	}

	//init tile
	public void Init (Camera c, int type, GameObject smallTile) {
		pSmallTile = smallTile;

		Vector3 vector = this.transform.localPosition;

		iType = type;
		startPos = vector;
		cam = c;
		// A new tile starts out selected, so it follows the pointer until release. Its current
		// position becomes the return point.
		isSelected = true;
		isUse = false;
		isLocked = false;

		gameObject.GetComponent<SpriteRenderer>().sprite = pTileSprites[0];
		gameObject.GetComponent<SpriteRenderer> ().sortingOrder = SELECTED_ORDER;
	}
}
