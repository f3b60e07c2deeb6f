/*
 * Runs the app-level flow: it sizes the orthographic camera from the screen aspect, switches
 * between the main menu, level menu and in-game panels, and maps the Android back key to the
 * matching return action. It also holds the sound, rating and no-ads flags plus each level's best
 * score and stars, and stores them as two small byte files under the persistent data path. Start
 * must run first, because it allocates the level arrays and buffers that the load and save methods
 * index into, and it publishes this object through Instance for other scripts.
 */
using UnityEngine.SceneManagement;
using UnityEngine;
using System.Xml.Serialization;
using System.IO;


public class Game : MonoBehaviour {
  /// <summary>
  /// These three states decide what the back key does in Update; the panel methods here set them
  /// through SetState.
  /// </summary>
  private const int  STATE_MAIN_MENU = 0;
  private const int  STATE_MENU_LEVEL = 1;
  private const int  STATE_IN_GAME = 2;
  private int iState = 0;

  public static Game Instance { get; set; }
  public GameObject pRate;
  public AudioClip mainClip;

  /// <summary>
  /// Byte offsets into the 100-byte settings buffer: 0 is sound, 1-2 the actual level, 3-4 the last
  /// level, 5-8 score, 9 the rated flag and 10 the no-ads flag; the other bytes stay as loaded or
  /// zero.
  /// </summary>
  private static int  SETTINGS_SOUND_SWITCH = 0;
  private static int  SETTINGS_DATA_SIZE = 100;

  private static int  SETTINGS_START_LEVEL = 1;
  private static int  SETTINGS_LAST_LEVEL = 3;
  private static int  SETTINGS_SCORE = 5;
  private static int  SETTINGS_RATE = 9;
  private static int  SETTINGS_ADS_FLAG = 0xA;

  
  /// <summary>
  /// The level file has two header bytes holding the level count, then five bytes per level from
  /// offset 2: one star byte and four score bytes. With MAX_LEVELS 4 the file is 4*5+2 = 22 bytes.
  /// </summary>
  private static int  LEVEL_DATA_START = 2;
  private static int  LEVEL_DATA_LEVELS = 0;
  private static int  LEVEL_DATA_SIZE = 5;

  private static int  LEVEL_DATA_STARS = 0;
  private static int  LEVEL_DATA_SCORE = 1;


  public Camera cam;
  public bool setCam;
  public GameObject pMainMenu;
  public GameObject pInGame;
  public GameObject pLevelMenu;
  private string settingsName = "/sdd.dat";
  private string levelName = "/ldd.dat";
  /// <summary>
  /// Sets the length of the score and star arrays and of the level file; a loaded file with a
  /// different count is clamped or padded to it.
  /// </summary>
  public int MAX_LEVELS = 4;
  /// <summary>
  /// Countdown of Rate calls before the rating panel appears; the Later answers reset it.
  /// </summary>
  private int iRateCount = 3;
  private int iActualLevelID = 1;
  private int iLastLevelID = 1;
  private bool isSound = true;

  private bool isRating = false;
  private bool isNoAds = false;
  #region settings
  private int[] pLevelStars;
  private int[] pLevelScore;
  private byte[] settingsData;
  private byte[] settingsLoadData;
  private byte[] levelData;
  private byte[] levelDataTMP;

  // FULL INFO SETTINGS
  private bool isFullInfo = false;
  private float fFullInfoY = 0f;
  private float fFullInfoSpeed = 120f;
  private float fFullInfoAngle = 0f;

  #endregion


  public bool GetSoundActive(){
    return this.isSound;
  }
       public void SetState( int state ){
    this.iState = state;
       }

  #region PRIVATE METHODS
  /// <summary>
  /// Uses a five-digit pi, so 180 gives 3.14159 rather than the full-precision value.
  /// </summary>
  private float DegToRad( float deg )
  {
    float pi = 3.14159F;
    return (pi/180)*deg;
  }
  #endregion

 

  #region sound fade
  void  OnApplicationPause( bool pauseStatus  ){
    if( pauseStatus ) {
    }else{
    }
  }
  #endregion

  


  #region MSX
  public void PlayMsx(){
    if( this.isSound ){
      GetComponent<AudioSource>().clip = this.mainClip;
      GetComponent<AudioSource>().Play();
    }
  }

