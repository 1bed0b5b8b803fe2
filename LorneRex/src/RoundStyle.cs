namespace LorneRex
    {
    /// <summary>
    /// Which corners of a rectangle GraphicsPathHelper.CreatePath rounds.
    /// </summary>
    public enum RoundStyle
        {
        None,
        All,
        Left,
        Right,
        Top,
        Bottom,
        BottomLeft,
        BottomRight
        }
    }
