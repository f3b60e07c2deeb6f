// The game's scene as the Unity editor would hold it, built in code: objects, tags, components
// and their public fields. Sprites and sounds are blank placeholders that carry a name.
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Builds the whole game scene in a fresh SceneManager scene: a tagged main camera, the Game root,
/// the menus, the in-game board with its pickers, and the rate, more-games and no-ads windows. Make
/// and Button create every object, and each script's public fields are wired to the objects and
/// colliders made for it. Windows built inactive stay out of RunFrame and out of Host's tap lookup
/// until a script activates them.
/// </summary>
public static class HostScene {
    /// <summary>
    /// Indexed by opening 0 to 3 in the order down, up, left, right, the same order as BoardLogic's
    /// COL_STEP and ROW_STEP, so valve sprite names line up with the openings the board uses.
    /// </summary>
    private static string[] OPENINGS = { "down", "up", "left", "right" };

    public static void Build() {
        SceneManager.NewScene();
        GameObject cameraObject = Make("Main Camera", null, 0, 0, null);
        // Camera.main looks this tag up, and Host.Frame and SceneManager.RunFrame rely on it to
        // map between world points and pointer positions.
        cameraObject.tag = "MainCamera";
        cameraObject.transform.localPosition = new Vector3(0, 0, -10);
        Camera cam = cameraObject.AddComponent<Camera>();
        // One clip is shared by every picker and every tile prefab.
        AudioClip click = new AudioClip("click");

        // Prefabs are assets: they stay under an inactive object, so that only their clones run.
        GameObject prefabs = Make("Prefabs", null, 0, 0, null);
        // Host.Find and Host.Show stop at inactive objects, so taps and listings never reach a
        // prefab either.
        prefabs.SetActive(false);

        GameObject gameObject = Make("Game", null, 0, 0, null);
        gameObject.tag = "Game";
        // Game, the ad banner and the purchaser share one object; CPurchaser publishes itself as
        // Instance in its Start, which RunFrame calls in the first frame that Host.Start runs.
        Game game = gameObject.AddComponent<Game>();
        gameObject.AddComponent<AudioSource>();
        gameObject.AddComponent<CAds>();
        CPurchaser purchaser = gameObject.AddComponent<CPurchaser>();
        game.cam = cam;
        game.mainClip = new AudioClip("music");

        GameObject mainMenu = Make("MainMenu", null, 0, 0, null);
        mainMenu.tag = "MainMenu";
        CMainMenu menu = mainMenu.AddComponent<CMainMenu>();
        menu.cam = cam;
        menu.pTitle = Make("Title", mainMenu, 0, 7, "title");
        menu.pPlayCollider = Button("Play", mainMenu, 0, 2, 4, 1.5f, "btn_play");
        menu.pMoreGamesCollider = Button("MoreGames", mainMenu, 0, 0, 4, 1.5f, "btn_more_games");
        menu.pSoundCollider = Button("Sound", mainMenu, -3, -3, 2, 2, "sound_on");
        menu.pNoAdsCollider = Button("NoAds", mainMenu, 3, -3, 2, 2, "btn_no_ads");
        menu.pSoundSprites = Sprites("sound_off", "sound_on");

        GameObject levelMenu = Make("LevelMenu", null, 0, 0, null);
        levelMenu.tag = "LevelMenu";
        CLevelMenu levels = levelMenu.AddComponent<CLevelMenu>();
        levels.cam = cam;
        levels.pMainMenu = mainMenu;
        levels.pLevelButtons = new GameObject[game.MAX_LEVELS];
        for (int i = 0; i < game.MAX_LEVELS; i++) {
            // Two columns, with rows three units apart: even levels at x -2.5, odd ones at 2.5,
            // and y = 4 - 3 * (i / 2), so level 3 lands at (2.5, 1).
            levels.pLevelButtons[i] = Button("Level" + i, levelMenu, i % 2 == 0 ? -2.5f : 2.5f, 4 - 3 * (i / 2), 3, 2, "stars_none").gameObject;
        }
        levels.pBackCollider = Button("Back", levelMenu, 0, -8, 4, 1.5f, "btn_back");
        levels.pStarSprites = Sprites("stars_none", "stars_0", "stars_1", "stars_2", "stars_3");

        GameObject inGame = Make("InGame", null, 0, 0, null);
        CInGame play = inGame.AddComponent<CInGame>();
        GameObject board = Make("Board", inGame, 0, 0, null);
        board.tag = "Board";
        BoardLogic logic = board.AddComponent<BoardLogic>();
        GameObject tiles = Make("Tiles", inGame, 0, 0, null);
        logic.pTiles = tiles;
        logic.pValvePrefab = Make("Valve", prefabs, 0, 0, "valve");
        // Four colours times four openings, named valve_c{colour}_{opening}: i = 6 is colour 1
        // with opening left, "valve_c1_left", which matches the index colour * 4 + opening.
        logic.pValveSprites = new Sprite[16];
        for (int i = 0; i < 16; i++) {
            logic.pValveSprites[i] = new Sprite("valve_c" + i / 4 + "_" + OPENINGS[i % 4]);
        }
        GameObject smallTiles = Make("SmallTiles", inGame, 0, 0, null);
        SmallTilesLogic pickers = smallTiles.AddComponent<SmallTilesLogic>();
        pickers.pSmallTiles = new GameObject[12];
        for (int type = 1; type <= 12; type++) {
            // Six pickers per row, two units apart: type 8 sits at x = -5 + 2 * 1 = -3 and y = -5
            // - 2 * 1 = -7.
            GameObject picker = Button("Picker" + type, smallTiles, -5 + 2 * ((type - 1) % 6), -5 - 2 * ((type - 1) / 6), 1.5f, 1.5f, "picker" + type).gameObject;
            picker.AddComponent<AudioSource>();
            SmallTile smallTile = picker.AddComponent<SmallTile>();
            smallTile.iType = type;
            smallTile.cam = cam;
            smallTile.click = click;
            // The same Tiles object the board clears when a level ends.
            smallTile.pTiles = tiles;
            smallTile.pSmallTileSprites = Sprites("picker" + type, "picker" + type + "_empty");
            smallTile.pCounter = Make("Counter" + type, picker, 0.6f, -0.6f, null);
            smallTile.pCounter.AddComponent<TextMesh>();
            smallTile.pCounter.AddComponent<CSetNumber>();
            // Each type gets its own tile prefab, kept under the inactive Prefabs object.
            smallTile.pTilePrefab = TilePrefab(type, prefabs, click);
            pickers.pSmallTiles[type - 1] = picker;
        }
        play.pBoard = board;
        play.pSmallTiles = smallTiles;

        GameObject rate = Make("Rate", null, 0, 0, "rate_window");
        CRate rating = rate.AddComponent<CRate>();
        rating.cam = cam;
        rating.pButtonsCollider = new Collider2D[] {
            Button("Later", rate, -2.5f, -4.5f, 3, 1.5f, "btn_later"),
            Button("Yes", rate, 2.5f, -4.5f, 3, 1.5f, "btn_yes")
        };
        // It is hidden only after its buttons are made, so the whole window stays out of frames
        // until a script activates it; Game reaches it through pRate.
        rate.SetActive(false);

        GameObject moreGames = Make("MoreGamesScreen", null, 0, 0, null);
        CMoreGames more = moreGames.AddComponent<CMoreGames>();
        more.cam = cam;
        more.pMainMenu = mainMenu;
        more.pItems = Make("Items", moreGames, 0, 0, null);
        more.pBanerCollider = Button("TopBanner", moreGames, 0, 9.5f, 12, 2, "top_banner");
        more.pBackCollider = Button("MoreBack", moreGames, 3.9f, -8.7f, 5, 2, "btn_back");
        more.pBackgroundSprites = Sprites("baner_bg0", "baner_bg1");
        more.pIcons = Sprites("icon0", "icon1", "icon2", "icon3", "icon4", "icon5", "icon6", "icon7");
        // The banner prefab starts with background baner_bg0; CBaner.Init later sets its name,
        // price, icon and background, and CBaner.check tests taps against the box collider that
        // Button gives it.
        GameObject baner = Button("Baner", prefabs, 0, 0, 12, 4, "baner_bg0").gameObject;
        CBaner banerScript = baner.AddComponent<CBaner>();
        banerScript.pName = Make("Name", baner, -1, 0.8f, null).AddComponent<TextMesh>();
        banerScript.pPrice = Make("Price", baner, -1, -0.8f, null).AddComponent<TextMesh>();
        banerScript.pIcon = Make("Icon", baner, -4.5f, 0, "icon").GetComponent<SpriteRenderer>();
        more.pIconPrefab = baner;
        moreGames.SetActive(false);

        GameObject noAds = Make("NoAdsWindow", null, 0, 0, "no_ads_window");
        // Each window button carries the CButton.ButtonType that CPurchaser.ButtonClicked switches
        // on.
        Button("Close", noAds, 4.5f, 5.5f, 1.5f, 1.5f, "btn_close").gameObject.AddComponent<CButton>().type = CButton.ButtonType.Close;
        Button("Buy", noAds, -2.5f, -6.5f, 3, 1.5f, "btn_buy").gameObject.AddComponent<CButton>().type = CButton.ButtonType.NoAds;
        Button("Restore", noAds, 2.5f, -6.5f, 3, 1.5f, "btn_restore").gameObject.AddComponent<CButton>().type = CButton.ButtonType.Restore;
        noAds.SetActive(false);

        // Cross-links between screens are set last, since some of these objects exist only from
        // here on.
        game.pMainMenu = mainMenu;
        game.pInGame = inGame;
        game.pLevelMenu = levelMenu;
        game.pRate = rate;
        menu.pMoreGames = moreGames;
        menu.pNoAdsWindow = noAds;
        purchaser.pNoAdsWindow = noAds;
    }

