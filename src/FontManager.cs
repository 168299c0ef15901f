/*
 * Switches Text components between two fonts by language, taking the fonts from two serialized
 * sample Text fields. Awake stores this instance in Incetanse, which the setters read. Chinese
 * gets the fontDefault font and every other language gets the fontChange font. Only a switch to
 * the Chinese font also queues a refresh that makes the Text redraw.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;


public class FontManager : MonoBehaviour {

  private List<Text> ChineseTextList = new List<Text>();

  private List<string> ChineseStringList = new List<string>();


  [SerializeField]
  Text fontDefault;

  public Font FontDefault {
    get { return fontDefault.font; }
  }

  [SerializeField]
  Text fontChange;

  public Font FontChange {
    get { return fontChange.font; }
  }

  public static FontManager Incetanse = null;

  int frameCount;

	// Use this for initialization
	void Awake () {
    Incetanse = this;
  }

  void Update() {
    
  }

  public void ChinieseSet(ref Text text) {

    if(text == null) {
      return;
    }

    if (Language.NowLanguage == Language.LANGUAGE.Chinese) {
      // The font is assigned only when it differs, so repeated calls do not restart the refresh.
      if (text.font != Incetanse.FontDefault) {
        text.font = Incetanse.FontDefault;

        StartCoroutine(ChineseTextRefresh(text));
      }
    } else {
      if (text.font != Incetanse.FontChange) {
        text.font = Incetanse.FontChange;
      }
    }
  }

  /// <summary>
  /// Same switch without the null guard; it returns the text so the call can be used inline.
  /// </summary>
  public Text ChinieseSetProp(Text text) {
    if (Language.NowLanguage == Language.LANGUAGE.Chinese) {
      if (text.font != Incetanse.FontDefault) {
        text.font = Incetanse.FontDefault;

        StartCoroutine(ChineseTextRefresh(text));
      }
    } else {
      if (text.font != Incetanse.FontChange) {
        text.font = Incetanse.FontChange;
      }
    }

    return text;
  }

  /// <summary>
  /// Swaps the text for a full-width space for one frame and then restores it, so the Text rebuilds
  /// its glyphs with the new font. The string is captured before the swap.
  /// </summary>
  IEnumerator ChineseTextRefresh(Text text) {
    yield return new WaitForEndOfFrame();
    string s = text.text;

    if(text != null) {
      text.text = "　";
    }

    yield return new WaitForEndOfFrame();

    if (text != null) {
      text.text = s;
    }

    yield break;
  }
}
