using UnityEngine;


/// <summary>
/// Only holds references to the small tiles and has no behaviour.
/// </summary>
public class SmallTilesLogic : MonoBehaviour {
    public GameObject[] pSmallTiles;
    // Use this for initialization
    void Start() {

    }

    // Update is called once per frame
    void Update() {

    }
}
