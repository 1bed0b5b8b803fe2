// Stand-in for ESBasic's generic callback delegate (the ESBasic library is not served).
namespace ESBasic
{
    public delegate void CbGeneric<T>(T obj);
}
