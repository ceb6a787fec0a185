/*
 * Fades the LoadingScreen object and its text label in from transparent while fading the success
 * screen's three filled stars out by the opposite amount. Start caches the loading screen material
 * and zeroes both alphas. Each Update raises alpha by deltaTime*5 and applies it to both. Once the
 * material's alpha passes 0.99, everything is snapped to opaque, the stars are hidden and this
 * object removes itself.
 */
using UnityEngine;

public class LoadingScreenFader_Script : MonoBehaviour {

	float alphaValue;
	private int state = 10;
	private Material loadingScreenMaterial;

	void Start() 
	{
		loadingScreenMaterial = GameObject.Find("LoadingScreen").GetComponent<Renderer>().material;
		SetLoadingScreenColors(0f);
		alphaValue = 0;
	}

	void Update ()
	{
		if (state == 10)
		{
			// Reads the material's own alpha; SetLoadingScreenColors writes the same value, so
			// this passes 0.99 on the frame after alphaValue does.
			if (loadingScreenMaterial.color.a > 0.99f)
			{	
				SetLoadingScreenColors(1f);

				// Stars are looked up by path and only changed if found, so a scene without the
				// success screen skips them.
				if (GameObject.Find("HUD_Main_Group/SuccessScreen/Stars_Group/Star_Group_1/filled"))
					GameObject.Find("HUD_Main_Group/SuccessScreen/Stars_Group/Star_Group_1/filled").GetComponent<Renderer>().material.SetColor("_Color", new Color(1, 1, 1, 0));
				if (GameObject.Find("HUD_Main_Group/SuccessScreen/Stars_Group/Star_Group_2/filled"))
					GameObject.Find("HUD_Main_Group/SuccessScreen/Stars_Group/Star_Group_2/filled").GetComponent<Renderer>().material.SetColor("_Color", new Color(1, 1, 1, 0));
				if (GameObject.Find("HUD_Main_Group/SuccessScreen/Stars_Group/Star_Group_3/filled"))
					GameObject.Find("HUD_Main_Group/SuccessScreen/Stars_Group/Star_Group_3/filled").GetComponent<Renderer>().material.SetColor("_Color", new Color(1, 1, 1, 0));

				Destroy(gameObject);
				this.enabled = false;
			}
			else
			{
				// At 60 fps each frame adds about 0.083, so opaque is reached in about 12 frames.
				alphaValue += Time.deltaTime * 5;

				SetLoadingScreenColors(alphaValue);

				if (GameObject.Find("HUD_Main_Group/SuccessScreen/Stars_Group/Star_Group_1/filled"))
				{
					// Stars already at zero alpha stay hidden; the others follow 1 - alphaValue,
					// for example 0.75 when alphaValue is 0.25.
					if (GameObject.Find("HUD_Main_Group/SuccessScreen/Stars_Group/Star_Group_1/filled").GetComponent<Renderer>().material.GetColor("_Color").a > 0)
						GameObject.Find("HUD_Main_Group/SuccessScreen/Stars_Group/Star_Group_1/filled").GetComponent<Renderer>().material.SetColor("_Color", new Color(1, 1, 1, 1 - alphaValue));
				}
				if (GameObject.Find("HUD_Main_Group/SuccessScreen/Stars_Group/Star_Group_2/filled"))
				{
					if (GameObject.Find("HUD_Main_Group/SuccessScreen/Stars_Group/Star_Group_2/filled").GetComponent<Renderer>().material.GetColor("_Color").a > 0)
						GameObject.Find("HUD_Main_Group/SuccessScreen/Stars_Group/Star_Group_2/filled").GetComponent<Renderer>().material.SetColor("_Color", new Color(1, 1, 1, 1 - alphaValue));
				}
				if (GameObject.Find("HUD_Main_Group/SuccessScreen/Stars_Group/Star_Group_3/filled"))
				{
					if (GameObject.Find("HUD_Main_Group/SuccessScreen/Stars_Group/Star_Group_3/filled").GetComponent<Renderer>().material.GetColor("_Color").a > 0)
						GameObject.Find("HUD_Main_Group/SuccessScreen/Stars_Group/Star_Group_3/filled").GetComponent<Renderer>().material.SetColor("_Color", new Color(1, 1, 1, 1 - alphaValue));
				}
			}
		}
	}

	/// <summary>
	/// The parameter hides the field; the material is set to white at that alpha, while the label
	/// keeps its own RGB and only its alpha changes.
	/// </summary>
	void SetLoadingScreenColors(float alphaValue)
	{
		GameObject.Find("LoadingScreen").GetComponent<Renderer>().material.SetColor("_Color", new Color(1, 1, 1, alphaValue));
		Color loadingTextColor = GameObject.Find("LoadingScreen/text").GetComponent<UILabel>().color;
		loadingTextColor = new Color(loadingTextColor.r, loadingTextColor.g, loadingTextColor.b, alphaValue);
		GameObject.Find("LoadingScreen/text").GetComponent<UILabel>().color = loadingTextColor;
	}
}
