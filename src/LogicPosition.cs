/// <summary>
/// Plain mutable pair of row and column indices, both set by the constructor.
/// </summary>
public class LogicPosition {


    public int row;
    public int col;

    public LogicPosition(int row, int col) {
        this.row = row;
        this.col = col;
    }
}
