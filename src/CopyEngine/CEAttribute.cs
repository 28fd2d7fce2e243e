/// <summary>
/// Bit flags kept in an int or uint: bit n stands for value n (a layer index, a switch).
/// </summary>
public static class CEAttribute
{
    public static void SetAttribute(ref int _mask, int _bit)
    {
        _mask |= 1 << _bit;
    }

    public static void SetAttribute(ref uint _mask, int _bit)
    {
        _mask |= 1u << _bit;
    }

    public static bool HasAttribute(uint _mask, int _bit)
    {
        return (_mask & (1u << _bit)) != 0;
    }
}
