/*
 * Fills one row of the joseki learning list and forwards taps on it to JosekiLearnUserDataManager.
 * Initialize sets the title, the description and the slot, and picks the achievement sprite for
 * the current language. Tap, Edit and Replay each pass the stored slot number to the matching
 * manager method.
 */
using UnityEngine;
using UnityEngine.UI;
using Stores;


public class JosekiLearnItem : MonoBehaviour {

	private int kifuNumber;

	[SerializeField]
	private JosekiLearnUserDataManager kifuLocalUserDataManager;

	[SerializeField]
	private Text titleText;

	[SerializeField]
	private Text descriptionText;
	[SerializeField]
	private Image achievedImage;
	[SerializeField] 
	private Sprite achieveGetSprite;
	[SerializeField] 
	private Sprite enachieveGetSprite;
	[SerializeField] 
	private Sprite cnachieveGetSprite;
	[SerializeField]
	private Sprite achieveNotGetSprite;
	[SerializeField]
	private Sprite enachieveNotGetSprite;
	[SerializeField]
	private Sprite cnachieveNotGetSprite;

	public int slot;
	
	public void Initialize(int num,string title,int level,int teban,int tesuu,int win,string day,bool check,int slot,bool achieve,string  description) {

		// Stores slot, not num, so all three button handlers report the slot index.
		kifuNumber = slot;
		titleText.text = title;
		descriptionText.text = description;

		this.slot = slot;

		// Each language has its own got and not-got sprite pair; any other language falls back to
		// the Japanese pair.
		switch(Language.NowLanguage) {
			case Language.LANGUAGE.Japanese: if(achieve) { achievedImage.sprite = achieveGetSprite; } else { achievedImage.sprite = achieveNotGetSprite; }break;
			case Language.LANGUAGE.English: if(achieve) { achievedImage.sprite = enachieveGetSprite; } else { achievedImage.sprite = enachieveNotGetSprite; }break;
			case Language.LANGUAGE.Chinese: if(achieve) { achievedImage.sprite = cnachieveGetSprite; } else { achievedImage.sprite = cnachieveNotGetSprite; }break;
			default: if(achieve) { achievedImage.sprite = achieveGetSprite; } else { achievedImage.sprite = achieveNotGetSprite; }break;
		}
	}
	
	//タップすると
	//どの定跡を選択したのか送る
	public void Tap() {
		kifuLocalUserDataManager.KifuSlotTap(kifuNumber);
	}

	public void Edit() {
		kifuLocalUserDataManager.EditButton(kifuNumber);
	}
	
	public void Replay() {
		kifuLocalUserDataManager.ReplayButton(kifuNumber);
	}
	
}
