using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The tests share the engine stand-in's static world, so they run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Chess.Tests
{
    /// <summary>
    /// Each test starts from a fresh stand-in world with the menu loaded, and drives it as a player
    /// would: taps, keys, waiting, reading objects and texts.
    /// </summary>
    public abstract class World : IDisposable
    {
        protected World()
        {
            UnityHost.Reset();
            CMain.s_bAudioActive = true;
            CMain.s_iGameType = 1;
            CMain.s_iDifficultyMode = 0;
            CModeMenu.s_iSearchDepth = 2;
            CBoardStateController.resetStall();
            UnityHost.LoadScene("menu");
            Wait(1);
        }

        public void Dispose()
        {
            Assert.Empty(UnityHost.Exceptions);
        }

        protected static void Wait(float fSeconds) { UnityHost.Wait(fSeconds); }

        protected static void Tap(string szPath) { Assert.True(UnityHost.Click(szPath), "no tap on " + szPath); }

        protected static GameObject Find(string szPath)
        {
            GameObject oObject = UnityHost.Find(szPath);
            Assert.True(oObject != null, "missing " + szPath);
            return oObject;
        }

        protected static bool Shown(string szPath)
        {
            GameObject oObject = UnityHost.Find(szPath);
            return oObject != null && oObject.activeInHierarchy;
        }

        protected static string TextOf(string szPath) { return Find(szPath).GetComponent<Text>().text; }

        protected static bool Logged(string szLine) { return UnityHost.Log.Any(s => s.Contains(szLine)); }

        /// <summary>From the menu to the game, through the mode menu's buttons.</summary>
        protected static void StartGame(bool bComputer = false, string szDifficulty = null)
        {
            Tap("Menu/but_play");
            Wait(2);
            if (szDifficulty != null) {
                Tap("ModeMenu/Mode/Computer/Diff_box/toggle_" + szDifficulty);
            }
            Tap("ModeMenu/Mode/" + (bComputer ? "Computer" : "Human") + "/button");
            Wait(2);
        }

        protected static CCell Cell(int iRow, int iCol) { return CGame.s_oGame.getCells()[iRow, iCol]; }

        protected static string CellPath(int iRow, int iCol) { return "Game/Board/Cell_" + iRow + "_" + iCol; }

        /// <summary>A player's move: taps the piece, then its target, and waits for the slide.</summary>
        protected static void Move(int iRow, int iCol, int iDestRow, int iDestCol)
        {
            Tap(CellPath(iRow, iCol));
            Assert.True(Cell(iDestRow, iDestCol).isHighlight(), "not offered: " + iDestRow + "," + iDestCol);
            Tap(CellPath(iDestRow, iDestCol));
            Wait(1.2f);
        }

        /// <summary>
        /// Arranges the board: every piece is taken off, then each entry such as "K74" (upper case
        /// white, lower case black, then row and column) is placed as a piece that has not moved.
        /// </summary>
        protected static void Setup(params string[] aPieces)
        {
            for (int i = 0; i < 8; i++) {
                for (int j = 0; j < 8; j++) {
                    if (Cell(i, j).getColor() != null) {
                        Cell(i, j).eatUp();
                        Cell(i, j).setPiece(null);
                    }
                }
            }
            Wait(1.1f);
            foreach (string szPiece in aPieces) {
                string szType = "pawn rook knight bishop queen king".Split(' ')["prnbqk".IndexOf(char.ToLower(szPiece[0]))];
                string szColor = char.IsUpper(szPiece[0]) ? "white" : "black";
                Cell(szPiece[1] - '0', szPiece[2] - '0').createPiece(CGame.s_oGame.getNewHistoryID(), szColor, szType);
            }
        }

        /// <summary>The highlighted cells, as "row,col" entries in board order.</summary>
        protected static string[] Highlighted()
        {
            return Enumerable.Range(0, 64).Where(i => Cell(i / 8, i % 8).isHighlight()).Select(i => i / 8 + "," + i % 8).ToArray();
        }
    }
}
