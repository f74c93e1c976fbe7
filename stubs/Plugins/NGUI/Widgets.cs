// Stands in for NGUI's widgets (UIWidget, UILabel, UISprite, UITexture, UIAtlas, UIFont, UIButton, UIInput): they hold their
// values; a UITexture alone shows on the screen that ReadPixels reads.
using UnityEngine;

public class UIWidget : MonoBehaviour
{
	public Color color = Color.white;
	// The size in the widget's own units, centred on its transform.
	public int width, height;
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

	static UITexture() { Texture2D.paintScreen += Paint; }

	// Each active UITexture shows its Texture2D scaled (nearest pixel) to its width x height, where its UI camera puts it.
	static void Paint(Color32[] screen)
	{
		foreach (UITexture w in Object.FindObjectsOfType(typeof(UITexture)))
		{
			Texture2D tex = w.mainTexture as Texture2D;
			Camera cam = UICamera.CameraFor(w.gameObject);
			if (!w.enabled || tex == null || cam == null) continue;
			Matrix4x4 m = w.transform.localToWorldMatrix;
			Vector3 a = cam.WorldToScreenPoint(m.MultiplyPoint3x4(new Vector3(-w.width, -w.height, 0f) * 0.5f));
			Vector3 b = cam.WorldToScreenPoint(m.MultiplyPoint3x4(new Vector3(w.width, w.height, 0f) * 0.5f));
			Color32[] p = tex.GetPixels32();
			for (int y = Mathf.Max((int)a.y, 0); y < Mathf.Min((int)b.y, Screen.height); y++)
				for (int x = Mathf.Max((int)a.x, 0); x < Mathf.Min((int)b.x, Screen.width); x++)
					screen[y * Screen.width + x] = p[(int)((y - a.y) / (b.y - a.y) * tex.height) * tex.width + (int)((x - a.x) / (b.x - a.x) * tex.width)];
		}
	}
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
