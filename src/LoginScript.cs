/*
 * Links Facebook login to Firebase authentication and uses the Realtime Database for the
 * leaderboard, the top scorer, winners, configuration, play counts and contact details. Awake
 * initialises the Facebook SDK; its callback either resumes an existing session or clears cached
 * player data. A successful login exchanges the Facebook token for a Firebase credential and sets
 * firebaseUID, which keys each player's database entry. Database replies arrive on background
 * tasks, so results handed to other components are queued onto the main thread through
 * UnityMainThreadDispatcher. Identity is cached in PlayerPrefs under temail, tname and tuid, and
 * the static topperList and playerGlobal share fetched leaderboard data.
 */
using Facebook.Unity;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using SimpleJSON;
using UnityEngine.Events;
using Firebase.Auth;
using Firebase.Database;

public class LoginScript : MonoBehaviour
{
	/// <summary>
	/// Root node under which each player's entry is stored, keyed by Firebase user id; every
	/// leaderboard path here is built from it.
	/// </summary>
	public String LeaderboardDBKey="Leaders" ;
	/// <summary>
	/// Facebook user id, from PlayerPrefs on a resumed session or from the Graph API reply;
	/// separate from firebaseUID, which keys database entries.
	/// </summary>
	public String uid ="";
	public string firebaseUID="";
	public String name="";
	public String email="";
	/// <summary>
	/// Database root set in Start; submitScore, submitNumberOfGames and submitContactDetails write
	/// through it, so Start must have run first.
	/// </summary>
	private DatabaseReference reference;
	public static string proPic;
	public Leaderboard leaderBoard;
	public ScoreController scoreController;
	/// <summary>
	/// Set by getTopper from a background task when a top entry is read; valueAssigned becomes true
	/// at that point and is not reset here.
	/// </summary>
	public static Player playerGlobal;
	public static bool valueAssigned;
	public BeatScreen beatScreen;
	/// <summary>
	/// Shared with other scripts; getLeaders clears and refills it with the highest runs first.
	/// </summary>
	public static List<Player> topperList = new List<Player>();

	/// <summary>
	/// InitCallback toggles loginBtn and logOutbtn, while facebookLogin and retreive_pro_pic_url
	/// toggle LoginBtn and LogOutBtn.
	/// </summary>
	public GameObject loginBtn;
	public GameObject logOutbtn;
	public Sprite defaultImg;

	public Image playerImage;
	public Text playerName_;
	public Image currentPlayer;
	public Sprite currentPlayer_default;


	public GameObject LoginBtn;
	public GameObject LogOutBtn;
	public GameObject alertObject;
	public Text alertText;

	/// <summary>
	/// Guards getLeaders against overlapping requests; set before the query and cleared when it
	/// fails or finishes.
	/// </summary>
	public bool leaderBoardCalled;


	public InputField emailText;
	public InputField phoneText;
	public SetWinnersMenu setWinners;


	public GameObject claimWindow;
	public ImageHandler ImageHandlerCs;
	public VersionCheck versionCheck;




	/// <summary>
	/// Initialises the Facebook SDK only once; if it is already initialised, InitCallback is not
	/// triggered from here.
	/// </summary>
	void Awake()
 	{
        if (!FB.IsInitialized) {

            FB.Init(InitCallback, OnHideUnity);
        } 

    }

	/// <summary>
	/// Gets the database root, then starts three independent reads whose results arrive later on
	/// background tasks, in no fixed order.
	/// </summary>
	void Start () 
    {
		reference = FirebaseDatabase.DefaultInstance.RootReference;
		getTopper();
		getWinners();
		getConfiguration();
   	}
		
	void Update () 
    {
		
	}

	 

