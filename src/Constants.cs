/*
 * Static ad unit identifier strings, one interstitial and one banner each for Android and iOS,
 * read without an instance.
 */
using UnityEngine;
using UnityEngine.UI;

public class Constants : MonoBehaviour 
{
    public static  string INTERSTITIAL_ANDROID = "YOUR_ANDROID_INTERSTITIAL_AD_UNIT_ID";
    public static  string BANNER_ANDROID = "YOUR_ANDROID_BANNER_AD_UNIT_ID";
    public static  string INTERSTITIAL_IOS = "YOUR_IOS_INTERSTITIAL_AD_UNIT_ID";
    public static  string BANNER_IOS = "YOUR_IOS_BANNER_AD_UNIT_ID";

}
