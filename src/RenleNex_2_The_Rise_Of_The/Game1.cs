using System;
using System.IO;
using System.Collections.Generic;
using System.Linq;
using System.Diagnostics;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using Microsoft.Xna.Framework.Storage;
using Microsoft.Xna.Framework.Input.Touch;
using FarseerGames.FarseerPhysics;



namespace RenleNex_2_The_Rise_Of_The
{
    /// <summary>
    /// This is the main type for your game
    /// </summary>

    public class Game1 : Microsoft.Xna.Framework.Game
    {
        //Formating
        private const int TotalNumberOfLevels = 30;
        private const string LevelExtention = ".map";

        //This is the Display size of the ads ,Depending on The devices screen resastion
        public static AdScaleValue AdDisplaySize = AdScaleValue.Small;

        //This is used for debugging only, When you deploy to XBox Live it should be in false
        //We dont play test for performance but we should turn this off to, Just in case some fat bastard is out there with a slow xbox
        public static bool DebugMode = false;
        //Used for the debug screen only
        public static int DebugFrams = 0;
        //Used for the debug screen only
        public static float DebugTimer = 0;
        public static float minfps = float.PositiveInfinity;
        public static float maxfps = 0;

        public static float scale = 87;
        //We use pixels per meter, physics gets very jenky at high resolutions becuase we are not using many fixed point numbers despite using a float
        //This should keep is stable

        public ProjectMercury.Renderers.SpriteBatchRenderer SpriteBatchRender;
        //This is the number of particals we simulate to render, We try to kill them with this limmit because particals can normaly become unlimmited in number
        //Although your bike only has a specific limhmit;
        private const int MaxGravityFieldEmitters = 10;

        //We only record so many times in a level, This is so the game can calcualte medals, We want to get rid of this hardded limmit eventually but its fine for now
        public const int MaxRecordedTimes = 50;//Max times we will save durring a record

        //How many platforms textures we have on the bike
        public const int NumberOfPlatformTextures = 5;

        //The absloute maximum number of gravity fields that coulld be made in a level, This is for resize arrys
        public const int MaxGravityFields = 50;

        //This is the maximum number switches that can be made in a level
        public const int MaxSwitches = 20;

        //This is the maximum number of teleports that can be made in a level
        public const int MaxTeleporters = 50;

        //This is the maximum number of backdrops that can be made in a level
        public const int MaxBackDrops = 250;//Max level details

        //This is the maximum number of turrets that can be made in a level
        public const int MaxTurrets = 10;

        //This is the maximum number of transparent regins that can be made in a level
        public const int MaxRegions = 20;

        //This is the estimated number of detials in a level
        //As these are arrys and not lists we should realy ensure we dont set the array too high or low as it is a waste of memmory or crash
        //Clients computers
        public const int MaxObjects = 300;

        //This is the number of jointrs in the level
        public const int MaxJoints = 50;

        //This is the numebr of background lights
        public const int MaxLights = 30;

        //This is the numebr of background lights
        public const int Max_Lights_Rendered = 6;

        //This is how many solders are in the level
        public const int MaxSolders = 20;

        //This is how many tokens are in the level
        public const int MaxTokens = 20;

        //This is the max number of premade platform objects we can acceptin gravity defied
        public const int MaxEnginePlatformPresets = 150;

        //This is the maximum number of particel triggers
        public const int MaxParticalTriggers = 50;

        //This is how many points we can have on a poligon in the level editor
        private const byte Level_Editor_Max_Points = 100;


        //Tells us how far into the tutorial we are, If it is none show the game away.
        public TutorialShowing CurrentTutoial = TutorialShowing.None;

        //This is the varible we use to fade in and out the tutoiral
        private float TutoiralFader = 1f;

        //Pointer to the texture object that is placed around a selcted level editor object to show it is selectd
        private Texture2D Texture_Selection;

        //How many coins the player has collectd on the current
        public int GameMode_Coins_Collected = 0;

        //The position of the finsish (A Cool Finsih Flag Is Drawn There)
        public Vector2 FinishLocation;

        //The current build
        private string buildVersion;

        //the game mode to be used, Updated before we start the game
        public RaceType Mode = RaceType.SpeedRun;


        //This is the number of platforms textures for the current level
        public int RumbleLevel = 6;

        public bool Level_Editor_Platform_Selected = false;

        //Here we store our string loc for the saved levels
        public string storageloc;

        public MessageBoxClass MessageBoxHander;//Our message box class

        //Keeps track of if a high score has been made so we can save to the save directory or score
        public bool NewHighScoreSaveLoc = false;

        public bool ResetScoreBoard = false;


        public float checkpointhelth;
        public float checkpointstaminer;
        public static string CurrentLevel;//This extention is added to the lvl files in the game

        public Effect Game_NightShader;
        public Effect Post_Proccessing_Effect;
        public Effect Planet_Shader;


        //NightShader Effect Textures
        public Texture2D Game_Night_Shader_Texture;

        public byte Day_System = 0;//We use Numeric code that represnts the day time
        //runs thoruhg 255 then repeats
        //We dont use a DataTimeClass because that would be an absolutle waste of space


        public string _currentfilepath;//This is the current filepath we have open

        //The texture we draw on needing thing s for
        public Texture2D PadLockIcon;

        public String Storage_Loc;

        //This is the thread that runs in the game, Its currently realy basiclay only used for the sim update
        public System.Threading.Thread Threadone;

        //This is how long we show the view that we use to see whats ahead
        public float viewtimer = 0f;

        //This is to do with the zoom, We shouldnt use it now because there is nothing left to know about in the zoom area of the game
        bool PrintScreenMode = false;

        //This keeps track of the players game statisitics and data, This should only be initlization once on game load
        public ProfileData ProflieSaving;

        //This is the offset we use to look ahead of the player
        public float viewoffset = 0f;

        public int NumberOfSaves = 0;//Not Used, Left over from the testing days

        public bool drawStats = true;//This is the flag we use to draw statis such as track, Medal goals, Control hints


        //This is the varible we use on end of world stats
        public float Difficulty = 1;//This is used in quit and opt (Bad spelling), 2point5 millision wording this
        //Used to make the points or energy of the player go down based on

        public Level_Saving_And_Loading.LevelData LevelSavingLoading;

        private int circulorGravityFieldEmitterPointer = 0;

        private int gravityfieldemitterpointer = 0;// this is the effect that shows the lines that show the gravity are lines

        private Matrix MovementMatrix;//Our drawing matrix, Transforms us around our dear game

        //our scale matrix which just resizes us to fit any new device size
        public static Matrix GameScaleMatrix;

        //This flag determins what input to use
        public bool KbControle = true;//For those of use who chosse mouse and Keys




        public bool InGameMenu = false;//This flag is used when the game is being paused
        public int InGameMenuOpt = 0;//This is used in menu navigation for users without touch screen


        public TutorialClass Tutorials = new TutorialClass();

        //This houses level eiditng flages and variables
        public bool LevelEditorMode = false;
        public bool GameMode = false;//This is using our map objects

        public bool isTestDrive = false;//We get special benifits in a test drive

        //God), Some kind god help use!
        public Vector2 NormalGravity = new Vector2(0, 9.81f);//Gravityanywhere that isnt in a gravity field has this gravity
        //One day it may be modifiable using a bash script


        //These are the wells not really wells more a logo,The 8 little circles at the bottom of the screen in the main menu
        public Texture2D dottexture;
        public Texture2D winRatioTexture, plusTexture;
        public Texture2D bigdottexture;

        //Tile safe area before it relates to the level editor positioning
        private Texture2D tilesafearea;

        //These are the start locations we draw in the level editor
        public Texture2D Player1StartLocTexture;
        public Texture2D Player2StartLocTexture;

        //This is our controle beginding textures,
        //for Y bacause your thinking of placing down the remote controle
        public Texture2D buttonA,
                         buttonB,
                         buttonX,
                         buttonY,
                         buttonRT,
                         buttonLT,
                         backTexture,
                         pauseTexture;

        //Just performs two checks that we ccan use for anything back loc, Start loc etc
        public bool GotCheckPoint = false;


        //The arrys we store the vector locations of turrets and their rotations in for restarting the level
        public Vector2[] TurretPos = new Vector2[MaxTurrets];
        public Vector2[] CheckPointTurretPos = new Vector2[MaxTurrets];

        //The arrys we use for restarting a level, note we dont need to restore the rotations for every platform
        //Just the rotation ones who aar know to just lie about rotation (Not by us)


        //Tis is fun to do a restart in a level where they are rotaing and finding they are rotaing somewhere new
        public Vector2[] GameObjectPos = new Vector2[MaxObjects];
        public float[] GameObjectRotatin = new float[MaxObjects];
        public float[] GameObjectRotatinspeed = new float[MaxObjects];
        public bool[] GameSwitchsActiveated = new bool[MaxSwitches];
        public bool[] GameGravityFieldsOn = new bool[MaxGravityFields];
        public bool[] GameTokensColledted = new bool[MaxTokens];//We dont need to save these for the checkpoint
        public static Vector2 MouseScaler;//What we multiply the scale by for the mouse when reverting to 720p
        public static float ScreenScale = 0;
        public static float yScreenScale;

        public bool[] CheckPointTokenColected = new bool[MaxTokens];

        public Vector2 CheckPointStartLoc = Vector2.Zero;//Where we go when we crash


        //These are our teliporter finilds, All we need to do is update each one using the teliporters update function
        //(Not a trick, were serious its not a game)


        //So little space to write, Why even leave a comment, I am wasting characters now
        public TeliporterClass[] GameTeleporters = new TeliporterClass[MaxTeleporters];
        public int TeleporterPointer = 0;

        //Holds the vertice positions for the objects we use to show where the player will start
        //The texture sets playerstartloc for us
        public Vector2 Player1StartLoc = Vector2.Zero;

        //Second players start locy
        public Vector2 Player2StartLoc = Vector2.Zero;


        //Have we added a Player 1 start loc i the editor
        public bool HaveStartLocPlayer1 = false;

        //Have we added a Player 2 start loc into the editor
        public bool HaveStartLocPlayer2 = false;

        //This is our texture that shows where we are putting our gravity fields, The bounding box is the texture wrapped around our field
        public Texture2D GravityFieldCirclueTexture;

        //Our array of circular gravity fields
        public GravityFieldClass[] GameGravityFields = new GravityFieldClass[MaxGravityFields];

        //The semiactive pointer to the arry, For faster loops
        public int gravityfieldpointer = 0;

        //The list of water objects, These deal with the VS and the drawing, All water is in an array so we can save to a file
        public List<WaterClass> Water = new List<WaterClass>();


        //This is our game objects arry, All Platforms Are Stored In Here, We Dont Store Last 5 Because We Cant Load One For Some
        //Really odd Reason this addes four kb in some odd situtation (Back When Level Saving Was New)

        public GameObjectsClass[] GameObjects = new GameObjectsClass[MaxObjects];
        public int ObjectPointer = 0;


        //The coin array
        //This is the old coin stite object placment not used for memmory conmsmuption issses
        public List<CoinClass> CoinPos = new List<CoinClass>();
        public int leftmostcoin = 0;
        public int rightmostcoin = 0;
        public JointClass[] GameJoints = new JointClass[MaxJoints];
        public int JointPointer = 0;//Current Element we add a joint to

        //Out arry of regions, We use these for specfic events, Creating tokens, bonous amounts, start stop switch, end level switch,
        //Switch toggles
        public RegionClass[] GameRegions = new RegionClass[MaxRegions];
        public int RegionPointer = 0;//Current val we let the world know that we are awaere of it proingtier

        public int ParticalTriggerPointer = 0;


        public FontClass FontPack;

        public CameraClass camera;

        public PlayerClass Player1;


        public GameMouse gameMouse;

        public Rectangle ViewPort;



        public GraphicsDeviceManager graphics;

        SpriteBatch spriteBatch;//General batch for all scenes

        public SpriteBatch gameBatch;//Spriteatch For Game Scene, This Puts The Camera In Then The Sprite Batch Class Begins With The Camera Vectors Translated Matrix

        public SpriteBatch guiBatch;//Batch For Drawing Gui, Draws As Is In The Veiw Frame

        public ButtonHandlerClass ButtonHandler;

        public TextureList TexturePack;

        public FarseerGames.FarseerPhysics.PhysicsSimulator physicsSimulator;
        public static FarseerGames.FarseerPhysics.Controllers.InactivityController InactivControler;

        public GamePadState Pad1, Pad2;
        public GamePadState LastPad1, LastPad2;


        PlayerIndex PlayerTwo = PlayerIndex.Two;




        public KeyboardState kb, lastkb;//Our keyboard State Varibles for input

        public static float Zoom = 0f;
        public float LevelEditorZoom = 1f;//Caluclated Scrren Scale*Zoom (Zoom For Level Editor)



        //This is the jist of the fix, We pretend eveything is still 1280,720, Then we scale it up to the view port or our native resultion
        //World wide we run at (1280,720)
        //This is our scaling matrix
        public Matrix ScalingMatrix;
        public Matrix EditorScale;



        //Scren Resizing Routine
        public List<Vector2> AvalibleScreenResalution = new List<Vector2>();
        public bool CurrentIsFullScreen;






        public byte NumberOfSimPasses = 1;//How many passes the level editor should do when we save just to calibrate the vehile to the track

        public bool Level_Editor_Select_Boundry = false;

        //Here is our colours etc and defntion for selecting its values
        public Texture2D ColorWheel;

        public bool Selecting_Color = false;//Are we showing the colour selector
        private int alphacolor = 0;//The new alph value we want to use
        private Color texturecolor = Color.White;
        private Color originaltexturecolour = Color.White;


        private Color[,] colourarray;//Colour Map For Texture
        private Vector2 colourlocation;//Offset To the camera Screen menu

        //Here are our variables for detailing
        public bool Level_Editor_Adding_Detail = false;//Are we adding level detail
        public byte Detail_Scale = 0;//Tells us how big to make the texture
        public byte Detail_Shade = 0;//Tells us how dark to make the texture

        //We dont use the range 0 , 255 because it makes for messy menu navigation
        //We Make the value a multiple of ten so it is easier on the tag
        public float Detail_Offset = 0;//Detail offset

        public bool Detial_Properties_Modifying = false;

        //These are the Detals we are about to add
        public List<byte> Detials_To_ADD = new List<byte> { 0 };

        //The Lovely Red Vegas pointer icon that shows us where we are adding a detail

        public Texture2D Detials_Mouse_Pointer;

        //This is the texture that we can place on a platform to show where we would ancor a point on a sprite sheet
        //using and ancoring point for rotation and scale Usefull for doors, Spins and Trails

        public bool TextureMappingMode = false;
        private Texture2D ring;
        public Texture2D PhoneIcon;


        public ParticalEffects ParticalEffects;

        public static Vector2 BootUpScreenSize = Vector2.Zero; //Screen Resaltion Value At Load Up
        public static Vector2 ResScaler = Vector2.Zero;//Our resaltion to scale to (All Levels Aare origanlly made for 1280,720)

        //We use this varibles to draw splash screen
        bool SimActive = false;
        int LoadingPer = 0;

        public static Texture2D LayerAncorTexture;

        public bool ShowingMorphTutorial = false;//Are we showing the morph tutorial

        public bool ShowingScoreTutorial = false;//Are we showing the score tutorial


        //Here we keep track of where the player was trying to attmpt in the level editor
        public int EditorCurrentVehicle = 0;
        private float TextureMapDrawScale = 0.4f;

        public List<float> Editor_Last5SpeedRuns = new List<float>();

        private int lastregionselected = -1;//When we want advanced properties we only want to see the last selectd event region

        //Our varibles for a random dwetal
        public float DetialRandomScale = 1;//MaxScale
        public float DetialRandomShade = 1;//startshade

        public bool IsDetialRandomScale = false;//Flags that tell us if we want to scale this object
        public bool IsDetailRandomShade = false; // or shade the object randomly

        public Random Rd = new Random();

        bool LoadingContent = true;
        Texture2D SplashScreen;

        static bool loadingmenu = false; //This is false durring the loadup sequence, We use it so we can load levels etc

        //Thread one does things like saveing levels
        private System.Threading.AutoResetEvent PhysicsStartThread = new System.Threading.AutoResetEvent(false);

        //The texture pack for the level, Only porton in the origanl chapter
        public static Texture2D[] PlatformTextures = new Texture2D[NumberOfPlatformTextures];


        public bool _Thread_CreateLevelStart = false;
        public bool _Thread_Physics_LoadMapRequest = false;
        public bool _Thread_Physics_SaveMapRequest = false;
        public string _Thread_Physics_SavePath;
        public bool _Thread_Phyiscs_Prossesing = false;

