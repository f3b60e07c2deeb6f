using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The square board: one LogicItem per cell, slot = col + row * side with row 0 at the top. After
/// every change the colours flow again from the valves; when every valve reaches a valve of its
/// colour and nothing is crushed, the level is solved.
/// </summary>
public class BoardLogic : MonoBehaviour {
    private static int S_TYPE = 8;
    private static int[] COL_STEP = { 0, 0, -1, 1 };    // down, up, left, right
    private static int[] ROW_STEP = { 1, -1, 0, 0 };

    public GameObject pValvePrefab;
    public Sprite[] pValveSprites;      // colour * 4 + opening (down, up, left, right)
    public GameObject pTiles;           // parent of the tiles and valves of the level

    private LogicItem[] pItems = new LogicItem[0];
    private int iSide = 0;
    private float fTileSize = 1.0f;
    private int iMoves = 0;
    private int iGivenTiles = 0;
    private bool[] pConnected;
    private bool isCrushed = false;

    public static List<XMLTile> GetLayer(XMLLevelReader level, string name) {
        return level.xmlLayers.Find(layer => layer.name == name).data[0].tiles;
    }

    public float GetBoardX() {
        return -(this.iSide - 1) / 2.0f;
    }

    public float GetBoardY() {
        return -(this.iSide - 1) / 2.0f;
    }

    public float GetTileSize() {
        return this.fTileSize;
    }

    public int GetBoardWidth() {
        return this.iSide;
    }

    /// <summary>
    /// Valves (gids 30 to 100) are placed and shown; every other cell starts free. Locked pipes
    /// are set afterwards through SetSlot.
    /// </summary>
    public void InitBoard(XMLLevelReader level) {
        List<XMLTile> cells = BoardLogic.GetLayer(level, "board");
        this.iSide = (int)System.Math.Sqrt(cells.Count);
        this.fTileSize = level.tileset[0].tilewidth / 100.0f;
        this.iMoves = 0;
        this.pItems = new LogicItem[cells.Count];
        for (int slot = 0; slot < cells.Count; slot++) {
            int gid = cells[slot].gid;
            bool isValve = gid >= 30 && gid <= 100;
            this.pItems[slot] = new LogicItem();
            this.pItems[slot].SetItem(slot, gid, !isValve, 0);
            if (isValve) {
                LogicItem valve = this.pItems[slot];
                int opening = System.Array.IndexOf(valve.pDirect, true);
                GameObject valveObject = Instantiate(this.pValvePrefab, this.GetCellPosition(slot), Quaternion.identity);
                valveObject.transform.parent = this.pTiles.transform;
                valveObject.GetComponent<SpriteRenderer>().sprite = this.pValveSprites[valve.iColor * 4 + opening];
            }
        }
    }

    /// <summary>
    /// The number of tiles the pickers give the player, against which the moves are counted.
    /// </summary>
    public void SetGivenTiles(int count) {
        this.iGivenTiles = count;
    }

    private Vector3 GetCellPosition(int slot) {
        int col = slot % this.iSide;
        int row = slot / this.iSide;
        return new Vector3((col + this.GetBoardX()) * this.fTileSize, -(row + this.GetBoardY()) * this.fTileSize, 0);
    }

    private bool IsOnBoard(int slotID) {
        return slotID >= 0 && slotID < this.pItems.Length;
    }

    public bool CheckSlot(int slotID, int type, GameObject tileObject) {
        if (!this.IsOnBoard(slotID) || this.pItems[slotID].isValve || !this.pItems[slotID].isAvail) {
            return false;
        }
        this.iMoves++;
        this.SetSlot(slotID, type, tileObject);
        return true;
    }

    public void SetSlot(int slotID, int type, GameObject tileObject) {
        this.pItems[slotID].UseItem(type, tileObject);
        this.Flow();
    }

    public void ClearSlot(int slotID) {
        if (!this.IsOnBoard(slotID)) {
            return;
        }
        this.pItems[slotID].Clear();
        this.Flow();
    }

