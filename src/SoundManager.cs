using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Start is empty, so nothing here plays or toggles sound.
/// </summary>
public class SoundManager : MonoBehaviour
{
    public AudioSource audio;
    public AudioClip button_touch_sound;
    public Button soundButton;
    public Sprite[] soundBtn;
    bool isMute;
    // Start is called before the first frame update
    void Start()
    {
        
    }
}
