// Stands in for Steamworks.NET's CSteamID: a Steam account's 64-bit id, written as its decimal number.
namespace Steamworks
{
    public struct CSteamID
    {
        public CSteamID(ulong value) { Value = value; }

        public ulong Value { get; private set; }

        public override string ToString() { return Value.ToString(); }
    }
}
