/*
 * Static new-game hook with an empty body, so calling it does nothing.
 */
using UnityEngine;

public class UMsgRouter_Title 
{
    public static void StartNewGame()
    {
    }
}
