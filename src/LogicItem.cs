/*
 * Holds the logic state of one board cell: its pipe colors, which of six directions it connects,
 * its valve data and the tile object that shows it. UseItem fills the connection table for a
 * placed piece type. SetItem sets up a cell from a type code and turns valve codes into a valve
 * direction and color. Clear resets the cell to an empty, available slot between uses. SetColor
 * and SetSecondColor store the color here and push a display color to the Tile component on
 * pTileObject, so that object must be set first.
 */
using UnityEngine;

public class LogicItem {
    /// <summary>
    /// Stored in iColor like any color but shown on the tile as -1, the same as no color.
    /// </summary>
    public static int CRUSH_COLOR = -2;

    /// <summary>
    /// Gap between valve codes of the same direction: codes 30, 50, 70 and 90 are one direction in
    /// colors 0 to 3.
    /// </summary>
    private static int COLORSET_SIZE = 20;

    public int iColor = -1;

    public int iSecondColor = -1;

    public bool isTwoLayer = false;

    public bool isChecked = false;

    /// <summary>
    /// Indexed by the DIRECT_ constants below: 0 down, 1 up, 2 left, 3 right, 4 S-left and 5
    /// S-right.
    /// </summary>
    public bool[] pDirect = new bool[6];

    /// <summary>
    /// Per-direction marks kept apart from pDirect, so ClearCheckedDirect can reset them without
    /// touching the piece's connections.
    /// </summary>
    public bool[] pCheckedDirect = new bool[6];

    public int iItemID;

    public bool isAvail;

    public bool isClose;

    public bool isValve;

    public int iState;

    public int iType;

    private static int DIRECT_UP = 1;

    private static int DIRECT_LEFT = 2;

    private static int DIRECT_RIGHT = 3;

    private static int DIRECT_S_LEFT = 4;

    private static int DIRECT_S_RIGHT = 5;

    private static int DIRECT_DOWN = 0;

    /// <summary>
    /// Replacement iType values that SetItem gives to valve codes.
    /// </summary>
    private static int VALVE_DOWN = 13;

    private static int VALVE_UP = 14;

    private static int VALVE_LEFT = 15;

    private static int VALVE_RIGHT = 16;

    public GameObject pTileObject;

    public LogicItem() {

    }

   

    public void ClearCheckedDirect() {
        for (var i = 0; i < 6; i++) {
            this.pCheckedDirect[i] = false;
        }
    }

    public bool CheckDirect(int direct) {
        return (this.pDirect[direct]);
    }

    /// <summary>
    /// Both -2 and -1 reach the tile as -1, but iColor keeps the exact value, so logic can still
    /// tell the two apart.
    /// </summary>
    public void SetColor(int color) {
        this.iColor = color;
        switch (color) {
            case -2:
                this.pTileObject.GetComponent<Tile>().SetColor(-1);
                break;
            case -1:
                this.pTileObject.GetComponent<Tile>().SetColor(-1);
                break;
            default:
                this.pTileObject.GetComponent<Tile>().SetColor(color);
                break;
        }

    }

    /// <summary>
    /// The first color is passed along too; -2 clears both display colors, while -1 keeps only the
    /// first.
    /// </summary>
    public void SetSecondColor(int color) {
        this.iSecondColor = color;
        switch (color) {
            case -2:
                this.pTileObject.GetComponent<Tile>().SetSecondColor(-1, -1);
                break;
            case -1:
                this.pTileObject.GetComponent<Tile>().SetSecondColor(this.iColor, -1);
                break;
            default:
                this.pTileObject.GetComponent<Tile>().SetSecondColor(this.iColor, color);
                break;
        }

    }

    /// <summary>
    /// iItemID is not reset, so it keeps the last value from SetItem. pTileObject becomes null, so
    /// the color setters need a new tile object before use.
    /// </summary>
    public void Clear() {
        this.ClearCheckedDirect();
        this.ClearDirectTable();
        this.iSecondColor = -1;
        this.iColor = -1;
        this.isValve = false;
        this.isAvail = true;
        this.isClose = false;
        this.iType = -1;
        this.iState = -1;
        this.pTileObject = null;
        this.isTwoLayer = false;
        this.isChecked = false;
    }

    public void ClearDirectTable() {
        for (var i = 0; i < 6; i++) {
            this.pDirect[i] = false;
        }
    }

