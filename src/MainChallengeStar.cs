/*
 * Shows collected stars over the maximum, refreshed on Awake and on each enable, with the maximum
 * zero-padded: 7 of 45 reads 7/045.
 */
using UnityEngine;

public class MainChallengeStar : MonoBehaviour {
    private UILabel lbStarNum;

    private void Awake()
    {
        lbStarNum = GetComponent<UILabel>();
        UpdateStars();
    }

    void OnEnable()
    {
        UpdateStars();
    }

    private void UpdateStars()
    {
        int maxNum = GameController.GetInstance().GlobalModel.GetMaxStarNum();
        int curNum = GameController.GetInstance().GlobalModel.GetCurStarNum();
        lbStarNum.text = "[FBB71D]" + curNum + "[FFFFFF]/" + string.Format("{0:D3}", maxNum);
    }
}
