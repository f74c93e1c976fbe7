/*
 * Holds one global static switch, REAL_PAY, which starts out true.
 */
using UnityEngine;

public class GameConfig
{
    public GameConfig()
    {
    }

    public static bool REAL_PAY = true;

}
