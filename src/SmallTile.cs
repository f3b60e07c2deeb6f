/*
 * Acts as a supply slot for one tile type. Clicking its collider spawns a Tile at the click point
 * while the count is above zero, and each spawn lowers iCount and updates the number display and
 * the sprite, using index 0 while tiles remain and index 1 when empty. Init sets the starting
 * count, TileBack adds one back, SetLockedTile places a tile through Tile.SetLockedTile and also
 * uses one up, and AddExtraTiles spawns extra tiles at a given position.
 */
using UnityEngine;

public class SmallTile : MonoBehaviour {

    public AudioClip click;
    public GameObject pTilePrefab;
    public Sprite[] pSmallTileSprites;
    public GameObject pCounter;
    public int iType;
    public Camera cam;
    private int iCount = 0;
    public GameObject pTiles;

    /// <summary>
    /// Needs an object tagged Game. A click sound is not replayed while the previous one is still
    /// playing, so fast taps do not restart it.
    /// </summary>
    private void SfxPlay() {

        GameObject game = GameObject.FindGameObjectWithTag("Game");
        if (game.GetComponent<Game>().GetSoundActive()) {
            if (!GetComponent<AudioSource>().isPlaying) {
                GetComponent<AudioSource>().clip = this.click;
                GetComponent<AudioSource>().Play();
            }
        }
    }


    // Use this for initialization
    void Start() {

    }

    // Update is called once per frame
    void Update() {
        // Every SmallTile checks each press, and only the one whose collider is hit reacts.
        if (Input.GetMouseButtonDown(0)) {
            this.GetTile(Input.mousePosition);
        }
    }

    private void GetTile(Vector3 touchPosition) {
        Vector3 worldPoint = this.cam.ScreenToWorldPoint(touchPosition);
        Vector2 worldPoint2D = new Vector2(worldPoint.x, worldPoint.y);

        // OverlapPoint returns one collider, so this slot reacts only when that collider is its
        // own.
        Collider2D touchedTile = Physics2D.OverlapPoint(worldPoint2D);
        //  get tile game object
        if (touchedTile == this.GetComponent<Collider2D>()) {
            this.SfxPlay();
            // z is zeroed so the spawned tile sits on the board plane rather than at the camera's
            // depth.
            worldPoint.z = 0.0f;
            this.AddTile(worldPoint);
        }
    }

    /// <summary>
    /// Uses up a tile without the count check that AddTile makes; the count is clamped at 0.
    /// </summary>
    public void SetLockedTile(int tileID) {
        Vector3 position = new Vector3(0, 0, 0);
        GameObject tile = Instantiate(this.pTilePrefab, position, Quaternion.identity);
        tile.transform.parent = pTiles.transform;
        tile.GetComponent<Tile>().SetLockedTile(tileID, this.cam, this.iType, this.gameObject);
        iCount--;
        if (iCount <= 0) {
            iCount = 0;
            GetComponent<SpriteRenderer>().sprite = this.pSmallTileSprites[1];
        }
        pCounter.GetComponent<CSetNumber>().SetNumber(iCount);
    }

    private void AddTile(Vector3 pos) {
        // With no tiles left nothing spawns, but the sprite and counter are still refreshed.
        if (iCount > 0) {
            GameObject tile = Instantiate(this.pTilePrefab, pos, Quaternion.identity);
            tile.transform.parent = pTiles.transform;
            tile.GetComponent<Tile>().Init(this.cam, this.iType, this.gameObject);
            iCount--;
        }
        if (iCount <= 0) {
            iCount = 0;
            GetComponent<SpriteRenderer>().sprite = this.pSmallTileSprites[1];
        }
        pCounter.GetComponent<CSetNumber>().SetNumber(iCount);
    }

    /// <summary>
    /// Tiles are created at this slot's position, then moved to pos in local space and given
    /// TileBack; iCount is not changed here.
    /// </summary>
    public void AddExtraTiles(int count, Vector3 pos) {
        for (int i = 0; i < count; i++) {
            var tile = Instantiate(this.pTilePrefab, this.gameObject.transform.localPosition, Quaternion.identity);
            tile.transform.parent = pTiles.transform;
            tile.GetComponent<Tile>().Init(this.cam, this.iType, this.gameObject);
            tile.transform.localPosition = pos;
            tile.GetComponent<Tile>().TileBack();
        }
       
    }

    public void Init(int count) {
        this.iCount = count;
        if (count > 0) {
            GetComponent<SpriteRenderer>().sprite = this.pSmallTileSprites[0];
        } else {
            GetComponent<SpriteRenderer>().sprite = this.pSmallTileSprites[1];
        }
        pCounter.GetComponent<CSetNumber>().SetNumber(iCount);
    }

    public void TileBack() {
        this.iCount++;
        GetComponent<SpriteRenderer>().sprite = this.pSmallTileSprites[0];
        pCounter.GetComponent<CSetNumber>().SetNumber(iCount);
    }
}
