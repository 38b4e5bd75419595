/*
 * Fades a GUIText in or out by 0.03 alpha per frame, following the static visible flag that Talk
 * clears. It also fades a splash texture, but only out.
 */
using System;
using UnityEngine;
[Serializable]
public class TextFade:MonoBehaviour {
	public GUIText yourGuiText;
	public GameObject diveSplash;
	[NonSerialized]
	public static bool visible = true;
	public virtual void  Start () {
		// The text starts fully transparent so that it can fade in.
		Color textColor = yourGuiText.material.color;
		textColor.a = 0;
		yourGuiText.material.color = textColor;
	}

	public virtual void  Update () {
		if (visible) {
			// The check comes before the add, so alpha stops near 0.87. From 0 that takes 29
			// frames.
			if (!(yourGuiText.material.color.a >= 0.85F)) {
				Color textColor = yourGuiText.material.color;
				textColor.a = yourGuiText.material.color.a + 0.03F;
				yourGuiText.material.color = textColor;
			}
		}
		if (!visible) {
			if (!(yourGuiText.material.color.a <= 0)) {
				Color textColor = yourGuiText.material.color;
				textColor.a = yourGuiText.material.color.a - 0.03F;
				yourGuiText.material.color = textColor;
			}
		}
		if (!visible) {
			// Nothing in this file raises the splash alpha again.
			if (!(diveSplash.guiTexture.color.a <= 0)) {
				Color splashColor = diveSplash.guiTexture.color;
				splashColor.a = diveSplash.guiTexture.color.a - 0.03F;
				diveSplash.guiTexture.color = splashColor;
			}
		}
	}

	public virtual void  Main () {
	}
}
