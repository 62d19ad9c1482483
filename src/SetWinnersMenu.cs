/*
 * Fills a two-player winners panel, setting each name text and asking ImageHandler to load each
 * picture URL into the matching Image.
 */
using UnityEngine;
using UnityEngine.UI;

public class SetWinnersMenu : MonoBehaviour
{
public ImageHandler ImageHandlerCs;
public Text playerA_name,PlayerA_fromDate, playerA_toDate, playerB_name, PlayerB_fromDate, playerB_toDate;
public Image playerA_propic, playerB_propic;


    public void setDateForWinners(string playerA, string PlayerAImageUrl, string playerBname, string playerBimageUrl)
    {
        playerA_name.text = playerA;
		playerB_name.text = playerBname;

        // Player A's picture request is made before player B's.
        ImageHandlerCs.handleImage(PlayerAImageUrl,playerA_propic);
        ImageHandlerCs.handleImage(playerBimageUrl,playerB_propic);
    }
}
