/*
 * A singleton reward popup. ShowReward activates the panel, plays the gem sound and shows only the
 * icon that matches rewardType. ShowRewardPre also shows a progress bar and hides the OK button.
 * ClickOK hides the panel.
 */
using UnityEngine;
using jalriNor.Unity;
using yX.Cs;
using jalriNor.Excel;
public class RewardFloatPanel : SingletonScript<RewardFloatPanel>
{
	public GameObject panelReward;
	public GameObject btnOK;
	public UILabel rewardNum;
	public UISprite rewardGem;
	public UISprite rewardSkill;
    public GameObject rewardBall;
    public UISprite rewardLto, rewardBuilding;
    public UISprite rewardBallPic;
	public GameObject rewardPre;
	public UILabel lbPregress;
	public UIStretch progress;

	// Use this for initialization
    void Awake()
    {
        base.Awake();    
		btnOK.GetComponent<NGUIClick>().onClick += ClickOK;
	}
	
	public void ShowReward (string rewardType, string icon, int num) 
    {
		panelReward.SetActiveRecursively(true);
		SingletonScript<SoundManager>.Instance.PlayEffect(SoundURL.GEM,false);
		// The recognised types are gem, skill, ball, lto and building. Any other string hides all
		// five icons but still shows the count. Every icon except the gem sprite receives the icon
		// name.
		rewardGem.gameObject.SetActiveRecursively(rewardType.Equals("gem"));
		rewardSkill.gameObject.SetActiveRecursively(rewardType.Equals("skill"));
        rewardBall.SetActiveRecursively(rewardType.Equals("ball"));
        rewardLto.gameObject.SetActiveRecursively(rewardType.Equals("lto"));
        rewardBuilding.gameObject.SetActiveRecursively(rewardType.Equals("building"));
		rewardSkill.spriteName = icon;
        rewardBallPic.spriteName = icon;
        rewardLto.spriteName = icon;
        rewardBuilding.spriteName = icon;
		rewardNum.text = "+" + num;
		rewardPre.SetActiveRecursively(false);
	}

    private void ClickOK(GameObject go, object obj)
    {
        panelReward.SetActiveRecursively(false);
    }

	public void ShowRewardPre(string rewardType, string icon, int num,string lb, float x)
	{
		// ShowReward must run first because it hides rewardPre. In the opposite order the progress
		// area would stay hidden.
		ShowReward(rewardType,icon,num);
		rewardPre.SetActiveRecursively(true);
		btnOK.SetActiveRecursively(false);
		lbPregress.text = lb;

		// x sets the bar's width relative to its reference, so 0.5 gives half the full length.
		progress.relativeSize.x = x;
	}
}