    /// <summary>
    /// Clear runs first, so old connections and colors never carry over. Types 1 to 12 each set
    /// their own direction pattern; any other type leaves every direction off while still marking
    /// the cell unavailable.
    /// </summary>
    public void UseItem(int type, GameObject tileObject) {
        this.Clear();
        this.pTileObject = tileObject;
        this.iType = type;
        this.iState = type;
        this.isAvail = false;
        this.isTwoLayer = false;

        switch (type) {
            case 1: //-
                this.pDirect[DIRECT_DOWN] = true;
                this.pDirect[DIRECT_UP] = true;
                break;
            case 2: // |
                this.pDirect[DIRECT_LEFT] = true;
                this.pDirect[DIRECT_RIGHT] = true;
                break;
            case 3: // L
                this.pDirect[DIRECT_DOWN] = true;
                this.pDirect[DIRECT_RIGHT] = true;
                break;
            case 4: // J
                this.pDirect[DIRECT_DOWN] = true;
                this.pDirect[DIRECT_LEFT] = true;
                break;
            case 5: // T
                this.pDirect[DIRECT_DOWN] = true;
                this.pDirect[DIRECT_RIGHT] = true;
                this.pDirect[DIRECT_LEFT] = true;
                break;
            case 6: // |-
                this.pDirect[DIRECT_DOWN] = true;
                this.pDirect[DIRECT_UP] = true;
                this.pDirect[DIRECT_LEFT] = true;
                break;
            case 7: // X
                this.pDirect[DIRECT_UP] = true;
                this.pDirect[DIRECT_DOWN] = true;
                this.pDirect[DIRECT_RIGHT] = true;
                this.pDirect[DIRECT_LEFT] = true;
                break;
            case 8: // S
                this.pDirect[DIRECT_UP] = true;
                this.pDirect[DIRECT_DOWN] = true;
                this.pDirect[DIRECT_S_RIGHT] = true;
                this.pDirect[DIRECT_S_LEFT] = true;
                break;
            case 9: // reflector
                this.pDirect[DIRECT_UP] = true;
                this.pDirect[DIRECT_RIGHT] = true;
                break;
            case 10: // reflector2
                this.pDirect[DIRECT_UP] = true;
                this.pDirect[DIRECT_LEFT] = true;
                break;
            case 11:
                this.pDirect[DIRECT_DOWN] = true;
                this.pDirect[DIRECT_UP] = true;
                this.pDirect[DIRECT_RIGHT] = true;
                break;
            case 12: // reverse reflector
                this.pDirect[DIRECT_UP] = true;
                this.pDirect[DIRECT_LEFT] = true;
                this.pDirect[DIRECT_RIGHT] = true;
                break;

        }
    }

    /// <summary>
    /// Valve codes get iColor from their place in the code series and are rewritten to a VALVE_
    /// type; other codes keep their type, and color stays -1.
    /// </summary>
    public void SetItem(int id, int type, bool avail,int state) {
        this.Clear();
        this.iItemID = id;
        this.iType = type;
        this.isAvail = avail;
        this.iState = state ;
        switch (this.iType) {
            case 30:
            case 50:
            case 70:
            case 90:
                // Example: 70 gives (70-20-10)/20 = 2, and 30 gives color 0.
                this.iColor = (this.iType - COLORSET_SIZE - 10) / COLORSET_SIZE;
                this.pDirect[DIRECT_DOWN] = true;
                this.isValve = true;
                this.iType = VALVE_DOWN;
                break;
            case 40:
            case 60:
            case 80:
            case 100:
                // Example: 100 gives (100-20-20)/20 = 3.
                this.iColor = (this.iType - COLORSET_SIZE - 20) / COLORSET_SIZE;
                this.pDirect[DIRECT_UP] = true;
                this.iType = VALVE_UP;
                this.isValve = true;
                break;
            case 38:
            case 58:
            case 78:
            case 98:
                // Example: 58 gives (58-38)/20 = 1.
                this.iColor = (this.iType - 38) / COLORSET_SIZE;
                this.pDirect[DIRECT_RIGHT] = true;
                this.iType = VALVE_RIGHT;
                this.isValve = true;
                break;
            case 39:
            case 59:
            case 79:
            case 99:
                this.iColor = (this.iType - 39) / COLORSET_SIZE;
                this.pDirect[DIRECT_LEFT] = true;
                this.iType = VALVE_LEFT;
                this.isValve = true;
                break;
        }
    }
}