        //This is the current level we are in
        public string _Req_thecurrentlevel;

        //Just a counter
        private byte cyclecount = 0;

        public static float FramRateCap = 1;//This is what we do per loop, Should be time/cap;
        //(Time Should Replace One, This is only for machines with 60hz monitors) !!Depricated!!

        Vector2 clickLoc;
        Rectangle dragarea = Rectangle.Empty;

        public bool loadreq = false;//This is weather we should load the profile data or not

        public GameTime GloableTimeSpan;

        public bool ActiveCam = true;

        public Queue<Vector2> ActiveCamSmothStep = new Queue<Vector2>();

        public static Vector2 DeviceSize = Vector2.Zero;



        public static bool SuportHd = false;

        public float CoinBoostAmout = 0;

        public float CoinBoostTimeRemaining = 0;

        //Tells us if the engine is updating the simulator or not
        public bool UpdatingSimulator = false;

        public static int CurrentPallet = 0;

        public static int TextureAnchorToAdd = -1;
        public static float TextureAncorToAddScale = 1;
        public static float TextureAncorToAddRot = 0;
        bool deleteobj = false;

        //Some flags for the save menu
        bool SaveCompleate = false;
        bool WaitForUsrConfermation = false;
        string UsrPathname;
        string WaitForUsrPathName;
        public bool LoadFromFile = false;
        public bool DeleteFile = false;

        //The level files we can load/save/delete
        string[] filenames;

        bool LoadAMapFile = false;
        bool leveleditorloadreq = false;
        bool leveleditosavereq = false;
        string leveleditorcurrentfilename = null;



        string xboxsubstring = "";


        private int FlashTimer;



        public static bool IsLoadingLevel = false;

        //This flag is used when it is the final level the player should complete
        public bool CompletedLevel = false;

        bool Level_Editor_Is_Selecting_Moving_Start;
        bool Level_Editor_Is_Selecting_Moving_End;

        bool Level_Editor_Adding_Joint = false;

        float AutoSave = 0f;
        int AutoSaveNumber = 0;

        public List<Vector2> ModifyingPoligonTempVerts = new List<Vector2>();//This is the set of coordinants we use to edit a level wit rather than use the game objects
        List<Vector2> BackupPointsofPoligon = new List<Vector2>();//This is the previous location for the platform before modification
        Vector2 Mousedistancemoved = Vector2.Zero;//How far the mouse has travilled in the frame window

        public List<int> poligonsSelected = new List<int>();//This is what we use to know that we are
        //These are the changes that ar emade to a platform on move/rotation/scale events in the level editor
        //Level_Editor_Curren_Platform_Selected

        //We use these for textures modifcations

        public int NearesetPlatform = 0;


        //This flag tells us if we want to do anything in game like use the keyboard or mouse, Sinqce this is false when we logIn when we come back
        bool Login = true;//Are we visiting the login screen
        string LoginName = "root";//We start off in the root directory

        string BackupDirectory = "root\\backup";//We have a folder that contains all of our backups

        bool skipdraw = false;


        bool Showing_Level_Editor_Help = false;
        byte Current_Level_Editor_Help = 0;

        public bool isdieing = false;
        bool Movingview = false;//Are we moving the screen?
        //This is just for testing, No need now

        public float gamevar = 1;

        bool restart = false;
        bool exitgame = false;
        Vector3 maxv = Vector3.Zero;


        private string SpriteSheetPath;
        private bool Loading_Sprite_Sheet = false;



        public bool Is_LoadingSpriteSheet
        {
            get
            {
                return Loading_Sprite_Sheet;
            }
        }

        public void LoadSpriteSheet(string path)
        {
            Loading_Sprite_Sheet = true;
            SpriteSheetPath = path;
        }



        float fade;
        public bool IsDrawing = false;

        float fps;

        //These set how the engine gets reset, thus, We ned to run the level just to save it right before we publish to the market
        public byte Level_Editor_Layer_Offset = 0;

        private Vector2[] Level_Editor_Points = new Vector2[Level_Editor_Max_Points];//This is the points tha player is making back up is stored in platform class
        private int Level_editor_Points_Poiner = 0;//This is where we are upto in the points a maximum of how many platform sides
        private bool Level_Editor_PoligonMode = false;

        public int Level_Editor_Curren_Platform_Selected = 0;//Tells us which Platform We Have Selcted


        //File names we show the user a file preview there
        private int filenumberselected = 0;
        private int filenameoffset = 0;

        //tells us if we are modifing a poligons verts
        public bool Level_Editor_Modify_Poligon = false;

        //We use this to position the boundries of the level
        public byte Level_Editor_Setting_Camera_Bounds = 0;


        public float debugangle = 0f;

        //For our motion math
        Vector2 Game_Draw_Temp = Vector2.Zero;

        //The draw order list for main platforms
        List<int> platformDrawOrder = new List<int>();

        //The draw order for details on the platform
        List<int> platformDetailsDrawOrder = new List<int>();

        //We load background sprites first then foregroung ones
        List<int> platformBackgroundDrawOrder = new List<int>();


        List<int> MovalbePlatformDrawOrder = new List<int>();


        int _night_amout = 0; //Just a calue we use for the night shader

        //Are we showing the control presets in the pause menu
        bool ShowingControlePresets;
        public byte CurrentPlayerPreset;

        public class BikeSetClasses
        {
            //The Boost Amout
            public float _Boost_Length;

            public List<string> Dis = new List<string>();

            //What we multiply our orgianl acceheration by to get a new acceleration
            public float _Acceleration;


            //This velocity we boost the player towards to get different boost spcials
            public float _Boost_Power;


            //The top speed we should ever get
            //Its depriciated because we now have proper physics for acceleration and top eneds
            public float _Top_Speed;


            public float _Handling;

            public float _Breaking;

            public float _Grip;

            public byte _TextureId;

            //The number of tokens required to unlick this vechile
            //Advanced players get them all
            //Second line of abilities make this consumable
            public byte _Tokens_Req;

            public BikeSetClasses(float BoostAmount, float Acc, float coolspeed, float topspeed, float hanling, float breaking, float Thegrip, byte TokesRequried, byte tid)
            {
                // The raw arguments are scaled before they are stored. An acceleration of 1.2
                // becomes 120000, and a handling of 0.5 becomes 500.
                Acc *= 100000;
                hanling *= 1000;
                _TextureId = tid;
                _Boost_Length = BoostAmount;
                _Acceleration = Acc;
                _Boost_Power = coolspeed;
                _Tokens_Req = TokesRequried;
                _Top_Speed = topspeed;
                _Handling = hanling;
                _Breaking = breaking;
                _Grip = Thegrip;
            }
        }



        private int bgdrawpos = 0;
        /// <summary>
        /// Constructor
        /// </summary>
        public Game1()
        {
            Gloable.SetParent(this);
            IsMouseVisible = true;
            Content = new ContentManager(Services);
            Content.RootDirectory = "Content";
            graphics = new GraphicsDeviceManager(this);
            SoundSystem.MusicSystem.Initialize();
            Motion.Accelerometer.Initialize();
            Window.AllowUserResizing = false;
            // The phone's full screen is, on a desktop, a borderless window the size of the display.
            Window.IsBorderless = true;
            graphics.PreferredBackBufferWidth = GraphicsAdapter.DefaultAdapter.CurrentDisplayMode.Width;
            graphics.PreferredBackBufferHeight = GraphicsAdapter.DefaultAdapter.CurrentDisplayMode.Height;
            LevelSavingLoading = new Level_Saving_And_Loading.LevelData(this, "Content\\levels\\blank.map");

            //Run at 60 frames a second
            TargetElapsedTime = TimeSpan.FromTicks(166666L);
            // Both operands use the same tick count, so this is always 1. 166666 ticks is 16.6666
            // ms, which is about 60 frames a second.
            FramRateCap = (float)(TargetElapsedTime.TotalMilliseconds / TimeSpan.FromTicks(166666L).TotalMilliseconds);
        }


        public void SetVideoMode(int mode)
        {
            // Any mode outside 0 to 2 falls back to 0.
            if (mode < 0 || mode > 2)
                mode = 0;
            Vector2 newres = new Vector2();
            DeviceSize = new Vector2(graphics.GraphicsDevice.Viewport.Width, graphics.GraphicsDevice.Viewport.Height);

            //Ads size scaling
            if (DeviceSize.X < 1280)
                AdDisplaySize = AdScaleValue.Small;//This is based from an image size of 720,90, These scale vlaues
            //and tha mount we resize the image ate based on device size (ProtraitX), Some out of date wording there
            else if (DeviceSize.X < 1980)
                AdDisplaySize = AdScaleValue.Medium;
            else
                AdDisplaySize = AdScaleValue.Large;


            // 800x480 is the default reference size. Only mode 2 switches the reference size to
            // 1280x720.
            newres = new Vector2(800, 480);

            // Screens of 800x480 or smaller force mode 1 and mark the device as not supporting HD.
            // This overrides whatever mode was asked for.
            if (DeviceSize.X <= 800 || DeviceSize.Y <= 480.00)
            {
                SuportHd = false;
                mode = 1;

            }
            else
                SuportHd = true;







            if (mode == 2)
                newres = new Vector2(1280, 720);

            DeviceSize = new Vector2(graphics.GraphicsDevice.Viewport.Width, graphics.GraphicsDevice.Viewport.Height);

            //Figure out our x scale between the screen and the scaling size

            ResScaler = new Vector2(DeviceSize.X / newres.X, DeviceSize.Y / newres.Y);





            //We force 16:9 so  50 units per meter is fine, Especially when the game (even on poor performace hardwear) is running at 60fps
            //60fps with 50 pixxels per meter we are averging 3000 pixels a second, This is alot of pixels at once and yet at 60fps is feels
            //If we need any performace tweeks we can knock that value down in physics and have images twice as big
            //so we can still use the same engine code


            //Our screen resolution
            BootUpScreenSize.X = DeviceSize.X;
            BootUpScreenSize.Y = DeviceSize.Y;

            //Scren scale is a specfic that since we resize from 1280 to whatever screen we use, when we draw stuff sometimes
            //It scales bettwer to screen size.
            ScreenScale = BootUpScreenSize.X / 1280f;

            yScreenScale = BootUpScreenSize.Y / 720f;


            // The mode is only stored in the player's stats once the menu has loaded. On the first
            // call from Initialize, Player1 has not been built yet.
            if (Menu.GameIsLoaded)
            {
                Player1.Stats.VideoMode = mode;
            }
            ViewPort = new Rectangle(0, 0, 1280, 720);
            // The camera and mouse are rebuilt on every mode change so they pick up the new
            // boot-up screen size.
            camera = new CameraClass(new Vector2(0, 0), ViewPort, BootUpScreenSize, this.GraphicsDevice);
            Zoom = (BootUpScreenSize.X) / 1280f;

            gameMouse = new GameMouse(this);

            //Update the graphics
            graphics.ApplyChanges();//Blam!
        }

        protected override void Initialize()
        {
            SetVideoMode(0);



            // The simulator is created with gravity (0, 10). The gravity field code uses
            // NormalGravity (0, 9.81) when it cancels gravity, not this value.
            physicsSimulator = new PhysicsSimulator(new Vector2(0, 10));
            // This is the overlap the solver tolerates before it pushes bodies apart.
            physicsSimulator.AllowedPenetration = 0.2f;
            base.Initialize();
        }

        private void   LoadContentThread()
        {
            SplashScreen = Content.Load<Texture2D>("imgs\\gui\\Splash");

            backTexture = Content.Load<Texture2D>("imgs\\gui\\backicon");
            pauseTexture = Content.Load<Texture2D>("imgs\\gui\\pause");
            winRatioTexture = Content.Load<Texture2D>("imgs\\gui\\menu\\ratio");
            plusTexture = Content.Load<Texture2D>("imgs\\gui\\menu\\plus");

            SoundSystem.MusicSystem.NewPlayList("Menu", true);

            SoundSystem.MusicSystem.AddToPlayList(Song.FromUri("Content/Audio/Music/MENU.mp3", new Uri("Content/Audio/Music/MENU.mp3", UriKind.Relative)), "Menu", 22f);

            SoundSystem.MusicSystem.NewPlayList("Game", false);

            SoundSystem.MusicSystem.AddToPlayList(Song.FromUri("Content/Audio/Music/SONG 1.mp3", new Uri("Content/Audio/Music/SONG 1.mp3", UriKind.Relative)), "Game", 104f);
            SoundSystem.MusicSystem.AddToPlayList(Song.FromUri("Content/Audio/Music/SONG 2.mp3", new Uri("Content/Audio/Music/SONG 2.mp3", UriKind.Relative)), "Game", 102f);
            SoundSystem.MusicSystem.AddToPlayList(Song.FromUri("Content/Audio/Music/SONG 3.mp3", new Uri("Content/Audio/Music/SONG 3.mp3", UriKind.Relative)), "Game", 125f);
            SoundSystem.MusicSystem.AddToPlayList(Song.FromUri("Content/Audio/Music/SONG 4.mp3", new Uri("Content/Audio/Music/SONG 4.mp3", UriKind.Relative)), "Game", 114f);

            SoundSystem.EffectsSystemClass.LoadContent(Content);

            RegionClass.Sprite = new AnimatedTexture2D(Content.Load<Texture2D>("imgs\\backdrops\\checkpoint"), 5, 0.1f);

            HUD.LoadContent(Content);

            ParticalEffects.LoadEmitters(this.Content);

            CreditTokenHandler.LoadContent(Content);


            PhoneIcon = Content.Load<Texture2D>("imgs\\gui\\smallphone"); ;

            PlatformTextures[0] = Content.Load<Texture2D>("pallet\\forest\\textures\\dirt");
            PlatformTextures[1] = Content.Load<Texture2D>("pallet\\forest\\textures\\rock");
            PlatformTextures[2] = Content.Load<Texture2D>("pallet\\forest\\textures\\gurder");

            PlatformTextures[3] = Content.Load<Texture2D>("pallet\\forest\\textures\\steel");
            PlatformTextures[4] = Content.Load<Texture2D>("pallet\\forest\\textures\\white");

            //1) The textures are dynimically binded when we generate the array of textures
            //2) The textures are only used as sprite sheets
            GameObjectsClass.loadcontent(Content);

            myGuide.LoadContent(Content);
            LoadingPer++;

            MessageBoxHander = new MessageBoxClass(Content);
            LoadingPer++;

            PadLockIcon = Content.Load<Texture2D>("imgs\\gui\\padlock"); ;




            LoadingPer++;

            // LoadingPer is only a progress figure for the splash screen. The jumps to fixed
            // values keep the displayed percentage moving in steps.
            LoadingPer = 12;
            ProflieSaving = new ProfileData(this);

            LoadingPer = 15;

            loadingmenu = true;

            Menu.LoadContent(Content);




            loadingmenu = false;

            LoadingPer++;
            LoadingPer++;
            LoadingPer++;
            LoadingPer++;
            LoadingPer++;
            //Since not all textures support scalling we only load the sprite batch before we start the menu text
            spriteBatch = new SpriteBatch(GraphicsDevice);
            LoadingPer = 30;
            gameBatch = new SpriteBatch(GraphicsDevice);

            LeaderBoards.sb = new SpriteBatch(GraphicsDevice);

            LoadingPer = 36;


            LoadingPer = 45;
            LoadingPer++;
            LoadingPer++;
            LoadingPer++;
            LoadingPer++;
            LoadingPer++;
            LoadingPer++;
            LoadingPer++;
            LoadingPer++;
            LoadingPer++;
            LoadingPer++;
            LoadingPer = 70;



            LoadingPer = 80;
            LoadingPer++;
            TexturePack = new TextureList(this);
            LoadingPer++;
            //Set up our button manager notice so far I havent found a reason to use SRP in this game
            ButtonHandler = new ButtonHandlerClass(this);
            LoadingPer++;

            dottexture = Content.Load<Texture2D>("imgs\\gui\\dot");

            LoadingPer++;

            LoadingPer++;

            SpriteBatchRender = new ProjectMercury.Renderers.SpriteBatchRenderer();

            LoadingPer++;
            SpriteBatchRender.GraphicsDeviceService = graphics;
            LoadingPer++;

            SpriteBatchRender.LoadContent(Content);//Loads the texture of each effect

            LoadingPer++;
            LoadingPer++;
            LoadingPer++;


            Player1 = new PlayerClass(Vector2.Zero);


            LoadingPer++;




            // The worker thread is started near the end of loading, once the level data object,
            // the message box and the profile it uses all exist.
            Threadone = new System.Threading.Thread(PhysicsThread);
            Threadone.Start();

            LoadingPer++;

            LevelStatsHandler.OutlineLevels();
            LoadingPer = 100;
            Menu.Load();
            LoadingContent = false;


        }