  /// <summary>
  /// Acts as a toggle. When sound is on it stops the clip and turns sound off; otherwise it turns
  /// sound on and starts the clip. In either case the new flag is written to the settings file.
  /// </summary>
  public void StopMsx(){
    if( this.isSound ){
      GetComponent<AudioSource>().clip = this.mainClip;
      GetComponent<AudioSource>().Stop();
      this.isSound = false;
    }else{
      this.isSound = true;
      this.PlayMsx();
    }
    this.SaveSettings();
  }
  #endregion

  #region no ads

  public bool GetNoAdsFlag(){
    return this.isNoAds;
  }

  /// <summary>
  /// Setting the flag hides the banner at once. Clearing it starts nothing here, because ads are
  /// only initialized from Start when the flag is off.
  /// </summary>
  public void SetNoAdsFlag( bool flag ){
    this.isNoAds = flag;
    if( isNoAds ){
      gameObject.GetComponent<CAds>().HideBanner();
    }
    this.SaveSettings();
  }

  private void InitAds(){
    GetComponent<CAds>().InitAds();
    GetComponent<CAds>().StartWithAds();

  }
  #endregion

  
  /// <summary>
  /// Order matters here. The arrays and buffers are allocated before LoadSettings and LoadLevelData
  /// fill them, and PlayMsx runs after loading so the saved sound flag decides whether music
  /// starts.
  /// </summary>
  private void Start () {
    Game.Instance = this;
    Application.targetFrameRate = 60;
   // sizeRatio becomes the orthographic size. The 4.8 default is always replaced by one of the
   // branches below.
   float sizeRatio = 4.8f;
   float height = Screen.height;
   float width = Screen.width;
   float aspect = width/height;

   Debug.Log("aspect = " + aspect + " w "+width +" h "+ height);
   // Narrower portrait screens get a larger size. Example: 1080x1920 gives aspect 0.5625, which
   // fails the 0.47 and 0.51 tests and passes 0.58, so the size is 11.36; any aspect of 0.68 or
   // more uses 10.24.
   if( aspect < 0.470f ) {
     sizeRatio = 14.1f;
  }else if( aspect < 0.510f ) {
     sizeRatio = 13.36f;
  }else if( aspect < 0.580f ) {
     sizeRatio = 11.36f;
  }else if( aspect < 0.680f ) {
     sizeRatio = 10.6f;
  }else{
    sizeRatio = 10.24f;
  }

    cam.orthographic = true;
    cam.orthographicSize = sizeRatio;
    pLevelMenu.SetActive(false);
    pInGame.SetActive(false);
    pMainMenu.SetActive(true);
    pMainMenu.GetComponent<CMainMenu>().StartAnim();
    Debug.Log("MAX_LEVELS = "+MAX_LEVELS);
    pLevelScore = new int[MAX_LEVELS];
    pLevelStars = new int[MAX_LEVELS];
    levelData = new byte[MAX_LEVELS*LEVEL_DATA_SIZE+LEVEL_DATA_START];
    levelDataTMP = new byte[MAX_LEVELS*LEVEL_DATA_SIZE+LEVEL_DATA_START];
    for( int i = 0; i < MAX_LEVELS*LEVEL_DATA_SIZE+LEVEL_DATA_START; i++ ){levelData[i]=0;}
    // Stars start at -1, meaning no result yet, and SaveLevelData stores that as byte 255.
    for( int i = 0; i < MAX_LEVELS; i++ ){pLevelScore[i] = 0;pLevelStars[i] = -1;}
    this.LoadSettings();
    Debug.Log("no ads flag = "+isNoAds);
    this.LoadLevelData();
    this.PlayMsx();
      // Needs an object tagged MainMenu in the scene, otherwise the next line throws on null.
      GameObject mainMenu = GameObject.FindGameObjectWithTag("MainMenu");
    mainMenu.GetComponent<CMainMenu>().SetMsxButton();
    this.SetState( Game.STATE_MAIN_MENU );

    if( !this.isNoAds ){
      this.InitAds();
    }

  }

