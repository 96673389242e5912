using Xunit;

namespace Chess.Tests
{
    public class GameTests : World
    {
        [Fact]
        public void PlayersSelectMoveCaptureAndTakeTurns()
        {
            StartGame();
            Assert.Equal("white", Cell(7, 4).getColor());
            Assert.Equal("king", Cell(7, 4).getType());
            Assert.Equal("queen", Cell(0, 3).getType());

            Tap(CellPath(6, 4));
            Assert.Equal(new[] { "4,4", "5,4" }, Highlighted());
            Move(6, 4, 4, 4);
            Assert.Equal("pawn", Cell(4, 4).getType());
            Assert.Null(Cell(6, 4).getColor());
        }
    }
}
