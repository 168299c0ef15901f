/*
 * Draws one avatar catalog cell from an AvatarMaster entry and an AvatarItem's sprites, and sends
 * a tap on the cell either to equipping or to a shop purchase dialog. Initialize first marks the
 * frame as selected or not by checking the manager's current AvatarData. It then shows the name or
 * the price and picks the part image that matches the entry's category, along with the mannequin,
 * sex icon and marker images. ButtonTap uses the avatarMaster and shop flag that Initialize
 * stored, so Initialize must run before ButtonTap. AvatarData keeps one category ID per category,
 * and its lookups scan AvatarManager.AvatarMasterList for the matching entry.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class AvatarCatalogItem : MonoBehaviour
{
    /// <summary>
    /// The entry this cell last drew. It is null until the first Initialize. Initialize compares it
    /// with the new entry to skip a redraw, and ButtonTap passes it to the manager.
    /// </summary>
    public AvatarMaster avatarMaster;

    [SerializeField]
    private AvatarManager avatarManager;//マネージャー取得

    [SerializeField]
    private Image frameImage;//枠

    [SerializeField]
    private List<Sprite> selectSpriteList;//枠種類

    [SerializeField]
    private List<Image> avatarPartsImageList;//カテゴリごとのパーツ 

    [SerializeField]
    private List<Image> manekinImageList;//性別部分ののパーツ

    [SerializeField]
    private List<Sprite> manekinSpriteList;//性別部分ののパーツ

    /// <summary>
    /// Set by the loop in Initialize to the image whose list index equals the entry's category
    /// value. The accessory and sprite steps that follow use it.
    /// </summary>
    Image avatarParts1;//メインのパーツ

    [SerializeField]
    Image avatarParts2;//おさげのパーツ

    [SerializeField]
    Text nameText;//アバター名前
    [SerializeField]
    private Image emptyAccessory1;
    [SerializeField]
    private Image emptyAccessory2;

    [SerializeField]
    private Text priceText;//アバター値段

    /// <summary>
    /// The shop flag kept from the last Initialize that got past its early return. ButtonTap reads
    /// it to choose between equipping and buying.
    /// </summary>
    bool shop = false;

    [SerializeField]
    private Image soldFilter;//有料ガチャで入手した
    [SerializeField]
    private Image sexIconImage;//男女アイコン表示
    [SerializeField]
    private List<Sprite> sexIconImageSpriteList;//男女アイコン画像リスト0が男、1が女

    [SerializeField]
    private Image tryBoughtImage;

    /// <summary>
    /// カタログ個別処理
    /// </summary>
    public void Initialize(AvatarMaster am, AvatarItem ai,bool shop,bool isTryNotBought,bool buttonOff=false,bool soldFlg=false)
    {
        if (avatarManager != null)
        {
            // The cell is selected when its categoryID matches the one equipped for its category.
            // For example, if the current hair is 3, the Hair entry with categoryID 3 gets
            // selectSpriteList[1] and every other Hair entry gets [0].
            if (am.categoryID == avatarManager.nowAvatarData.GetAvatarCategoryID(am.category))
            {
                if (frameImage.sprite != selectSpriteList[1]) frameImage.sprite = selectSpriteList[1];
            }
            else
            {
                if (frameImage.sprite != selectSpriteList[0])
                    frameImage.sprite = selectSpriteList[0];
            }
        }
        else
        {
            Debug.Log("イベント？　avatarManager == null");
        }

        // The frame is updated above this early return, so the highlight still refreshes even when
        // the contents are not redrawn. A cell outside the shop that already shows the same
        // category and categoryID stops here. Shop cells always redraw so their price stays
        // current.
        if (shop == false &&
            (avatarMaster != null && avatarMaster.category == am.category &&
            avatarMaster.categoryID == am.categoryID))
        {
            return;
        }

        this.shop = shop;

        if (shop)
        {
            nameText.gameObject.SetActive(false);
            #region //中文
            if (Language.NowLanguage == Language.LANGUAGE.Chinese && FontManager.Incetanse != null)
                FontManager.Incetanse.ChinieseSet(ref priceText);
            #endregion
            string text = Localization.GetText("409");
            // Builds the price label from the number followed by localized text "409". For
            // example, a price of 300 gives "300" followed by that text.
            priceText.text = am.price + text; 
            priceText.transform.parent.gameObject.SetActive(true);
        }
        else
        {
            nameText.gameObject.SetActive(true);
            priceText.transform.parent.gameObject.SetActive(false);
        }

        // Assigned only after the early-return check, so that check compares against the entry
        // drawn before this one.
        avatarMaster = am;

        // The base name is used for any language other than English or Chinese.
        nameText.text = am.name;
        if (Language.NowLanguage == Language.LANGUAGE.English)
        {
            nameText.text = am.nameEN;
        }
        else if (Language.NowLanguage == Language.LANGUAGE.Chinese)
        {
            nameText.text = am.nameCN;
        }
        
        // Only the holder whose index equals the category's integer value is shown, and every
        // other holder is hidden. This relies on avatarPartsImageList being ordered the same way
        // as AvatarCategory.
        for (int i = 0; i < avatarPartsImageList.Count; i++)
        {
            if (i == (int)am.category)
            {
                avatarParts1 = avatarPartsImageList[i];
                avatarPartsImageList[i].transform.parent.gameObject.SetActive(true);
            }
            else
            {
                avatarPartsImageList[i].transform.parent.gameObject.SetActive(false);
            }
        }

        for(int i=0;i<manekinImageList.Count;i++)
        {
            // A sex value of 1 gets manekinSpriteList[0]. Any other value, including 0, gets [1].
            if(am.sex ==1)
            {
                manekinImageList[i].sprite = manekinSpriteList[0];
            }
            else
            {
                manekinImageList[i].sprite = manekinSpriteList[1];
            }
        }

        // An accessory with categoryID 0 is the remove entry. Its part image and holder are
        // hidden, the placeholder for that accessory slot is shown, and a fixed remove label for
        // the current language replaces the name set above.
        if ((am.category == AvatarCategory.Accessory1 || am.category == AvatarCategory.Accessory2) && 
            am.categoryID == 0)
        {
            avatarParts1.gameObject.SetActive(false);
            avatarParts1.transform.parent.gameObject.SetActive(false);

            if (am.category == AvatarCategory.Accessory1)
            {
                emptyAccessory1.gameObject.SetActive(true);
                emptyAccessory2.gameObject.SetActive(false);
            }
            else
            {
                emptyAccessory1.gameObject.SetActive(false);
                emptyAccessory2.gameObject.SetActive(true);
            }
            nameText.text = "はずす";
            if (Language.NowLanguage == Language.LANGUAGE.English)
            {
                nameText.text = "Remove";
            }
            else if (Language.NowLanguage == Language.LANGUAGE.Chinese)
            {
                nameText.text = "脱下";
            }
        }
        else
        {
            // Sprites are indexed first by category and then by categoryID minus one, because IDs
            // here start at 1. For example, categoryID 5 reads the sprite at index 4.
            avatarParts1.sprite = ai.avatarSpriteAllList[(int)am.category][am.categoryID - 1];
            avatarParts1.gameObject.SetActive(true);
            emptyAccessory1.gameObject.SetActive(false);
            emptyAccessory2.gameObject.SetActive(false);
        }
        
        if (am.category == AvatarCategory.Hair && am.subHair == 1)
        {
            // A hair entry with subHair gets a second layer. That sprite comes from row 1 of
            // avatarSpriteAllList at the same position, whatever the category's own row is.
            avatarParts2.sprite = ai.avatarSpriteAllList[1][am.categoryID - 1];
            avatarParts2.gameObject.SetActive(true);
        }
        else
        {
            avatarParts2.gameObject.SetActive(false);
        }

        // Runs after the shop and non-shop branches, so it hides the name and the price in either
        // mode.
        if(buttonOff)
        {
            nameText.gameObject.SetActive(false);
            priceText.transform.parent.gameObject.SetActive(false);
        }

        if (soldFilter != null)
        {
            if (soldFlg == true)
                soldFilter.gameObject.SetActive(true);
            else soldFilter.gameObject.SetActive(false);
        }
        // Any exception thrown in the sex icon or try-bought steps is swallowed. Initialize still
        // returns normally with the rest of the cell already drawn.
        try
        {
            if (sexIconImage != null)
            {
                // Sex 0 hides the icon. Sex 1 uses sexIconImageSpriteList[0], and any other value
                // uses [1].
                if (am.sex == 0)
                {
                    sexIconImage.gameObject.SetActive(false);
                }
                else
                {
                    if (am.sex == 1)
                    {
                        sexIconImage.sprite = sexIconImageSpriteList[0];
                    }
                    else
                    {
                        sexIconImage.sprite = sexIconImageSpriteList[1];
                    }
                    sexIconImage.gameObject.SetActive(true);
                }
            }
            if (tryBoughtImage != null)
            {
                // Shows the marker only when the caller passes isTryNotBought.
                if (isTryNotBought)
                {
                    tryBoughtImage.gameObject.SetActive(true);
                }
                else
                    tryBoughtImage.gameObject.SetActive(false);
            }
        }
        catch
        { }    
    }
    
    /// <summary>
    /// ボタン押された時の処理
    /// </summary>
    public void ButtonTap()
    {
        // Outside the shop, a tap equips the stored entry. In shop mode, the buy dialog opens only
        // when the manager is an AvatarShopManager; for any other manager the tap does nothing.
        if (shop == false)
        {
            avatarManager.AvatarSet(avatarMaster);
        }
        else if (avatarManager is AvatarShopManager)
        {
            AvatarShopManager asm = (AvatarShopManager)avatarManager;
            asm.AvatarBuyOneDialogOpen(avatarMaster);
        }
    }
}
/// <summary>
/// Holds the equipped categoryID for each of the nine categories of one avatar. The get and set
/// methods use a switch to map an AvatarCategory to its field.
/// </summary>
public class AvatarData
{
    public int hair;
    public int face;
    public int head;
    public int body;
    public int accessory1;
    public int accessory2;
    public int decoration;
    public int food;
    public int cushion;

    public AvatarData(int hair, int face, int head, int body, int accessory1, int accessory2,int decoration, int food, int cushion)
    {
        this.hair = hair;
        this.face = face;
        this.head = head;
        this.body = body;
        this.accessory1 = accessory1;
        this.accessory2 = accessory2;
        this.decoration = decoration;
        this.food = food;
        this.cushion = cushion;
    }

    //アバターのカテゴリIDを各カテゴリから持ってくる
    public int GetAvatarCategoryID(AvatarCategory avatarCategory)
    {
        // Returned unchanged, as -1, for a category that the switch does not list.
        int catergoryID = -1;

        switch (avatarCategory)
        {
            case AvatarCategory.Hair:
                catergoryID = hair;
                break;
            case AvatarCategory.Face:
                catergoryID = face;
                break;
            case AvatarCategory.Head:
                catergoryID = head;
                break;
            case AvatarCategory.Body:
                catergoryID = body;
                break;
            case AvatarCategory.Accessory1:
                catergoryID = accessory1;
                break;
            case AvatarCategory.Accessory2:
                catergoryID = accessory2;
                break;
            case AvatarCategory.Decoration:
                catergoryID = decoration;
                break;
            case AvatarCategory.Food:
                catergoryID = food;
                break;
            case AvatarCategory.Cushion:
                catergoryID = cushion;
                break;
        }

        return catergoryID;
    }

    //アバターのカテゴリIDを各カテゴリにセット
    public void SetAvatarCategoryID(AvatarCategory avatarCategory, int categoryID)
    {
        // A category that the switch does not list leaves every field unchanged.
        switch (avatarCategory)
        {
            case AvatarCategory.Hair:
                hair = categoryID;
                break;
            case AvatarCategory.Face:
                face = categoryID;
                break;
            case AvatarCategory.Head:
                head = categoryID;
                break;
            case AvatarCategory.Body:
                body = categoryID;
                break;
            case AvatarCategory.Accessory1:
                accessory1 = categoryID;
                break;
            case AvatarCategory.Accessory2:
                accessory2 = categoryID;
                break;
            case AvatarCategory.Decoration:
                decoration = categoryID;
                break;
            case AvatarCategory.Food:
                food = categoryID;
                break;
            case AvatarCategory.Cushion:
                cushion = categoryID;
                break;
        }
    }

    /// <summary>
    /// Reads only the shared master list, not this instance's fields. The scan does not stop at the
    /// first match, so the last matching entry's sex wins. The result is 0 when no entry matches.
    /// </summary>
    public int GetAvatarSexType(AvatarCategory avatarCategory, int avatarCategoryID)
    {
        int sexNo = 0;

        for (int i = 0; i < AvatarManager.AvatarMasterList.Count; i++)
        {
            AvatarMaster am = AvatarManager.AvatarMasterList[i];
            if (am.category == avatarCategory && am.categoryID == avatarCategoryID)
            {
                sexNo = am.sex;
            }
        }

        return sexNo;
    }

    /// <summary>
    /// Resolves in two steps. The switch finds the categoryID stored for the category, and the scan
    /// then returns the id of the master entry with that category and categoryID. For example, with
    /// hair = 3 it returns the id of the Hair entry whose categoryID is 3.
    /// </summary>
    public int GetAvatarFullIndex(AvatarCategory avatarCategory)
    {
        int categoryID = -1;

        switch (avatarCategory)
        {
            case AvatarCategory.Hair:
                categoryID = hair;
                break;
            case AvatarCategory.Face:
                categoryID = face;
                break;
            case AvatarCategory.Head:
                categoryID = head;
                break;
            case AvatarCategory.Body:
                categoryID = body;
                break;
            case AvatarCategory.Accessory1:
                categoryID = accessory1;
                break;
            case AvatarCategory.Accessory2:
                categoryID = accessory2;
                break;
            case AvatarCategory.Decoration:
                categoryID = decoration;
                break;
            case AvatarCategory.Food:
                categoryID = food;
                break;
            case AvatarCategory.Cushion:
                categoryID = cushion;
                break;
        }

        // The result stays 0 when no entry matches. For a category that the switch does not list,
        // the lookup uses categoryID -1, so the result is 0 unless some entry has that categoryID.
        int returnID = 0;

        for (int i = 0; i < AvatarManager.AvatarMasterList.Count; i++)
        {
            AvatarMaster am = AvatarManager.AvatarMasterList[i];
            if (am.category == avatarCategory && am.categoryID == categoryID)
            {
                returnID = am.id;
            }
        }

        return returnID;
    }
}