	   /// <summary>
	   /// With a Facebook session, reloads the cached identity, fetches the picture and signs into
	   /// Firebase; otherwise signs out of Firebase and wipes the cached identity and local high
	   /// score.
	   /// </summary>
	   private void InitCallback ()
    {
        if (FB.IsInitialized) {
            // Signal an app activation App Event

            FB.ActivateApp();
    
				if(FB.IsLoggedIn){
                    
		    		StartCoroutine(retreive_pro_pic_url());
					// On this path name, email and uid come only from PlayerPrefs, since fbAPI is
					// not called here.
					uid=PlayerPrefs.GetString("tuid", "");
					email=PlayerPrefs.GetString("temail", "");
					name=PlayerPrefs.GetString("tname", "");
					loginBtn.SetActive(false);
					logOutbtn.SetActive(true);
					
					firebaseLogin();
		  		}else{
			  		// Firebase is signed out as well, so both sign-in states agree.
			  		FirebaseAuth.DefaultInstance.SignOut();
					PlayerPrefs.SetString("temail", "");
					PlayerPrefs.SetString("tname", "");
					PlayerPrefs.SetString("tuid", "");
					PlayerPrefs.SetInt("localHighscore",0);
					PlayerPrefs.Save();

					loginBtn.SetActive(true);
					logOutbtn.SetActive(false);
		    	}
        } 

    }

    /// <summary>
    /// Facebook calls this when its UI covers or uncovers the game; a timeScale of 0 freezes
    /// time-based updates until the game is shown again.
    /// </summary>
    private void OnHideUnity(bool isGameShown)
    {
        if (!isGameShown) {
            // Pause the game - we will need to hide
            Time.timeScale = 0;
        } else{
            // Resume the game - we're getting focus again
            Time.timeScale = 1;
        }
    }




	/// <summary>
	/// Needs a current Facebook access token.
	/// </summary>
	public void firebaseLogin(){
		FirebaseAuth auth = FirebaseAuth.DefaultInstance;
		Credential credential =
    	FacebookAuthProvider.GetCredential(Facebook.Unity.AccessToken.CurrentAccessToken.TokenString);
		// The continuation runs on a task thread, which is why the calls into ScoreController
		// below are queued to the main thread.
		auth.SignInWithCredentialAsync(credential).ContinueWith(task => {
		if (task.IsCanceled) {
		 Debug.LogError("SignInWithCredentialAsync was canceled.");
		return;
		}
		if (task.IsFaulted) {
			Debug.LogError("SignInWithCredentialAsync encountered an error: " + task.Exception);
			return;
		}	

  		Firebase.Auth.FirebaseUser newUser = task.Result;
		Debug.LogFormat("User signed in successfully: {0} ({1})",
		newUser.DisplayName, newUser.UserId);

		// Set before the queued work and getYourScore run, since they read firebaseUID.
		firebaseUID=auth.CurrentUser.UserId;

		UnityMainThreadDispatcher.Instance().Enqueue(() =>
        {
            scoreController.submitScore();
        });
		UnityMainThreadDispatcher.Instance().Enqueue(() =>
        {
            getNumberOfGames();
        });
		       
				// Called directly on the task thread; it only starts another database read and
				// queues its own ScoreController call.
				getYourScore();
		});
	}

	/// <summary>
	/// Reads this player's stored runs and passes them to ScoreController; does nothing until
	/// firebaseUID is set, and a missing entry leaves the local high score unchanged.
	/// </summary>
	public void getYourScore(){
		if(firebaseUID!=""){
				FirebaseDatabase.DefaultInstance
        	.GetReference(LeaderboardDBKey+"/"+firebaseUID+"/runs").GetValueAsync().ContinueWith(task => {
				if(task.IsFaulted){
						print("DataSnapshot error ");
						return;
				}
				if(task.IsCompleted){
						print("DataSnapshot ok ");
						DataSnapshot snapshot = task.Result;
						print("========================================================="+LeaderboardDBKey+"/"+firebaseUID+"/runs");
						print("==============="+"UR SCORE"+"============"+snapshot.Value+"==============================");
						print("=========================================================");   

						if(snapshot.Value != null)
						UnityMainThreadDispatcher.Instance().Enqueue(() =>
						{
							 // The cast expects runs stored as an integer, which the database
							 // returns as long, matching what Player.ToDictionary writes.
							 scoreController.setLocalHighScore((long)snapshot.Value);
						});

				}
			});
			
			
		}
	}