  #region RATING
  /// <summary>
  /// State 0 resets the countdown to 3 Rate calls. State 1 marks the app as rated and saves that,
  /// so Rate never shows the panel again, then opens the store page. Other values do nothing.
  /// </summary>
  public void RateAndroid( int state ){
    switch( state ){
      case 0: // LATER
        this.iRateCount = 3;
        break;
      case 1: // YES
        isRating = true;
        this.SaveSettings();
        Application.OpenURL("https://play.google.com/store/apps/details?id=uk.pipePuzzle.connectPipeline");
        break;
    }
  }
    /// <summary>
    /// Same as RateAndroid, except that Later waits 10 Rate calls and Yes opens RateIOSUrl.
    /// </summary>
    public void RateIOS( int state ){
    switch( state ){
      case 0: // LATER
        this.iRateCount = 10;
        break;
      case 1: // YES
        isRating = true;
        this.SaveSettings();
        Application.OpenURL( this.RateIOSUrl );
        break;
    }
  }
   
  public string RateIOSUrl = "https://www.facebook.com/welroto/";
  /// <summary>
  /// Each call made while the app is not rated lowers the countdown. Once it reaches 0, the panel
  /// shows on this call and on every later call until a Later answer resets it. Example: starting
  /// from 3, the third call shows it.
  /// </summary>
  public void Rate(){
       
    if( !this.isRating ){
      this.iRateCount--;
      if( this.iRateCount <= 0 ){
        pRate.SetActive( true );
        pRate.GetComponent<CRate>().Show();  
      }
    }
  }
  #endregion

  /// <summary>
  /// isKey makes the back key edge-triggered. It is set on the first frame Escape is held and
  /// cleared only on release, so holding the key fires one action instead of one per frame.
  /// </summary>
  private bool isKey = false;
  private void Update () {
    // Only Android handles the back key. From the main menu it quits; from the level menu or a
    // game it calls the tagged object's return method and sets the state back to the main menu.
    if( Application.platform == RuntimePlatform.Android ){
      if( Input.GetKey( KeyCode.Escape ) ){
        if( !this.isKey ){
          this.isKey = true;
          switch( this.iState ){
            case STATE_MAIN_MENU:
              Debug.Log( "quit" );
              Application.Quit();
              break;
            case STATE_MENU_LEVEL:
              GameObject levelMenu = GameObject.FindGameObjectWithTag("LevelMenu");
              levelMenu.GetComponent<CLevelMenu>().BackToMain();
              this.SetState( Game.STATE_MAIN_MENU);
              break;
            case STATE_IN_GAME:
              GameObject boardObject = GameObject.FindGameObjectWithTag("Board");
              boardObject.GetComponent<BoardLogic>().BackToMainMenu();
              this.SetState( Game.STATE_MAIN_MENU );
              break;
          }
        }
      }else{
        this.isKey = false;
      }  
    }
  }

  public void SetActualLevelID( int levelID ){
    this.iActualLevelID = levelID;
  }

  public int GetActualLevelID(){
    return this.iActualLevelID;
  }

  /// <summary>
  /// levelID is a zero-based index into arrays sized MAX_LEVELS; -1 means no stars are recorded.
  /// </summary>
  public int GetStars( int levelID ){
       return this.pLevelStars[levelID];
  }

  public  int GetMaxLevel(){
    return this.MAX_LEVELS;
  }
  /// <summary>
  /// Keeps the best score and the best star count separately, so a run with more stars but a lower
  /// score updates only the stars. The level file is rewritten on every call.
  /// </summary>
  public void SetLevelScore( int levelID, int score, int stars){
    if( score > this.pLevelScore[levelID] ){
      this.pLevelScore[levelID] = score;
    }
    if( stars > this.pLevelStars[levelID] ){
      this.pLevelStars[levelID] = stars;
    }
    this.SaveLevelData();
  }


  /// <summary>
  /// Sums the best scores of all levels except actualLevel. Example: scores 10, 20, 30, 40 with
  /// actualLevel 1 give 80; an index outside 0..MAX_LEVELS-1 excludes nothing.
  /// </summary>
  public int GetGlobalScore( int actualLevel ){
    int globalScore = 0;
    for( int i = 0; i < this.MAX_LEVELS; i++ ){
      if( i != actualLevel ){
        globalScore +=  this.pLevelScore[i];
      }
    }
    return globalScore;
  }

