// Stand-in for OMCS's packet types (the OMCS library is not served). The request type the login
// sends is the one ScanForm.cs sends as 4 for the same LoginApp methods.
namespace OMCS.Packets
{
    public enum PacketType
    {
        PT_RequestSubpackage = 4
    }
}
