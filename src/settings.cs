// ------------------------------------------------
// settings.cs
//
// Description:
// Setting class to access all shared settings constants from all classes.


using UnityEngine;

public static class settings
{
	//screen ratio
	public const float PIXELS_TO_UNITS = 100;
	/// <summary>
	/// Dividing by the float PIXELS_TO_UNITS keeps this in floating point: 1280 / 100 gives 12.8
	/// units, and the height below gives 1920 / 100 = 19.2.
	/// </summary>
	public const float CANVAS_WIDTH = 1280 / PIXELS_TO_UNITS;
	public const float CANVAS_HEIGHT = 1920 / PIXELS_TO_UNITS;

	//general setup props
	public const float EDGEBOARD_X = 3f / 2f;
	/// <summary>
	/// The f suffixes force float division, so X is 1.5 and Y is 2.8; without them 3 / 2 and 14 / 5
	/// would truncate to 1 and 2.
	/// </summary>
	public const float EDGEBOARD_y = 14f / 5f;
	public const int FRAMERATE = 60;
	public const float FPS_TIME = 1000f / FRAMERATE;

	//--------------------------------------
	// GameFramework settings
	//--------------------------------------
	//general font
	public const string PRIMARY_FONT = "fonts/ARLRDBD";
	public const string PRIMARY_COLOR_FONT = "FFFFFFFF";
	public const string SECONDARY_COLOR_FONT = "FFFFFFFF";
	public const string PRIMARY_STROKE_COLOR_FONT = "000000FF";

	//game modes
	public const int MODE_EASY = 0;
	public const int MODE_MEDIUM = 1;
	public const int MODE_HARD = 2;

	//game states
	public const int STATE_LOADING = 0;
	public const int STATE_HELP = 4;
	public const int STATE_MENU = 1;
	public const int STATE_MENUMODE = 2;
	public const int STATE_GAME = 3;
	//

	//game mouse states
	public const  int ON_MOUSE_DOWN = 0;  
	public const int ON_MOUSE_UP = 1;
	public const int ON_MOUSE_OVER = 2;
	public const int ON_MOUSE_OUT = 3;
	public const int ON_DRAG_START = 4;
	public const int ON_DRAG_END = 5;

	/// <summary>
	/// MODE_HUMAN and MODE_COMPUTER reuse 0 and 1, the same values as MODE_EASY and MODE_MEDIUM, so
	/// only the context of a comparison tells these groups apart.
	/// </summary>
	public const int MODE_HUMAN = 0;
	public const int MODE_COMPUTER = 1;

	public const string WHITE = "white";
	public const string BLACK = "black";
	/// <summary>
	/// DRAW has the same string type as the two colors, so one string field can hold either a side
	/// or a draw.
	/// </summary>
	public const string DRAW = "draw";


	//CHESS SETTINGS
	public const string PAWN = "pawn";
	public const string ROOK = "rook";
	public const string KNIGHT = "knight";
	public const string BISHOP = "bishop";
	public const string QUEEN = "queen";
	public const string KING = "king";
	//

	// AI VAR CONSTANTS
	public const int AIWHITE = 0;
	public const int AIBLACK = 1;

	/// <summary>
	/// Piece codes 0 to 5 follow the same order as the string names above, from pawn through king.
	/// </summary>
	public const int AIPAWN = 0;
	public const int AIROOK = 1;
	public const int AIKNIGHT = 2;
	public const int AIBISHOP = 3;
	public const int AIQUEEN = 4;
	public const int AIKING = 5;
	//

	//player states
	public const int PLAYER_STATE_WAIT = 0;
	public const int PLAYER_STATE_SELECTED = 1;
	public const int PLAYER_STATE_MOVING = 2;
	//
	
	//board states
	public const int BOARD_STATE_NOCONDITION = -1;
	/// <summary>
	/// NOCONDITION is -1, outside the 0 to 3 range used by stalemate, check, promotion and
	/// checkmate.
	/// </summary>
	public const int BOARD_STATE_STALEMATE = 0;
	public const int BOARD_STATE_CHECK = 1;
	public const int BOARD_STATE_PROMOTION = 2;
	public const int BOARD_STATE_CHECKMATE = 3;
	//
	