  #region  LEVEL MENU
  public void ShowLevelMenu(){
    this.SetState( Game.STATE_MENU_LEVEL);
    pLevelMenu.SetActive( true );
    pLevelMenu.GetComponent<CLevelMenu>().Show();
  }

  /// <summary>
  /// Saves settings so the chosen level id is already in the settings file when the in-game panel
  /// starts the level.
  /// </summary>
  public void PlayLevel(int levelID){
    this.SetState( Game.STATE_IN_GAME);
    this.SetActualLevelID(levelID);
    this.SaveSettings();
    pInGame.SetActive( true );
    pInGame.GetComponent<CInGame>().PlayLevel(levelID);
  }
  #endregion

  #region IO LEVELS, SETTINGS

  private string GetSettingsPath(){
    string res = Application.persistentDataPath;

      res += this.settingsName;

   
    return res;
  }

  private string GetLevelPath(){
    string res = Application.persistentDataPath;
    
      res += this.levelName;
    
    return res;
  }

  /// <summary>
  /// A missing or too short file is created and filled with defaults: stars -1 and score 0 for
  /// every level.
  /// </summary>
  public void LoadLevelData(){
    // A file shorter than the two header bytes counts as missing. The empty file created here is
    // then at once overwritten by SaveLevelData from the arrays that Start prepared.
    if (!File.Exists(this.GetLevelPath()) || new FileInfo(this.GetLevelPath()).Length < LEVEL_DATA_START){
      using(var f = File.Create(this.GetLevelPath())){
        f.Close();
      }
      this.SaveLevelData();
    }else{
      this.levelDataTMP = System.IO.File.ReadAllBytes(this.GetLevelPath());
      int position = 0;
      int byte1=0;
      int byte2=0;
      int byte3=0;
      int byte4=0;
      byte1 = this.levelDataTMP[position++];
      byte2 = this.levelDataTMP[position++];
      // The header stores the count as byte1*100+byte2, so 4 is stored as 0 and 4. Example: a
      // 22-byte file with header 0,4 and MAX_LEVELS 4 gives min(4, min(4, (22-2)/5 = 4)) = 4.
      int maxLevels = System.Math.Min(byte1*100+byte2, System.Math.Min(this.MAX_LEVELS, (this.levelDataTMP.Length-LEVEL_DATA_START)/LEVEL_DATA_SIZE));
      Debug.Log("levels  = "+maxLevels);
      // Entries are read for the level count stored in the file header, but no more than
      // MAX_LEVELS and the entries the file holds.
      for( int i = 0; i < maxLevels; i++ ){
        this.pLevelStars[i] = this.levelDataTMP[i*LEVEL_DATA_SIZE+LEVEL_DATA_START];
        // 255 is what a star value of -1 becomes after the byte cast in SaveLevelData, so it is
        // mapped back to no stars.
        if( this.pLevelStars[i] == 255 ){
          this.pLevelStars[i] = -1;
        }
        byte1 = this.levelDataTMP[i*LEVEL_DATA_SIZE+LEVEL_DATA_START+LEVEL_DATA_SCORE];      
        byte2 = this.levelDataTMP[i*LEVEL_DATA_SIZE+LEVEL_DATA_START+LEVEL_DATA_SCORE+1];      
        byte3 = this.levelDataTMP[i*LEVEL_DATA_SIZE+LEVEL_DATA_START+LEVEL_DATA_SCORE+2];      
        byte4 = this.levelDataTMP[i*LEVEL_DATA_SIZE+LEVEL_DATA_START+LEVEL_DATA_SCORE+3];      
        // Reverses the split done in SaveLevelData: bytes 1, 23, 4, 56 give 100000+23000+400+56 =
        // 123456.
        this.pLevelScore[i] = byte1 * 100000 + byte2 * 1000 + byte3 * 100 + byte4; 
      }

     
      // Copies the loaded entries into levelData. SaveLevelData below then rebuilds each entry
      // from the arrays and writes the file back at the current MAX_LEVELS size, so a file with
      // fewer levels gains default entries.
      for( int i = 0; i < maxLevels; i++ ){
          this.levelData[i*LEVEL_DATA_SIZE+LEVEL_DATA_START] = this.levelDataTMP[i*LEVEL_DATA_SIZE+LEVEL_DATA_START];      
          this.levelData[i*LEVEL_DATA_SIZE+LEVEL_DATA_START+LEVEL_DATA_SCORE] = this.levelDataTMP[i*LEVEL_DATA_SIZE+LEVEL_DATA_START+LEVEL_DATA_SCORE];      
          this.levelData[i*LEVEL_DATA_SIZE+LEVEL_DATA_START+LEVEL_DATA_SCORE+1] = this.levelDataTMP[i*LEVEL_DATA_SIZE+LEVEL_DATA_START+LEVEL_DATA_SCORE+1];      
          this.levelData[i*LEVEL_DATA_SIZE+LEVEL_DATA_START+LEVEL_DATA_SCORE+2] = this.levelDataTMP[i*LEVEL_DATA_SIZE+LEVEL_DATA_START+LEVEL_DATA_SCORE+2];      
          this.levelData[i*LEVEL_DATA_SIZE+LEVEL_DATA_START+LEVEL_DATA_SCORE+3] = this.levelDataTMP[i*LEVEL_DATA_SIZE+LEVEL_DATA_START+LEVEL_DATA_SCORE+3];      
      }
      
     this.SaveLevelData(); 
    }
  }

