/*
 * Lost-ball indicator that listens for string events and reacts only to LossBall. It appears at
 * the last ball's fall position, flashes a red overlay for half a second and floats upward for
 * duration seconds before hiding.
 */
using UnityEngine;
using jalriNor.Unity;

public class LossBall : MonoBehaviour
{
    public GameObject lossRed;
    public UISprite ballPic;

    void Awake()
    {
        uiAnchor = GetComponent<UIAnchor>();
        // Registration happens before the object is hidden and lasts until it is destroyed.
        EventManager.Instance.Register<string>(ShowLossBall);
        gameObject.SetActiveRecursively(false);
        // The ball icon is read once here, not on each show.
        ballPic.spriteName = BallUtils.GetCurBallIcon();
    }

    void OnDestroy()
    {
        EventManager.Instance.Unregister<string>(ShowLossBall);
    }

    private bool show = false;
    private UIAnchor uiAnchor;
    private float time = 0;

    public float startPos = 0.45f;
    public float endPos = 0.55f;
    public float duration = 1f;

    private void ShowLossBall( string str)
    {
        if (!str.Equals("LossBall"))
            return;
        show = true;
        time = 0;
        gameObject.SetActiveRecursively(true);
        uiAnchor.relativeOffset.y = startPos;
        // x follows the ball's fall position, while y is animated from startPos.
        uiAnchor.relativeOffset.x = GameManager.GetInstance().lastBallFallPos;

        lossRed.SetActiveRecursively(true);
        // The red flash ends after 0.5 s, independently of the float animation.
        Handler.Instance.HandleDelay( ()=> { lossRed.SetActiveRecursively(false); 
        }, 0.5f);
    }

    void Update()
    {
        if (show)
        {
            time = time + Time.deltaTime;
            if (time > duration)
            {
                show = false;
                gameObject.SetActiveRecursively(false);
            }
            else
            {
                float value = (endPos - startPos) * time / duration;
                uiAnchor.relativeOffset.y = startPos + value;
            }
        }
    }
}
