using UnityEngine;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;

/// <summary>
/// The in-game screen: loads a level file, hands it to the board and fills the pickers.
/// </summary>
public class CInGame : MonoBehaviour {

	public GameObject pBoard;
	public GameObject pSmallTiles;

	/// <summary>
	/// Each picker gets the tiles of its type in layer "tiles", the level's solution. The pipes
	/// of layer "board" are locked tiles, which come out of their picker's count.
	/// </summary>
	public void PlayLevel (int levelID) {
		TextAsset asset = Resources.Load<TextAsset> ("Levels/level" + levelID);
		XmlSerializer serializer = new XmlSerializer (typeof(XMLLevelReader));
		XMLLevelReader level = (XMLLevelReader)serializer.Deserialize (new StringReader (asset.text));

		BoardLogic board = pBoard.GetComponent<BoardLogic> ();
		board.InitBoard (level);
		List<XMLTile> solution = BoardLogic.GetLayer (level, "tiles");
		List<XMLTile> cells = BoardLogic.GetLayer (level, "board");

		int givenTiles = 0;
		foreach (GameObject picker in pSmallTiles.GetComponent<SmallTilesLogic> ().pSmallTiles) {
			SmallTile smallTile = picker.GetComponent<SmallTile> ();
			int count = solution.FindAll (tile => tile.gid == smallTile.iType).Count;
			smallTile.Init (count);
			for (int slot = 0; slot < cells.Count; slot++) {
				if (cells[slot].gid == smallTile.iType) {
					smallTile.SetLockedTile (slot);
					count--;
				}
			}
			givenTiles += System.Math.Max (count, 0);
		}
		board.SetGivenTiles (givenTiles);
	}
}