  public void SaveLevelData(){
    int byte1 = 0;
    int byte2 = 0;
    int byte3 = 0;
    int byte4 = 0;
    // The header holds MAX_LEVELS as hundreds and remainder: 4 gives 0 and 4, and 123 gives 1 and
    // 23.
    byte1 = this.MAX_LEVELS / 100;
    byte2 = this.MAX_LEVELS - byte1*100;
    this.levelData[0] = (byte)byte1;      
    this.levelData[1] = (byte)byte2;
    for( int i = 0; i < this.MAX_LEVELS; i++ ){
      int score = this.pLevelScore[i];
      // The score is split into pieces of 100000, 1000 and 100: 123456 gives 1, 23, 4 and 56.
      // byte2 and byte4 stay at or below 99 and byte3 at or below 9, while byte1 must stay below
      // 256 to survive the byte cast.
      byte1 = score/100000;
      byte2 =(score-byte1*100000)/1000;
      byte3 =(score-byte1*100000-byte2*1000)/100;
      byte4 =(score-byte1*100000-byte2*1000-byte3*100);
      this.levelData[i*LEVEL_DATA_SIZE+LEVEL_DATA_START] = 0;
      this.levelData[i*LEVEL_DATA_SIZE+LEVEL_DATA_START]=(byte)this.pLevelStars[i];      
      this.levelData[i*LEVEL_DATA_SIZE+LEVEL_DATA_START+LEVEL_DATA_SCORE]=(byte)byte1;      
      this.levelData[i*LEVEL_DATA_SIZE+LEVEL_DATA_START+LEVEL_DATA_SCORE+1]=(byte)byte2;      
      this.levelData[i*LEVEL_DATA_SIZE+LEVEL_DATA_START+LEVEL_DATA_SCORE+2]=(byte)byte3;      
      this.levelData[i*LEVEL_DATA_SIZE+LEVEL_DATA_START+LEVEL_DATA_SCORE+3]=(byte)byte4;      
    }
    System.IO.File.WriteAllBytes(this.GetLevelPath(), this.levelData);
  }

