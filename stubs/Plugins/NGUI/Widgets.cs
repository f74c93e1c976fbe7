// Stands in for NGUI's widgets (UIWidget, UILabel, UISprite, UITexture, UIAtlas, UIFont, UIButton, UIInput): they hold their values.
using UnityEngine;

public class UIWidget : MonoBehaviour
{
	public Color color = Color.white;
	public float alpha { get { return color.a; } set { color.a = value; } }
}

public class UILabel : UIWidget
{
	public string text = "";
	public UIFont bitmapFont;
}

public class UISprite : UIWidget
{
	public string spriteName;
	public UIAtlas atlas;
	public float fillAmount = 1f;
}

public class UITexture : UIWidget
{
	public Texture mainTexture;
}

public class UIAtlas : MonoBehaviour { }

public class UIFont : MonoBehaviour { }

public class UIButton : MonoBehaviour { }

public class UIInput : MonoBehaviour
{
	public string value = "";
	// What the scene binds to the submit: functionName is sent to eventReceiver without an argument.
	public GameObject eventReceiver;
	public string functionName = "OnSubmit";

	public void Submit()
	{
		if (enabled && eventReceiver) eventReceiver.SendMessage(functionName, SendMessageOptions.DontRequireReceiver);
	}
}
