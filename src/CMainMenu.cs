/*
 * Runs the main menu: each frame it lowers the title by a fixed step until it sits in place, and
 * on a press it finds the collider under the pointer and opens the level menu, switches sound and
 * refreshes its button, or shows the more-games screen or the no-ads window.
 */
using UnityEngine;

/// <summary>
/// Main menu: its title drops into place, and a press on a button acts at once.
/// </summary>
public class CMainMenu : MonoBehaviour {

	private static float TITLE_DROP = 10.0f;
	private static float TITLE_FRAMES = 30.0f;

	public Camera cam;
	public GameObject pTitle;
	public Collider2D pPlayCollider;
	public Collider2D pSoundCollider;
	public Collider2D pMoreGamesCollider;
	public Collider2D pNoAdsCollider;
	public Sprite[] pSoundSprites;		// 0 off, 1 on
	public GameObject pMoreGames;
	public GameObject pNoAdsWindow;

	private float fTitleOffset = 0.0f;	// how far above its place the title is

	public void StartAnim () {
		Vector3 pos = pTitle.transform.localPosition;
		// Raises the title only by what is missing for it to stand TITLE_DROP above its place, so
		// a call during a drop restarts it without stacking: at an offset of 4 it moves up 6.
		pos.y += TITLE_DROP - fTitleOffset;
		pTitle.transform.localPosition = pos;
		fTitleOffset = TITLE_DROP;
	}

	public void SetMsxButton () {
		int index = Game.Instance.GetSoundActive () ? 1 : 0;
		pSoundCollider.GetComponent<SpriteRenderer> ().sprite = pSoundSprites[index];
	}

	void Update () {
		if (fTitleOffset > 0) {
			// The step is 10 / 30 per frame, so the drop takes 30 frames; Min clips the last step
			// so the title lands exactly in place.
			float step = System.Math.Min (TITLE_DROP / TITLE_FRAMES, fTitleOffset);
			Vector3 pos = pTitle.transform.localPosition;
			pos.y -= step;
			pTitle.transform.localPosition = pos;
			fTitleOffset -= step;
		}

		if (Input.GetMouseButtonDown (0)) {
			Vector3 position = cam.ScreenToWorldPoint (Input.mousePosition);
			Collider2D touched = Physics2D.OverlapPoint (new Vector2 (position.x, position.y));
			if (touched == null) {
				return;
			}
			if (touched == pPlayCollider) {
				gameObject.SetActive (false);
				Game.Instance.ShowLevelMenu ();
			} else if (touched == pSoundCollider) {
				Game.Instance.StopMsx ();
				SetMsxButton ();
			} else if (touched == pMoreGamesCollider) {
				pMoreGames.SetActive (true);
				pMoreGames.GetComponent<CMoreGames> ().Init ();
				gameObject.SetActive (false);
			} else if (touched == pNoAdsCollider) {
				pNoAdsWindow.SetActive (true);
			}
		}
	}
}