        /// <summary>
        /// LoadPallet
        /// Sets up our platform and background asthetics 
        /// </summary>
        /// <param name="index">This is the zero indexed id of our pallet</param>
        public static void LoadPallet(int index)
        {
            CurrentPallet = index;
            // Each pallet swaps texture slot 0, the background and the sprite sheet. An unknown
            // index only resets CurrentPallet to 0 and loads nothing, so the textures from the
            // previous pallet stay in place.
            switch (index)
            {
                case 0:
                    PlatformTextures[0] = Gloable.parent.Content.Load<Texture2D>("pallet\\forest\\textures\\dirt");
                    Gloable.parent.TexturePack.Background = Gloable.parent.Content.Load<Texture2D>("pallet\\forest\\bg_00");
                    // The sprite sheet is not loaded here. It is only requested, and the load
                    // happens at the start of the next Draw on the graphics thread.
                    Gloable.parent.LoadSpriteSheet("pallet\\forest\\spritesheet1");
                    break;

                case 1:
                    PlatformTextures[0] = Gloable.parent.Content.Load<Texture2D>("pallet\\forest2\\textures\\tile");
                    Gloable.parent.TexturePack.Background = Gloable.parent.Content.Load<Texture2D>("pallet\\forest2\\bg_00");
                    Gloable.parent.LoadSpriteSheet("pallet\\forest2\\spritesheet2");
                    break;

                case 2:
                    PlatformTextures[0] = Gloable.parent.Content.Load<Texture2D>("pallet\\swamp\\textures\\tile");
                    Gloable.parent.TexturePack.Background = Gloable.parent.Content.Load<Texture2D>("pallet\\swamp\\bg_00");
                    Gloable.parent.LoadSpriteSheet("pallet\\swamp\\spritesheet3");
                    break;

                default:
                    CurrentPallet = 0;
                    break;
            }
        }

        public bool isPowerOfTwo(int x)
        {
            // The value is halved while it stays even. Only an exact power of two ends at 1: 8
            // goes to 1 and returns true, while 12 stops at 3 and returns false. Zero and negative
            // numbers return false.
            while (((x % 2) == 0) && x > 1)
                x /= 2;
            return (x == 1);
        }

        /// <summary>
        /// LoadContent will be called once per game and is the place to load
        /// all of your content.
        /// </summary>
        protected override void LoadContent()
        {
            //Sets up the upgrades descriptions
            UpgradeHandler.CreateUpgrades();
            //Sets up Vehilce descriptions
            VehicleHandler.CreateVehicles();



            FontPack = new FontClass(Content);

            guiBatch = new SpriteBatch(GraphicsDevice);
            //Fonts have been loaded, Lets change to thre menu screen

            //Before we load the Main Menu we need to load any potenical sprite sheets in our levels


            Menu.Initialize();

            SpriteSheet.SpriteSheetHelper.Initalize(GraphicsDevice);

            // This queues the first sprite sheet before the content thread starts. Draw loads it
            // while the splash screen is showing.
            Gloable.parent.LoadSpriteSheet(SpriteSheet.SpriteSheetHelper.paths[0]);

            LoadingContent = true;
            // Content loads on a second thread while Draw shows the splash screen. LoadingContent
            // stays true until the end of LoadContentThread, and both Update and Draw return early
            // until then.
            System.Threading.Thread threadone = new System.Threading.Thread(LoadContentThread);
            threadone.Start();
            base.LoadContent();
        }

        protected override void OnExiting(Object sender, ExitingEventArgs args)
        {
            if (Threadone != null)
            {
                // The worker loops forever, so it is made a background thread here to let the process exit.
                Threadone.IsBackground = true;
            }
            base.OnExiting(sender, args);
        }



        public void CreateLevelStart()
        {
            // This only raises the flag. The worker thread builds the start point on its next
            // pass, so the caller never blocks waiting for it.
            _Thread_CreateLevelStart = true;//We dont want to use waitOne because that messes up our otherwise idea of a scond thead that "Yew goes
            //Off and does a bunch of random crap" at differing random intervals

            GotCheckPoint = false;//redundant code javascript looking really, But this may ocure anyway and we need to save this somewhere in their so we dont have
            //a checkpoint resetting the camera every time

            //Give has fog :0 nice eh? was a bit of work, but worth it
            if (CurrentPallet == 2)
            {
                Swamp.LoadContent(Gloable.parent.Content);
                Swamp.GenerateStartUpParticals(Gloable.parent.camera);
            }

        }

        public void PhysicsThread()
        {
            while (true)
            {
                // The worker blocks here until Update calls Set, so each game frame releases at
                // most one pass over the request flags below. A flag raised between frames waits
                // for the next Set.
                PhysicsStartThread.WaitOne();
                // The order of the checks matters. A save is handled before a load, and a load
                // that sets _Thread_CreateLevelStart is followed by the start-point build in the
                // same pass.
                if (_Thread_Physics_SaveMapRequest)
                {

                    try
                    {
                        _Thread_Phyiscs_Prossesing = true;
                        LevelSavingLoading.SaveLevel(_Thread_Physics_SavePath);
                    }
                    catch
                    {
                        MessageBoxHander.NewMsg("Error", "There was an error saving data.", "Please ensure that the storage ", "device is connected properly.");

                    }
                    _Thread_Phyiscs_Prossesing = false;
                    _Thread_Physics_SaveMapRequest = false;
                }

                //Now its time to Test for map loading
                if (_Thread_Physics_LoadMapRequest)
                {

                    _Thread_Phyiscs_Prossesing = true;

                    try
                    {
                        LevelSavingLoading.LoadLevel(_Thread_Physics_SavePath);

                        // The finish flag is placed at the first region whose trigger is a segment
                        // end switch. It sits 241 units above the bottom edge of that region's
                        // rect, so a rect at Y 1000 with height 300 puts the flag at Y 1059.
                        for (int i = 0; i < GameRegions.Length; i++)
                        {
                            if (GameRegions[i] != null)
                                foreach (Trigger t in GameRegions[i].Triggers)
                                {
                                    if (t != null && t.Type == Trigger.EventTypes.segmentEndSwitch)
                                        FinishLocation = new Vector2(GameRegions[i].Rect.X, GameRegions[i].Rect.Y + GameRegions[i].Rect.Height
                                            - 241)
                                            ;
                                }
                        }

                        GhostHandler.Clear();
                        // A start point is only queued when a level is loaded for play, not when
                        // it is loaded for the editor.
                        if (GameMode)
                        {
                            _Thread_CreateLevelStart = true;
                        }

                    }
                    catch (Exception)
                    {
                        // The error box is only opened when no Guide dialog is already on screen,
                        // because that API shows one box at a time.
                        if (!Microsoft.Xna.Framework.GamerServices.Guide.IsVisible)
                        {
                            string title = "Error Loading Level",
                                   message = "Error Loading Level ";
                            List<string> buttons = new List<string>();
                            buttons.Add("Ok");
                            Microsoft.Xna.Framework.GamerServices.Guide.BeginShowMessageBox(title, message, buttons, 0,
                                     Microsoft.Xna.Framework.GamerServices.MessageBoxIcon.Error, null, null);

                        }
                        // On failure both flags are cleared, so the same path is not retried on
                        // the next pass.
                        _Thread_Phyiscs_Prossesing = false;
                        _Thread_Physics_LoadMapRequest = false;
                    }
                    // After a successful load, _Thread_Physics_LoadMapRequest is not cleared here.
                    _Thread_Phyiscs_Prossesing = false;
                }
                if (_Thread_CreateLevelStart)
                {

                    CheckPoint.CreateStartPoint();
                    _Thread_CreateLevelStart = false;
                    _Thread_Phyiscs_Prossesing = false;

                }
                // The block after the empty catch is a plain block, not part of the catch. The
                // flag is cleared whether the profile load throws or not, so a failed load is not
                // retried.
                if (loadreq)
                {
                    try
                    {
                        ProflieSaving.Load(ProfileOne.gamertag + ".sav");
                    }
                    catch { }
                    {
                        loadreq = false;
                    }
                }

            }


        }



        public void AddParticalTriggers()
        {



        }

        public void AddToken()
        {

            CreditTokenHandler.Add(gameMouse.RealGamePos - new Vector2(50, 25), 1);
        }

        /// <summary>
        /// Adds an object to the level editor
        /// </summary>
        /// <param name="isstatic">Tells the physics engine if the object should respond to
        /// Gravtity impulsens</param>
        public void AddObject(bool isstatic, Vector2 pos)
        {
            bool replaced = false;
            // Free slots left by deleted objects are reused before the array grows. Selection
            // moves to the new object either way.
            for (int i = 0; i < ObjectPointer; i++)
            {
                // The position is snapped to a grid of 4 units. Convert.ToInt32 rounds halves to
                // even, so 13.7 becomes 12 and 10 becomes 8.
                pos /= 4.0f; ;
                pos.X = Convert.ToInt32(pos.X);
                pos.Y = Convert.ToInt32(pos.Y);
                // The snap runs on every pass of the loop, but after the first pass the value is
                // already on the grid and stays the same.
                pos *= 4.0f;

                if (GameObjects[i] == null)
                {
                    GameObjects[i] = new GameObjectsClass(pos, 10, ButtonHandler.Rotation, isstatic, TexturePack.Textures, true);
                    GameObjects[i].body.LinearDragCoefficient = .1f;
                    GameObjects[i].body.RotationalDragCoefficient = 1f;
                    GameObjects[i].Col.FrictionCoefficient = 0.4f;

                    // Selections 13 to 15 are tagged as spikes with full friction. 16, 19 and 21
                    // are tagged as metal boxes, and 17 and 18 as wood boxes.
                    if (ButtonHandler.Buttons[0].cursel == 13 | ButtonHandler.Buttons[0].cursel == 14 || ButtonHandler.Buttons[0].cursel == 15)
                    {
                        GameObjects[i].Col.Tag = "spicks";
                        GameObjects[i].Col.FrictionCoefficient = 1;

                    }
                    if (ButtonHandler.Buttons[0].cursel == 16 || ButtonHandler.Buttons[0].cursel == 21 || ButtonHandler.Buttons[0].cursel == 19)
                        GameObjects[i].Col.Tag = "mettlebox";

                    if (ButtonHandler.Buttons[0].cursel == 17 || ButtonHandler.Buttons[0].cursel == 18)
                        GameObjects[i].Col.Tag = "woodbox";
                    // Mass and inertia are only set when a free slot is reused. Objects appended
                    // at the end keep whatever GameObjectsClass gives them.
                    GameObjects[i].body.Mass = 150f;//300 pixel rectangle with 150 mass fits the vehilce nicley
                    // This is 150 times 150 over 12, which gives 1875.
                    GameObjects[i].body.MomentOfInertia = (GameObjects[i].body.Mass * (150f)) / (6 * 2); ;
                    GameObjects[i].UpdateBorder();
                    Level_Editor_Curren_Platform_Selected = i;
                    GameObjects[i].Selected = true;
                    Level_Editor_Platform_Selected = true;
                    replaced = true;
                    break;
                }
            }


            // Once ObjectPointer reaches MaxObjects with no free slot, the add is silently
            // dropped.
            if (!replaced && ObjectPointer < MaxObjects)
            {
                GameObjects[ObjectPointer] = new GameObjectsClass(pos, 150, ButtonHandler.Rotation, isstatic, TexturePack.Textures, true);
                GameObjects[ObjectPointer].body.LinearDragCoefficient = .1f;
                GameObjects[ObjectPointer].body.LinearDragCoefficient = .1f;
                GameObjects[ObjectPointer].body.RotationalDragCoefficient = 1f;
                GameObjects[ObjectPointer].Col.FrictionCoefficient = 0.4f;
                GameObjects[ObjectPointer].Col.FrictionCoefficient = 0.4f;




                if (ButtonHandler.Buttons[0].cursel == 13 | ButtonHandler.Buttons[0].cursel == 14 || ButtonHandler.Buttons[0].cursel == 15)
                {
                    GameObjects[ObjectPointer].Col.Tag = "spicks";
                    GameObjects[ObjectPointer].Col.FrictionCoefficient = 1;
                }
                if (ButtonHandler.Buttons[0].cursel == 16 || ButtonHandler.Buttons[0].cursel == 21 || ButtonHandler.Buttons[0].cursel == 19)
                    GameObjects[ObjectPointer].Col.Tag = "mettlebox";

                if (ButtonHandler.Buttons[0].cursel == 17 || ButtonHandler.Buttons[0].cursel == 18)
                    GameObjects[ObjectPointer].Col.Tag = "woodbox";

                GameObjects[ObjectPointer].UpdateBorder();
                Level_Editor_Curren_Platform_Selected = ObjectPointer;
                GameObjects[ObjectPointer].Selected = true;
                Level_Editor_Platform_Selected = true;

                ObjectPointer++;
            }

        }

        /// <summary>
        /// Deteles the selected objects in the level editor
        /// </summary>
        public void DeleteObject()
        {
            for (int i = 0; i < ObjectPointer; i++)
                if (GameObjects[i] != null && GameObjects[i].Selected)
                {
                    // Joints attached to the object are removed from the simulator first, so no
                    // joint is left pointing at a body that is gone.
                    for (int j = 0; j < JointPointer; j++)
                    {
                        if (GameJoints[j] != null)
                        {
                            if (GameJoints[j].body1 == i || GameJoints[j].body2 == i)
                            {
                                physicsSimulator.Remove(GameJoints[j].Joint);
                                GameJoints[j] = null;
                            }
                        }
                    }
                    // The body and the geometry are both removed from the simulator before the
                    // slot is nulled. A nulled slot is then picked up again by AddObject.
                    physicsSimulator.Remove(GameObjects[i].body);
                    physicsSimulator.Remove(GameObjects[i].Col);
                    GameObjects[i] = null;
                }

            // Gravity fields, teleporters and regions hold nothing in the simulator, so nulling
            // their slots is enough.
            for (int i = 0; i < gravityfieldpointer; i++)
                if (GameGravityFields[i] != null && GameGravityFields[i].Selected)
                {
                    GameGravityFields[i] = null;
                }
            for (int i = 0; i < TeleporterPointer; i++)
                if (GameTeleporters[i] != null && GameTeleporters[i].Selected)
                {
                    GameTeleporters[i] = null;
                }

            for (int i = 0; i < RegionPointer; i++)
                if (GameRegions[i] != null && GameRegions[i].Selected)
                {
                    GameRegions[i] = null;
                }

        }
        public void AddGravityField()
        {
            bool replaced = false;
            // This uses the same reuse-then-append rule as AddObject, capped at MaxGravityFields.
            // New fields are sized from the task bar and centred on the mouse, with gravity (0,
            // -9.81).
            for (int i = 0; i < gravityfieldpointer; i++)
            {
                if (GameGravityFields[i] == null)
                {
                    GameGravityFields[i] = new GravityFieldClass(new Rectangle((int)(gameMouse.RealGamePos.X) - ButtonHandler.TaskBar.Width / 2,
                    (int)(gameMouse.RealGamePos.Y) - ButtonHandler.TaskBar.Height / 2, ButtonHandler.TaskBar.Width, ButtonHandler.TaskBar.Height),
                    new Vector2(0f, -9.81f), true);
                    replaced = true;
                    break;
                }
            }

            if (!replaced && gravityfieldpointer < MaxGravityFields)
            {
                GameGravityFields[gravityfieldpointer] = new GravityFieldClass(new Rectangle((int)(gameMouse.RealGamePos.X) - ButtonHandler.TaskBar.Width / 2,
                               (int)(gameMouse.RealGamePos.Y) - ButtonHandler.TaskBar.Height / 2, ButtonHandler.TaskBar.Width, ButtonHandler.TaskBar.Height),
                               new Vector2(0f, -9.81f), true);
                gravityfieldpointer++;
            }
        }

        /// <summary>
        /// Adds a teleporter pair to level editor
        /// </summary>
        public void AddTeleporters()
        {



        }

        /// <summary>
        /// Add a start local depending on the player
        /// </summary>
        /// <param name="Playerid">1= Player1,2=player2</param>
        public void AddStartLoc(byte Playerid)
        {
            if (Playerid == 1)
            {
                Player1StartLoc = new Vector2(
                   gameMouse.RealGamePos.X - Player1StartLocTexture.Width / 2,
                   gameMouse.RealGamePos.Y - Player1StartLocTexture.Height / 2);
                HaveStartLocPlayer1 = true;
            }

            if (Playerid == 2)
            {
                // Both players are centred using the player one texture size.
                Player2StartLoc = new Vector2(gameMouse.RealGamePos.X - Player1StartLocTexture.Width / 2,
                    gameMouse.RealGamePos.Y - Player1StartLocTexture.Height / 2);
                HaveStartLocPlayer2 = true;
            }
        }

