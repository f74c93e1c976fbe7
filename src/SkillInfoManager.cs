/*
 * Fills and runs the skill detail panel. ShowInfo must run first: it activates the panel and
 * stores skillName, which the unlock and use handlers read. Unlocking checks gems, sends the
 * player to the shop when short, and otherwise unlocks the skill, makes it current and closes the
 * panel.
 */
using UnityEngine;
using jalriNor.Excel;

public class SkillInfoManager : MonoBehaviour {
	
    public UISprite skillPic;
	public UILabel lbName;
    public UILabel lbDescription;
    public UILabel lbUnlockPrice;
    public GameObject lbLocked;

    public GameObject btnUnlock;
    public GameObject btnUse;
	public UILabel lbUse;

	private string skillName;

	void Awake()
	{
        btnUnlock.GetComponent<NGUIClick>().onClick += Unlock;
        btnUse.GetComponent<NGUIClick>().onClick += UseSkill;
    }
	
	private void UseSkill(GameObject go, object obj)
	{
		DataMamager.Instance.UseSkill(skillName);
		MainUIManager.Instance.CloseSkillInfo();
	}
	
	private void Unlock(GameObject go, object obj)
	{
		ItemInfo itemInfo = GameController.GetInstance().GlobalModel.GetItemInfo(skillName);
		if(!DataMamager.Instance.IsGemEnough(itemInfo.price_count))
		{
			MainUIManager.Instance.BallToShop();
			return;
		}
		DataMamager.Instance.UnlockSkill(skillName, itemInfo.price_count);
		// A freshly unlocked skill is also made current at once.
		DataMamager.Instance.UseSkill(skillName);
        MainUIManager.Instance.CloseSkillInfo();
    }

    public void ShowInfo(string skillName)
    {
		gameObject.SetActiveRecursively(true);
		this.skillName = skillName;
		ItemInfo itemInfo = GameController.GetInstance().GlobalModel.GetItemInfo(skillName);
		jalriNor.Excel.Skill skillInfo = GameController.GetInstance().GlobalModel.GetSkill(skillName);
        lbName.text = "Skill "+ skillInfo.name;
        lbUnlockPrice.text = itemInfo.price_count.ToString();
        lbDescription.text = skillInfo.description;
        skillPic.spriteName = SkillUtils.GetSkillIcon(skillName);

        // An unlocked skill gets the use button, labelled USING when it is already current; a
        // locked one shows the unlock button and locked label instead.
        if (SkillUtils.IsSkillUnlock(skillName))
        {
			btnUse.SetActiveRecursively(true);
            btnUnlock.SetActiveRecursively(false);
            lbLocked.SetActiveRecursively(false);
			if(SkillUtils.GetCurSkillName().Equals(skillName))
			{
				lbUse.text = "USING";
			}
			else
			{
				lbUse.text = "USE";
			}
        }
        else
        {
			btnUse.SetActiveRecursively(false);
            btnUnlock.SetActiveRecursively(true);
            lbLocked.SetActiveRecursively(true);
			lbUse.text = "USE";
        }
    }
}
