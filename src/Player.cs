/*
 * Carries one leaderboard entry, a player's identity, picture link and batting totals, and
 * converts it to the dictionary shape that is written to and read back from the database.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

public class Player:MonoBehaviour	
{
		public string name;
		public string uid;
		public string email;
		public string proPic;
		public long runs;
		public long balls;
		public long sixes;
		public long fours;

		
	// Use this for initialization
	void Start ()
	{
	}

	// Update is called once per frame
	void Update () 
	{
	}

	public Player (string name,string uid,string email,string proPic,long runs,long balls,long sixes,long fours)
	{
		this.name=name;
		this.uid=uid;
		this.email=email;
		this.proPic=proPic;
		this.runs=runs;
		this.balls=balls;
		this.sixes=sixes;
		this.fours=fours;		
	}

	/// <summary>
	/// These keys must match the names LoginScript reads back in getTopper and getLeaders, whose
	/// direct casts depend on them.
	/// </summary>
	public Dictionary<string, System.Object> ToDictionary(){
		return new Dictionary<string, System.Object>(){
			{"name",name},{"proPic",proPic},{"uid",uid},{"runs",runs},{"email",email},{"balls",balls},{"sixes",sixes},{"fours",fours}
		};
	}
}
