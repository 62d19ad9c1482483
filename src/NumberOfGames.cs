/*
 * Wraps a games count and converts it to a one-entry dictionary under the key count, printing the
 * value as it does.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

public class NumberOfGames:MonoBehaviour
{

	public long gamesCount;


    public NumberOfGames(long gamesCount)
    {
        this.gamesCount=gamesCount;
    }


    public Dictionary<string, System.Object> ToDictionary()
    {
		
		Dictionary<string, System.Object> dict=new Dictionary<string, System.Object>();
		print("submitNumberOfGames NumberOfGames "+gamesCount);
		dict.Add("count",gamesCount);
		
		return dict;
    }

}