        /// <summary>
        /// This adds a region that can have background colour or give use segment entry/exit triggers
        /// </summary>
        public void AddRegion()
        {
            bool replaced = false;
            for (int i = 0; i < RegionPointer; i++)
            {
                if (GameRegions[i] == null)
                {
                    GameRegions[i] = new RegionClass(gameMouse.RealGamePos);
                    replaced = true;
                    break;
                }
            }

            // Once MaxRegions is reached with no free slot, no region is added.
            if (!replaced && RegionPointer < MaxRegions)
            {
                GameRegions[RegionPointer] = new RegionClass(gameMouse.RealGamePos);
                RegionPointer++;
            }
        }

        private Rectangle GetRect(Vector2 pos, Texture2D tx)
        {
            return new
                Rectangle((int)pos.X, (int)pos.Y, tx.Width, tx.Height);
        }

        protected override void Update(GameTime gameTime)
        {
            // This wakes the worker thread once per frame. Save, load, start-point and profile
            // requests raised through the flags are only picked up after this call.
            PhysicsStartThread.Set();

            float seconds = (float)gameTime.ElapsedGameTime.TotalSeconds;
            BackButton.Update(seconds);
            ServerReadyStatus.Update(seconds);


            SoundSystem.MusicSystem.Update(seconds);

            if (LoadingContent)
            {
                BackButton.Reset();
                base.Update(gameTime);
                return;
            }

            //Save our last keyboardState
            lastkb = kb;
            kb = Keyboard.GetState();

            //Gamepad state
            Pad1 = GamePad.GetState(ProfileOne.Controler);

            //Update the global time for use in neighbouring classes
            GloableTimeSpan = gameTime;

            ProfileOne.Update(ref gameTime);


            //We dont want the physics to work until the player is practically ready. For backwards compatibility
            physicsSimulator.Enabled = false;//Disable the simulator

            if (GameMode) //We should do some game Updates for someone playing the game
            {

                //Sets the zoom so it fits 16:9 as if it were 1280x720
                ScalingMatrix = Matrix.CreateScale(new Vector3(ScreenScale, yScreenScale, 1));

                if (!CompletedLevel)
                {
                    if (Multiplayer.ShowIntro)
                        Multiplayer.UpdateIntro(seconds);
                    //Update the tutorial
                    if (ShowingScoreTutorial)
                        Menu.UpdateScoretutorial(seconds);

                    if (!ShowingMorphTutorial)
                    {
                        //Play The Game
                        physicsSimulator.Enabled = true;

                        if (gameMouse.Clicked_Left())
                        {
                            Point p = new Point((int)gameMouse.pos.X, (int)gameMouse.pos.Y);
                            if (new Rectangle(1180, 0, 100, 60).Contains(p))
                            {
                                BackButton.Set();
                                gameMouse.GetLastState();
                            }
                        }
                        GameUpdate(ref gameTime);
                        if (!this.Player1.Body.Rider.OnBike)
                            Menu.UpdateInGameMenu(seconds, true);
                    }
                    else
                    {
                        Menu.UpdateMorphTutorial(seconds);
                    }
                }
                else
                {

                    if (Multiplayer.Active)
                        Multiplayer.UpdateCompleateLevel(seconds);
                    else
                        Menu.UpdateCompleateLevel(seconds);
                }

            }
            else//We should do some menu updates 
            {
                //We dont want to play music in the level editor, But we should in the main menu
                if (LevelEditorMode)
                {
                    LevelEditorUpdate(ref gameTime);
                }
                else
                {
                    //Sets the zoom so it fits 16:9 as if it were 1280x720
                    ScalingMatrix = Matrix.CreateScale(new Vector3(ScreenScale, yScreenScale, 1));
                    Menu.Update(seconds);
                }
                LeaderBoards.Update(ref seconds);



            }

            // Stepping is skipped while the worker thread is loading or saving, so the simulator
            // is never stepped while a level is being rebuilt.
            if (!_Thread_Phyiscs_Prossesing && !IsLoadingLevel)
            {
                bool lockTaken = false;
                try
                {
                    // The simulator object is used as the lock. Any other thread that touches the
                    // simulator has to take the same monitor to stay out of this step.
                    System.Threading.Monitor.Enter(physicsSimulator, ref lockTaken);
                    // The step is ten times the real elapsed time. At 60 fps a 1/60 s frame
                    // becomes a step of about 0.167.
                    physicsSimulator.Update((float)gameTime.ElapsedGameTime.TotalSeconds * 10f);
                }
                finally { if (lockTaken) System.Threading.Monitor.Exit(physicsSimulator); }



                //Move our entire viewport based on the camers centre point
                MovementMatrix = Matrix.CreateTranslation(new Vector3(-camera.pos, 0f));
            }


            lastkb = kb;
            LastPad1 = Pad1;
            LastPad2 = Pad2;
            BackButton.Reset();
            base.Update(gameTime);
        }

        public void GetKeyboardInput(string text)
        {

        }
        private void GetInputs()
        {


        }

        public void CopyPastObject(GameObjectsClass original)
        {
            // The check comes before the increment, so the copy never writes past the array. i is
            // the newly claimed last slot.
            if (ObjectPointer >= MaxObjects)
                return;
            ObjectPointer++;
            int i = ObjectPointer - 1;




            List<Vector2> temppoints = new List<Vector2>();
            for (int j = 0; j < original.Col.WorldVertices.Count; j++)
            {
                // World vertices are rebuilt from local vertices plus the original's centre, so
                // the copy is created at the original's position before the body position is set.
                temppoints.Add(new Vector2(original.Col.LocalVertices[j].X + original.center.X, original.Col.LocalVertices[j].Y + original.center.Y));
            }

            GameObjects[i] = new GameObjectsClass(temppoints.ToArray(), original.Col.WorldVertices.Count, original.body.Mass);
            GameObjects[i].textureid = original.textureid;
            GameObjects[i].Colour = original.Colour;
            GameObjects[i].SmotheBorders = original.SmotheBorders;
            GameObjects[i].TopBorderId = original.TopBorderId;
            GameObjects[i].BottomBorderId = original.BottomBorderId;

            GameObjects[i].RemoveBoarders.Clear();

            for (int h = 0; h < original.RemoveBoarders.Count; h++)
            {
                GameObjects[i].RemoveBoarders.Add(original.RemoveBoarders[h]);
            }
            GameObjects[i].topborder = original.topborder;
            GameObjects[i].bottomborder = original.bottomborder;
            GameObjects[i].leftborder = original.leftborder;
            GameObjects[i].rightborder = original.rightborder;

            GameObjects[i].body.Position = original.body.Position;

            GameObjects[i].IsForground = original.IsForground;
            GameObjects[i].texturerotation = original.texturerotation;
            GameObjects[i].texturescale = original.texturescale;

            GameObjects[i].UpdateBorder();





            for (int j = 0; j < original.PlatformDetails.Count; j++)
            {
                // Detail positions are stored relative to the body. They are converted back to
                // world positions here because AddDetail takes a world position.
                GameObjects[i].AddDetail(
                    original.PlatformDetails[j].Pos + GameObjects[i].body.Position,
                    original.PlatformDetails[j].Id,
                    original.PlatformDetails[j].Rotation,
                    original.PlatformDetails[j].Scale,
                    original.PlatformDetails[j].Shade);

            }

            GameObjects[i]._Is_Moving_Platform = original._Is_Moving_Platform;
            GameObjects[i].speed = original.speed;
            GameObjects[i].WaitTimer = original.WaitTimer;
            GameObjects[i].body.Rotation = original.body.Rotation;
            GameObjects[i].body.LinearVelocity = original.body.LinearVelocity;
            GameObjects[i].body.IsStatic = original.body.IsStatic;
            GameObjects[i].Col.FrictionCoefficient = original.Col.FrictionCoefficient;
            GameObjects[i].Col.RestitutionCoefficient = original.Col.RestitutionCoefficient;
            GameObjects[i].body.Enabled = original.body.Enabled;
            GameObjects[i].Hurt = original.Hurt;
            // Copies marked as hurting are re-tagged, because the tag set by the constructor is
            // not copied over.
            if (GameObjects[i].Hurt)
                GameObjects[i].Col.Tag = "hurt";

            GameObjects[i].RotatingSpeed = original.RotatingSpeed;
            GameObjects[i].body.IgnoreGravity = original.body.IgnoreGravity;

            GameObjects[i]._Moving_Pos_One = original._Moving_Pos_One;
            GameObjects[i]._Moving_Pos_Two = original._Moving_Pos_Two;

            GameObjects[i].IsSlow = original.IsSlow;

            // This runs last, so the collision link picks up every body and geometry setting made
            // above.
            GameObjects[i].LinkCol();
        }

        /// <summary>
        /// This is the rolling col event, We damage the Player if our ball touches us
        /// </summary>
        /// <param name="geom1"></param>
        /// <param name="geom2"></param>
        /// <param name="list"></param>
        /// <returns></returns>
        public bool RollingStondColEvent(FarseerGames.FarseerPhysics.Collisions.Geom geom1, FarseerGames.FarseerPhysics.Collisions.Geom geom2, FarseerGames.FarseerPhysics.Collisions.ContactList list)
        {
            // Only contact with a geometry tagged "player" deals damage, scaled by Difficulty: 5
            // at difficulty 1 and 10 at difficulty 2. Returning true keeps the collision response
            // in every case.
            if (geom2.Tag == "player")
                Player1.Give_Damage(5f * Difficulty, false);
            return true;
        }

        public void OnLogin(string username)
        {
            if (username != null)
            {
                // A null name leaves the login screen up. An empty name closes it but keeps the
                // root directories.
                if (username != "")
                {
                    LoginName = username;
                    BackupDirectory = LoginName + "\\backup";
                }
                Login = false;
            }
        }

        public void LevelEditorUpdate(ref GameTime time)
        {





        }

        public void UpdateSidePanel()
        {
            if (Level_Editor_Platform_Selected)
            {
                if (Level_Editor_Adding_Detail && kb.IsKeyDown(Keys.C)
                    && kb.IsKeyUp(Keys.LeftControl))
                    GameObjects[Level_Editor_Curren_Platform_Selected].ClearDetails();
                if (Level_Editor_Adding_Detail && kb.IsKeyDown(Keys.Escape) && lastkb.IsKeyUp(Keys.Escape))
                {
                    Level_Editor_Adding_Detail = false;
                    lastkb = kb;
                }



                if (Level_Editor_Adding_Detail)
                {
                    int VertIndex = 0;
                    float smallestdistance = float.PositiveInfinity;
                    // This finds the vertex of the nearest platform that is closest to the mouse.
                    // The two edges either side of it are then used, and indices wrap at both ends
                    // of the vertex list.
                    for (int i = 0; i < GameObjects[NearesetPlatform].Col.WorldVertices.Count; i++)
                    {
                        if (Vector2.Distance(gameMouse.RealGamePos, GameObjects[NearesetPlatform].Col.WorldVertices[i]) < smallestdistance)
                        {
                            smallestdistance = Vector2.Distance(gameMouse.RealGamePos, GameObjects[NearesetPlatform].Col.WorldVertices[i]);
                            VertIndex = i;
                        }
                    }

                    Vector2 Line0, Line1;
                    Vector2 P0, P0next;
                    if (VertIndex > 0)
                    {
                        Line0 = GameObjects[NearesetPlatform].Col.WorldVertices[VertIndex - 1] -
                            GameObjects[NearesetPlatform].Col.WorldVertices[VertIndex];
                        P0 = GameObjects[NearesetPlatform].Col.WorldVertices[VertIndex];
                        P0next = GameObjects[NearesetPlatform].Col.WorldVertices[VertIndex - 1];

                    }
                    else
                    {
                        Line0 = GameObjects[NearesetPlatform].Col.WorldVertices[GameObjects[NearesetPlatform].Col.WorldVertices.Count - 1] -
                           GameObjects[NearesetPlatform].Col.WorldVertices[VertIndex];
                        P0 = GameObjects[NearesetPlatform].Col.WorldVertices[VertIndex];
                        P0next = GameObjects[NearesetPlatform].Col.WorldVertices[GameObjects[NearesetPlatform].Col.WorldVertices.Count - 1];


                    }

                    Vector2 P1, P1next;
                    if (VertIndex < GameObjects[NearesetPlatform].Col.WorldVertices.Count - 1)
                    {
                        Line1 = GameObjects[NearesetPlatform].Col.WorldVertices[VertIndex] -
                            GameObjects[NearesetPlatform].Col.WorldVertices[VertIndex + 1];
                        P1 = GameObjects[NearesetPlatform].Col.WorldVertices[VertIndex + 1];
                        P1next = GameObjects[NearesetPlatform].Col.WorldVertices[VertIndex];

                    }
                    else
                    {
                        Line1 = GameObjects[NearesetPlatform].Col.WorldVertices[VertIndex] -
                       GameObjects[NearesetPlatform].Col.WorldVertices[0];
                        P1 = GameObjects[NearesetPlatform].Col.WorldVertices[0];
                        P1next = GameObjects[NearesetPlatform].Col.WorldVertices[VertIndex];


                    }


                    float targetAngle = (float)(Math.Atan2(Line0.Y, Line0.X));
                    float targetAngle1 = (float)(Math.Atan2(Line1.Y, Line1.X));


                    // From the mouse, a ray 1000 units long is cast perpendicular to each edge.
                    // Where it meets the edge is where a detail snaps. Vector2.Zero from the
                    // intersection helper is treated as no hit.
                    Vector2 FromPoint = gameMouse.RealGamePos +
                        Vector2.Transform(new Vector2(1000f, 0f), Matrix.CreateRotationZ((targetAngle + (float)(Math.PI / 2f))));

                    Vector2 FromPoint1 = gameMouse.RealGamePos +
                    Vector2.Transform(new Vector2(1000f, 0f), Matrix.CreateRotationZ((targetAngle1 + (float)(Math.PI / 2f))));

                    Vector2 test = RsMath.ProcessIntersection(P0, P0next, gameMouse.RealGamePos, FromPoint);

                    Vector2 test1 = RsMath.ProcessIntersection(P1, P1next, gameMouse.RealGamePos, FromPoint1);

                    if (kb.IsKeyDown(Keys.LeftControl))
                    {
                        // Clicks only count left of x 980 (1280 minus 300) and below y 150,
                        // which keeps the side panel and top bar out of reach.
                        if (gameMouse.pos.X < ViewPort.Width - 300 && gameMouse.pos.Y > 150)
                            if (gameMouse.Lbutton == ButtonState.Pressed && gameMouse.lastLbutton == ButtonState.Released &&
                                test != Vector2.Zero)
                                GameObjects[NearesetPlatform].RemoveBoarder(GameObjects[NearesetPlatform].Col.WorldVertices.Count - VertIndex - 1);
                    }

                    else
                    {
                        if (gameMouse.pos.X < ViewPort.Width - 300 && gameMouse.pos.Y > 150)
                        {
                            if (gameMouse.Lbutton == ButtonState.Pressed && gameMouse.lastLbutton == ButtonState.Released
                                && Detials_To_ADD.Count != 0)
                            {
                                if (test != Vector2.Zero)
                                {
                                    // One detail id is picked at random from the queued set for
                                    // each edge hit, so a single click can add two details.
                                    int lolwut = RsMath.RandomNumber.Next(0, Detials_To_ADD.Count);
                                    GameObjects[NearesetPlatform].AddDetail(test, Detials_To_ADD[lolwut], targetAngle, DetialRandomScale,
                                        (byte)(255 * DetialRandomShade));
                                }
                                if (test1 != Vector2.Zero)
                                {
                                    int lolwut = RsMath.RandomNumber.Next(0, Detials_To_ADD.Count);
                                    GameObjects[NearesetPlatform].AddDetail(test1, Detials_To_ADD[lolwut], targetAngle1, DetialRandomScale,
                                      (byte)(255 * DetialRandomShade));

                                }
                                // The button state is copied so a held button adds only once.
                                gameMouse.lastLbutton = gameMouse.Lbutton;
                            }
                            if (gameMouse.Rbutton == ButtonState.Pressed && gameMouse.lastRbutton == ButtonState.Released)
                            {
                                for (int i = GameObjects[NearesetPlatform].PlatformDetails.Count - 1; i >= 0; i--)
                                {
                                    // Right click removes the newest detail within 40 units of
                                    // either snap point, one per click.
                                    if (Vector2.Distance(test, GameObjects[NearesetPlatform].PlatformDetails[i].Pos + GameObjects[NearesetPlatform].body.Position) < 40)
                                    {
                                        GameObjects[NearesetPlatform].PlatformDetails.RemoveAt(i);
                                        break;
                                    }
                                    else if (Vector2.Distance(test1, GameObjects[NearesetPlatform].PlatformDetails[i].Pos + GameObjects[NearesetPlatform].body.Position) < 40)
                                    {
                                        GameObjects[NearesetPlatform].PlatformDetails.RemoveAt(i);
                                        break;
                                    }
                                }
                                gameMouse.lastRbutton = gameMouse.Rbutton;
                            }
                        }
                    }
                }

                if (gameMouse.Clicked_Left())
                {

                    Point g = new Point((int)gameMouse.pos.X, (int)gameMouse.pos.Y);
                    // The panel buttons sit at x 1030, 250 in from the right edge.
                    if (new Rectangle(ViewPort.Width - 250, 630, 60, 60).Contains(g))
                    {
                        Level_Editor_Adding_Detail = !Level_Editor_Adding_Detail;
                        gameMouse.lastLbutton = ButtonState.Pressed;
                    }

                    if (new Rectangle(ViewPort.Width - 250, 510, 60, 60).Contains(g))
                    {
                        GameObjects[Level_Editor_Curren_Platform_Selected].SmotheBorders = !GameObjects[Level_Editor_Curren_Platform_Selected].SmotheBorders;
                    }
                    if (new Rectangle(ViewPort.Width - 250, 570, 60, 60).Contains(g))
                    {
                        Level_Editor_Select_Boundry = !Level_Editor_Select_Boundry;
                    }

                    //Select A texture Id
                    if (Level_Editor_Select_Boundry)
                    {
                        // The sprite sheet width is split into strips of 256, and each strip gives
                        // one row of four border ids. A 600-wide sheet gives 3 rows, which are ids
                        // 0 to 11.
                        int height = SpriteSheet.SpriteSheetHelper.SSTexture.Width;

                        int row = 0;
                        byte Idcounter = 0;
                        while (height > 0)
                        {
                            int columnsize = height;


                            //To large a texture size
                            if (columnsize > 256)
                                columnsize = 256;

                            for (int j = 0; j < 4; j++)
                            {
                                Rectangle r1 = new Rectangle(ViewPort.Width - 280 + j * 64, 200 + row * 60, 64, 50);

                                if (r1.Contains(g))
                                {
                                    // With Shift held the bottom border is set, otherwise the top
                                    // border.
                                    if (kb.IsKeyDown(Keys.LeftShift))
                                        GameObjects[Level_Editor_Curren_Platform_Selected].BottomBorderId = Idcounter;
                                    else
                                        GameObjects[Level_Editor_Curren_Platform_Selected].TopBorderId = Idcounter;
                                }
                                Idcounter++;
                            }
                            height -= 256;
                            row++;
                        }
                    }

                }
            }


        }

