using UnityEngine;

public class DemoScript : MonoBehaviour
{
    public Animator BatsManAnimation;
    public string AnimationName;
    // Update is called once per frame
    void Update()
    {
        // GetMouseButtonDown is true only on the press frame, so the state is played once per
        // press.
        if (Input.GetMouseButtonDown(0)) {
            BatsManAnimation.Play(AnimationName);
        }
    }
}
