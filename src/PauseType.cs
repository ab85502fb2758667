/*
 * Static string names for the pause, setting and end-game buttons.
 */
using UnityEngine;

public class PauseType
{
    public static string buttonPause = "buttonPause";
    public static string buttonSetting = "buttonSetting";
    public static string endGame = "endGame";
}