        public void LevelEditorMenuUpdate()//Move the the level editor
        {
            // The help flag is cleared on every call, so the else branch below never runs from
            // here.
            Showing_Level_Editor_Help = false;
            if (!Showing_Level_Editor_Help)
            {
                if (BackButton.IsPressed)
                    InGameMenu = false;
                // The stick counts as one press only on the frame it first crosses 0.8, and the
                // D-pad only when it was released last frame. Holding either steps once.
                if (kb.IsKeyDown(Keys.Down) & lastkb.IsKeyUp(Keys.Down) |
                    Pad1.ThumbSticks.Left.Y < -0.8f & LastPad1.ThumbSticks.Left.Y >= -0.8f
                    | Pad1.DPad.Down == ButtonState.Pressed)
                {
                    // Menu options run from 0 to 5.
                    if (LastPad1.DPad.Down == ButtonState.Released && InGameMenuOpt < 5)
                        InGameMenuOpt++;
                }
                if (kb.IsKeyDown(Keys.Up) & lastkb.IsKeyUp(Keys.Up) |
                  Pad1.ThumbSticks.Left.Y > 0.8f & LastPad1.ThumbSticks.Left.Y <= 0.8f
                  | Pad1.DPad.Up == ButtonState.Pressed)
                {
                    if (LastPad1.DPad.Up == ButtonState.Released && InGameMenuOpt > 0)
                        InGameMenuOpt--;
                }
            }
            else
            {
                if (kb.IsKeyDown(Keys.Left) & lastkb.IsKeyUp(Keys.Left) |
                               Pad1.ThumbSticks.Left.X < -0.8f & LastPad1.ThumbSticks.Left.X >= -0.8f
                               | Pad1.Triggers.Left >= 0.5f)
                {
                    if (LastPad1.Triggers.Left < 0.5f && Current_Level_Editor_Help > 0)
                        Current_Level_Editor_Help--;

                }
                if (kb.IsKeyDown(Keys.Right) & lastkb.IsKeyUp(Keys.Right) |
                   Pad1.ThumbSticks.Left.X > 0.8f & LastPad1.ThumbSticks.Left.X <= 0.8f
                   | Pad1.Triggers.Right >= 0.5f)
                {
                    if (LastPad1.Triggers.Right < 0.5f && Current_Level_Editor_Help < 4)
                        Current_Level_Editor_Help++;
                }

                if (kb.IsKeyDown(Keys.Enter) & lastkb.IsKeyUp(Keys.Enter) |
                        Pad1.Buttons.A == ButtonState.Pressed & LastPad1.Buttons.A == ButtonState.Released
                        | Pad1.Buttons.B == ButtonState.Pressed & LastPad1.Buttons.B == ButtonState.Released
                        | Pad1.Buttons.Back == ButtonState.Pressed & LastPad1.Buttons.Back == ButtonState.Released
                        )
                {
                    Showing_Level_Editor_Help = false;
                    lastkb = kb;
                    LastPad1 = Pad1;
                }
            }
            // The bound press state is copied on each action so the same Enter or A press is not
            // read again by the next screen.
            if (kb.IsKeyDown(Keys.Enter) & lastkb.IsKeyUp(Keys.Enter) |
                    Pad1.Buttons.A == ButtonState.Pressed & LastPad1.Buttons.A == ButtonState.Released)
            {
                LastPad1 = Pad1;
                if (InGameMenuOpt == 0)
                {
                    InGameMenu = false;
                    lastkb = kb;
                    LastPad1 = Pad1;
                    ButtonHandler.buttonSelect = -1;

                }


                //New Level Here

                if (InGameMenuOpt == 1)
                {
                    // An empty path with false loads a blank level, and the current file name is
                    // cleared so the next save asks for a new one.
                    LevelSavingLoading.Load("", false);
                    leveleditorcurrentfilename = null;

                    InGameMenu = false;
                    lastkb = kb;
                    LastPad1 = Pad1;
                }


                //Save Level here
                if (InGameMenuOpt == 2)
                {
                    leveleditosavereq = true;
                    InGameMenu = false;
                    lastkb = kb;
                    LastPad1 = Pad1;
                }


                //Load Level Here
                if (InGameMenuOpt == 3)
                {
                    leveleditorloadreq = true;
                    InGameMenu = false;
                    lastkb = kb;
                    LastPad1 = Pad1;
                }

                //Show Tutorial
                if (InGameMenuOpt == 4)
                {
                    Showing_Level_Editor_Help = true;
                }

                //exit
                if (InGameMenuOpt == 5)
                {
                    InGameMenu = false;
                    LevelEditorMode = false;
                    lastkb = kb;
                    LastPad1 = Pad1;
                }


            }
        }

        public void GameUpdate(ref GameTime time)
        {

            float seconds = (float)time.ElapsedGameTime.TotalSeconds;

            if (!InGameMenu)
            {
                if (!MessageBoxHander.Is_Showing_Msg)
                {
                    // While a tutorial card is up, the game is frozen. Only a tap or Back
                    // dismisses it.
                    if (CurrentTutoial != TutorialShowing.None)
                    {
                        gameMouse.update(ref camera);
                        if (gameMouse.Clicked_Left() || Pad1.Buttons.Back == ButtonState.Pressed)
                            CurrentTutoial = TutorialShowing.None;
                    }
                    else
                    {
                        //Count down the timer while riding, Running out of time halves the score
                        if (Mode == RaceType.ScoreRush && !Player1.Body.Frame_body.IsStatic && Player1.Body.Rider.OnBike)
                        {
                            LevelHandler.TimeRemaing -= seconds;
                            if (LevelHandler.TimeRemaing <= 0)
                            {
                                LevelHandler.TimeRemaing = 0;
                                LevelHandler.CurrentScore = (int)(LevelHandler.CurrentScore * 0.5f);
                                Trigger.CompleateLevel(-1);
                            }
                        }

                        if (!Player1.Body.Frame_body.IsStatic)
                        {
                            switch (Mode)
                            {
                                case RaceType.Rotator:
                                    // The platform in slot 0 spins faster over time. At 60 fps its
                                    // speed drops by 0.004 every second.
                                    GameObjects[0].RotatingSpeed -= seconds * 0.004f;
                                    break;

                                case RaceType.LongJump:
                                    //Find out  our distance moved
                                    gamevar = Player1.Body.Frame_body.Position.X - 4500;

                                    if (gamevar < 0)
                                        gamevar = 0;

                                    // The distance is truncated to a whole number so the HUD shows
                                    // no fraction.
                                    gamevar = (int)(gamevar);
                                    break;

                                case RaceType.Hill_Climb:
                                    //Count down the timer chap
                                    LevelHandler.TimeRemaing -= seconds;

                                    // Height is measured upward from Y 650, so Y 400 gives 250.
                                    // Only the best height so far is kept.
                                    float height = (int)(Player1.Body.Frame_body.Position.Y - 650) * -1;

                                    if (height < 0)
                                        height = 0;

                                    if (height > gamevar)
                                        gamevar = height;

                                    if (LevelHandler.TimeRemaing <= 0)
                                    {
                                        LevelHandler.TimeRemaing = 0;

                                        Trigger.CompleateLevel(-1);
                                    }
                                    break;

                                case RaceType.Ball:
                                    // Distance is measured from X -1850, so X -1000 gives 850.
                                    // Only the best distance so far is kept.
                                    float distance = (int)Player1.Body.Frame_body.Position.X + 1850;

                                    if (distance < 0)
                                        distance = 0;

                                    if (distance > gamevar)
                                        gamevar = distance;

                                    break;
                            }
                        }

                        GhostHandler.Update(seconds);
                        CreditTokenHandler.Update(seconds);
                        RenleNex_2_The_Rise_Of_The.ParticalEffects.Update(seconds);

                        if (CurrentPallet == 2)
                            Swamp.Update(seconds, camera.pos);

                        for (int i = 0; i < Water.Count; i++)
                            Water[i].Update(seconds);

                        if (!Player1.Body.Frame_body.IsStatic && Player1.Body.Rider.OnBike)
                            LevelHandler.CurrentSpeedRun += time.ElapsedGameTime;

                        //The angle we want the camera to rotate to, depends on the gravity fields the player is in
                        float cameraRotation = 0f;
                        if (!InGameMenu && !_Thread_Phyiscs_Prossesing)
                        {
                            for (int i = 0; i < gravityfieldpointer; i++)
                            {
                                GravityFieldClass field = GameGravityFields[i];
                                if (field == null || !field.on)
                                    continue;

                                // TimeOfFlip counts down in milliseconds. The field toggles once
                                // when it reaches zero.
                                if (field.TimeOfFlip > 0)
                                {
                                    field.TimeOfFlip -= (float)time.ElapsedGameTime.TotalMilliseconds;
                                    if (field.TimeOfFlip <= 0)
                                        field.on = !field.on;
                                }

                                if (field.RectField)
                                {
                                    RenleNex_2_The_Rise_Of_The.ParticalEffects.TriggerGravityEffect(field);

                                    foreach (FarseerGames.FarseerPhysics.Collisions.Geom geom in physicsSimulator.GeomList)
                                    {
                                        if (geom.Body.IsStatic || !geom.Body.Enabled || geom.Body.IgnoreGravity)
                                            continue;

                                        // Bodies tagged "f" take the whole field force at their
                                        // centre when their position is inside the rect.
                                        if (geom.Body.Tag == "f" && field.rect.Contains(new Point((int)geom.Body.Position.X, (int)geom.Body.Position.Y)))
                                        {
                                            geom.Body.ApplyForce(field.gravity * geom.Body.Mass);
                                        }
                                        else
                                        {
                                            //Spread the force over every vertex that is inside the field
                                            foreach (Vector2 vert in geom.WorldVertices)
                                            {
                                                Point p = new Point((int)vert.X, (int)vert.Y);
                                                if (field.rect.Contains(p))
                                                    geom.Body.ApplyForceAtWorldPoint(field.gravity * geom.Body.Mass / (geom.WorldVertices.Count + 1), new Vector2(p.X, p.Y));
                                            }
                                        }
                                    }

                                    if (field.RotateCam && field.rect.Contains(new Point((int)Player1.Body.Frame_body.Position.X, (int)Player1.Body.Frame_body.Position.Y)))
                                        cameraRotation += (float)Math.Atan2(field.gravity.Y + 9.81f, field.gravity.X) - MathHelper.PiOver2;
                                }
                                else//A Circular Gravity Field
                                {
                                    Vector2 offset = Vector2.Zero;
                                    foreach (FarseerGames.FarseerPhysics.Collisions.Geom geom in physicsSimulator.GeomList)
                                    {
                                        if (geom.Body.IsStatic || !geom.Body.Enabled || geom.Body.IgnoreGravity)
                                            continue;

                                        foreach (Vector2 vert in geom.WorldVertices)
                                        {
                                            Point p = new Point((int)vert.X, (int)vert.Y);
                                            offset.X = field.CirPos.X - p.X;
                                            offset.Y = field.CirPos.Y - p.Y;
                                            // A vertex is inside a circular field when it is
                                            // within half the rect width of the centre. The width
                                            // is halved in integer maths, so a width of 301 gives
                                            // a radius of 150.
                                            if (Math.Abs(offset.Length()) <= field.rect.Width / 2)
                                            {
                                                //Pull towards the centre and cancel out the normal gravity
                                                float angle = (float)Math.Atan2(-offset.X, offset.Y) - MathHelper.PiOver2;
                                                Vector2 pull = Vector2.Transform(new Vector2(-field.Strength, 0), Matrix.CreateRotationZ(angle));
                                                // Normal gravity is cancelled on the same per-vertex
                                                // share, so inside the circle only the pull toward
                                                // the centre acts.
                                                geom.Body.ApplyForceAtWorldPoint(-NormalGravity * geom.Body.Mass / (geom.WorldVertices.Count + 1), new Vector2(p.X, p.Y));
                                                geom.Body.ApplyForceAtWorldPoint(pull * geom.Body.Mass / (geom.WorldVertices.Count + 1), new Vector2(p.X, p.Y));
                                            }
                                        }
                                    }

                                    if (field.RotateCam)
                                    {
                                        Point playerPoint = new Point((int)Player1.Body.Frame_body.Position.X, (int)Player1.Body.Frame_body.Position.Y);
                                        offset.X = field.CirPos.X - playerPoint.X;
                                        offset.Y = field.CirPos.Y - playerPoint.Y;
                                        if (Math.Abs(offset.Length()) <= field.rect.Width / 2)
                                        {
                                            Vector2 toCentre = field.CirPos - Player1.Body.Frame_body.Position;
                                            // A circular field replaces the rotation from earlier
                                            // fields instead of adding to it.
                                            cameraRotation = (float)Math.Atan2(toCentre.Y, toCentre.X);
                                            cameraRotation += (float)Math.Atan2(field.gravity.Y + 9.81f, field.gravity.X) - MathHelper.PiOver2;
                                        }
                                    }
                                }
                            }
                        }
                        // The camera eases a tenth of the way toward the target angle each frame.
                        // With no field it returns to 0.
                        camera.RotateTo(0.1f, cameraRotation);

                        for (int i = 0; i < TeleporterPointer; i++)
                        {
                            // A teleporter fires on every frame the bike's centre is inside its
                            // rect.
                            if (GameTeleporters[i] != null && GameTeleporters[i].Rect.Contains(new Point((int)Player1.Body.Frame_body.Position.X, (int)Player1.Body.Frame_body.Position.Y)))
                                GameTeleporters[i].Teleport();
                        }

                        //Pause the game
                        if ((kb.IsKeyDown(Keys.Escape) & lastkb.IsKeyUp(Keys.Escape) | BackButton.IsPressed) && Player1.Body.Rider.OnBike)
                        {
                            InGameMenu = true;
                            Menu.SpinePauseMenu.SetAnimation("down", false);
                            AdHandler.TransitionToMenu();
                            InGameMenuOpt = 0;
                        }

                        // Confirm is read together with the action that asked for it, so one
                        // message box can serve both exit and restart.
                        if (MessageBoxHander.Confirm && exitgame)
                        {
                            GameMode = false;
                            exitgame = false;
                            InGameMenu = false;
                            kb = Keyboard.GetState();
                            Pad1 = MessageBoxHander.pad;
                            lastkb = kb;
                            LastPad1 = Pad1;
                            AdHandler.TransitionToMainMenu();
                            if (LevelEditorMode)
                            {
                                physicsSimulator.Enabled = false;
                                CheckPoint.LoadStartPoint();
                            }
                            BelreRo.ClearFade();
                        }

                        if (MessageBoxHander.Confirm && restart)
                        {
                            CheckPoint.LoadStartPoint();
                            restart = false;
                            Pad1 = MessageBoxHander.pad;
                            LastPad1 = Pad1;
                        }

                        if (MessageBoxHander.Cancel)
                        {
                            exitgame = false;
                            restart = false;
                        }

                        if (!Multiplayer.ShowIntro && !ShowingScoreTutorial)
                            Player1.HandleInputs(seconds);

                        if (!Player1.Body.Rider.OnBike)
                            camera.Update(Player1.Body.Rider._Torso_Body.Position + Vector2.Transform(new Vector2(0, viewoffset), Matrix.CreateRotationZ(camera.Rotation)), seconds);
                        else
                        {
                            if (ActiveCam)
                            {
                                float distancemoved;
                                Vector2 movevector;
                                if (Player1.Body.Rider.OnBike)
                                {

                                    distancemoved = Player1.Body.Frame_body.LinearVelocity.LengthSquared();
                                    movevector = Player1.Body.Frame_body.LinearVelocity;
                                }
                                else
                                {
                                    distancemoved = Player1.Body.Rider._Torso_Body.LinearVelocity.LengthSquared();
                                    movevector = Player1.Body.Rider._Torso_Body.LinearVelocity;
                                }
                                // The squared speed is compared with 225 to avoid a square root.
                                // Faster than 15 zooms out, slower zooms in.
                                if (distancemoved > 15 * 15)
                                    Zoom -= 0.001f;
                                else
                                    Zoom += 0.001f;

                                // Zoom stays between 0.8 and 1. At 0.001 a frame, a full sweep
                                // takes 200 frames, about 3.3 s at 60 fps.
                                if (Zoom < 0.8f)
                                    Zoom = 0.8f;

                                if (Zoom > 1f)
                                    Zoom = 1f;


                                ActiveCamSmothStep.Enqueue(movevector);

                                // The look-ahead is the average of the last 40 velocities.
                                // Horizontal velocity counts four times, so the camera leads
                                // further sideways.
                                if (ActiveCamSmothStep.Count > 40)
                                    ActiveCamSmothStep.Dequeue();

                                Vector2 newpos = Vector2.Zero;
                                foreach (Vector2 v in ActiveCamSmothStep)
                                {
                                    newpos.X += v.X * 4.0f;
                                    newpos.Y += v.Y;
                                }
                                // The queue was just added to, so the count is never zero here.
                                newpos /= ActiveCamSmothStep.Count;

                                // The lead is capped at 650 sideways and 280 vertically.
                                newpos.X = MathHelper.Clamp(newpos.X, -650, 650);
                                newpos.Y = MathHelper.Clamp(newpos.Y, -1.0f * (720 - 440), 1.0f * (720 - 440));
                                // This moves the camera down as it zooms out. At 0.8 zoom it is
                                // 144.
                                float valu = 720 - 720 * Zoom;
                                camera.Update(Player1.Body.Frame_body.Position + newpos + new Vector2(0, valu) + Vector2.Transform(new Vector2(0, viewoffset), Matrix.CreateRotationZ(camera.Rotation)), seconds);
                            }
                            else
                            {
                                camera.Update(Player1.Body.Frame_body.Position + Vector2.Transform(new Vector2(0, viewoffset), Matrix.CreateRotationZ(camera.Rotation)), seconds);
                            }
                        }

                        gameMouse.update(ref camera);

                        //Calibrate the bike, Makes sure it hasnt run outside the Vehicle Simulator
                        this.Player1.update(seconds);

                        // Only moving or rotating dynamic objects get their own update. Everything
                        // else is left to the simulator.
                        for (int i = 0; i < ObjectPointer; i++)
                        {
                            if (GameObjects[i] != null && (!GameObjects[i].body.IsStatic && GameObjects[i].body.Enabled))
                            {
                                if (GameObjects[i]._Is_Moving_Platform || GameObjects[i].RotatingSpeed != 0)
                                    GameObjects[i].Update(ref time);
                            }
                        }

                        // The flag is cleared before the regions update, so it only stays true if
                        // a region sets it again this frame.
                        RegionClass.InMorphRegion = false;

                        for (int i = 0; i < RegionPointer; i++)
                        {
                            if (GameRegions[i] != null)
                                GameRegions[i].Update(ref seconds);
                        }

                    }
                }

            }
            else
                Menu.UpdateInGameMenu(seconds, false);

        }


