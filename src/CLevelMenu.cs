using UnityEngine;

/// <summary>
/// Level menu: one button per level showing its stars, and Back. Presses act at once, so the
/// release of the same tap does not reach the next screen.
/// </summary>
public class CLevelMenu : MonoBehaviour {

	public Camera cam;
	public GameObject[] pLevelButtons;
	public Collider2D pBackCollider;
	public Sprite[] pStarSprites;		// stars + 1: never completed, then 0 to 3 stars
	public GameObject pMainMenu;

	public void Show () {
		for (int i = 0; i < Game.Instance.GetMaxLevel (); i++) {
			pLevelButtons[i].GetComponent<SpriteRenderer> ().sprite = pStarSprites[Game.Instance.GetStars (i) + 1];
		}
	}

	void Update () {
		if (Input.GetMouseButtonDown (0)) {
			Vector3 position = cam.ScreenToWorldPoint (Input.mousePosition);
			Collider2D touched = Physics2D.OverlapPoint (new Vector2 (position.x, position.y));
			if (touched == null) {
				return;
			}
			if (touched == pBackCollider) {
				BackToMain ();
				return;
			}
			for (int i = 0; i < pLevelButtons.Length; i++) {
				if (touched == pLevelButtons[i].GetComponent<Collider2D> ()) {
					gameObject.SetActive (false);
					Game.Instance.PlayLevel (i);
				}
			}
		}
	}

	public void BackToMain () {
		gameObject.SetActive (false);
		pMainMenu.SetActive (true);
		pMainMenu.GetComponent<CMainMenu> ().StartAnim ();
		Game.Instance.SetState (0);	// main menu
	}
}