    /// <summary>
    /// A tile prefab: its five colour sprites (none, then colours 0 to 3) and, for the S piece,
    /// the second-layer sprites at second colour * 5 + first colour + 1.
    /// </summary>
    private static GameObject TilePrefab(int type, GameObject prefabs, AudioClip click) {
        GameObject prefab = Button("Tile" + type, prefabs, 0, 0, 1, 1, "pipe" + type).gameObject;
        prefab.AddComponent<AudioSource>();
        Tile tile = prefab.AddComponent<Tile>();
        tile.click = click;
        tile.pTileSprites = Sprites("pipe" + type, "pipe" + type + "_c0", "pipe" + type + "_c1", "pipe" + type + "_c2", "pipe" + type + "_c3");
        // 8 is BoardLogic's S_TYPE, the only tile with a second layer.
        if (type == 8) {
            tile.pSecondLayerSprites = new Sprite[21];
            for (int i = 0; i < 21; i++) {
                string first = i % 5 == 0 ? "" : "c" + (i % 5 - 1) + "_";
                // Traced: i = 13 gives first "c2_" and "s2", so "pipe8_c2_s2"; i = 5 has no colour
                // part and gives "pipe8_s1".
                tile.pSecondLayerSprites[i] = new Sprite("pipe8_" + first + "s" + i / 5);
            }
        }
        return prefab;
    }

    private static GameObject Make(string name, GameObject parent, float x, float y, string sprite) {
        GameObject made = new GameObject(name);
        if (parent != null) {
            made.transform.parent = parent.transform;
        }
        // This is set after parenting, so the position is relative to the parent: Counter's (0.6,
        // -0.6) is an offset from its picker.
        made.transform.localPosition = new Vector3(x, y, 0);
        if (sprite != null) {
            made.AddComponent<SpriteRenderer>().sprite = new Sprite(sprite);
        }
        return made;
    }

    private static Collider2D Button(string name, GameObject parent, float x, float y, float width, float height, string sprite) {
        // The box is centred on the object and measures width by height in world units; callers
        // compare the result of Physics2D.OverlapPoint against the returned collider.
        BoxCollider2D collider = Make(name, parent, x, y, sprite).AddComponent<BoxCollider2D>();
        collider.size = new Vector2(width, height);
        return collider;
    }

    private static Sprite[] Sprites(params string[] names) {
        return System.Array.ConvertAll(names, name => new Sprite(name));
    }
}
