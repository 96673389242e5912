/// <summary>
/// Piece and colour names and codes shared by the pieces, the promotion panel and the fast move
/// logic. The codes follow CCell.getColorInt and CCell.getTypeInt; board columns run 0 (A) to 7 (H).
/// </summary>
public static class CConsts
{
	public const string COLOR_WHITE_STRING = settings.WHITE;
	public const string COLOR_BLACK_STRING = settings.BLACK;

	public const string TYPE_PAWN_STRING = settings.PAWN;
	public const string TYPE_ROOK_STRING = settings.ROOK;
	public const string TYPE_KNIGHT_STRING = settings.KNIGHT;
	public const string TYPE_BISHOP_STRING = settings.BISHOP;
	public const string TYPE_QUEEN_STRING = settings.QUEEN;
	public const string TYPE_KING_STRING = settings.KING;

	public const int COLOR_WHITE = settings.AIWHITE;
	public const int COLOR_BLACK = settings.AIBLACK;

	public const int TYPE_PAWN = settings.AIPAWN;
	public const int TYPE_ROOK = settings.AIROOK;
	public const int TYPE_KNIGHT = settings.AIKNIGHT;
	public const int TYPE_BISHOP = settings.AIBISHOP;
	public const int TYPE_QUEEN = settings.AIQUEEN;
	public const int TYPE_KING = settings.AIKING;

	public const int COL_A = 0;
	public const int COL_B = 1;
	public const int COL_C = 2;
	public const int COL_D = 3;
	public const int COL_G = 6;
	public const int COL_H = 7;
}

/// <summary>
/// Board size used by the computer's search.
/// </summary>
public static class BOARD
{
	public const int BOARD_COLS = settings.NUM_CELL;
	public const int BOARD_ROWS = settings.NUM_CELL;
}

/// <summary>
/// Colour codes of a searched cell; NONE marks an empty cell.
/// </summary>
public static class CELL_COLOR
{
	public const int CELL_COLOR_WHITE = CConsts.COLOR_WHITE;
	public const int CELL_COLOR_BLACK = CConsts.COLOR_BLACK;
	public const int CELL_COLOR_NONE = -1;
}

/// <summary>
/// Piece codes of a searched cell; EMPTY marks an empty cell.
/// </summary>
public static class PIECE_TYPE
{
	public const int PIECE_PAWN = CConsts.TYPE_PAWN;
	public const int PIECE_ROOK = CConsts.TYPE_ROOK;
	public const int PIECE_KNIGHT = CConsts.TYPE_KNIGHT;
	public const int PIECE_BISHOP = CConsts.TYPE_BISHOP;
	public const int PIECE_QUEEN = CConsts.TYPE_QUEEN;
	public const int PIECE_KING = CConsts.TYPE_KING;
	public const int PIECE_EMPTY = -1;
}

/// <summary>
/// Results of CBoardStateController.getState asked for white: checkmate means black has won.
/// getState has no code of its own for a white win, so WHITE_WIN lies outside its codes.
/// </summary>
public static class BOARD_STATE
{
	public const int BOARDSTATE_BLACK_WIN = settings.BOARD_STATE_CHECKMATE;
	public const int BOARDSTATE_WHITE_WIN = settings.BOARD_STATE_CHECKMATE + 1;
}
