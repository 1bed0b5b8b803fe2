// Stand-in for CCWin's SkinClass.ControlState (the CCWin skin library is not served): the mouse state a skinned control is drawn in.
namespace CCWin.SkinClass
{
    public enum ControlState
    {
        Normal,
        Hover,
        Pressed
    }
}