        protected override void OnDeactivated(Object sender, EventArgs args)
        {

            if (GameMode && !InGameMenu && !CompletedLevel)
            {
                // Losing focus during play pauses the game, unless a tutorial card is up while the
                // bike is still parked.
                if (this.CurrentTutoial == TutorialShowing.None || Gloable.parent.Player1.Body.Frame_body == null || !Gloable.parent.Player1.Body.Frame_body.IsStatic)
                {
                    if (!LevelEditorMode)
                    {
                        InGameMenu = true;
                        AdHandler.TransitionToMenu();
                        Menu.SpinePauseMenu.SetAnimation("down", false);
                    }
                    base.OnDeactivated(sender, args);
                    return;
                }
            }


            base.OnDeactivated(sender, args);


        }

        /// <summary>
        /// This is called when the game should draw itself.
        /// </summary>
        /// <param name="gameTime">Provides a snapshot of timing values.</param>
        protected override void Draw(GameTime gameTime)
        {
            IsDrawing = true;

            //If we requested this texture set we should load it now
            if (Loading_Sprite_Sheet)
            {
                if (LoadingContent)
                    SpriteSheet.SpriteSheetHelper.Load(SpriteSheetPath, false);
                else
                    SpriteSheet.SpriteSheetHelper.Load(SpriteSheetPath, !_Thread_Phyiscs_Prossesing);
                Loading_Sprite_Sheet = false;
            }


            //If we are loading a level then we might as well show it
            if (Game1.IsLoadingLevel || _Thread_Phyiscs_Prossesing)//The main reason we do this is to stop us getting any dely or anything where it should hang as ` no reason to do any drawing
            {
                this.GraphicsDevice.Clear(Color.Black);//Clear the player from the the last game
                ScalingMatrix = Matrix.CreateScale(new Vector3(ScreenScale, yScreenScale, 1));
                guiBatch.Begin(SpriteSortMode.Deferred, null, null, null, null, null, ScalingMatrix);
                // The percentage is truncated to a whole number.
                int t = ((int)this.LevelSavingLoading.PercentCompleate);
                string text = "Tip: Earning higher medals gains you exp faster";
                guiBatch.DrawString(FontPack.GameFont, text, new Vector2(640, 200), Color.White, 0, FontPack.GameFont.MeasureString(text) * 0.5f, 1, SpriteEffects.None, 0f);
                text = "Loading " + t.ToString();
                guiBatch.DrawString(FontPack.GameFontLarge, text, new Vector2(640, 450), Color.White, 0, FontPack.GameFontLarge.MeasureString(text) * 0.5f, 1, SpriteEffects.None, 0f);
                guiBatch.End();
                base.Draw(gameTime);
                return;
            }

            //Are we loading the game?
            //Do the splash creen thing
            if (LoadingContent)
            {
                ScalingMatrix = Matrix.CreateScale(new Vector3(ScreenScale, yScreenScale, 1));
                EditorScale = Matrix.CreateScale(new Vector3(ScreenScale, yScreenScale, 1));
                guiBatch.Begin(SpriteSortMode.Deferred, BlendState.AlphaBlend, null, null, null, null, ScalingMatrix);
                if (SplashScreen != null)
                    guiBatch.Draw(SplashScreen, Vector2.Zero, Color.White);
                string loadings = "Loading: " + LoadingPer.ToString();


                guiBatch.DrawString(FontPack.GameFontLarge, loadings, new Vector2(640 + 2, 100 + 2), Color.Black, 0, FontPack.GameFontLarge.MeasureString(loadings) * 0.5f, 1, SpriteEffects.None, 0f);
                guiBatch.DrawString(FontPack.GameFontLarge, loadings, new Vector2(640, 100), Color.White, 0, FontPack.GameFontLarge.MeasureString(loadings) * 0.5f, 1, SpriteEffects.None, 0f);
                guiBatch.End();

                
                // IsDrawing is cleared before returning here, but the loading branch above returns
                // without clearing it.
                IsDrawing = false;
              
                base.Draw(gameTime);
                return;
            }

            //We should still be able to play the menu during the physics simulation

            if (!_Thread_Phyiscs_Prossesing)
            {
                //Translate it into the middle of the camera view
                ScalingMatrix = Matrix.CreateTranslation(new Vector3(-ViewPort.Width / 2, -ViewPort.Height / 2, 0));
                // Rotation 0 leaves the editor matrix the same. The translate-out and
                // translate-back pair only matters if a rotation is put there.
                EditorScale = Matrix.CreateTranslation(new Vector3(-ViewPort.Width / 2, -ViewPort.Height / 2, 0));
                EditorScale *= Matrix.CreateRotationZ(0);
                //Translate it back again
                ScalingMatrix *= Matrix.CreateTranslation(new Vector3(ViewPort.Width / 2, ViewPort.Height / 2, 0));
                EditorScale *= Matrix.CreateTranslation(new Vector3(ViewPort.Width / 2, ViewPort.Height / 2, 0));
                //Zoom in the level edotor
                EditorScale *= Matrix.CreateScale(new Vector3(LevelEditorZoom, LevelEditorZoom, 1));

                //Put in the correct aspect ratio to draw in
                ScalingMatrix *= Matrix.CreateScale(new Vector3(GraphicsDevice.Viewport.Width /
                    1280.0f, GraphicsDevice.Viewport.Height / 720.0f, 1));


                gameBatch.Begin(SpriteSortMode.Deferred, null, null, null, null, null, GameScaleMatrix);

                guiBatch.Begin(SpriteSortMode.Deferred, BlendState.AlphaBlend, null, null, null, null, ScalingMatrix);

                if (GameMode)
                {
                    GameDraw(ref gameTime);

                    guiBatch.Begin(SpriteSortMode.Deferred, BlendState.AlphaBlend, null, null, null, null, ScalingMatrix);




                    if (ShowingMorphTutorial)
                        Menu.DrawMorphTutorial(ref guiBatch);


                    if (ShowingScoreTutorial)
                        Menu.DrawScoretutorial(ref guiBatch);

                    if (Multiplayer.ShowIntro)
                        Multiplayer.DrawIntro(ref guiBatch);


                    if (InGameMenu || !this.Player1.Body.Rider.OnBike)
                        Menu.DrawInGameMenu(ref guiBatch, !this.Player1.Body.Rider.OnBike);
                    else
                        if (CompletedLevel)
                    {
                        if (Multiplayer.Active)
                            Multiplayer.DrawCompleateLevel(ref guiBatch);
                        else
                            Menu.DrawCompleateLevel(ref guiBatch);
                    }





                    if (!InGameMenu && !CompletedLevel && this.Player1.Body.Rider.OnBike && !ShowingMorphTutorial && !ShowingScoreTutorial
                        && !Multiplayer.ShowIntro)
                    {
                        if (CurrentTutoial != TutorialShowing.None)
                        {
                            TutoiralFader += (float)GloableTimeSpan.ElapsedGameTime.TotalSeconds;

                            // The fader runs from -1 to 1 and wraps. Squaring it gives a pulse
                            // that dims to 0 and brightens back to 1 every 2 s.
                            if (TutoiralFader > 1)
                                TutoiralFader -= 2;

                            //Draw a full 1280x720 black square
                            guiBatch.Draw(dottexture, new Rectangle(0, 0, 1280, 720), Color.Black);


                            guiBatch.DrawString(FontPack.GameFont, "Tap The Screen To Continue", new Vector2(410, 580), Color.White * (TutoiralFader * TutoiralFader));

                            string helpString = "";
                            switch (CurrentTutoial)
                            {
                                case TutorialShowing.Rotator:
                                    helpString = "Rotator";
                                    guiBatch.DrawString(FontPack.GameFontLarge, helpString, new Vector2(640, 60), Color.White, 0, FontPack.GameFontLarge.MeasureString(helpString) * 0.5f, 1, SpriteEffects.None, 0f);
                                    guiBatch.DrawString(FontPack.GameFont, "Survive as long as possible as the platform\nrotates faster and faster.", new Vector2(320, 180), Color.White);
                                    guiBatch.DrawString(FontPack.GameFont, "Tip: The gravity modification will help you\nsurvive longer.", new Vector2(320, 380), Color.White);
                                    break;

                                case TutorialShowing.LongJump:
                                    helpString = "Long Jump";
                                    guiBatch.DrawString(FontPack.GameFontLarge, helpString, new Vector2(640, 60), Color.White, 0, FontPack.GameFontLarge.MeasureString(helpString) * 0.5f, 1, SpriteEffects.None, 0f);
                                    guiBatch.DrawString(FontPack.GameFont, "Launch yourself off the end of the ramp\nand get as far as you can.", new Vector2(320, 180), Color.White);
                                    guiBatch.DrawString(FontPack.GameFont, "Tip: Vehicles with higher top speed will\nbe better at this event. ", new Vector2(320, 380), Color.White);
                                    break;

                                case TutorialShowing.HillClimb:
                                    helpString = "Hill Climb";
                                    guiBatch.DrawString(FontPack.GameFontLarge, helpString, new Vector2(640, 60), Color.White, 0, FontPack.GameFontLarge.MeasureString(helpString) * 0.5f, 1, SpriteEffects.None, 0f);
                                    guiBatch.DrawString(FontPack.GameFont, "You have 30 seconds to get as high up\nthe mountain as you can.", new Vector2(320, 180), Color.White);
                                    guiBatch.DrawString(FontPack.GameFont, "Tip: You are going to need a vehicle with\ngood acceleration for this event.", new Vector2(320, 380), Color.White);
                                    break;
                                //Its the same image for both
                                case TutorialShowing.BallDist:
                                case TutorialShowing.BallSpd:
                                    if (CurrentTutoial == TutorialShowing.BallSpd)
                                    {
                                        helpString = "Speed Ball Challenge";
                                        guiBatch.DrawString(FontPack.GameFontLarge, helpString, new Vector2(640, 60), Color.White, 0, FontPack.GameFontLarge.MeasureString(helpString) * 0.5f, 1, SpriteEffects.None, 0f);
                                        guiBatch.DrawString(FontPack.GameFont, "You need to get to the end of the level in\nthe shortest time without touching the\nground.", new Vector2(320, 180), Color.White);
                                        guiBatch.DrawString(FontPack.GameFont, "Tip: This is a very hard challenge.\nChoose a vehicle that has a good reverse\ngear.", new Vector2(320, 380), Color.White);
                                    }
                                    else
                                    {
                                        helpString = "Distance Ball Challenge";
                                        guiBatch.DrawString(FontPack.GameFontLarge, helpString, new Vector2(640, 60), Color.White, 0, FontPack.GameFontLarge.MeasureString(helpString) * 0.5f, 1, SpriteEffects.None, 0f);
                                        guiBatch.DrawString(FontPack.GameFont, "You need to get as far as you can without\ntouching the ground.", new Vector2(320, 180), Color.White);
                                        guiBatch.DrawString(FontPack.GameFont, "Tip: This is a very hard challenge.\nChoose a vehicle that has a good reverse\ngear.", new Vector2(320, 380), Color.White);
                                    }
                                    break;
                            }

                        }
                        else
                        {
                            // The touch HUD is only drawn for players who control with the touch
                            // screen.
                            if (Player1.Stats.ControleByTouchScreen)
                                HUD.Draw(ref guiBatch, (float)gameTime.ElapsedGameTime.TotalSeconds);

                            if (Gloable.parent.Player1.Stats.ShowKeyboardTutoirals)
                            {
                                if (!Player1.Stats.ShowenKeyboardTutorial)
                                    HUD.DrawKeys(ref guiBatch, (float)gameTime.ElapsedGameTime.TotalSeconds);
                                if (!Player1.Stats.ShowenKeyboardBoostTutorial && Player1.BoostPower > 0)
                                    HUD.DrawBoostTutoiral(ref guiBatch);
                            }

                            switch (Mode)
                            {
                                case RaceType.SpeedRun:
                                    guiBatch.DrawString(FontPack.GameFont, BelreRo.Timespan_To_String(ref LevelHandler.CurrentSpeedRun), new Vector2(1000 + 2, 10 + 2), Color.Black);
                                    guiBatch.DrawString(FontPack.GameFont, BelreRo.Timespan_To_String(ref LevelHandler.CurrentSpeedRun), new Vector2(1000, 10), Color.White);


                                    break;

                                case RaceType.Rotator:
                                    guiBatch.DrawString(FontPack.GameFont, BelreRo.Timespan_To_String(ref LevelHandler.CurrentSpeedRun), new Vector2(1000 + 2, 10 + 2), Color.Black);
                                    guiBatch.DrawString(FontPack.GameFont, BelreRo.Timespan_To_String(ref LevelHandler.CurrentSpeedRun), new Vector2(1000, 10), Color.White);

                                    break;

                                case RaceType.LongJump:
                                    guiBatch.DrawString(FontPack.GameFont, "Distance: " + gamevar.ToString(), new Vector2(1000 + 2, 10 + 2), Color.Black);
                                    guiBatch.DrawString(FontPack.GameFont, "Distance: " + gamevar.ToString(), new Vector2(1000, 10), Color.White);

                                    break;

                                case RaceType.Hill_Climb:
                                    guiBatch.DrawString(FontPack.GameFont, "Time: " + Math.Round(LevelHandler.TimeRemaing, 3).ToString(), new Vector2(900, 10), Color.White);
                                    guiBatch.DrawString(FontPack.GameFont, "Height: " + gamevar.ToString(), new Vector2(900, 60), Color.White);

                                    break;

                                case RaceType.ScoreRush:
                                    guiBatch.DrawString(FontPack.GameFont, "Time: " + Math.Round(LevelHandler.TimeRemaing, 3).ToString(), new Vector2(900 + 2, 10 + 2), Color.Black);
                                    guiBatch.DrawString(FontPack.GameFont, "Score: " + LevelHandler.CurrentScore.ToString(), new Vector2(900 + 2, 110 + 2), Color.Black);
                                    guiBatch.DrawString(FontPack.GameFont, "Time: " + Math.Round(LevelHandler.TimeRemaing, 3).ToString(), new Vector2(900, 10), Color.White);
                                    guiBatch.DrawString(FontPack.GameFont, "Score: " + LevelHandler.CurrentScore.ToString(), new Vector2(900, 110), Color.White);

                                    break;

                                case RaceType.Ball:
                                    guiBatch.DrawString(FontPack.GameFont, "Distance: " + gamevar.ToString(), new Vector2(1000 + 2, 10 + 2), Color.Black);
                                    guiBatch.DrawString(FontPack.GameFont, "Distance: " + gamevar.ToString(), new Vector2(1000, 10), Color.White);
                                    break;
                            }

                            if (!Multiplayer.Active)
                            {
                                // Speed run and hill climb use a second HUD line for time, so the
                                // credits move left to x 900.
                                if (Mode == RaceType.SpeedRun || Mode == RaceType.Hill_Climb)
                                {
                                    guiBatch.Draw(Menu.CreditIcon, new Vector2(900, 72), Color.White);
                                    guiBatch.DrawString(FontPack.GameFont, this.Player1.CreditsThisRun.ToString(), new Vector2(942, 62), Color.Black);
                                    guiBatch.DrawString(FontPack.GameFont, Player1.CreditsThisRun.ToString(), new Vector2(940, 60), Color.White);
                                }
                                else
                                {
                                    guiBatch.Draw(Menu.CreditIcon, new Vector2(1000, 72), Color.White);
                                    guiBatch.DrawString(FontPack.GameFont, this.Player1.CreditsThisRun.ToString(), new Vector2(1042, 62), Color.Black);
                                    guiBatch.DrawString(FontPack.GameFont, Player1.CreditsThisRun.ToString(), new Vector2(1040, 60), Color.White);
                                }

                            }

                            if (this.Player1.Have_Shield)
                            {
                                //Draw shield
                                guiBatch.Draw(ShopHandler.ShopItems[2, 0].Sprite, new Vector2(900, 0), null, Color.White, 0, Vector2.Zero, 0.4f, SpriteEffects.None, 0f);


                            }
                            if (Player1.Stats.NOS <= 0)
                            {
                                fade += (float)gameTime.ElapsedGameTime.TotalSeconds * 2;


                                // This is the same pulse as the tutorial text at twice the speed,
                                // once a second, and it is shown only with no NOS left.
                                if (fade > 1)
                                    fade -= 2;

                                // Draw no NOS
                                guiBatch.Draw(ShopHandler.ShopItems[2, 1].Sprite, new Vector2(850f, 0), null, Color.White * (fade * fade), 0, Vector2.Zero, 0.35f, SpriteEffects.None, 0f);
                            }
                        }
                    }
                    guiBatch.Draw(pauseTexture, new Vector2(ViewPort.Width - 80, 0), Color.White);
                }
                else
                {
                    Menu.Draw(ref guiBatch);
                    gameBatch.End();


                }

            }
            guiBatch.End();
            if (DebugMode)
            {
                guiBatch.Begin(SpriteSortMode.Deferred, null, null, null, null, null, null);
                float lolwut = BelreRo.CalFps((float)gameTime.ElapsedGameTime.TotalSeconds);
                if (lolwut != -1)
                {
                    fps = lolwut;
                }

                if (GameMode)
                {
                    if (!_Thread_Physics_LoadMapRequest)
                    {
                        DebugTimer += (float)gameTime.ElapsedGameTime.TotalSeconds;
                        DebugFrams++;

                        if (fps > maxfps)
                            maxfps = fps;
                        if (fps < minfps)
                            minfps = fps;
                    }

                }

                string text = BelreRo.CalFps(ref gameTime) + ">>  Min: " + minfps.ToString() + ">>  Max " + maxfps.ToString();
                guiBatch.DrawString(FontPack.DebugFontLarge, text, new Vector2(0, 0), Color.White);
                float Averagefps = DebugFrams / DebugTimer;
                guiBatch.DrawString(FontPack.DebugFontLarge, Averagefps.ToString(), new Vector2(0, 0 + 50), Color.White);


                guiBatch.End();
            }
            IsDrawing = false;
            base.Draw(gameTime);
        }

