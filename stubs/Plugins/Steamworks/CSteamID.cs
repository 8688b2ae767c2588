// Stands in for Steamworks.NET's CSteamID: a Steam account's 64-bit id, written as its decimal number.
namespace Steamworks
{
    public struct CSteamID
    {
        readonly ulong _value;

        public CSteamID(ulong value) { _value = value; }

        public override string ToString() { return _value.ToString(); }
    }
}