  /// <summary>
  /// The buffer is zero-filled before the copy, so fields past the end of a short file read as 0:
  /// sound off, not rated, ads shown, and level ids 0.
  /// </summary>
  public void LoadSettings(){
    this.settingsData = new byte[SETTINGS_DATA_SIZE];
    for( int i = 0; i < this.settingsData.Length; i++ ){
      this.settingsData[i] = 0;
    }
    // A new file gets defaults: level 1, sound on, not rated, ads shown. SaveSettings then writes
    // them, which relies on settingsData being allocated above.
    if( !File.Exists( this.GetSettingsPath() ) ){
      using(var f = File.Create(this.GetSettingsPath())){
        f.Close();
      }
      this.iActualLevelID = 1;
      this.iLastLevelID = 1;  
      this.isSound = true;
      this.isRating = false;
      isNoAds = false;
      this.SaveSettings();
    }else{
      this.settingsLoadData = System.IO.File.ReadAllBytes( this.GetSettingsPath() );
      Debug.Log("settingsLoadData.length = "+this.settingsLoadData.Length);
      for( int i = 0; i < this.settingsLoadData.Length; i++ ){
        this.settingsData[i] = this.settingsLoadData[i];
      }
      if( this.settingsData[SETTINGS_SOUND_SWITCH] == 1 ){
          this.isSound = true;
      }else{
          this.isSound = false;
      }
      if( this.settingsData[SETTINGS_RATE] == 1 ){
          this.isRating = true;
      }else{
          this.isRating = false;
      }
      if( this.settingsData[SETTINGS_ADS_FLAG] == 1 ){
          this.isNoAds = true;
      }else{
          this.isNoAds = false;
      }
      // level id
      int byte1 = 0, byte2 = 0, byte3 = 0, byte4 = 0;
      // Level ids use base 255, low byte first. Example: bytes 45 and 1 give 1*255+45 = 300.
      byte2 = this.settingsData[SETTINGS_START_LEVEL+1]; 
      byte1 = this.settingsData[SETTINGS_START_LEVEL]; 
      this.iActualLevelID = byte2*255+byte1;
      byte1 = this.settingsData[SETTINGS_LAST_LEVEL];
      byte2 = this.settingsData[SETTINGS_LAST_LEVEL+1];
      this.iLastLevelID = byte2 * 255 + byte1;

      //  score     
      int score=0;
      byte2 = this.settingsData[SETTINGS_SCORE];
      byte1 = this.settingsData[SETTINGS_SCORE+1];
      byte3 = this.settingsData[SETTINGS_SCORE+2];
      byte4 = this.settingsData[SETTINGS_SCORE+3];
      score = byte2*100000+byte1*1000+byte3*100+byte4;
    }
  }

  /// <summary>
  /// Writes the whole buffer from LoadSettings each time, so bytes not set here keep their loaded
  /// values. Calling it before LoadSettings has run would throw on the null buffer.
  /// </summary>
  public void SaveSettings(){
    if( this.isSound ){
      this.settingsData[SETTINGS_SOUND_SWITCH] = 1;
    }else{
      this.settingsData[SETTINGS_SOUND_SWITCH] = 0;  
    }

    // levelid

    int byte1 = 0, byte2 = 0, byte3 = 0, byte4 = 0;
    // Reverses the read in LoadSettings: 300 gives byte2 = 300/255 = 1 and byte1 = 300-255 = 45.
    byte2 = this.iActualLevelID/255;
    byte1 = this.iActualLevelID-byte2*255; 
    this.settingsData[SETTINGS_START_LEVEL] = (byte)byte1;    
    this.settingsData[SETTINGS_START_LEVEL+1] = (byte)byte2;    
    byte2 = this.iLastLevelID/255;
    byte1 = this.iLastLevelID-byte2*255; 
    this.settingsData[SETTINGS_LAST_LEVEL] = (byte)byte1;    
    this.settingsData[SETTINGS_LAST_LEVEL+1] = (byte)byte2;  

    int score = 123456;
    byte1 = score/100000;
    byte2=(score-byte1*100000)/1000;
    byte3=(score - byte1*100000 - byte2 * 1000)/100;
    byte4= score - byte1*100000 - byte2 * 1000 - byte3*100;

    this.settingsData[SETTINGS_SCORE] = (byte)byte1;    
    this.settingsData[SETTINGS_SCORE+1] = (byte)byte2;    
    this.settingsData[SETTINGS_SCORE+2] = (byte)byte3;    
    this.settingsData[SETTINGS_SCORE+3] = (byte)byte4;    

    if( this.isRating ){
      this.settingsData[SETTINGS_RATE] = 1;
    }else{
      this.settingsData[SETTINGS_RATE] = 0;
    }
    if( this.isNoAds ){
      this.settingsData[SETTINGS_ADS_FLAG] = 1;
    }else{
      this.settingsData[SETTINGS_ADS_FLAG] = 0;
    }
    System.IO.File.WriteAllBytes(this.GetSettingsPath(), settingsData);

  }

  #endregion
}
