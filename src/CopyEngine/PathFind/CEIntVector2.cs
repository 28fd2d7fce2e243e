/// <summary>
/// Integer tile coordinate. A value type so a failed List.Find gives default with isInit false;
/// equality compares x and y only. All fields are saved, isInit included.
/// </summary>
[System.Serializable]
public struct CEIntVector2
{
    public int x;
    public int y;
    public bool isInit;

    public CEIntVector2(int _x, int _y)
    {
        x = _x;
        y = _y;
        isInit = true;
    }

    public static bool operator ==(CEIntVector2 _a, CEIntVector2 _b)
    {
        return _a.x == _b.x && _a.y == _b.y;
    }

    public static bool operator !=(CEIntVector2 _a, CEIntVector2 _b)
    {
        return !(_a == _b);
    }

    public override bool Equals(object _obj)
    {
        return _obj is CEIntVector2 && this == (CEIntVector2)_obj;
    }

    public override int GetHashCode()
    {
        return x * 73856093 ^ y * 19349663;
    }

    public override string ToString()
    {
        return "(" + x + "," + y + ")";
    }
}
