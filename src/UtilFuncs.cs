using System.Collections.Generic;

public class UtilFuncs
{
    /// <summary>
    /// Gives the decimal digits of value, least significant first; 0 gives an empty list.
    /// </summary>
    public static void GetIntArray(int value, out List<int> intList)
    {
        intList = new List<int>();
        while (value > 0)
        {
            intList.Add(value % 10);
            value /= 10;
        }
    }
}
