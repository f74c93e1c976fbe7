/*
 * Holds every skill, ball and production tile of the factory screen and resets them all to
 * unselected, which callers do just before showing their own selection.
 */
using UnityEngine;
using jalriNor.Unity;

public class BallFactoryUI : SingletonScript<BallFactoryUI> {

	public SkillSelectButton[] btnSkills;
	public BallButton[] btnBalls;
    public BallProduce[] btnProduces;

	public void UnSelectAllButtons()
	{
        for (int i = 0; i < btnSkills.Length; i++)
		{
            btnSkills[i].Unselect();
		}
        for (int i = 0; i < btnBalls.Length; i++)
		{
			btnBalls[i].Unselect();
		}
        for (int i = 0; i < btnProduces.Length; i++)
        {
            btnProduces[i].Unselect();
        }
	}

}