        protected override void OnActivated(Object sender, EventArgs args)
        {
            try
            {
                if (ShopHandler.CurrentTask == ShopHandler.TastType.Rate)
                {
                    // Time is taken in whole seconds of the clock, so it does not wrap at the hour.
                    // The gap since the task started has to exceed 400 s.
                    long timer = DateTime.Now.Ticks / TimeSpan.TicksPerSecond;
                    ShopHandler.CurrentTask = ShopHandler.TastType.None;

                    long diff = Math.Abs(timer - ShopHandler.TaskTimer);

                    // The reward is paid once, because Rated is set straight after. Any exception
                    // also sets Rated, so no reward can follow it.
                    if (diff > 400 && !Gloable.parent.Player1.Stats.Rated)
                    {
                        Gloable.parent.Player1.Stats.Credits += 15000;
                        SoundSystem.EffectsSystemClass.CashEffect.Play();
                        Gloable.parent.Player1.Stats.Rated = true;
                        Menu.SaveSoon = true;

                    }
                }
            }
            catch { Gloable.parent.Player1.Stats.Rated=true; }

            base.OnActivated(sender, args);
        }

        //Some variables that are used just for the debug drawing
        public static string debugdata = "";
        public static Queue<float> debugData = new Queue<float>();
        public static Queue<float> debugDatams = new Queue<float>();

        public void GameDraw(ref GameTime time)
        {


            float seconds = (float)time.ElapsedGameTime.TotalSeconds;//Do this so we dont have to recalculate it many many times


            //The only reason object memory is too big is because there are too many platform sides,
            //We dont have to worry too much if could be for optimizing performce for the bike
            //When the bike is in memory they should be rarely allocated

            if (_Thread_Phyiscs_Prossesing)
                return;
            //This if for all platforms in the game 
            //We use the out for background textures
            platformDrawOrder.Clear();
            platformBackgroundDrawOrder.Clear();
            platformDetailsDrawOrder.Clear();
            MovalbePlatformDrawOrder.Clear();

            //Draw our background image

            guiBatch.Draw(TexturePack.Background, new Rectangle(0, 0, 1280, 720), new Rectangle(0, 0,
                640, 360), Color.White) ;

            guiBatch.Draw(TexturePack.Background, new Rectangle(bgdrawpos, 0, 1280, 720), new Rectangle(0, 360,
                640, 360), Color.White);


            guiBatch.Draw(TexturePack.Background, new Rectangle(bgdrawpos + 1280, 0, 1280, 720), new Rectangle(0, 360,
                640, 360), Color.White);
            if (physicsSimulator.Enabled && !InGameMenu)
            {
                // The lower layer scrolls at a tenth of camera movement and is wrapped into -1280
                // to 0, which keeps the two copies covering the screen.
                bgdrawpos -= Convert.ToInt32(this.camera.DistanceMoved.X * 0.1f);
                if (bgdrawpos < -1280)
                    bgdrawpos += 1280;
                if (bgdrawpos > 0)
                    bgdrawpos -= 1280;
            }

            //We have our selection platoforms first then the background ones
            guiBatch.End();
            for (int i = 0; i < ObjectPointer; i++)
            {
                if (GameObjects[i] != null)
                {
                    // Background platforms are always drawn. Foreground platforms are only queued
                    // when their bounds meet the camera's render area.
                    if (!GameObjects[i].IsForground)
                        platformBackgroundDrawOrder.Add(i);
                    else
                        if (GameObjects[i].Col.AABB.ToRectangle().Intersects(camera.SmallRenderArea))
                    {
                        platformDetailsDrawOrder.Add(i);
                        platformDrawOrder.Add(i);
                    }
                }
            }


            if (CurrentPallet == 2)
                Swamp.PreDraw(ref gameBatch, camera.pos);

            if (Gloable.parent.Player1.Stats.VideoMode > 0)
                LayerHander.GameDrawBg(ref gameBatch, ref camera.pos);

            TextureList.FinishFlag.Draw(seconds, gameBatch, new Vector2(FinishLocation.X - 20 - camera.pos.X, FinishLocation.Y - camera.pos.Y), Color.White);
            gameBatch.End();

            //We use a second effect class for the water
            //Always test for updates/conflicts with any new graphic technology I implmenet


            CameraClass.effect.TextureEnabled = false;

            //Draw all of the waters in an array so we can save then
            for (int i = 0; i < Water.Count; i++)
                foreach (EffectPass pass in CameraClass.effect.CurrentTechnique.Passes)
                {
                    pass.Apply();
                    if (Water[i] != null)
                        Water[i].PreRenderWaves();

                }
            CameraClass.effect.TextureEnabled = true;

            for (int i = 0; i < platformBackgroundDrawOrder.Count; i++)
            {
                // The platform texture is picked from the global pallet by the object's texture
                // id, so ids have to stay below NumberOfPlatformTextures.
                CameraClass.effect.Texture = Game1.PlatformTextures[GameObjects[platformBackgroundDrawOrder[i]].textureid];
                GraphicsDevice.SamplerStates[0] = CameraClass.samper;//For some reason if we draw first the screen goes black
                //This may or may not only happen in a debug mode]

                //We further more find that every time we draw a platform it is at least and always one
                //cycle behind, This is a perfect time to draw the rider, So we do that per level render
                foreach (EffectPass pass in CameraClass.effect.CurrentTechnique.Passes)
                {
                    pass.Apply();
                    //Of there are no items in the lists then the draw functions will ignore naturally accruing exceptions
                    if (GameObjects[platformBackgroundDrawOrder[i]] != null)
                        GameObjects[platformBackgroundDrawOrder[i]].Render(GraphicsDevice);
                }

            }

            gameBatch.Begin(SpriteSortMode.Deferred, null, null, null, null,
                                null, GameScaleMatrix);
            // Textured platforms render through effect passes, so the sprite batch is closed
            // around them and reopened afterwards only when there was something to render.
            if (platformBackgroundDrawOrder.Count > 0)
                gameBatch.End();

            for (int i = 0; i < platformBackgroundDrawOrder.Count; i++)
            {
                CameraClass.effect.Texture = Game1.PlatformTextures[GameObjects[platformBackgroundDrawOrder[i]].textureid];
                GraphicsDevice.SamplerStates[0] = CameraClass.samper;//For some reason if we draw first the screen goes black
                //This may or may not only happen in a debug mode]

                //We further more find that every time we draw a platform it is at least and always one
                //cycle behind, This is a perfect time to draw the rider, So we do that per level render
                foreach (EffectPass pass in CameraClass.effect.CurrentTechnique.Passes)
                {
                    pass.Apply();
                    //Of there are no items in the lists then the draw functions will ignore naturally accruing exceptions
                    if (GameObjects[platformBackgroundDrawOrder[i]] != null)
                        GameObjects[platformBackgroundDrawOrder[i]].Render(GraphicsDevice);
                }

            }

            if (platformBackgroundDrawOrder.Count > 0)
                gameBatch.Begin(SpriteSortMode.Deferred, null, null, null, null,
                                null, GameScaleMatrix);

            //Draw every platforms top border
            if (SpriteSheet.SpriteSheetHelper.Data.Boarders.Count > 3)
                for (int i = 0; i < platformBackgroundDrawOrder.Count; i++)
                {
                    if (GameObjects[platformBackgroundDrawOrder[i]] != null)
                        GameObjects[platformBackgroundDrawOrder[i]].DrawTopLayer(ref gameBatch, ref camera);
                }

            for (int i = 0; i < RegionPointer; i++)
            {
                if (GameRegions[i] != null && GameRegions[i].IsCheckpoint)
                {
                    // Checkpoint sprites stand on the bottom edge of their region.
                    GameRegions[i].sprite.Draw(seconds, gameBatch, new Vector2(GameRegions[i].Rect.X, GameRegions[i].Rect.Y
                        + GameRegions[i].Rect.Height - GameRegions[i].sprite.sprite.Height) - camera.pos, Color.White);

                }
            }


            //Draw some coins
            System.Diagnostics.Stopwatch sw = new Stopwatch();
            sw.Start();

            CreditTokenHandler.Draw(ref gameBatch, camera.pos);

            sw.Stop();
            debugangle = (float)sw.ElapsedTicks;

            // These counters are rebuilt each frame. Rect fields stop counting at
            // MaxGravityFieldEmitters, and circular fields stop the scan once they reach it.
            gravityfieldemitterpointer = 0;
            circulorGravityFieldEmitterPointer = 0;
            for (int i = 0; i < gravityfieldpointer; i++)
            {
                if (GameGravityFields[i] != null && GameGravityFields[i].on && GameGravityFields[i].Visible)
                {
                    if (GameGravityFields[i].RectField)
                    {
                        Rectangle r = new Rectangle(GameGravityFields[i].rect.X - (int)camera.pos.X, GameGravityFields[i].rect.Y - (int)camera.pos.Y,
                                    GameGravityFields[i].rect.Width, GameGravityFields[i].rect.Height);
                        if (ViewPort.Intersects(r))
                        {
                            if (gravityfieldemitterpointer < MaxGravityFieldEmitters)
                                gravityfieldemitterpointer++;
                        }

                    }
                    else//A Cir,Cular Gravity Field
                    {
                        Rectangle r = new Rectangle((int)((GameGravityFields[i].CirPos.X - camera.pos.X) - GameGravityFields[i].rect.Width / 2),
                      (int)((GameGravityFields[i].CirPos.Y - camera.pos.Y) - GameGravityFields[i].rect.Width / 2),
                      GameGravityFields[i].rect.Width, GameGravityFields[i].rect.Width);

                        if (ViewPort.Intersects(r))
                        {
                            circulorGravityFieldEmitterPointer++;
                            if (circulorGravityFieldEmitterPointer >= MaxGravityFieldEmitters)
                                break;
                        }
                    }

                }
            }

            for (int i = 0; i < ObjectPointer; i++)
                if (GameObjects[i] != null)
                    GameObjects[i].DrawDetails(ref gameBatch, ref camera);

            GhostHandler.Draw(ref gameBatch);

            // Buggies draw the rider before the vehicle, inside the same batch. Other vehicles
            // draw the rider after the batch ends, so the rider lands on top.
            if (Player1.CurrentStats.Type == VehicleType.Buggie)
            {

                if (Player1.Body.Rider.OnBike)
                {
                    gameBatch.End();
                    Player1.DrawRider();
                    gameBatch.Begin(SpriteSortMode.Deferred, null, null, null, null,
                                null, GameScaleMatrix);
                }
                Player1.Draw(ref gameBatch);

                TextureList.FinishFlag.Draw(seconds, gameBatch, new Vector2(FinishLocation.X
                    + 80 - camera.pos.X, FinishLocation.Y - camera.pos.Y), Color.White);


                if (CurrentPallet == 2)
                    Swamp.Draw(ref gameBatch, camera.pos);

                gameBatch.End();
            }
            else
            {
                Player1.Draw(ref gameBatch);

                TextureList.FinishFlag.Draw(seconds, gameBatch, new Vector2(FinishLocation.X + 80 - camera.pos.X
                    , FinishLocation.Y - camera.pos.Y), Color.White);

                gameBatch.End();



                if (Player1.Body.Rider.OnBike)
                    Player1.DrawRider();



                if (CurrentPallet == 2)
                {
                    gameBatch.Begin(SpriteSortMode.Deferred, null, null, null, null,
                                null, GameScaleMatrix);

                    gameBatch.End();
                }

            }



            //We draw the water in front of the player

            CameraClass.effect.TextureEnabled = false;
            // Water is drawn after the player so it covers the vehicle.
            for (int i = 0; i < Water.Count; i++)
                foreach (EffectPass pass in CameraClass.effect.CurrentTechnique.Passes)
                {
                    pass.Apply();
                    if (Water[i] != null)
                        Water[i].RenderWaves();
                }
            CameraClass.effect.TextureEnabled = true;

            //We have to load them and then draw them back to narrow our GPU calls down
            for (int i = 0; i < platformDrawOrder.Count; i++)
            {
                CameraClass.effect.Texture = Game1.PlatformTextures[GameObjects[platformDrawOrder[i]].textureid];

                GraphicsDevice.SamplerStates[0] = CameraClass.samper;//For some reason if we draw first the screen goes black
                //This may or may not only happen in a debug mode]
                foreach (EffectPass pass in CameraClass.effect.CurrentTechnique.Passes)
                {
                    pass.Apply();
                    //Of there are no items in the lists then the draw functions will ignore naturally accruing exceptions
                    if (GameObjects[platformDrawOrder[i]] != null)
                    {

                        GameObjects[platformDrawOrder[i]].Render(GraphicsDevice);
                    }
                }


            }


            RenleNex_2_The_Rise_Of_The.ParticalEffects.Draw();

            gameBatch.Begin(SpriteSortMode.Deferred, null, null, null, null,
              null, GameScaleMatrix);

            //Draw every platforms top border
            if (SpriteSheet.SpriteSheetHelper.Data.Boarders.Count > 3)
                for (int i = 0; i < platformDrawOrder.Count; i++)
                {
                    if (GameObjects[platformDrawOrder[i]] != null)
                        GameObjects[platformDrawOrder[i]].DrawTopLayer(ref gameBatch, ref camera);
                }


            if (CurrentPallet == 2)
                Swamp.Draw(ref gameBatch, camera.pos);
            Player1.DrawMorphZone(ref gameBatch);

            LayerHander.GameDrawFg(ref gameBatch, ref camera.pos);
            //Draw Score Info



            float additiontoheight = 0;
            // Up to four score popups stack 40 units apart above the bike. In the last 0.4 s each
            // one rises, and totals also fade out.
            for (int i = 0; i < 4; i++)
            {
                if (Player1.Scores[i].TimeToDisplayScore > 0)
                {
                    if (Player1.Scores[i].CurrentScore == 0)
                    {
                        if (Player1.Scores[i].TimeToDisplayScore < .4f)
                            gameBatch.DrawString(FontPack.GameFont, Player1.Scores[i].Name + Player1.Scores[i].TotalScore.ToString(),
                            Player1.Body.Frame_body.Position + new Vector2(-20, -200 - additiontoheight - (200 * (.5f - Player1.Scores[i].TimeToDisplayScore))) - camera.pos,
                       Color.White * (Player1.Scores[i].TimeToDisplayScore * 2));
                        else
                            gameBatch.DrawString(FontPack.GameFont, Player1.Scores[i].Name + Player1.Scores[i].TotalScore.ToString(),
                            Player1.Body.Frame_body.Position + new Vector2(-20, -200 - additiontoheight) - camera.pos,
                       Color.White);

                    }
                    else
                    {
                        if (Player1.Scores[i].TimeToDisplayScore < .4f)
                            gameBatch.DrawString(FontPack.GameFont, Player1.Scores[i].Name + Player1.Scores[i].CurrentScore.ToString(),
                               Player1.Body.Frame_body.Position + new Vector2(-20, -200 - additiontoheight - (200 * (.5f - Player1.Scores[i].TimeToDisplayScore))) - camera.pos,
                           Color.White);
                        else
                            gameBatch.DrawString(FontPack.GameFont, Player1.Scores[i].Name + Player1.Scores[i].CurrentScore.ToString(),
                               Player1.Body.Frame_body.Position + new Vector2(-20, -200 - additiontoheight) - camera.pos,
                           Color.White);

                    }
                    additiontoheight += 40;
                }

            }
            gameBatch.End();


        }

