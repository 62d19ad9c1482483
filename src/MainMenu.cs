/*
 * Hides the main menu panel to start play, and passes leaderboard requests to
 * Leaderboard.renderInUI.
 */
using UnityEngine;

public class MainMenu : MonoBehaviour
{
    public GameObject MainMenuPanel;
    public Leaderboard LeaderboardCs;
    public void startGame()
    {
        MainMenuPanel.SetActive(false);
    }

    public void showLeaderBoard() { 
        LeaderboardCs.renderInUI();
    }
}
