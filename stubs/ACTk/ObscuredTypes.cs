// Stand-in for ACTk (Anti-Cheat Toolkit, CodeStage.AntiCheat.ObscuredTypes): the obscured value types hold their
// plain value, unencrypted, in the public `save` field that the project's Easy Save types read and write.
namespace CodeStage.AntiCheat.ObscuredTypes
{
    /// <summary>
    /// There is no crypto key and no cheat detection here; ACTk's obscured types detect in-memory
    /// tampering and can report it through its cheating detector, which these structs never do.
    /// </summary>
    public struct ObscuredInt
    {
        public int save;

        public static implicit operator ObscuredInt(int value) { return new ObscuredInt { save = value }; }
        public static implicit operator int(ObscuredInt value) { return value.save; }
        public static ObscuredInt operator ++(ObscuredInt value) { return value.save + 1; }
        public static ObscuredInt operator --(ObscuredInt value) { return value.save - 1; }
        public override string ToString() { return save.ToString(); }
    }

    public struct ObscuredFloat
    {
        public float save;

        public static implicit operator ObscuredFloat(float value) { return new ObscuredFloat { save = value }; }
        public static implicit operator float(ObscuredFloat value) { return value.save; }
        public override string ToString() { return save.ToString(); }
    }

    public sealed class ObscuredString
    {
        public string save;

        public static implicit operator ObscuredString(string value) { return value == null ? null : new ObscuredString { save = value }; }
        public static implicit operator string(ObscuredString value) { return value?.save; }
        public override bool Equals(object obj) { return obj is ObscuredString other && other.save == save; }
        public override int GetHashCode() { return save.GetHashCode(); }
        public override string ToString() { return save; }
    }
}