	//board special states
	public const int BOARD_SPECIAL_NULL = -1;
	/// <summary>
	/// Likewise, BOARD_SPECIAL_NULL is -1, apart from the special moves numbered 0 to 2.
	/// </summary>
	public const int BOARD_SPECIAL_CASTLING_RIGHT = 0;
	public const int BOARD_SPECIAL_CASTLING_LEFT = 1;
	public const int BOARD_SPECIAL_ENPASSANT = 2;
	//

	public const int  INFINITE = 99999; 
	/// <summary>
	/// INFINITE is a finite sentinel; 99999 and its negation both fit easily in an int.
	/// </summary>
	public const int NUM_CELL = 8;
	public const float BOARD_LENGTH = 815f / 100f;
	/// <summary>
	/// CELL_LENGTH works out to 8.15 / 8 = 1.01875 units, because BOARD_LENGTH is 815 / 100 in
	/// float.
	/// </summary>
	public const float CELL_LENGTH = BOARD_LENGTH / NUM_CELL;
	public const float TIME_PIECE_MOVE = 1;

	//gameplay basic config
	public const int START_SCORE = 5000;
	/// <summary>
	/// At 10 points per second, a START_SCORE of 5000 falls to zero after 500 seconds if the
	/// decrease is applied linearly.
	/// </summary>
	public const int SCORE_DECREASE_PER_SECOND = 10;
	public const int DRAW_COUNTER = 50;
	public const float TIME_LOOP_WAIT = 1f;

	/// <summary>
	/// The two bounds form a range from 1 to 1.5, and MIN must not exceed MAX.
	/// </summary>
	public const float MIN_AI_THINKING = 1f;
	public const float MAX_AI_THINKING = 1.5f;
	//

	//--------------------------
	// Tracker
	// SharedPreferences Integration
	//--------------------------
	//log analytics info
	public const bool GATHER_INFO_ACTIVE = true; //false or true
	public const string GATHER_INFO_API_URL = "http://your.server.address/";

	//--------------------------
	// Reporter and Remediation
	// log crashes settings
	public const string GAME_NAME = "master_chess";
	//--------------------------


	//--------------------------
	// shared configuration system
	// shared ads&inapps
	//--------------------------
    //About link
    public const string MORE_GAMES_LINK = "https://play.google.com/store/apps/developer?id=EldaZa";

    //inapps ids
    public const string INAPP_ID_ADFREE = "adfree";

    //add ids
    public const string ADMOB_BANNER_ID = "YOUR_ADMOB_BANNER_ID";
    public const string ADMOB_INTERSTITIAL_ID = "YOUR_ADMOB_INTERSTITIAL_ID";

	//--------------------------
	// QuickUI and Menu
	// system to replace standart flash ui's sprites drawing an text, and any other operations
	//--------------------------
	public const string LEADERBOARD_ID_BEGINNER = "LEADERBOARD_ID_BEGINNER";
	/// <summary>
	/// These leaderboard strings are separate from the identifiers in automagicgoogleconstants;
	/// nothing in this class maps one set to the other.
	/// </summary>
	public const string LEADERBOARD_ID_INTERMEDIATE = "LEADERBOARD_ID_INTERMEDIATE";
	public const string LEADERBOARD_ID_ADVANCED = "LEADERBOARD_ID_ADVANCED";

	public const string ACHIEVEMENTS_ID_WELCOME = "welcome_masterchess";
	public const string ACHIEVEMENTS_ID_BEGINNER = "beginner_masterchess";
	public const string ACHIEVEMENTS_ID_INTERMEDIATE = "intermediate_masterchess";
	public const string ACHIEVEMENTS_ID_ADVANCED = "hard_masterchess";
	public const string ACHIEVEMENTS_ID_MASTER = "master_masterchess";
	public const string ACHIEVEMENTS_ID_FAST= "fast_masterchess";
}
