/*
 * Holds one leaderboard entry: name, picture URL, runs, and counts of sixes, fours and balls, all
 * set together by the constructor.
 */
using UnityEngine;

public class Topper : MonoBehaviour
{
    public string playerName;
    public long runs;
    public string profileUrl;
    public long numSix;
    public long numFour;
    public long numBalls;

    public Topper(string name, string url, long runs, long numSix, long numFour, long numBalls) {
        playerName = name;
        this.runs = runs;
        profileUrl = url;
        this.numSix = numSix;
        this.numFour = numFour;
        this.numBalls = numBalls;
    }
}
