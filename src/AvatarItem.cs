/*
 * Draws an avatar as a stack of UI Image layers. Initialize turns each 1-based part number in an
 * AvatarData into a sprite from the matching list, and shows or hides the optional layers. If any
 * lookup throws, it redraws from the first entry of AvatarManager.AvatarDataDefaultList instead.
 * avatarSpriteAllList gives all ten sprite lists in one fixed order for callers that walk every
 * category.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class AvatarItem : MonoBehaviour
{
	[SerializeField]
	private GameObject headObject;

	[SerializeField]
	private GameObject headObject2;

	[SerializeField]
	private Image hair1Image;

	[SerializeField]
	private Image hair2Image;

	[SerializeField]
	private Image faceImage;

	[SerializeField]
	private Image headImage;

	[SerializeField]
	private Image bodyImage;

	[SerializeField]
	private Image accessory1Image;

	[SerializeField]
	private Image accessory2Image;

	[SerializeField]
	private Image decorationImage;

	[SerializeField]
	private Image foodImage;

	[SerializeField]
	private Image cushionImage;


	public List<Sprite> hair1SpriteList;
	public List<Sprite> hair2SpriteList;
	public List<Sprite> faceSpriteList;
	public List<Sprite> headSpriteList;
	public List<Sprite> bodySpriteList;
	public List<Sprite> accessory1SpriteList;
	public List<Sprite> accessory2SpriteList;
	public List<Sprite> decorationSpriteList;
	public List<Sprite> foodSpriteList;
	public List<Sprite> cushionSpriteList;


	/// <summary>
	/// A new list is built on each read, in this order: hair1, hair2, face, head, body, accessory1,
	/// accessory2, decoration, food, cushion. Callers that index it depend on that order.
	/// </summary>
	public List<List<Sprite>> avatarSpriteAllList {
		get {
			List<List<Sprite>> spriteList = new List<List<Sprite>> () {
				hair1SpriteList,
				hair2SpriteList,
				faceSpriteList,
				headSpriteList,
				bodySpriteList,
				accessory1SpriteList,
				accessory2SpriteList,
				decorationSpriteList,
				foodSpriteList,
				cushionSpriteList
			};
			return spriteList;
		}
	}

	/// <summary>
	/// Part numbers are 1-based, so hair 1 reads index 0. A 0 or a number past the list's count
	/// throws inside the try and falls back to the default avatar. decorationOff and foodOff only
	/// hide those layers; passing false does not show them again.
	/// </summary>
	public void Initialize(AvatarData ad, bool decorationOff = false, bool foodOff = false){
		try{
			hair1Image.sprite = hair1SpriteList [ad.hair - 1];
			// Both hair layers use the same hair number. A null entry in hair2SpriteList means the
			// style has no second layer, so its Image is hidden.
			hair2Image.sprite = hair2SpriteList [ad.hair - 1];
			if (hair2SpriteList [ad.hair - 1] == null) {
				hair2Image.gameObject.SetActive (false);
			} else {
				hair2Image.gameObject.SetActive (true);
			}
			faceImage.sprite = faceSpriteList [ad.face - 1];
			headImage.sprite = headSpriteList [ad.head - 1];
			bodyImage.sprite = bodySpriteList [ad.body - 1];
			// Accessory 0 means none: the layer is hidden and the list is not read, so 0 is valid
			// here though it throws for the other parts.
			if (ad.accessory1 == 0) {
				accessory1Image.gameObject.SetActive (false);
			} else {
				accessory1Image.sprite = accessory1SpriteList [ad.accessory1 - 1];
				accessory1Image.gameObject.SetActive (true);
			}
			if (ad.accessory2 == 0) {
				accessory2Image.gameObject.SetActive (false);
			} else {
				accessory2Image.sprite = accessory2SpriteList [ad.accessory2 - 1];
				accessory2Image.gameObject.SetActive (true);
			}
			decorationImage.sprite = decorationSpriteList [ad.decoration - 1];
			foodImage.sprite = foodSpriteList [ad.food - 1];
			cushionImage.sprite = cushionSpriteList [ad.cushion - 1];
		}catch{
			// Copies the default list and builds a new AvatarData from its first entry's fields,
			// then redraws with both hide flags false.
			List<AvatarData> adList = new List<AvatarData> (AvatarManager.AvatarDataDefaultList);
			AvatarData ad1 = adList [0];
			AvatarData adn = new AvatarData (ad1.hair, ad1.face, ad1.head, ad1.body, ad1.accessory1, ad1.accessory2, ad1.decoration, ad1.food, ad1.cushion);
			Initialize (adn, false, false);
			Debug.Log ("アバターの表示エラー");
		}
		// Both branches move the two head objects to local Y 0 and keep their X and Z.
		if (ad.GetAvatarSexType (AvatarCategory.Body, ad.body) == (int)AvatarSexFlag.Woman) {
			headObject.gameObject.transform.localPosition = new Vector3 (headObject.gameObject.transform.localPosition.x, 0f, headObject.gameObject.transform.localPosition.z);
			headObject2.gameObject.transform.localPosition = new Vector3 (headObject2.gameObject.transform.localPosition.x, 0f, headObject2.gameObject.transform.localPosition.z);
		} else {
			headObject.gameObject.transform.localPosition = new Vector3 (headObject.gameObject.transform.localPosition.x, 0f, headObject.gameObject.transform.localPosition.z);
			headObject2.gameObject.transform.localPosition = new Vector3 (headObject2.gameObject.transform.localPosition.x, 0f, headObject2.gameObject.transform.localPosition.z);
		}
		if(decorationOff){
			decorationImage.gameObject.SetActive (false);
		}
		if (foodOff) {
			foodImage.gameObject.SetActive (false);
		}
	}
		
}