    private void Flow() {
        foreach (LogicItem item in this.pItems) {
            if (!item.isValve) {
                item.iColor = -1;
                item.iSecondColor = -1;
            }
        }
        this.pConnected = new bool[this.pItems.Length];
        this.isCrushed = false;
        for (int slot = 0; slot < this.pItems.Length; slot++) {
            LogicItem valve = this.pItems[slot];
            if (valve.isValve) {
                this.Spread(slot, System.Array.IndexOf(valve.pDirect, true), valve.iColor, slot);
            }
        }
        bool isSolved = true;
        int score = 0;
        for (int slot = 0; slot < this.pItems.Length; slot++) {
            LogicItem item = this.pItems[slot];
            if (item.isValve) {
                isSolved = isSolved && this.pConnected[slot];
            } else if (item.pTileObject != null) {
                item.SetColor(item.iColor);
                if (item.iType == S_TYPE) {
                    item.SetSecondColor(item.iSecondColor);
                }
                if (item.iColor >= 0 || item.iSecondColor >= 0) {
                    score += 100;
                }
            }
        }
        if (isSolved && !this.isCrushed) {
            this.Solved(score);
        }
    }

    /// <summary>
    /// Carries the colour out of the cell at slot through opening (a DIRECT_ index) into the
    /// next cell, when that cell has the facing opening, and on through its other openings of
    /// the same layer.
    /// </summary>
    private void Spread(int slot, int opening, int color, int valveSlot) {
        int direct = opening >= 4 ? opening - 2 : opening;
        int col = slot % this.iSide;
        int row = slot / this.iSide;
        col += COL_STEP[direct];
        row += ROW_STEP[direct];
        if (col < 0 || col >= this.iSide || row < 0 || row >= this.iSide) {
            return;
        }
        int nextSlot = col + row * this.iSide;
        LogicItem next = this.pItems[nextSlot];
        int facing = direct ^ 1;    // the opposite opening: down and up, left and right
        int entry = next.CheckDirect(facing) ? facing : -1;
        if (entry < 0 && facing >= 2 && next.CheckDirect(facing + 2)) {
            entry = facing + 2;
        }
        if (entry < 0) {
            return;
        }
        if (next.isValve) {
            if (next.iColor == color) {
                this.pConnected[valveSlot] = true;
                this.pConnected[nextSlot] = true;
            } else {
                this.isCrushed = true;
            }
            return;
        }
        bool isSecondLayer = entry >= 4;
        int layerColor = isSecondLayer ? next.iSecondColor : next.iColor;
        if (layerColor == color) {
            return;
        }
        if (layerColor != -1) {
            color = LogicItem.CRUSH_COLOR;
            this.isCrushed = true;
        }
        if (isSecondLayer) {
            next.iSecondColor = color;
        } else {
            next.iColor = color;
        }
        if (color == LogicItem.CRUSH_COLOR) {
            return;
        }
        for (int i = 0; i < next.pDirect.Length; i++) {
            if (i != entry && next.pDirect[i] && (i >= 4) == isSecondLayer) {
                this.Spread(nextSlot, i, color, valveSlot);
            }
        }
    }

    private void Solved(int score) {
        int stars = 1;
        if (this.iMoves <= this.iGivenTiles) {
            stars = 3;
        } else if (this.iMoves <= this.iGivenTiles * 2) {
            stars = 2;
        }
        Game game = Game.Instance;
        game.SetLevelScore(game.GetActualLevelID(), score, stars);
        game.Rate();
        this.ClearLevel();
        game.ShowLevelMenu();
    }

    private void ClearLevel() {
        foreach (Transform child in this.pTiles.transform) {
            Destroy(child.gameObject);
        }
        this.pItems = new LogicItem[0];
        Game.Instance.pInGame.SetActive(false);
    }

    public void BackToMainMenu() {
        this.ClearLevel();
        Game.Instance.pMainMenu.SetActive(true);
        Game.Instance.pMainMenu.GetComponent<CMainMenu>().StartAnim();
    }
}
