/*
 * Holds one rune as a sequence of point numbers and checks a traced path against it one number at
 * a time.
 */
using UnityEngine;


[System.Serializable]
public class RunaData
{
    public int[] masPoints;
    int iter = 0;
    /// <summary>
    /// Advances only on a match and returns true when the last number matches. A wrong number
    /// leaves the progress where it was.
    /// </summary>
    public bool CompareNextNumber(int number)
    {
        if(number == masPoints[iter])
        {
            iter++;
            if(iter == masPoints.Length)
            {
                return true;
            }
        }
        return false;
    }

    public void ResetEnterNumbers()
    {
        iter = 0;
    }

    public int GetLastNuber()
    {
        return masPoints[masPoints.Length - 1];
    }
}