        public void DrawGameMenu(ref GameTime time)
        {
            guiBatch.Draw(TexturePack.Gui_In_game_Menu_Box, new Vector2(370, 100), Color.White);
            if (!ShowingControlePresets)
            {
                guiBatch.Draw(TexturePack.Gui_In_game_Menu_Box, new Vector2(370, 100), Color.White);
                guiBatch.DrawString(FontPack.DebugFontLarge, "Game Paused!", new Vector2(642 - FontPack.DebugFontLarge.MeasureString("Game Paused!").X / 2, 202), Color.Black);
                guiBatch.DrawString(FontPack.DebugFontLarge, "Game Paused!", new Vector2(640 - FontPack.DebugFontLarge.MeasureString("Game Paused!").X / 2, 200), Color.OrangeRed);
                // Pad players see fixed button icons and no highlighted option, so the method
                // returns here.
                if (!KbControle)
                {
                    guiBatch.Draw(buttonA, new Vector2(540, 290), Color.White);
                    guiBatch.Draw(buttonY, new Vector2(540, 360), Color.White);
                    guiBatch.Draw(buttonX, new Vector2(540, 430), Color.White);
                    guiBatch.DrawString(FontPack.DebugFontLarge, "Resume", new Vector2(542, 302), Color.Black, 0, Vector2.Zero, 0.8f, SpriteEffects.None, 0f);
                    guiBatch.DrawString(FontPack.DebugFontLarge, "Retry", new Vector2(542, 372), Color.Black, 0, Vector2.Zero, 0.8f, SpriteEffects.None, 0f);
                    guiBatch.DrawString(FontPack.DebugFontLarge, "Exit", new Vector2(542, 442), Color.Black, 0, Vector2.Zero, 0.8f, SpriteEffects.None, 0f);
                    guiBatch.DrawString(FontPack.DebugFontLarge, "Controls", new Vector2(642, 512), Color.Black, 0, Vector2.Zero, 0.8f, SpriteEffects.None, 0f);
                    guiBatch.Draw(buttonB, new Vector2(540, 500), Color.White);
                    return;
                }
                if (InGameMenuOpt == 0)
                {
                    guiBatch.DrawString(FontPack.DebugFontLarge, "> Resume <", new Vector2(640, 342), Color.OrangeRed, 0, FontPack.DebugFontLarge.MeasureString("> resume <") / 2, .9f, SpriteEffects.None, 0f);
                    guiBatch.DrawString(FontPack.DebugFontLarge, "Retry", new Vector2(640, 412), Color.Black, 0, FontPack.DebugFontLarge.MeasureString("retry") / 2, .8f, SpriteEffects.None, 0f);
                    guiBatch.DrawString(FontPack.DebugFontLarge, "Exit", new Vector2(640, 482), Color.Black, 0, FontPack.DebugFontLarge.MeasureString("exit") / 2, .8f, SpriteEffects.None, 0f);
                }
                if (InGameMenuOpt == 1)
                {
                    guiBatch.DrawString(FontPack.DebugFontLarge, "> Retry <", new Vector2(640, 412), Color.OrangeRed, 0, FontPack.DebugFontLarge.MeasureString("> retry <") / 2, .9f, SpriteEffects.None, 0f);
                    guiBatch.DrawString(FontPack.DebugFontLarge, "Resume", new Vector2(640, 342), Color.Black, 0, FontPack.DebugFontLarge.MeasureString("resume") / 2, .8f, SpriteEffects.None, 0f);
                    guiBatch.DrawString(FontPack.DebugFontLarge, "Exit", new Vector2(640, 482), Color.Black, 0, FontPack.DebugFontLarge.MeasureString("exit") / 2, .8f, SpriteEffects.None, 0f);

                }
                if (InGameMenuOpt == 2)
                {
                    guiBatch.DrawString(FontPack.DebugFontLarge, "> Exit <", new Vector2(640, 482), Color.OrangeRed, 0, FontPack.DebugFontLarge.MeasureString("> exit <") / 2, .9f, SpriteEffects.None, 0f);
                    guiBatch.DrawString(FontPack.DebugFontLarge, "Resume", new Vector2(640, 342), Color.Black, 0, FontPack.DebugFontLarge.MeasureString("resume") / 2, .8f, SpriteEffects.None, 0f);
                    guiBatch.DrawString(FontPack.DebugFontLarge, "Retry", new Vector2(640, 412), Color.Black, 0, FontPack.DebugFontLarge.MeasureString("retry") / 2, .8f, SpriteEffects.None, 0f);

                }
            }
            else
            {
                FlashTimer += (int)time.ElapsedGameTime.TotalMilliseconds;

                // The timer wraps at 511. Arrows show only in the upper half, and their alpha
                // falls as the timer climbs: 257 gives 255 and 511 gives 1.
                if (FlashTimer > 511)
                    FlashTimer -= 511;
                if (FlashTimer > 255)
                {

                    // Arrows only point to presets that exist, from 0 to 3.
                    if (CurrentPlayerPreset > 0)
                    {
                        guiBatch.DrawString(FontPack.DebugFontExtraLarge, "<", new Vector2(480, 390), new Color(0, 0, 0, (int)(byte)(512 - FlashTimer)));
                        guiBatch.DrawString(FontPack.DebugFontExtraLarge, "<", new Vector2(480, 387), new Color(255, 255, 255, (int)(byte)(512 - FlashTimer)));
                    }
                    if (CurrentPlayerPreset < 3)
                    {
                        guiBatch.DrawString(FontPack.DebugFontExtraLarge, ">", new Vector2(800, 390), new Color(0, 0, 0, (int)(byte)(512 - FlashTimer)));
                        guiBatch.DrawString(FontPack.DebugFontExtraLarge, ">", new Vector2(800, 387), new Color(255, 255, 255, (int)(byte)(512 - FlashTimer)));
                    }

                }
                // Presets are shown counting from 1.
                guiBatch.DrawString(FontPack.DebugFontLarge, "Control Scheme " + (CurrentPlayerPreset + 1), new Vector2(642 - 170, 182), Color.Black);
                guiBatch.DrawString(FontPack.DebugFontLarge, "Control Scheme " + (CurrentPlayerPreset + 1), new Vector2(640 - 170, 180), Color.OrangeRed);
                guiBatch.DrawString(FontPack.DebugFontLarge, "confirm", new Vector2(542, 572), Color.Black, 0, Vector2.Zero, 0.8f, SpriteEffects.None, 0f);
                guiBatch.DrawString(FontPack.DebugFontLarge, "confirm", new Vector2(540, 570), Color.OrangeRed, 0, Vector2.Zero, 0.8f, SpriteEffects.None, 0f);
                guiBatch.Draw(buttonA, new Vector2(540 + 150, 560), Color.White);
                switch (CurrentPlayerPreset)
                {
                    case 0:
                        guiBatch.DrawString(FontPack.DebugFontLarge, "Accelerate", new Vector2(642, 252), Color.Black, 0, Vector2.Zero, 0.8f, SpriteEffects.None, 0f);
                        guiBatch.DrawString(FontPack.DebugFontLarge, "Brake", new Vector2(642, 332), Color.Black, 0, Vector2.Zero, 0.8f, SpriteEffects.None, 0f);
                        guiBatch.DrawString(FontPack.DebugFontLarge, "Reverse", new Vector2(642, 412), Color.Black, 0, Vector2.Zero, 0.8f, SpriteEffects.None, 0f);
                        guiBatch.DrawString(FontPack.DebugFontLarge, "Boost", new Vector2(642, 492), Color.Black, 0, Vector2.Zero, 0.8f, SpriteEffects.None, 0f);

                        guiBatch.Draw(buttonRT, new Vector2(540, 240), Color.White);
                        guiBatch.Draw(buttonLT, new Vector2(540, 320), Color.White);
                        guiBatch.Draw(buttonB, new Vector2(540, 400), Color.White);
                        guiBatch.Draw(buttonX, new Vector2(540, 480), Color.White);
                        break;
                    case 1:
                        guiBatch.DrawString(FontPack.DebugFontLarge, "Accelerate", new Vector2(642, 252), Color.Black, 0, Vector2.Zero, 0.8f, SpriteEffects.None, 0f);
                        guiBatch.DrawString(FontPack.DebugFontLarge, "Brake", new Vector2(642, 332), Color.Black, 0, Vector2.Zero, 0.8f, SpriteEffects.None, 0f);
                        guiBatch.DrawString(FontPack.DebugFontLarge, "Reverse", new Vector2(642, 412), Color.Black, 0, Vector2.Zero, 0.8f, SpriteEffects.None, 0f);
                        guiBatch.DrawString(FontPack.DebugFontLarge, "Boost", new Vector2(642, 492), Color.Black, 0, Vector2.Zero, 0.8f, SpriteEffects.None, 0f);

                        guiBatch.Draw(buttonRT, new Vector2(540, 240), Color.White);
                        guiBatch.Draw(buttonB, new Vector2(540, 320), Color.White);
                        guiBatch.Draw(buttonLT, new Vector2(540, 400), Color.White);
                        guiBatch.Draw(buttonX, new Vector2(540, 480), Color.White);
                        break;
                    case 2:
                        guiBatch.DrawString(FontPack.DebugFontLarge, "Accelerate", new Vector2(642, 252), Color.Black, 0, Vector2.Zero, 0.8f, SpriteEffects.None, 0f);
                        guiBatch.DrawString(FontPack.DebugFontLarge, "Brake", new Vector2(642, 332), Color.Black, 0, Vector2.Zero, 0.8f, SpriteEffects.None, 0f);
                        guiBatch.DrawString(FontPack.DebugFontLarge, "Reverse", new Vector2(642, 412), Color.Black, 0, Vector2.Zero, 0.8f, SpriteEffects.None, 0f);
                        guiBatch.DrawString(FontPack.DebugFontLarge, "Boost", new Vector2(642, 492), Color.Black, 0, Vector2.Zero, 0.8f, SpriteEffects.None, 0f);

                        guiBatch.Draw(buttonA, new Vector2(540, 240), Color.White);
                        guiBatch.Draw(buttonX, new Vector2(540, 320), Color.White);
                        guiBatch.Draw(buttonB, new Vector2(540, 400), Color.White);
                        guiBatch.Draw(buttonRT, new Vector2(540, 480), Color.White);
                        break;
                    default:
                        guiBatch.DrawString(FontPack.DebugFontLarge, "Accelerate", new Vector2(642, 282), Color.Black, 0, Vector2.Zero, 0.8f, SpriteEffects.None, 0f);
                        guiBatch.DrawString(FontPack.DebugFontLarge, "Brake", new Vector2(642, 362), Color.Black, 0, Vector2.Zero, 0.8f, SpriteEffects.None, 0f);
                        guiBatch.DrawString(FontPack.DebugFontLarge, "Reverse", new Vector2(642, 402), Color.Black, 0, Vector2.Zero, 0.8f, SpriteEffects.None, 0f);
                        guiBatch.DrawString(FontPack.DebugFontLarge, "Boost", new Vector2(642, 462), Color.Black, 0, Vector2.Zero, 0.8f, SpriteEffects.None, 0f);

                        guiBatch.Draw(buttonRT, new Vector2(540, 270), Color.White);
                        guiBatch.Draw(buttonLT, new Vector2(540, 350), Color.White);
                        guiBatch.Draw(buttonX, new Vector2(540, 450), Color.White);
                        break;



                }
            }
        }
    }
}
