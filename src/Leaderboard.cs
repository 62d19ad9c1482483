/*
 * Rebuilds the leaderboard from the static LoginScript.topperList. Old cards are destroyed, and
 * one card per entry is created in list order and filled through SetTopper. The scroll view is
 * then sent back to the top a moment later, and a login prompt shows when Facebook reports no
 * active session.
 */
using Firebase.Database;
using UnityEngine;
using UnityEngine.SceneManagement;
using GoogleMobileAds.Api;
using UnityEngine.UI;
using Facebook.Unity;
using Firebase.Auth;

public class Leaderboard : MonoBehaviour
{
    public GameObject playerCardPrefab;
    public GameObject topperParent;
    public GameObject topperpanel;
    public GameObject pleaseLoginPanel;
    private bool isLogin = true;
    public ScrollRect listVew;
 

  
    public void renderInUI() {
        print("$$$$$$$$$$$$$$$ renderInUI " + FB.IsLoggedIn);
        topperpanel.SetActive(true);
       
        //destroy existing topper panal
        foreach (Transform child in topperParent.transform)
        {
            // Destroy takes effect at the end of the frame, so the old cards still exist while the
            // new ones are added beside them.
            Destroy(child.gameObject);
        }
        
        for (int i = 0; i < LoginScript.topperList.Count; i++) { 
            GameObject playerCard = Instantiate(playerCardPrefab);
            playerCard.transform.SetParent(topperParent.transform, false);
            Player top = LoginScript.topperList[i];
            playerCard.GetComponent<SetTopper>().setData(top.name, top.proPic, top.runs, top.sixes, top.fours, top.balls);
        }
        // Invoke finds setList by its name as a string, so renaming that method quietly stops the
        // scroll reset.
        Invoke("setList", 0.2f);
        

        if (FB.IsLoggedIn)
        {
            pleaseLoginPanel.SetActive(false);
        }
        else
        {
            pleaseLoginPanel.SetActive(true);
        }
        
}

    void setList() {
        listVew.verticalNormalizedPosition = 1;
    }

    public void testCall()
    {
        renderInUI();
    }
}
