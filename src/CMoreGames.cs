/*
 * Runs a vertically scrolling list of game banners. Init builds one banner per icon, once, under
 * pItems, and resets the drag state on every call. Update then tracks the pointer each frame. A
 * press tests the exit rectangle. Dragging while held scrolls pItems within aspect-ratio-dependent
 * limits. A release with no drag tests the large banner collider and otherwise hands the tap to
 * every CBaner.
 */
using UnityEngine;
using System.Collections.Generic;

public class CMoreGames : MonoBehaviour {
	
	public GameObject pMainMenu;

	/// <summary>
	/// Set by the first Init so banners are created only once.
	/// </summary>
	bool isInit = false;

	public Camera cam;
	public GameObject pItems;
	public Collider2D pBackCollider;
	public Collider2D pBanerCollider;
	public Sprite[] pBackgroundSprites;
	public Sprite[] pIcons;
	public GameObject pIconPrefab;

	List<GameObject> pIconObject = new List<GameObject>();

	/// <summary>
	/// Set once the pointer moves during a hold, so that release scrolls instead of tapping an
	/// item.
	/// </summary>
	bool isMove = false;

	bool isClick = false;

	Vector3 touchPosition = Vector3.zero;

	Vector3 oldTouchPosition = Vector3.zero;

	public string pBanerURL = "http://itunes.apple.com/us/app/";
	/// <summary>
	/// Read in parallel with pIcons by index, so each of these arrays needs at least pIcons.Length
	/// entries.
	/// </summary>
	public string[] pLinks = {
		"http://itunes.apple.com/us/app/",
		"http://itunes.apple.com/pl/app/",
		"http://itunes.apple.com/us/app/",
		"http://itunes.apple.com/us/app/",
		"http://itunes.apple.com/us/app/",
		"http://itunes.apple.com/us/app/",
		"http://itunes.apple.com/us/app/",
		"http://itunes.apple.com/us/app/"
	};
	public string[] pName = {"Commando", "Montezuma", "Balls",
							 "The Rolling Ball Machine", "Van Pershing",
							 "Monster Hunter", "Monster Runner", "Time Attack"};
	public string[] pPrice = { "0.99$", "FREE", "0.99$", "0.99$", "0.99$", "0.99$", "0.99$", "0.99$" };


	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		touchPosition = Input.mousePosition;
		if (isClick) {
			if (Input.GetMouseButtonUp(0)){
				isClick = false;
				if (isMove == false) {
					checkItems(Input.mousePosition);
				}
			}else {
				// Per-frame pixel delta, scaled by 0.05, so a 20-pixel drag scrolls 1 world unit;
				// the int cast ignores moves under one pixel.
				float tOffset = touchPosition.y - oldTouchPosition.y;
				if ((int)(tOffset) != 0){
					isMove = true;
					Vector3 pos = pItems.transform.localPosition;
					pos.y += tOffset * 0.05f;
					float height = Screen.height;
					float width = Screen.width;
					float tRatio = width/height;
					
					float tPos = 4.8f;
					float tPosOffset = 0.0f;
					
					// For example, a 1080x1920 screen gives a ratio of 0.5625, so tPos is 11.36
					// and tPosOffset is 1.76, giving max = 41.4 - 22.72 + 1.76 = 20.44.
					if (tRatio < 0.58f){
						tPos = 11.36f;
						tPosOffset = 1.76f;
					}else if (tRatio < 0.68f){
						tPos = 9.6f;
						tPosOffset = 0.0f;
					}else {
						tPos = 10.24f;
						tPosOffset = 0.64f;
					}
					
					// The list is clamped to the range tPosOffset..max; for ratio 0.6, max =
					// 41.4 - 19.2 + 0 = 22.2.
					float max = 41.399998f - tPos * 2.0f + tPosOffset;
					
					if (pos.y < tPosOffset){
						pos.y = tPosOffset;
					}
					if (pos.y > max){
						pos.y = max;
					}
					
					pItems.transform.localPosition = pos;
				}
			}
		}else {
			// A hold starts only on the frame the button goes down, and the exit area is tested on
			// that press rather than on release.
			isClick = Input.GetMouseButtonDown(0);
			isMove = false;
			if (isClick) {
				checkExit(Input.mousePosition);
			}
		}

		// Kept every frame so tOffset measures movement since the previous frame.
		oldTouchPosition = touchPosition;
	}

	void checkExit(Vector3 touchPosition){
		Vector3 worldPoint = cam.ScreenToWorldPoint(touchPosition);
		
		// The exit area is 5 by 2 world units centred at (3.9, -8.7), so it spans x 1.4 to 6.4 and
		// y -9.7 to -7.7.
		float button_x = 3.9f;
		float button_y = -8.7f;
		
		float button_width = 5.0f;
		float button_height = 2.0f;
		float min_x = button_x - button_width * 0.5f;
		float max_x = button_x + button_width * 0.5f;
		
		float min_y = button_y - button_height * 0.5f;
		float max_y = button_y + button_height * 0.5f;
		
		if ((worldPoint.x >= min_x) && (worldPoint.x <= max_x) && (worldPoint.y >= min_y) && (worldPoint.y <= max_y)){
			pMainMenu.SetActive(true);
			gameObject.SetActive(false);
		}
	}

	void checkItems(Vector3 touchPosition){
		Vector3 worldPoint = Camera.main.ScreenToWorldPoint(touchPosition);
		Vector2 touchPos = new Vector2(worldPoint.x, worldPoint.y);
		
		// The big banner wins if it is the collider under the point; otherwise each banner checks
		// the tap itself.
		if (pBanerCollider == Physics2D.OverlapPoint(touchPos)){
			Application.OpenURL(pBanerURL);
		}else {
			for (int i = 0; i < pIconObject.Count; i++){
				GameObject tGO = pIconObject[i];
				tGO.GetComponent<CBaner>().check(touchPosition);
			}
		}
	}

	public void Init(){
		
		isMove = false;
		isClick = false;
		
		if (isInit == false) {
			
			float height = Screen.height;
			float width = Screen.width;
			float tRatio = width/height;
			
			float tPosOffset = 0.0f;
			
			if (tRatio < 0.58f){
				tPosOffset = 1.76f;
			}else if (tRatio < 0.68f){
				tPosOffset = 0.0f;
			}else {
				tPosOffset = 0.64f;
			}
			
			Vector3 pos = pItems.transform.localPosition;
			// Shifts the list by the same offset that Update later uses as its lower scroll limit.
			pos.y += tPosOffset;
			pItems.transform.localPosition = pos;
			
			isInit = true;
			// The first banner sits at y 0.8 plus the offset, and each later one is 4.35 lower;
			// tColor alternates 0 and 1, so the backgrounds alternate between the first two
			// sprites.
			pos = new Vector3(0, 0.8f + tPosOffset, 0);
			float step = 4.35f;
			int tColor = 0;
			
			for (int i = 0; i < pIcons.Length; i++) {
				GameObject baner = Instantiate(pIconPrefab, new Vector3(0, 0, 0), Quaternion.identity);
				pIconObject.Add(baner);
				baner.transform.localPosition = pos;
				baner.transform.parent = pItems.transform;
				baner.GetComponent<CBaner>().Init(pName[i], pPrice[i], pLinks[i], pIcons[i], pBackgroundSprites[tColor]);
				
				tColor++;
				if (tColor > 1){
					tColor = 0;
				}
				
				pos.y -= step;
			}
		}
	}
}