	/// <summary>
	/// Reads the configuration node once, handing the whole dictionary to VersionCheck and
	/// numberOfGamesForAds to ScoreController, both on the main thread. The node must hold
	/// androidUpdateURL and numberOfGamesForAds, which are read directly.
	/// </summary>
	public void getConfiguration(){
			FirebaseDatabase.DefaultInstance
        	.GetReference("configuration").GetValueAsync().ContinueWith(task => {
				if(task.IsFaulted){
						print("DataSnapshot error ");
						return;
				}
				if(task.IsCompleted){
						print("DataSnapshot ok ");
						DataSnapshot snapshot = task.Result;
						Dictionary<string, System.Object> configuration = snapshot.Value as Dictionary<string, System.Object>;
						print("######################### configuration ######################## " + (configuration["androidUpdateURL"]));
											UnityMainThreadDispatcher.Instance().Enqueue(() =>
						{
								versionCheck.setConfiguration(configuration);
						});
					UnityMainThreadDispatcher.Instance().Enqueue(() =>
						{
							 scoreController.setGamesCountConfiguration((long)configuration["numberOfGamesForAds"]);
						});

						
				}
			});

	
		}

	/// <summary>
	/// Works as a toggle. When logged in it logs out of Facebook and Firebase, wipes the cached
	/// identity and resets the picture, name and buttons; otherwise it zeroes the local high score
	/// and requests public_profile and email, continuing in AuthCallback.
	/// </summary>
	public void facebookLogin(){
		if(Facebook.Unity.FB.IsLoggedIn){
			 FB.LogOut();
			 FirebaseAuth.DefaultInstance.SignOut();
			PlayerPrefs.SetString("temail", "");
			PlayerPrefs.SetString("tname", "");
			PlayerPrefs.SetString("tuid", "");
			PlayerPrefs.SetInt("localHighscore",0);
			PlayerPrefs.Save();
			LoginBtn.SetActive(true);
			LogOutBtn.SetActive(false);
			playerImage.sprite=defaultImg;
			currentPlayer.sprite=currentPlayer_default;
		    playerName_.text="Player";
		}
		else{
				PlayerPrefs.SetInt("localHighscore",0);
				PlayerPrefs.Save();
				print("call_login ");
				var perms = new List<string>() {"public_profile", "email"};
				FB.LogInWithReadPermissions(perms, AuthCallback);
			}
	}

	/// <summary>
	/// On success signs into Firebase, requests name and email from the Graph API, loads the
	/// picture, zeroes the local high score and shows a confirmation alert; on failure only the
	/// error is printed.
	/// </summary>
	void AuthCallback (ILoginResult result) {
		if (FB.IsLoggedIn) {
			print("call_login Success");
		    // AccessToken class will have session details
		    string userId = Facebook.Unity.AccessToken.CurrentAccessToken.UserId;
		    firebaseLogin();
		    // Print current access token's User ID
		    print("User Id "+userId);
		    fbAPI("?fields=name,email");
		    StartCoroutine(retreive_pro_pic_url());
		    PlayerPrefs.SetInt("localHighscore",0);
			PlayerPrefs.Save();
			enableAlert("Successfully logged in");
		} else {
		    print("call_login error"+result.Error);
		}
	}

	/// <summary>
	/// Asks the Graph API for a square 284-pixel picture with redirect=false, so the reply is JSON
	/// holding data.url instead of the image; that URL goes to the static proPic and to
	/// ImageHandler for currentPlayer.
	/// </summary>
	IEnumerator retreive_pro_pic_url(){
		if(FB.IsLoggedIn){
		 	string query = "https://graph.facebook.com/"+ Facebook.Unity.AccessToken.CurrentAccessToken.UserId +"/picture?type=square&height=284&width=284&redirect=false";
		    query+="&access_token="+Facebook.Unity.AccessToken.CurrentAccessToken.TokenString;
		    var www = UnityWebRequest.Get(query);
            yield return www.Send();
  		    var N = JSON.Parse(www.downloadHandler.text);
		    print("proPicUrl "+N["data"]["url"]);
		    proPic=N["data"]["url"];
		    LoginBtn.SetActive(false);
		   	LogOutBtn.SetActive(true);

			ImageHandlerCs.handleImage(proPic,currentPlayer);
			
		}
	}

	
   	/// <summary>
   	/// Prepends me, so fbAPI("?fields=name,email") asks for the current user's name and email; does
   	/// nothing when logged out.
   	/// </summary>
   	public void fbAPI(string query){
		if (FB.IsLoggedIn) 
		    FB.API ("me"+query, HttpMethod.GET, APICallback, null);	
 	}

