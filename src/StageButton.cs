/*
 * A stage button of the StageSelection screen: its click stores the stage's mode and settings
 * under the keys that GamePlayManager and MainMenus.loadLevel read, then loads the race scene.
 */
using UnityEngine;

public class StageButton : MonoBehaviour
{
    public MainMenus mainMenus;
    public string selectGameType = "Classic";
    public int selectedTrack;
    public float TimeLimit = 60f;
    public int NumberOfOpponents = 4;
    public int DriftTargetScore = 200;
    public int VersesAICarIndex;

    public void selectStage()
    {
        PlayerPrefs.SetString("selectGameType", selectGameType);
        PlayerPrefs.SetInt("selectedTrack", selectedTrack);
        PlayerPrefs.SetFloat("TimeLimit", TimeLimit);
        PlayerPrefs.SetInt("NumberOfOpponents", NumberOfOpponents);
        PlayerPrefs.SetInt("DriftTargetScore", DriftTargetScore);
        PlayerPrefs.SetInt("VersesAICarIndex", VersesAICarIndex);
        mainMenus.loadLevel(1);
    }
}
