using UnityEngine;

/// <summary>
/// Structure using to store X and Y coordinates.
/// Structure use to give names to coordinates. You can get X and Y by using `Index.up` or `Index.down` ect
/// </summary>
[System.Serializable]

public struct Index
{
    /// <summary>
    /// Coordinates are plain integers with no range limit, so a direction such as (0, -1) is valid.
    /// </summary>
    public int x; // Horizontal position
    public int y; // Vertical position

    public Index(int x, int y)
    {
        this.x = x;
        this.y = y;
    }

    /// <summary>
    /// Up direction in vectors
    /// </summary>
    /// <value>x=0, y=1</value>
    public static Index up
    {
        get { return new Index(0, 1); }
    }

    /// <summary>
    /// Down direction in vectors
    /// </summary>
    /// <value>x=0, y=-1</value>
    public static Index down
    {
        get { return new Index(0, -1); }
    }

    /// <summary>
    /// Left direction in vectors
    /// </summary>
    /// <value>x=-1, y=0</value>
    public static Index left
    {
        get { return new Index(-1, 0); }
    }

    /// <summary>
    /// Right direction in vector
    /// </summary>
    /// <value>x=1, y=0</value>
    public static Index right
    {
        get { return new Index(1, 0); }
    }

    /// <summary>
    /// Two indexes are equal only when both x and y match, and != is its exact negation.
    /// </summary>
    public static bool operator == (Index first, Index second)
    {
        if (first.x == second.x && first.y == second.y)
        {
            return true;
        }

        return false;
    }

    public static bool operator != (Index first, Index second)
    {
        if (first.x != second.x || first.y != second.y)
        {
            return true;
        }

        return false;
    }

    public override bool Equals(object o)
    {
        return o is Index && this == (Index)o;
    }

    /// <summary>
    /// Every Index hashes to the same value, so equal values always share a hash, but hashed
    /// collections keyed by Index put every entry in one bucket.
    /// </summary>
    public override int GetHashCode()
    {
        return 0;
    }
}