   	/// <summary>
   	/// Overwrites only the fields present in the reply, then caches all three in PlayerPrefs so
   	/// InitCallback can reload them on the next launch.
   	/// </summary>
   	void APICallback (IGraphResult result) {
        print("APICallback");
		print(result.RawResult);
		var N = JSON.Parse(result.RawResult);
		if(N["name"]!=null){
			print("Name "+N["name"]);
			name=N["name"];
		}
		if(N["email"]!=null){
			print("Email "+N["email"]);
			email=N["email"];
		}

		if(N["id"]!=null){
			print("id "+N["id"]);
			uid=N["id"];
		}
		PlayerPrefs.SetString("temail",email);
		PlayerPrefs.SetString("tname",name);
		PlayerPrefs.SetString("tuid",uid);
		PlayerPrefs.Save();

    }

		/// <summary>
		/// Merges the player's fields into LeaderboardDBKey/firebaseUID with UpdateChildrenAsync,
		/// so other children such as numberOfGames are kept; the write is not awaited.
		/// </summary>
		public void submitScore(String name,String uid,String email,String proPic,long runs,long balls,long sixes,long fours){
			Player player = new Player(name,uid,email,proPic,runs,balls,sixes,fours);

			

			Dictionary< String, System.Object > entry = player.ToDictionary();
			reference.Child(LeaderboardDBKey).Child(firebaseUID).UpdateChildrenAsync(entry);
		}

		/// <summary>
		/// Moves pending games from gamesCountExtra into gamesCount and uploads the total. On quit
		/// it always does so; otherwise only when more than ten are pending, e.g. 11 pending with
		/// 40 counted uploads 51 and resets pending to 0. Without a Firebase user the upload is
		/// skipped but the local transfer still happens.
		/// </summary>
		public void submitNumberOfGames(bool fromQuit){

			print("submitNumberOfGames "+scoreController.gamesCount);
			if(fromQuit){
				scoreController.gamesCount=scoreController.gamesCount+scoreController.gamesCountExtra;
					if(firebaseUID!=""){
						Dictionary< String, System.Object > numberOfGames = new Dictionary< String, System.Object >();
						numberOfGames.Add("numberOfGames",scoreController.gamesCount);
						reference.Child(LeaderboardDBKey).Child(firebaseUID).UpdateChildrenAsync(numberOfGames);
					}
					scoreController.gamesCountExtra=0;
					// The saved pending count is zeroed together with the field, so both hold the
					// same value.
					PlayerPrefs.SetInt("gamesCountExtra",0);
					PlayerPrefs.Save();
			}
			else if(scoreController.gamesCountExtra>10){
				scoreController.gamesCount=scoreController.gamesCount+scoreController.gamesCountExtra;
					if(firebaseUID!=""){
						Dictionary< String, System.Object > numberOfGames = new Dictionary< String, System.Object >();
						numberOfGames.Add("numberOfGames",scoreController.gamesCount);
						reference.Child(LeaderboardDBKey).Child(firebaseUID).UpdateChildrenAsync(numberOfGames);
					}
				scoreController.gamesCountExtra=0;
				PlayerPrefs.SetInt("gamesCountExtra",0);
				PlayerPrefs.Save();
			}

		}

		/// <summary>
		/// Submits only when both input fields are non-empty.
		/// </summary>
		public void callSubmitContactDetails(){

			if(emailText.text!="" && phoneText.text!=""){
				submitContactDetails(emailText.text,phoneText.text);
			}
		}




		/// <summary>
		/// Needs a Firebase user. Both keys are written straight under Contacts with
		/// UpdateChildrenAsync, replacing any values already there, then the claim window closes
		/// and an alert is shown.
		/// </summary>
		public void submitContactDetails(string contactEmail, string contactPhone){
            print("&&&&&&&&&&&&&&&&&&&&& "+firebaseUID+" "+contactEmail+" "+contactPhone);
			if(firebaseUID!=""){
				ContactDetails contactDetails = new ContactDetails(contactEmail,contactPhone);
				Dictionary< String, System.Object > entry = contactDetails.ToDictionary();
				reference.Child("Contacts").UpdateChildrenAsync(entry);
				claimWindow.SetActive(false);
				enableAlert("Contact you soon.");
			}
		}

