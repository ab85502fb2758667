/*
 * Holds a fixed set of button name strings as public instance fields; every new instance starts
 * with the same values, and any field can be reassigned on that instance.
 */
using UnityEngine;

public class ButtonEndGame
{
    public string nextMap = "Next Map";
    public string back = "Back Map";
    public string faceBook = "FaceBook";
    public string shareFace = "ShareFace";
    public string inviteFace = "InviteFace";
    public string restartMission = "Restart Mission";
    public string rate = "Rate Game";
    public string ButtonShop = "Button_Shop";
    public string getMoney = "Button_GetMoney";
    public string moreGame = "More_Game";
    public string soundNormal = "Button_SoundNormal";
    public string soundTrack = "Button_SoundTrack";
    public string leaderBoard = "ButtonLeaderBoard";
}
