/*
 * Holds the Text component that shows a joseki chapter heading.
 */
using UnityEngine;
using UnityEngine.UI;

public class JosekiChapter : MonoBehaviour {

	public Text josekiChapterText;
}