		/// <summary>
		/// Only for players logged into Facebook; uploads with the cached identity, then updates
		/// the local high score through ScoreController.
		/// </summary>
		public void callSubmitScore(long runs,long balls,long sixes,long fours){
			print("callSubmitScore "+name+" "+uid+"  "+runs);
			if(FB.IsLoggedIn){
				submitScore(name,uid,email,proPic,runs,balls,sixes,fours);
				scoreController.setLocalHighScore(runs);
			}
			
		}


		/// <summary>
		/// Reads this Firebase user's stored play count and passes it to
		/// ScoreController.updateGamesCount on the main thread; an absent value changes nothing.
		/// </summary>
		public void getNumberOfGames(){
			FirebaseDatabase.DefaultInstance
        	.GetReference("/"+LeaderboardDBKey+"/"+firebaseUID+"/numberOfGames").GetValueAsync().ContinueWith(task => {
				if(task.IsFaulted){
						print("DataSnapshot error ");
						return;
				}
				if(task.IsCompleted){
						DataSnapshot snapshot = task.Result;
						print("#########################numberOfGames######################## "+snapshot.Value);
						if(snapshot.Value != null)
						UnityMainThreadDispatcher.Instance().Enqueue(() =>
						{
							 scoreController.updateGamesCount((long)snapshot.Value);
						});			
				}
			});
		
     	}

		/// <summary>
		/// Reads four fixed keys, two winner names and two picture URLs, from the Winners node and
		/// passes them to SetWinnersMenu on the main thread.
		/// </summary>
		public void getWinners(){
		FirebaseDatabase.DefaultInstance
        	.GetReference("Winners").GetValueAsync().ContinueWith(task => {
				if(task.IsFaulted){
						print("DataSnapshot error ");
						return;
				}
				if(task.IsCompleted){
						Dictionary<string, System.Object> winners = task.Result.Value as Dictionary<string, System.Object>;

												
						string winnerOneUrl=(string)winners["winner_1_url"];
						string winnerOneName=(string)winners["winner_1_name"];
						string winnerTwoUrl=(string)winners["winner_2_url"];
						string winnerTwoName=(string)winners["winner_2_name"];
						UnityMainThreadDispatcher.Instance().Enqueue(() =>
						{
							 setWinners.setDateForWinners(winnerOneName,winnerOneUrl, winnerTwoName, winnerTwoUrl); 
						});

				}
			});
		
     	}
		

		/// <summary>
		/// Orders entries by runs and keeps only the last, which has the most runs, so the loop
		/// runs at most once; that entry goes into playerGlobal and its stats go to BeatScreen.
		/// </summary>
		public void getTopper(){
			
			FirebaseDatabase.DefaultInstance
        	.GetReference(LeaderboardDBKey).OrderByChild("runs").LimitToLast(1).GetValueAsync().ContinueWith(task => {
				if(task.IsFaulted){
						print("DataSnapshot error ");
						return;
				}
				if(task.IsCompleted){
						print("DataSnapshot ok 1");
						print("DataSnapshot ok 2");
						DataSnapshot snapshot = task.Result;
						Dictionary<string, System.Object> l_leaders = snapshot.Value as Dictionary<string, System.Object>;
						print("DataSnapshot "+l_leaders?.Count); 
						foreach (DataSnapshot childSnapshot in snapshot.Children) {                                         
    						// Each child must hold every field with the types Player.ToDictionary
    						// writes, since they are cast directly.
    						long runs=(long)((Dictionary<string, System.Object>)childSnapshot.Value)["runs"];
							print("runs "+runs);
							string email	=(string)((Dictionary<string, System.Object>)childSnapshot.Value)["email"];
							string name		=(string)((Dictionary<string, System.Object>)childSnapshot.Value)["name"];
							string proPic   =(string)((Dictionary<string, System.Object>)childSnapshot.Value)["proPic"];
                            string uid		=(string)((Dictionary<string, System.Object>)childSnapshot.Value)["uid"];
							long balls	=(long)((Dictionary<string, System.Object>)childSnapshot.Value)["balls"];
							long sixes	=(long)((Dictionary<string, System.Object>)childSnapshot.Value)["sixes"];
							long fours	=(long)((Dictionary<string, System.Object>)childSnapshot.Value)["fours"];
							print("name "+name);
							print("F_FB#################################################NAME : "+name+" runs : "+runs);
							 playerGlobal = new Player(name,uid,email,proPic,runs,balls,sixes,fours);
							 valueAssigned=true;
							// Strike rate is runs per 100 balls, e.g. 45 runs off 30 balls gives
							// 150; with 0 balls the float division gives infinity, or NaN when
							// runs is also 0.
							float strikeRate=(float)runs/balls*100.0f;
							UnityMainThreadDispatcher.Instance().Enqueue(() =>
						{
							beatScreen.setBeatdata(runs,balls,strikeRate,sixes,fours,proPic);
						});
						}
				}
				
			});
			

			
		}

		
		


