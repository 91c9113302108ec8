/*
 * Plain holder for an index, a money amount and a name, which start at zero and empty.
 */
using UnityEngine;

public class ID
{
    public ID()
    {
        index = 0;
        money = 0;
        name = string.Empty;
    }

    public int index;
    public long money;
    public string name;
}
