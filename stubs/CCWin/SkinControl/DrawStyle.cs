// Stand-in for CCWin's SkinControl.DrawStyle (the CCWin skin library is not served): how a skinned button paints its face.
namespace CCWin.SkinControl
{
    public enum DrawStyle
    {
        Img,
        Draw
    }
}
