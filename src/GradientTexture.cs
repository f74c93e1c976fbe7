/*
 * On high or mid system levels, a renderer with no main texture gets a generated radial gradient
 * and the "Custom/UnlitTexture" shader. Other system levels and renderers that already have a
 * texture are left as they are.
 */
using UnityEngine;
using jalriNor.Unity;

public class GradientTexture : MonoBehaviour {

    public int width = 512;

	public Color maxColor =  new Color(219.0f/255.0f, 232.0f/255.0f, 240.0f/255.0f);

    public float midPecent = 0.5f;

    private Vector2 center = new Vector2(0.5f, 0.5f);//center


    void Start()
    {
		// check for SysInfo
		if(SysInfoManager.IsSysLevelHighOrMid){
			Texture mainTexture = renderer.material.mainTexture;
			if(!mainTexture){
				renderer.material.mainTexture = GetGradientTexture2D(width);
				renderer.material.shader = Shader.Find("Custom/UnlitTexture");
			}
		}
    }

	/// <summary>
	/// Each pixel's distance from the centre is divided by the centre-to-corner distance, then
	/// remapped so that midPecent lands at 0.5. The value is then inverted and used to blend
	/// maxColor toward white. The centre is white and the corners are maxColor. With midPecent 0.5,
	/// a pixel at 0.25 stays 0.25, inverts to 0.75 and is 75% of the way to white.
	/// </summary>
	Texture2D GetGradientTexture2D(int widthHeight) {
		
		Texture2D gradientTexture = new Texture2D(widthHeight, widthHeight);
		
		Vector2 curCenter = center * widthHeight;
		
		for (int i = 0; i < widthHeight; i++) {
			for (int j = 0; j < widthHeight; j++) {
				Vector2 curPos = new Vector2(i, j);
				//dis in [0, 1]
				float dis = Vector2.Distance(curPos, curCenter) / Vector2.Distance(Vector2.zero, curCenter);
				if (dis < midPecent) {
					dis = 0.5f * dis / midPecent;
				}
				else {
					dis = 0.5f + 0.5f *(dis - midPecent)/(1 - midPecent);
				}
				dis = Mathf.Abs(1.0f - Mathf.Clamp(dis, 0.0f, 1.0f));

				Color curColor = new Color(maxColor.r + (1.0f - maxColor.r)*dis, maxColor.g + (1.0f - maxColor.g)*dis, maxColor.b + (1.0f - maxColor.b)*dis, 1.0f);
				
				gradientTexture.SetPixel(i, j, curColor);
			}
		}
		
		gradientTexture.Apply();
		return gradientTexture;
	}
}
