/*
 * Shows "Level N", where N is the zero-based game level plus one, and fades out the big label. The
 * alpha value starts at 2 and is clamped to 1, so the label stays fully opaque until SmoothDamp
 * brings the value below 1. Once it falls under 0.05, the big label and this object are both
 * destroyed.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelLabel : MonoBehaviour
{
    public Text smallLabel;
    public Text bigLabel;

    bool isStarted;

    float transparent;
    float transparentVelocity;

	// Use this for initialization
	void Start ()
    {
        int lvl = Game.Instance.level + 1;
        isStarted = true;
        smallLabel.text = "Level " + lvl.ToString();
        bigLabel.text = smallLabel.text = "Level " + lvl.ToString();

        transparent = 2; 
        transparentVelocity = 0;
	}

    void FixedUpdate()
    {
        if(isStarted)
        {
            bool isEnd = false;
            // The value eases toward 0 with a 0.5 s smooth time and moves at most 1 unit per
            // second.
            transparent = Mathf.SmoothDamp(transparent, 0, ref transparentVelocity, 0.5f, 1);
            if(transparent < 0.05f)
            {
                transparent = 0;
                isEnd = true;
            }
            var c = bigLabel.color;
            c.a = Mathf.Clamp01(transparent);
            bigLabel.color = c;

            if(isEnd)
            {
                Destroy(bigLabel.gameObject);
                Destroy(gameObject);
            }
        }
    }
}