		/// <summary>
		/// Fetches the top 50 entries by runs. The database returns them in ascending order, so the
		/// list is reversed to put the highest first before the leaderboard redraws on the main
		/// thread.
		/// </summary>
		public void getLeaders(){

			if(!leaderBoardCalled){
			
			
			
			leaderBoardCalled=true;
			FirebaseDatabase.DefaultInstance
        	.GetReference(LeaderboardDBKey).OrderByChild("runs").LimitToLast(50).GetValueAsync().ContinueWith(task => {
				if(task.IsFaulted){
						print("DataSnapshot error ");
						leaderBoardCalled=false;
						return;
				}
				if(task.IsCompleted){
						print("DataSnapshot ok 1");
						// Cleared only once data arrives, so a failed query leaves the previous
						// list in place.
						topperList.Clear();
						print("DataSnapshot ok 2");
						DataSnapshot snapshot = task.Result;
						Dictionary<string, System.Object> l_leaders = snapshot.Value as Dictionary<string, System.Object>;
						print("DataSnapshot "+l_leaders?.Count); 
						foreach (DataSnapshot childSnapshot in snapshot.Children) {                                         
    						long runs=(long)((Dictionary<string, System.Object>)childSnapshot.Value)["runs"];
							print("runs "+runs);
							string email	=(string)((Dictionary<string, System.Object>)childSnapshot.Value)["email"];
							string name		=(string)((Dictionary<string, System.Object>)childSnapshot.Value)["name"];
							string proPic   =(string)((Dictionary<string, System.Object>)childSnapshot.Value)["proPic"];
                            string uid		=(string)((Dictionary<string, System.Object>)childSnapshot.Value)["uid"];
							long balls	=(long)((Dictionary<string, System.Object>)childSnapshot.Value)["balls"];
							long sixes	=(long)((Dictionary<string, System.Object>)childSnapshot.Value)["sixes"];
							long fours	=(long)((Dictionary<string, System.Object>)childSnapshot.Value)["fours"];
							print("name "+name);
							print("F_FB#################################################NAME : "+name+" runs : "+runs);
							Player player = new Player(name,uid,email,proPic,runs,balls,sixes,fours);
							topperList.Add(player);
							print("#########################topperList########################"+topperList.Count);
						}

						topperList.Reverse();

						UnityMainThreadDispatcher.Instance().Enqueue(() =>
						{
						leaderBoard.renderInUI();
						});

						 // Also reset after success, allowing later refreshes.
						 leaderBoardCalled=false;
				}
				
			});

		}
		}
		
		/// <summary>
		/// Hides the please-login panel, shows the message and schedules disableAlert by name after
		/// two seconds, so that method must keep its name.
		/// </summary>
		public void enableAlert(String text){
			leaderBoard.pleaseLoginPanel.SetActive(false);
			alertText.text=text;
			alertObject.SetActive(true);
			Invoke("disableAlert",2);
		}

		public void disableAlert(){
			alertObject.SetActive(false);
		}
	
}
