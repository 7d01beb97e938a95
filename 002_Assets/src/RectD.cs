/// <summary>
/// An integer rectangle stored as its top-left corner plus a size, built from edges or from sizes.
/// Its point hit test counts the edges as inside and can be widened by a margin.
/// </summary>
public class RectD
{
    public int X, Y, Width, Height;


    public RectD(int left, int top, int right, int bottom) {
        X = left;
        Y = top;
        Width = right - left;
        Height = bottom - top;
    }

    /// <summary>
    /// Passing zero edges makes the constructor set Width to -left and Height to -top, and the
    /// initializer then overwrites both. For example, (10, 20, 5, 5) gives X 10, Y 20, Width 5 and
    /// Height 5.
    /// </summary>
    public static RectD FromSizes(int left, int top, int width, int hight) {

        return new RectD (left, top, 0, 0)
        {
            Width = width,
            Height = hight
        };
    }

    /// <summary>
    /// Points on the edges count as hits, and delta grows every side. With X 0, Width 10 and delta
    /// 2, any cX from -2 through 12 passes.
    /// </summary>
    public bool IsHit(int cX, int cY, int delta = 0) {
        if (cX <X-delta || cX > X + Width+delta)
        {
            return false;
        }
        if (cY < Y-delta || cY > Y + Height+delta)
        {
            return false;
        }
        return true;
    }
}
