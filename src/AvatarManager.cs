/*
 * Drives an avatar editor scene. It builds one on-screen avatar from the saved string, clones one
 * catalog entry for each item in the static AvatarMasterList, and shows or hides those entries by
 * the chosen sex, purchase state and category tab. Start runs the generate, tab, catalog and
 * sex-filter steps in that order. A click on an item goes through AvatarSet, which edits
 * nowAvatarData in place, redraws the avatar and the catalog, and saves unless the try flag is
 * set. The look is saved as a nine-field string joined by underscores in SaveData.OnlineIcon, and
 * AvatarLoad falls back to a default outfit for each sex.
 */
using System.Collections.Generic;
using UnityEngine;
using Stores;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using System;

/// <summary>
/// A MonoBehaviour whose protected virtual steps (Start, AvatarGenerate, AvatarCatalogGenerate,
/// AvatarCatalogRefresh, AvatarSexTypeInitialize, CatalogTabInitialize) a subclass can override.
/// Its static members (the master tables, AvatarLoad and AvatarDataSave) need no instance and hold
/// no per-scene state. This class never assigns the isShop and isTry flags, so both stay false
/// unless a subclass sets them. With both false, the catalog shows only items of the player's sex
/// that are priced at PriceDefine.Default or already bought.
/// </summary>
public class AvatarManager : MonoBehaviour
{
    [Header("----- AvataManager -----")]
    [SerializeField]
    protected MyPageData myPageDataPrefab;
    [SerializeField]
    protected GameObject avatarChageParentObject;
    [SerializeField]
    protected GameObject debugObject;

    [SerializeField]
    protected AvatarCatalogItem avatarCatalogItemOriginal;
    [SerializeField]
    protected GameObject catalogParentObject;
    [SerializeField]
    protected List<GameObject> catalogCategoryTabGuardList = new List<GameObject>();
    [SerializeField]
    protected GameObject sexTypeChangeMFilter;
    [SerializeField]
    protected GameObject sexTypeChangeFFilter;

    [SerializeField]
    private GameObject avatarSaveGuard;


    /// <summary>
    /// The on-screen avatar clone. It stays null until AvatarGenerate creates it, and that null
    /// check is what stops a second call from making another clone.
    /// </summary>
    protected AvatarItem avatarItem;
    /// <summary>
    /// Catalog entries in the same order as AvatarMasterList: entry i displays AvatarMasterList[i].
    /// AvatarCatalogRefresh indexes both lists with the same i, so this list must be filled in one
    /// pass over the master table and must not be reordered or trimmed.
    /// </summary>
    protected List<AvatarCatalogItem> avatarCatalogItemList = new List<AvatarCatalogItem>();
    
    /// <summary>
    /// The avatar currently worn, and where unsaved edits live. AvatarSet changes it in place
    /// through SetAvatarCategoryID. AvatarRandomChangeButton and AvatarSexTypeChangeButton replace
    /// it with a new value.
    /// </summary>
    public AvatarData nowAvatarData;
    /// <summary>
    /// Selected catalog tab, 0 at start. CatalogTabChangeButton stores any index it receives
    /// without a range check. Values outside 0 to 5 reach the switch's default case, which turns
    /// the category filter off.
    /// </summary>
    protected int nowCatalogCategoryTabIndex = 0;
    /// <summary>
    /// When true, the catalog lists items of both sexes and only those that are for sale and not
    /// yet bought; AvatarSet still saves after each change.
    /// </summary>
    protected bool isShop;
    /// <summary>
    /// Read only when isShop is false. It keeps unbought priced items visible with a buy flag,
    /// hides unbought items priced -1, and stops AvatarSet from saving each change automatically.
    /// </summary>
    protected bool isTry;
    public AvatarData tryBeforeAvatarData;


    /// <summary>
    /// The steps set up the avatar, then the tab guards, then the catalog, then the sex filters.
    /// Because AvatarCatalogGenerate ends with a refresh that filters by
    /// nowCatalogCategoryTabIndex, setting the guards first makes the highlighted tab and the first
    /// listed items agree.
    /// </summary>
    protected virtual void Start()
    {
        // Sets nowAvatarData, which AvatarSet compares every click against, from the saved string
        // and sex.
        AvatarGenerate();
        CatalogTabInitialize();
        // Builds every catalog clone and runs the first refresh, which reads isShop and isTry. A
        // subclass must therefore set those flags before this step runs, for example in an
        // overridden Start before calling the base version.
        AvatarCatalogGenerate();
        // Touches only the two sex filter objects, so its position after the catalog has no effect
        // on which entries are shown.
        AvatarSexTypeInitialize();
        
        // Starting with the guard shown marks the loaded look as matching what is saved.
        avatarSaveGuard.SetActive(true);

        // Checked once, at Start; a later change to DebugMode does not show or hide the debug
        // object.
        if (GameController.DebugMode)
        {
            debugObject.gameObject.SetActive(true);
        }
        else
        {
            debugObject.gameObject.SetActive(false);
        }


    }

    /// <summary>
    /// Builds the on-screen avatar from SaveData.OnlineIcon and SaveData.OnlineIconSexType. Only
    /// the first call does anything: once the avatarItem field is set, later calls leave the
    /// existing clone and nowAvatarData as they are.
    /// </summary>
    protected virtual void AvatarGenerate()
    {
        // The local declared inside this block has the same name as the field, which is why the
        // final assignment is written this.avatarItem. Until then the field stays null.
        if (avatarItem == null)
        {
            //アバターデータのロード
            AvatarData avatarData = AvatarLoad(SaveData.OnlineIcon, SaveData.OnlineIconSexType);

            //アバター
            AvatarItem avatarItem = Instantiate(myPageDataPrefab.avatarItem);
            // transform.parent is assigned without a worldPositionStays argument, so Unity keeps
            // the world pose and recomputes the local values. The next two lines then overwrite
            // local scale and position, so the result does not depend on where the clone was
            // spawned.
            avatarItem.transform.parent = avatarChageParentObject.transform;
            // The factor is applied to the prefab's scale, not the clone's, so it never compounds.
            // Example: a prefab avatar at scale 1 gives 1.55, and one at 0.8 gives 1.24.
            avatarItem.transform.localScale = myPageDataPrefab.avatarItem.transform.localScale * 1.55f;
            avatarItem.transform.localPosition = Vector3.zero;
            // The clone is initialized with whatever active state it copied from the prefab, then
            // activated on the next line, so a prefab stored inactive still ends up visible.
            avatarItem.Initialize(avatarData);
            avatarItem.gameObject.SetActive(true);
            this.avatarItem = avatarItem;
            // nowAvatarData is set to the same data the clone was drawn with, so the first
            // AvatarSet compares clicks against what is on screen.
            nowAvatarData = avatarData;
        }
    }



    /// <summary>
    /// Field separator read by both AvatarDataSave and AvatarLoad. It is a mutable static, so
    /// changing it makes strings saved with the old character unreadable: Split returns a single
    /// piece, the index access at split[1] throws, and the load falls back to the default outfit.
    /// </summary>
    protected static char splitCharAvatar = '_';
    /// <summary>
    /// Writes the nine slots in a fixed order (hair, face, head, body, accessory1, accessory2,
    /// decoration, food, cushion), each followed by the separator, so the result ends with a
    /// trailing underscore. Example: slots 3, 2, 6, 5, 0, 0, 1, 1, 1 give 3_2_6_5_0_0_1_1_1_.
    /// AvatarLoad reads fields by position, so this order and its parse order must stay identical.
    /// </summary>
    public static void AvatarDataSave(AvatarData ad)
    {
        string str = string.Empty;
        // int plus string concatenates, so each slot's number is written as its decimal text, with
        // a minus sign if negative, which int.Parse reads back.
        str += ad.hair + splitCharAvatar.ToString();
        str += ad.face + splitCharAvatar.ToString();
        str += ad.head + splitCharAvatar.ToString();
        str += ad.body + splitCharAvatar.ToString();
        str += ad.accessory1 + splitCharAvatar.ToString();
        str += ad.accessory2 + splitCharAvatar.ToString();
        str += ad.decoration + splitCharAvatar.ToString();
        str += ad.food + splitCharAvatar.ToString();
        str += ad.cushion + splitCharAvatar.ToString();
        // The whole look is this one string. The sex is stored separately in
        // SaveData.OnlineIconSexType and is not part of it.
        SaveData.OnlineIcon = str;
        // PlayerPrefs.Save writes pending PlayerPrefs changes to storage now rather than waiting
        // for the application to quit, so each call costs a disk write.
        PlayerPrefs.Save();
    }
    /// <summary>
    /// Parses a saved avatar string. If the string is null, empty or does not parse, it returns the
    /// default outfit for the given sex instead. sexType only chooses that fallback: a string that
    /// parses is returned as it is, whatever sex is passed.
    /// </summary>
    public static AvatarData AvatarLoad(string adString, int sexType)
    {
        // This zero-filled value is always replaced by one of the two branches below.
        AvatarData avatarData = new AvatarData(0, 0, 0, 0, 0, 0, 0, 0, 0);
        List<AvatarData> avatarDataDefaultList = new List<AvatarData>(AvatarDataDefaultList);
        // sexType 1 selects entry 0 of AvatarDataDefaultList. Every other value, including 0 or an
        // unknown number, selects entry 1. Entry 0's hair, head and body are items marked Sex.Male
        // in AvatarMasterList (ids 11, 36 and 45), and entry 1's are marked Sex.Female (ids 1, 31
        // and 41).
        if (sexType == 1)
        {
            AvatarData avatarDataDefault = avatarDataDefaultList[0];
            // A new AvatarData is built from the default's fields instead of returning the list
            // entry itself. Later SetAvatarCategoryID calls on the result, such as AvatarSet's
            // edits to nowAvatarData, therefore do not change AvatarDataDefaultList.
            avatarData = new AvatarData(avatarDataDefault.hair
            , avatarDataDefault.face
            , avatarDataDefault.head
            , avatarDataDefault.body
            , avatarDataDefault.accessory1
            , avatarDataDefault.accessory2
            , avatarDataDefault.decoration
            , avatarDataDefault.food
            , avatarDataDefault.cushion);
        }
        else
        {
            AvatarData avatarDataDefault = avatarDataDefaultList[1];
            avatarData = new AvatarData(avatarDataDefault.hair
            , avatarDataDefault.face
            , avatarDataDefault.head
            , avatarDataDefault.body
            , avatarDataDefault.accessory1
            , avatarDataDefault.accessory2
            , avatarDataDefault.decoration
            , avatarDataDefault.food
            , avatarDataDefault.cushion);
        }
        AvatarData newAvatarData = avatarData;
        // Null and empty strings skip parsing entirely and keep the sex default chosen above.
        if (string.IsNullOrEmpty(adString))
        {
            newAvatarData = avatarData;
        }
        else
        {
            try
            {
                // A string written by AvatarDataSave splits into ten pieces; the last is empty
                // because of the trailing separator, and only the first nine are read. Pieces past
                // the ninth are ignored, so a longer string still loads its first nine fields.
                string[] split = adString.Split(splitCharAvatar);
                // Any piece that is not an integer throws FormatException, or OverflowException
                // when it is outside int range. Fewer than nine pieces throw
                // IndexOutOfRangeException. The catch below handles all of these the same way.
                // Example: in 3_2_x_5_0_0_1_1_1_ the third piece fails, and the whole result
                // becomes the default, not just the head slot.
                int hair = int.Parse(split[0]);
                int face = int.Parse(split[1]);
                int head = int.Parse(split[2]);
                int body = int.Parse(split[3]);
                int accessory1 = int.Parse(split[4]);
                int accessory2 = int.Parse(split[5]);
                int decoration = int.Parse(split[6]);
                int food = int.Parse(split[7]);
                int cushion = int.Parse(split[8]);
                // Parsed numbers are not checked against the master table or the sprite lists, so
                // any integer that parses reaches AvatarData unchanged.
                newAvatarData = new AvatarData(
                    hair,
                    face,
                    head,
                    body,
                    accessory1,
                    accessory2,
                    decoration,
                    food,
                    cushion
                    );
            }
            catch
            {
                // Any failure throws away every slot parsed so far and returns the sex default.
                // The saved string is not rewritten here, so the same string fails again on the
                // next load until something new is saved.
                newAvatarData = avatarData;
                Debug.Log("エラー");
            }
        }
        // The result is never null: it is either the parsed value or the freshly built default.
        return newAvatarData;
    }


    /// <summary>
    /// A bundle of six catalog items, with a name in three languages, a sex value and offParcent.
    /// The item ids are turned into master entries once, in the constructor. Nothing in this class
    /// reads offParcent; it is only stored.
    /// </summary>
    public class AvatarShopSetMaster
    {
        /// <summary>
        /// Bundle number, separate from the item ids in AvatarMasterList; the listed bundles use 13
        /// to 21.
        /// </summary>
        public int id;
        /// <summary>
        /// Holds exactly six entries, in slot order. An entry is null when its slot id matches
        /// nothing in AvatarMasterList, so code reading this list has to allow for nulls.
        /// </summary>
        public List<AvatarMaster> avatarMasterList;
        public string setName;
        public string setNameEN;
        public string setNameCN;
        /// <summary>
        /// Sex value of the bundle. The bundles declared with 1 contain items marked Sex.Male, and
        /// those with 2 contain items marked Sex.Female.
        /// </summary>
        public int sex;
        /// <summary>
        /// Stored exactly as given; the bundles in AvatarShopSetMasterList use 10, 15, 20 or 30.
        /// </summary>
        public int offParcent;

        /// <summary>
        /// Resolves each slot id in AvatarMasterList while constructing, so the master table must
        /// already be filled whenever a bundle is created.
        /// </summary>
        public AvatarShopSetMaster(
            int id,
            int slot1,
            int slot2,
            int slot3,
            int slot4,
            int slot5,
            int slot6,
            string setName,
            string setNameEN,
            string setNameCN,
            int sex,
            int offParcent)
        {
            this.id = id;
            this.setName = setName;
            this.setNameEN = setNameEN;
            this.setNameCN = setNameCN;
            this.sex = sex;
            this.offParcent = offParcent;

            // The six lookups run in slot order, so index 0 is slot1 and index 5 is slot6. The
            // same id in two slots simply stores the same master object twice.
            avatarMasterList = new List<AvatarMaster>
            {
                GetAvatarMasterFromId(slot1),
                GetAvatarMasterFromId(slot2),
                GetAvatarMasterFromId(slot3),
                GetAvatarMasterFromId(slot4),
                GetAvatarMasterFromId(slot5),
                GetAvatarMasterFromId(slot6)
            };
        }

        /// <summary>
        /// Linear scan that returns the first entry whose id matches, or null if none does. A
        /// nested class can read the enclosing class's static AvatarMasterList directly. The cost
        /// is one pass over a few hundred entries per slot, six times per bundle, paid while the
        /// static tables are built.
        /// </summary>
        private AvatarMaster GetAvatarMasterFromId(int id)
        {
            for (int i = 0; i < AvatarMasterList.Count; i++)
            {
                if (id == AvatarMasterList[i].id)
                {
                    return AvatarMasterList[i];
                }
            }
            // A missing id is stored as a null slot rather than raising an error, so a wrong id in
            // a bundle shows up only where the slot is used.
            return null;
        }
    }

    /// <summary>
    /// Catalog master table. Bundles refer to an entry by its id. Its category and categoryID are
    /// what AvatarData stores and the key passed to SaveData.OnlineIconBuyLoad, while sex and price
    /// drive the catalog filters. The list order is also the catalog order: AvatarCatalogGenerate
    /// clones entries in this order, and each clone becomes the parent's last child. That is why
    /// ids appear out of sequence, with id 88 following id 2. This class never reads the level
    /// field.
    /// </summary>
    public static List<AvatarMaster> AvatarMasterList = new List<AvatarMaster>
    {
        //髪
        new AvatarMaster(id: 1, category: AvatarCategory.Hair, categoryID: (int)Hair.hair1,   sex: (int)Sex.Female,  level: 1, price: 0, nameJP: "髪型1",    nameEN: "Hair_1", nameCN: "髪_1"),
        new AvatarMaster(id: 2, category: AvatarCategory.Hair, categoryID: (int)Hair.hair2,   sex: (int)Sex.Female,  level: 1, price: 5, nameJP: "髪型2",    nameEN: "Hair_2", nameCN: "髪_2"),
        new AvatarMaster(id: 88, category: AvatarCategory.Hair, categoryID: (int)Hair.hair21,   sex: (int)Sex.Female,  level: 1, price: 5, nameJP: "髪型3",    nameEN: "Hair_3", nameCN: "髪_3"),
        new AvatarMaster(id: 89, category: AvatarCategory.Hair, categoryID: (int)Hair.hair22,   sex: (int)Sex.Female,  level: 1, price: 5, nameJP: "髪型4",    nameEN: "Hair_4", nameCN: "髪_4"),
        new AvatarMaster(id: 3, category: AvatarCategory.Hair, categoryID: (int)Hair.hair3,   sex: (int)Sex.Female,  level: 1, price: 6, nameJP: "髪型5",    nameEN: "Hair_5", nameCN: "髪_5"),
        new AvatarMaster(id: 4, category: AvatarCategory.Hair, categoryID: (int)Hair.hair4,   sex: (int)Sex.Female,  level: 1, price: 6, nameJP: "髪型6",    nameEN: "Hair_6", nameCN: "髪_6"),
        new AvatarMaster(id: 90, category: AvatarCategory.Hair, categoryID: (int)Hair.hair23,   sex: (int)Sex.Female,  level: 1, price: 6, nameJP: "髪型7",    nameEN: "Hair_7", nameCN: "髪_7"),
        new AvatarMaster(id: 91, category: AvatarCategory.Hair, categoryID: (int)Hair.hair24,   sex: (int)Sex.Female,  level: 1, price: 6, nameJP: "髪型8",    nameEN: "Hair_8", nameCN: "髪_8"),
        new AvatarMaster(id: 5, category: AvatarCategory.Hair, categoryID: (int)Hair.hair5,   sex: (int)Sex.Female,  level: 1, price: 8, nameJP: "髪型9",    nameEN: "Hair_9", nameCN: "髪_9"),
        new AvatarMaster(id: 6, category: AvatarCategory.Hair, categoryID: (int)Hair.hair6,   sex: (int)Sex.Female,  level: 1, price: 8, nameJP: "髪型10",    nameEN: "Hair_10", nameCN: "髪_10"),
        new AvatarMaster(id: 92, category: AvatarCategory.Hair, categoryID: (int)Hair.hair29,   sex: (int)Sex.Female,  level: 1, price: 8, nameJP: "髪型11",    nameEN: "Hair_11", nameCN: "髪_11"),
        new AvatarMaster(id: 93, category: AvatarCategory.Hair, categoryID: (int)Hair.hair30,   sex: (int)Sex.Female,  level: 1, price: 8, nameJP: "髪型12",    nameEN: "Hair_12", nameCN: "髪_12"),
        new AvatarMaster(id: 7, category: AvatarCategory.Hair, categoryID: (int)Hair.hair7,   sex: (int)Sex.Female,  level: 0, price: 5, nameJP: "髪型13",    nameEN: "Hair_13", nameCN: "髪_13"),
        new AvatarMaster(id: 8, category: AvatarCategory.Hair, categoryID: (int)Hair.hair8,   sex: (int)Sex.Female,  level: 0, price: 5, nameJP: "髪型14",    nameEN: "Hair_14", nameCN: "髪_14"),
        new AvatarMaster(id: 94, category: AvatarCategory.Hair, categoryID: (int)Hair.hair27,   sex: (int)Sex.Female,  level: 0, price: 5, nameJP: "髪型15",    nameEN: "Hair_15", nameCN: "髪_15"),
        new AvatarMaster(id: 95, category: AvatarCategory.Hair, categoryID: (int)Hair.hair28,   sex: (int)Sex.Female,  level: 0, price: 5, nameJP: "髪型16",    nameEN: "Hair_16", nameCN: "髪_16"),
        new AvatarMaster(id: 9, category: AvatarCategory.Hair, categoryID: (int)Hair.hair9,   sex: (int)Sex.Female,  level: 0, price: 0, nameJP: "髪型17",    nameEN: "Hair_17", nameCN: "髪_17"),
        new AvatarMaster(id: 10, category: AvatarCategory.Hair, categoryID: (int)Hair.hair10,   sex: (int)Sex.Female,  level: 0, price: 8, nameJP: "髪型18",    nameEN: "Hair_18", nameCN: "髪_18"),
        new AvatarMaster(id: 96, category: AvatarCategory.Hair, categoryID: (int)Hair.hair25,   sex: (int)Sex.Female,  level: 0, price: 8, nameJP: "髪型19",    nameEN: "Hair_19", nameCN: "髪_19"),
        new AvatarMaster(id: 97, category: AvatarCategory.Hair, categoryID: (int)Hair.hair26,   sex: (int)Sex.Female,  level: 0, price: 8, nameJP: "髪型20",    nameEN: "Hair_20", nameCN: "髪_20"),
        new AvatarMaster(id: 108, category: AvatarCategory.Hair, categoryID: (int)Hair.hair41,   sex: (int)Sex.Female,  level: 1, price: 7, nameJP: "髪型21",    nameEN: "Hair_21", nameCN: "髪_21"),
        new AvatarMaster(id: 109, category: AvatarCategory.Hair, categoryID: (int)Hair.hair42,   sex: (int)Sex.Female,  level: 1, price: 7, nameJP: "髪型22",    nameEN: "Hair_22", nameCN: "髪_22"),
        new AvatarMaster(id: 110, category: AvatarCategory.Hair, categoryID: (int)Hair.hair43,   sex: (int)Sex.Female,  level: 1, price: 7, nameJP: "髪型23",    nameEN: "Hair_23", nameCN: "髪_23"),
        new AvatarMaster(id: 111, category: AvatarCategory.Hair, categoryID: (int)Hair.hair44,   sex: (int)Sex.Female,  level: 1, price: 7, nameJP: "髪型24",    nameEN: "Hair_24", nameCN: "髪_24"),
        new AvatarMaster(id: 112, category: AvatarCategory.Hair, categoryID: (int)Hair.hair45,   sex: (int)Sex.Female,  level: 1, price: 6, nameJP: "髪型25",    nameEN: "Hair_25", nameCN: "髪_25"),
        new AvatarMaster(id: 113, category: AvatarCategory.Hair, categoryID: (int)Hair.hair46,   sex: (int)Sex.Female,  level: 1, price: 6, nameJP: "髪型26",    nameEN: "Hair_26", nameCN: "髪_26"),
        new AvatarMaster(id: 114, category: AvatarCategory.Hair, categoryID: (int)Hair.hair47,   sex: (int)Sex.Female,  level: 1, price: 6, nameJP: "髪型27",    nameEN: "Hair_27", nameCN: "髪_27"),
        new AvatarMaster(id: 115, category: AvatarCategory.Hair, categoryID: (int)Hair.hair48,   sex: (int)Sex.Female,  level: 1, price: 6, nameJP: "髪型28",    nameEN: "Hair_28", nameCN: "髪_28"),
        new AvatarMaster(id: 168, category: AvatarCategory.Hair, categoryID: (int)Hair.hair57,   sex: (int)Sex.Female,  level: 1, price: 7, nameJP: "髪型29",    nameEN: "Hair_29", nameCN: "髪_29"),
        new AvatarMaster(id: 169, category: AvatarCategory.Hair, categoryID: (int)Hair.hair58,   sex: (int)Sex.Female,  level: 1, price: 7, nameJP: "髪型30",    nameEN: "Hair_30", nameCN: "髪_30"),
        new AvatarMaster(id: 170, category: AvatarCategory.Hair, categoryID: (int)Hair.hair59,   sex: (int)Sex.Female,  level: 1, price: 7, nameJP: "髪型31",    nameEN: "Hair_31", nameCN: "髪_31"),
        new AvatarMaster(id: 171, category: AvatarCategory.Hair, categoryID: (int)Hair.hair60,   sex: (int)Sex.Female,  level: 1, price: 7, nameJP: "髪型32",    nameEN: "Hair_32", nameCN: "髪_32"),
        new AvatarMaster(id: 172, category: AvatarCategory.Hair, categoryID: (int)Hair.hair61,   sex: (int)Sex.Female,  level: 0, price: 8, nameJP: "髪型33",    nameEN: "Hair_33", nameCN: "髪_33"),
        new AvatarMaster(id: 173, category: AvatarCategory.Hair, categoryID: (int)Hair.hair62,   sex: (int)Sex.Female,  level: 0, price: 8, nameJP: "髪型34",    nameEN: "Hair_34", nameCN: "髪_34"),
        new AvatarMaster(id: 174, category: AvatarCategory.Hair, categoryID: (int)Hair.hair63,   sex: (int)Sex.Female,  level: 0, price: 8, nameJP: "髪型35",    nameEN: "Hair_35", nameCN: "髪_35"),
        new AvatarMaster(id: 175, category: AvatarCategory.Hair, categoryID: (int)Hair.hair64,   sex: (int)Sex.Female,  level: 0, price: 8, nameJP: "髪型36",    nameEN: "Hair_36", nameCN: "髪_36"),
        new AvatarMaster(id: 192, category: AvatarCategory.Hair, categoryID: (int)Hair.hair73,   sex: (int)Sex.Female,  level: 0, price: 8, nameJP: "髪型37",    nameEN: "Hair_37", nameCN: "髪_37"),
        new AvatarMaster(id: 193, category: AvatarCategory.Hair, categoryID: (int)Hair.hair74,   sex: (int)Sex.Female,  level: 0, price: 8, nameJP: "髪型38",    nameEN: "Hair_38", nameCN: "髪_38"),
        new AvatarMaster(id: 194, category: AvatarCategory.Hair, categoryID: (int)Hair.hair75,   sex: (int)Sex.Female,  level: 0, price: 7, nameJP: "髪型39",    nameEN: "Hair_39", nameCN: "髪_39"),
        new AvatarMaster(id: 195, category: AvatarCategory.Hair, categoryID: (int)Hair.hair76,   sex: (int)Sex.Female,  level: 0, price: 7, nameJP: "髪型40",    nameEN: "Hair_40", nameCN: "髪_40"),
        new AvatarMaster(id: 196, category: AvatarCategory.Hair, categoryID: (int)Hair.hair77,   sex: (int)Sex.Female,  level: 0, price: 8, nameJP: "髪型41",    nameEN: "Hair_41", nameCN: "髪_41"),
        new AvatarMaster(id: 197, category: AvatarCategory.Hair, categoryID: (int)Hair.hair78,   sex: (int)Sex.Female,  level: 0, price: 8, nameJP: "髪型42",    nameEN: "Hair_42", nameCN: "髪_42"),
        new AvatarMaster(id: 198, category: AvatarCategory.Hair, categoryID: (int)Hair.hair79,   sex: (int)Sex.Female,  level: 0, price: 7, nameJP: "髪型43",    nameEN: "Hair_43", nameCN: "髪_43"),
        new AvatarMaster(id: 199, category: AvatarCategory.Hair, categoryID: (int)Hair.hair80,   sex: (int)Sex.Female,  level: 0, price: 7, nameJP: "髪型44",    nameEN: "Hair_44", nameCN: "髪_44"),
        new AvatarMaster(id: 259, category: AvatarCategory.Hair, categoryID: (int)Hair.hair90,   sex: (int)Sex.Female,  level: 0, price: 7, nameJP: "髪型45",    nameEN: "Hair_45", nameCN: "髪_45"),
        new AvatarMaster(id: 260, category: AvatarCategory.Hair, categoryID: (int)Hair.hair91,   sex: (int)Sex.Female,  level: 0, price: 6, nameJP: "髪型46",    nameEN: "Hair_46", nameCN: "髪_46"),
        new AvatarMaster(id: 261, category: AvatarCategory.Hair, categoryID: (int)Hair.hair92,   sex: (int)Sex.Female,  level: 0, price: 5, nameJP: "髪型47",    nameEN: "Hair_47", nameCN: "髪_47"),
        new AvatarMaster(id: 262, category: AvatarCategory.Hair, categoryID: (int)Hair.hair93,   sex: (int)Sex.Female,  level: 0, price: 6, nameJP: "髪型48",    nameEN: "Hair_48", nameCN: "髪_48"),
        new AvatarMaster(id: 263, category: AvatarCategory.Hair, categoryID: (int)Hair.hair94,   sex: (int)Sex.Female,  level: 1, price: 8, nameJP: "髪型49",    nameEN: "Hair_49", nameCN: "髪_49"),
        new AvatarMaster(id: 264, category: AvatarCategory.Hair, categoryID: (int)Hair.hair95,   sex: (int)Sex.Female,  level: 1, price: 7, nameJP: "髪型50",    nameEN: "Hair_50", nameCN: "髪_50"),
        new AvatarMaster(id: 265, category: AvatarCategory.Hair, categoryID: (int)Hair.hair96,   sex: (int)Sex.Female,  level: 1, price: 7, nameJP: "髪型51",    nameEN: "Hair_51", nameCN: "髪_51"),
        new AvatarMaster(id: 266, category: AvatarCategory.Hair, categoryID: (int)Hair.hair97,   sex: (int)Sex.Female,  level: 1, price: 6, nameJP: "髪型52",    nameEN: "Hair_52", nameCN: "髪_52"),
        new AvatarMaster(id: 267, category: AvatarCategory.Hair, categoryID: (int)Hair.hair98,   sex: (int)Sex.Female,  level: 0, price: 8, nameJP: "髪型53",    nameEN: "Hair_53", nameCN: "髪_53"),
        new AvatarMaster(id: 268, category: AvatarCategory.Hair, categoryID: (int)Hair.hair99,   sex: (int)Sex.Female,  level: 0, price: 7, nameJP: "髪型54",    nameEN: "Hair_54", nameCN: "髪_54"),
        new AvatarMaster(id: 269, category: AvatarCategory.Hair, categoryID: (int)Hair.hair100,   sex: (int)Sex.Female,  level: 0, price: 6, nameJP: "髪型55",    nameEN: "Hair_55", nameCN: "髪_55"),
        new AvatarMaster(id: 270, category: AvatarCategory.Hair, categoryID: (int)Hair.hair101,   sex: (int)Sex.Female,  level: 0, price: 6, nameJP: "髪型56",    nameEN: "Hair_56", nameCN: "髪_56"),
        new AvatarMaster(id: 304, category: AvatarCategory.Hair, categoryID: (int)Hair.hair114,   sex: (int)Sex.Female,  level: 1, price: 8, nameJP: "髪型57",    nameEN: "Hair_57", nameCN: "髪_57"),
        new AvatarMaster(id: 305, category: AvatarCategory.Hair, categoryID: (int)Hair.hair115,   sex: (int)Sex.Female,  level: 1, price: 8, nameJP: "髪型58",    nameEN: "Hair_58", nameCN: "髪_58"),
        new AvatarMaster(id: 306, category: AvatarCategory.Hair, categoryID: (int)Hair.hair116,   sex: (int)Sex.Female,  level: 1, price: 7, nameJP: "髪型59",    nameEN: "Hair_59", nameCN: "髪_59"),
        new AvatarMaster(id: 307, category: AvatarCategory.Hair, categoryID: (int)Hair.hair117,   sex: (int)Sex.Female,  level: 1, price: 7, nameJP: "髪型60",    nameEN: "Hair_60", nameCN: "髪_60"),
        new AvatarMaster(id: 308, category: AvatarCategory.Hair, categoryID: (int)Hair.hair118,   sex: (int)Sex.Female,  level: 1, price: 8, nameJP: "髪型61",    nameEN: "Hair_61", nameCN: "髪_61"),
        new AvatarMaster(id: 309, category: AvatarCategory.Hair, categoryID: (int)Hair.hair119,   sex: (int)Sex.Female,  level: 1, price: 8, nameJP: "髪型62",    nameEN: "Hair_62", nameCN: "髪_62"),
        new AvatarMaster(id: 310, category: AvatarCategory.Hair, categoryID: (int)Hair.hair120,   sex: (int)Sex.Female,  level: 1, price: 7, nameJP: "髪型63",    nameEN: "Hair_63", nameCN: "髪_63"),
        new AvatarMaster(id: 311, category: AvatarCategory.Hair, categoryID: (int)Hair.hair121,   sex: (int)Sex.Female,  level: 1, price: 7, nameJP: "髪型64",    nameEN: "Hair_64", nameCN: "髪_64"),
        new AvatarMaster(id: 312, category: AvatarCategory.Hair, categoryID: (int)Hair.hair122,   sex: (int)Sex.Female,  level: 1, price: 8, nameJP: "髪型65",    nameEN: "Hair_65", nameCN: "髪_65"),
        new AvatarMaster(id: 313, category: AvatarCategory.Hair, categoryID: (int)Hair.hair123,   sex: (int)Sex.Female,  level: 1, price: 9, nameJP: "髪型66",    nameEN: "Hair_66", nameCN: "髪_66"),
        new AvatarMaster(id: 314, category: AvatarCategory.Hair, categoryID: (int)Hair.hair124,   sex: (int)Sex.Female,  level: 1, price: 7, nameJP: "髪型67",    nameEN: "Hair_67", nameCN: "髪_67"),
        new AvatarMaster(id: 315, category: AvatarCategory.Hair, categoryID: (int)Hair.hair125,   sex: (int)Sex.Female,  level: 1, price: 7, nameJP: "髪型68",    nameEN: "Hair_68", nameCN: "髪_68"),
        new AvatarMaster(id: 316, category: AvatarCategory.Hair, categoryID: (int)Hair.hair138,   sex: (int)Sex.Female,  level: 1, price: -1, nameJP: "烏帽子",    nameEN: "Eboshi", nameCN: "烏帽子"),
        new AvatarMaster(id: 346, category: AvatarCategory.Hair, categoryID: (int)Hair.hair140,   sex: (int)Sex.Female,  level: 1, price: 8, nameJP: "髪型69",    nameEN: "Hair_69", nameCN: "髪_69"),
        new AvatarMaster(id: 347, category: AvatarCategory.Hair, categoryID: (int)Hair.hair141,   sex: (int)Sex.Female,  level: 1, price: 8, nameJP: "髪型70",    nameEN: "Hair_70", nameCN: "髪_70"),
        new AvatarMaster(id: 348, category: AvatarCategory.Hair, categoryID: (int)Hair.hair142,   sex: (int)Sex.Female,  level: 1, price: 7, nameJP: "髪型71",    nameEN: "Hair_71", nameCN: "髪_71"),
        new AvatarMaster(id: 349, category: AvatarCategory.Hair, categoryID: (int)Hair.hair143,   sex: (int)Sex.Female,  level: 1, price: 7, nameJP: "髪型72",    nameEN: "Hair_72", nameCN: "髪_72"),
        new AvatarMaster(id: 350, category: AvatarCategory.Hair, categoryID: (int)Hair.hair144,   sex: (int)Sex.Female,  level: 1, price: 9, nameJP: "髪型73",    nameEN: "Hair_73", nameCN: "髪_73"),
        new AvatarMaster(id: 351, category: AvatarCategory.Hair, categoryID: (int)Hair.hair145,   sex: (int)Sex.Female,  level: 1, price: 8, nameJP: "髪型74",    nameEN: "Hair_74", nameCN: "髪_74"),
        new AvatarMaster(id: 352, category: AvatarCategory.Hair, categoryID: (int)Hair.hair146,   sex: (int)Sex.Female,  level: 1, price: 8, nameJP: "髪型75",    nameEN: "Hair_75", nameCN: "髪_75"),
        new AvatarMaster(id: 353, category: AvatarCategory.Hair, categoryID: (int)Hair.hair147,   sex: (int)Sex.Female,  level: 1, price: 8, nameJP: "髪型76",    nameEN: "Hair_76", nameCN: "髪_76"),
        new AvatarMaster(id: 354, category: AvatarCategory.Hair, categoryID: (int)Hair.hair148,   sex: (int)Sex.Female,  level: 1, price: 9, nameJP: "髪型77",    nameEN: "Hair_77", nameCN: "髪_77"),
        new AvatarMaster(id: 355, category: AvatarCategory.Hair, categoryID: (int)Hair.hair149,   sex: (int)Sex.Female,  level: 1, price: 8, nameJP: "髪型78",    nameEN: "Hair_78", nameCN: "髪_78"),
        new AvatarMaster(id: 356, category: AvatarCategory.Hair, categoryID: (int)Hair.hair150,   sex: (int)Sex.Female,  level: 1, price: 7, nameJP: "髪型79",    nameEN: "Hair_79", nameCN: "髪_79"),
        new AvatarMaster(id: 357, category: AvatarCategory.Hair, categoryID: (int)Hair.hair151,   sex: (int)Sex.Female,  level: 1, price: 7, nameJP: "髪型80",    nameEN: "Hair_80", nameCN: "髪_80"),
        new AvatarMaster(id: 393, category: AvatarCategory.Hair, categoryID: (int)Hair.hair164,   sex: (int)Sex.Female,  level: 1, price: -1, nameJP: "魔女帽子",    nameEN: "Witch's hat", nameCN: "巫婆的帽子"),
        new AvatarMaster(id: 415, category: AvatarCategory.Hair, categoryID: (int)Hair.hair165,   sex: (int)Sex.Female,  level: 0, price: 9, nameJP: "髪型81",    nameEN: "Hair_81", nameCN: "髪_81"),
        new AvatarMaster(id: 416, category: AvatarCategory.Hair, categoryID: (int)Hair.hair166,   sex: (int)Sex.Female,  level: 0, price: 8, nameJP: "髪型82",    nameEN: "Hair_82", nameCN: "髪_82"),
        new AvatarMaster(id: 417, category: AvatarCategory.Hair, categoryID: (int)Hair.hair167,   sex: (int)Sex.Female,  level: 0, price: 6, nameJP: "髪型83",    nameEN: "Hair_83", nameCN: "髪_83"),
        new AvatarMaster(id: 418, category: AvatarCategory.Hair, categoryID: (int)Hair.hair168,   sex: (int)Sex.Female,  level: 0, price: 6, nameJP: "髪型84",    nameEN: "Hair_84", nameCN: "髪_84"),
        new AvatarMaster(id: 419, category: AvatarCategory.Hair, categoryID: (int)Hair.hair169,   sex: (int)Sex.Female,  level: 1, price: 8, nameJP: "髪型85",    nameEN: "Hair_85", nameCN: "髪_85"),
        new AvatarMaster(id: 420, category: AvatarCategory.Hair, categoryID: (int)Hair.hair170,   sex: (int)Sex.Female,  level: 1, price: 9, nameJP: "髪型86",    nameEN: "Hair_86", nameCN: "髪_86"),
        new AvatarMaster(id: 421, category: AvatarCategory.Hair, categoryID: (int)Hair.hair171,   sex: (int)Sex.Female,  level: 1, price: 8, nameJP: "髪型87",    nameEN: "Hair_87", nameCN: "髪_87"),
        new AvatarMaster(id: 422, category: AvatarCategory.Hair, categoryID: (int)Hair.hair172,   sex: (int)Sex.Female,  level: 1, price: 7, nameJP: "髪型88",    nameEN: "Hair_88", nameCN: "髪_88"),
        new AvatarMaster(id: 423, category: AvatarCategory.Hair, categoryID: (int)Hair.hair173,   sex: (int)Sex.Female,  level: 1, price: 8, nameJP: "髪型89",    nameEN: "Hair_89", nameCN: "髪_89"),
        new AvatarMaster(id: 424, category: AvatarCategory.Hair, categoryID: (int)Hair.hair174,   sex: (int)Sex.Female,  level: 1, price: 8, nameJP: "髪型90",    nameEN: "Hair_90", nameCN: "髪_90"),
        new AvatarMaster(id: 425, category: AvatarCategory.Hair, categoryID: (int)Hair.hair175,   sex: (int)Sex.Female,  level: 1, price: 6, nameJP: "髪型91",    nameEN: "Hair_91", nameCN: "髪_91"),
        new AvatarMaster(id: 426, category: AvatarCategory.Hair, categoryID: (int)Hair.hair176,   sex: (int)Sex.Female,  level: 1, price: 6, nameJP: "髪型92",    nameEN: "Hair_92", nameCN: "髪_92"),
        new AvatarMaster(id: 427, category: AvatarCategory.Hair, categoryID: (int)Hair.hair177,   sex: (int)Sex.Female,  level: 1, price: 9, nameJP: "髪型93",    nameEN: "Hair_93", nameCN: "髪_93"),
        new AvatarMaster(id: 428, category: AvatarCategory.Hair, categoryID: (int)Hair.hair178,   sex: (int)Sex.Female,  level: 1, price: 7, nameJP: "髪型94",    nameEN: "Hair_94", nameCN: "髪_94"),
        new AvatarMaster(id: 429, category: AvatarCategory.Hair, categoryID: (int)Hair.hair179,   sex: (int)Sex.Female,  level: 1, price: 6, nameJP: "髪型95",    nameEN: "Hair_95", nameCN: "髪_95"),
        new AvatarMaster(id: 430, category: AvatarCategory.Hair, categoryID: (int)Hair.hair180,   sex: (int)Sex.Female,  level: 1, price: 6, nameJP: "髪型96",    nameEN: "Hair_96", nameCN: "髪_96"),

        new AvatarMaster(id: 11, category: AvatarCategory.Hair, categoryID: (int)Hair.hair11,   sex: (int)Sex.Male,  level: 0, price: 0, nameJP: "髪型1",    nameEN: "Hair_1", nameCN: "髪_1"),
        new AvatarMaster(id: 12, category: AvatarCategory.Hair, categoryID: (int)Hair.hair12,   sex: (int)Sex.Male,  level: 0, price: 5, nameJP: "髪型2",    nameEN: "Hair_2", nameCN: "髪_2"),
        new AvatarMaster(id: 98, category: AvatarCategory.Hair, categoryID: (int)Hair.hair31,   sex: (int)Sex.Male,  level: 0, price: 5, nameJP: "髪型3",    nameEN: "Hair_3", nameCN: "髪_3"),
        new AvatarMaster(id: 99, category: AvatarCategory.Hair, categoryID: (int)Hair.hair32,   sex: (int)Sex.Male,  level: 0, price: 5, nameJP: "髪型4",    nameEN: "Hair_4", nameCN: "髪_4"),
        new AvatarMaster(id: 13, category: AvatarCategory.Hair, categoryID: (int)Hair.hair13,   sex: (int)Sex.Male,  level: 0, price: 6, nameJP: "髪型5",    nameEN: "Hair_5", nameCN: "髪_5"),
        new AvatarMaster(id: 14, category: AvatarCategory.Hair, categoryID: (int)Hair.hair14,   sex: (int)Sex.Male,  level: 0, price: 6, nameJP: "髪型6",    nameEN: "Hair_6", nameCN: "髪_6"),
        new AvatarMaster(id: 100, category: AvatarCategory.Hair, categoryID: (int)Hair.hair33,   sex: (int)Sex.Male,  level: 0, price: 6, nameJP: "髪型7",    nameEN: "Hair_7", nameCN: "髪_7"),
        new AvatarMaster(id: 101, category: AvatarCategory.Hair, categoryID: (int)Hair.hair34,   sex: (int)Sex.Male,  level: 0, price: 6, nameJP: "髪型8",    nameEN: "Hair_8", nameCN: "髪_8"),
        new AvatarMaster(id: 15, category: AvatarCategory.Hair, categoryID: (int)Hair.hair15,   sex: (int)Sex.Male,  level: 0, price: 5, nameJP: "髪型9",    nameEN: "Hair_9", nameCN: "髪_9"),
        new AvatarMaster(id: 16, category: AvatarCategory.Hair, categoryID: (int)Hair.hair16,   sex: (int)Sex.Male,  level: 0, price: 5, nameJP: "髪型10",    nameEN: "Hair_10", nameCN: "髪_10"),
        new AvatarMaster(id: 102, category: AvatarCategory.Hair, categoryID: (int)Hair.hair35,   sex: (int)Sex.Male,  level: 0, price: 5, nameJP: "髪型11",    nameEN: "Hair_11", nameCN: "髪_11"),
        new AvatarMaster(id: 103, category: AvatarCategory.Hair, categoryID: (int)Hair.hair36,   sex: (int)Sex.Male,  level: 0, price: 5, nameJP: "髪型12",    nameEN: "Hair_12", nameCN: "髪_12"),
        new AvatarMaster(id: 17, category: AvatarCategory.Hair, categoryID: (int)Hair.hair17,   sex: (int)Sex.Male,  level: 0, price: 8, nameJP: "髪型13",    nameEN: "Hair_13", nameCN: "髪_13"),
        new AvatarMaster(id: 18, category: AvatarCategory.Hair, categoryID: (int)Hair.hair18,   sex: (int)Sex.Male,  level: 0, price: 8, nameJP: "髪型14",    nameEN: "Hair_14", nameCN: "髪_14"),
        new AvatarMaster(id: 104, category: AvatarCategory.Hair, categoryID: (int)Hair.hair37,   sex: (int)Sex.Male,  level: 0, price: 8, nameJP: "髪型15",    nameEN: "Hair_15", nameCN: "髪_15"),
        new AvatarMaster(id: 105, category: AvatarCategory.Hair, categoryID: (int)Hair.hair38,   sex: (int)Sex.Male,  level: 0, price: 8, nameJP: "髪型16",    nameEN: "Hair_16", nameCN: "髪_16"),
        new AvatarMaster(id: 19, category: AvatarCategory.Hair, categoryID: (int)Hair.hair19,   sex: (int)Sex.Male,  level: 0, price: 5, nameJP: "髪型17",    nameEN: "Hair_17", nameCN: "髪_17"),
        new AvatarMaster(id: 20, category: AvatarCategory.Hair, categoryID: (int)Hair.hair20,   sex: (int)Sex.Male,  level: 0, price: 0, nameJP: "髪型18",    nameEN: "Hair_18", nameCN: "髪_18"),
        new AvatarMaster(id: 106, category: AvatarCategory.Hair, categoryID: (int)Hair.hair39,   sex: (int)Sex.Male,  level: 0, price: 5, nameJP: "髪型19",    nameEN: "Hair_19", nameCN: "髪_19"),
        new AvatarMaster(id: 107, category: AvatarCategory.Hair, categoryID: (int)Hair.hair40,   sex: (int)Sex.Male,  level: 0, price: 5, nameJP: "髪型20",    nameEN: "Hair_20", nameCN: "髪_20"),
        new AvatarMaster(id: 116, category: AvatarCategory.Hair, categoryID: (int)Hair.hair49,   sex: (int)Sex.Male,  level: 0, price: 7, nameJP: "髪型21",    nameEN: "Hair_21", nameCN: "髪_21"),
        new AvatarMaster(id: 117, category: AvatarCategory.Hair, categoryID: (int)Hair.hair50,   sex: (int)Sex.Male,  level: 0, price: 7, nameJP: "髪型22",    nameEN: "Hair_22", nameCN: "髪_22"),
        new AvatarMaster(id: 118, category: AvatarCategory.Hair, categoryID: (int)Hair.hair51,   sex: (int)Sex.Male,  level: 0, price: 7, nameJP: "髪型23",    nameEN: "Hair_23", nameCN: "髪_23"),
        new AvatarMaster(id: 119, category: AvatarCategory.Hair, categoryID: (int)Hair.hair52,   sex: (int)Sex.Male,  level: 0, price: 7, nameJP: "髪型24",    nameEN: "Hair_24", nameCN: "髪_24"),
        new AvatarMaster(id: 120, category: AvatarCategory.Hair, categoryID: (int)Hair.hair53,   sex: (int)Sex.Male,  level: 0, price: 6, nameJP: "髪型25",    nameEN: "Hair_25", nameCN: "髪_25"),
        new AvatarMaster(id: 121, category: AvatarCategory.Hair, categoryID: (int)Hair.hair54,   sex: (int)Sex.Male,  level: 0, price: 6, nameJP: "髪型26",    nameEN: "Hair_26", nameCN: "髪_26"),
        new AvatarMaster(id: 122, category: AvatarCategory.Hair, categoryID: (int)Hair.hair55,   sex: (int)Sex.Male,  level: 0, price: 6, nameJP: "髪型27",    nameEN: "Hair_27", nameCN: "髪_27"),
        new AvatarMaster(id: 123, category: AvatarCategory.Hair, categoryID: (int)Hair.hair56,   sex: (int)Sex.Male,  level: 0, price: 6, nameJP: "髪型28",    nameEN: "Hair_28", nameCN: "髪_28"),
        new AvatarMaster(id: 176, category: AvatarCategory.Hair, categoryID: (int)Hair.hair65,   sex: (int)Sex.Male,  level: 0, price: 8, nameJP: "髪型29",    nameEN: "Hair_29", nameCN: "髪_29"),
        new AvatarMaster(id: 177, category: AvatarCategory.Hair, categoryID: (int)Hair.hair66,   sex: (int)Sex.Male,  level: 0, price: 8, nameJP: "髪型30",    nameEN: "Hair_30", nameCN: "髪_30"),
        new AvatarMaster(id: 178, category: AvatarCategory.Hair, categoryID: (int)Hair.hair67,   sex: (int)Sex.Male,  level: 0, price: 8, nameJP: "髪型31",    nameEN: "Hair_31", nameCN: "髪_31"),
        new AvatarMaster(id: 179, category: AvatarCategory.Hair, categoryID: (int)Hair.hair68,   sex: (int)Sex.Male,  level: 0, price: 8, nameJP: "髪型32",    nameEN: "Hair_32", nameCN: "髪_32"),
        new AvatarMaster(id: 180, category: AvatarCategory.Hair, categoryID: (int)Hair.hair69,   sex: (int)Sex.Male,  level: 0, price: 8, nameJP: "髪型33",    nameEN: "Hair_33", nameCN: "髪_33"),
        new AvatarMaster(id: 181, category: AvatarCategory.Hair, categoryID: (int)Hair.hair70,   sex: (int)Sex.Male,  level: 0, price: 8, nameJP: "髪型34",    nameEN: "Hair_34", nameCN: "髪_34"),
        new AvatarMaster(id: 182, category: AvatarCategory.Hair, categoryID: (int)Hair.hair71,   sex: (int)Sex.Male,  level: 0, price: 8, nameJP: "髪型35",    nameEN: "Hair_35", nameCN: "髪_35"),
        new AvatarMaster(id: 183, category: AvatarCategory.Hair, categoryID: (int)Hair.hair72,   sex: (int)Sex.Male,  level: 0, price: 8, nameJP: "髪型36",    nameEN: "Hair_36", nameCN: "髪_36"),
        new AvatarMaster(id: 200, category: AvatarCategory.Hair, categoryID: (int)Hair.hair81,   sex: (int)Sex.Male,  level: 0, price: 8, nameJP: "髪型37",    nameEN: "Hair_37", nameCN: "髪_37"),
        new AvatarMaster(id: 201, category: AvatarCategory.Hair, categoryID: (int)Hair.hair82,   sex: (int)Sex.Male,  level: 0, price: 8, nameJP: "髪型38",    nameEN: "Hair_38", nameCN: "髪_38"),
        new AvatarMaster(id: 202, category: AvatarCategory.Hair, categoryID: (int)Hair.hair83,   sex: (int)Sex.Male,  level: 0, price: 8, nameJP: "髪型39",    nameEN: "Hair_39", nameCN: "髪_39"),
        new AvatarMaster(id: 203, category: AvatarCategory.Hair, categoryID: (int)Hair.hair84,   sex: (int)Sex.Male,  level: 0, price: 7, nameJP: "髪型40",    nameEN: "Hair_40", nameCN: "髪_40"),
        new AvatarMaster(id: 204, category: AvatarCategory.Hair, categoryID: (int)Hair.hair85,   sex: (int)Sex.Male,  level: 0, price: 7, nameJP: "髪型41",    nameEN: "Hair_41", nameCN: "髪_41"),
        new AvatarMaster(id: 205, category: AvatarCategory.Hair, categoryID: (int)Hair.hair86,   sex: (int)Sex.Male,  level: 0, price: 8, nameJP: "髪型42",    nameEN: "Hair_42", nameCN: "髪_42"),
        new AvatarMaster(id: 206, category: AvatarCategory.Hair, categoryID: (int)Hair.hair87,   sex: (int)Sex.Male,  level: 0, price: 8, nameJP: "髪型43",    nameEN: "Hair_43", nameCN: "髪_43"),
        new AvatarMaster(id: 207, category: AvatarCategory.Hair, categoryID: (int)Hair.hair88,   sex: (int)Sex.Male,  level: 0, price: 7, nameJP: "髪型44",    nameEN: "Hair_44", nameCN: "髪_44"),
        new AvatarMaster(id: 234, category: AvatarCategory.Hair, categoryID: (int)Hair.hair89,   sex: (int)Sex.Male,  level: 1, price: -1, nameJP: "兜",    nameEN: "kabuto", nameCN: "日本头盔"),
        new AvatarMaster(id: 271, category: AvatarCategory.Hair, categoryID: (int)Hair.hair102,   sex: (int)Sex.Male,  level: 0, price: 7, nameJP: "髪型45",    nameEN: "Hair_45", nameCN: "髪_45"),
        new AvatarMaster(id: 272, category: AvatarCategory.Hair, categoryID: (int)Hair.hair103,   sex: (int)Sex.Male,  level: 0, price: 8, nameJP: "髪型46",    nameEN: "Hair_46", nameCN: "髪_46"),
        new AvatarMaster(id: 273, category: AvatarCategory.Hair, categoryID: (int)Hair.hair104,   sex: (int)Sex.Male,  level: 0, price: 7, nameJP: "髪型47",    nameEN: "Hair_47", nameCN: "髪_47"),
        new AvatarMaster(id: 274, category: AvatarCategory.Hair, categoryID: (int)Hair.hair105,   sex: (int)Sex.Male,  level: 0, price: 6, nameJP: "髪型48",    nameEN: "Hair_48", nameCN: "髪_48"),
        new AvatarMaster(id: 275, category: AvatarCategory.Hair, categoryID: (int)Hair.hair106,   sex: (int)Sex.Male,  level: 0, price: 6, nameJP: "髪型49",    nameEN: "Hair_49", nameCN: "髪_49"),
        new AvatarMaster(id: 276, category: AvatarCategory.Hair, categoryID: (int)Hair.hair107,   sex: (int)Sex.Male,  level: 0, price: 8, nameJP: "髪型50",    nameEN: "Hair_50", nameCN: "髪_50"),
        new AvatarMaster(id: 277, category: AvatarCategory.Hair, categoryID: (int)Hair.hair108,   sex: (int)Sex.Male,  level: 0, price: 7, nameJP: "髪型51",    nameEN: "Hair_51", nameCN: "髪_51"),
        new AvatarMaster(id: 278, category: AvatarCategory.Hair, categoryID: (int)Hair.hair109,   sex: (int)Sex.Male,  level: 0, price: 6, nameJP: "髪型52",    nameEN: "Hair_52", nameCN: "髪_52"),
        new AvatarMaster(id: 279, category: AvatarCategory.Hair, categoryID: (int)Hair.hair110,   sex: (int)Sex.Male,  level: 0, price: 7, nameJP: "髪型53",    nameEN: "Hair_53", nameCN: "髪_53"),
        new AvatarMaster(id: 280, category: AvatarCategory.Hair, categoryID: (int)Hair.hair111,   sex: (int)Sex.Male,  level: 0, price: 7, nameJP: "髪型54",    nameEN: "Hair_54", nameCN: "髪_54"),
        new AvatarMaster(id: 281, category: AvatarCategory.Hair, categoryID: (int)Hair.hair112,   sex: (int)Sex.Male,  level: 0, price: 6, nameJP: "髪型55",    nameEN: "Hair_55", nameCN: "髪_55"),
        new AvatarMaster(id: 282, category: AvatarCategory.Hair, categoryID: (int)Hair.hair113,   sex: (int)Sex.Male,  level: 0, price: 6, nameJP: "髪型56",    nameEN: "Hair_56", nameCN: "髪_56"),
        new AvatarMaster(id: 317, category: AvatarCategory.Hair, categoryID: (int)Hair.hair126,   sex: (int)Sex.Male,  level: 0, price: 7, nameJP: "髪型57",    nameEN: "Hair_57", nameCN: "髪_57"),
        new AvatarMaster(id: 318, category: AvatarCategory.Hair, categoryID: (int)Hair.hair127,   sex: (int)Sex.Male,  level: 0, price: 8, nameJP: "髪型58",    nameEN: "Hair_58", nameCN: "髪_58"),
        new AvatarMaster(id: 319, category: AvatarCategory.Hair, categoryID: (int)Hair.hair128,   sex: (int)Sex.Male,  level: 0, price: 7, nameJP: "髪型59",    nameEN: "Hair_59", nameCN: "髪_59"),
        new AvatarMaster(id: 320, category: AvatarCategory.Hair, categoryID: (int)Hair.hair129,   sex: (int)Sex.Male,  level: 0, price: 6, nameJP: "髪型60",    nameEN: "Hair_60", nameCN: "髪_60"),
        new AvatarMaster(id: 321, category: AvatarCategory.Hair, categoryID: (int)Hair.hair130,   sex: (int)Sex.Male,  level: 0, price: 7, nameJP: "髪型61",    nameEN: "Hair_61", nameCN: "髪_61"),
        new AvatarMaster(id: 322, category: AvatarCategory.Hair, categoryID: (int)Hair.hair131,   sex: (int)Sex.Male,  level: 0, price: 7, nameJP: "髪型62",    nameEN: "Hair_62", nameCN: "髪_62"),
        new AvatarMaster(id: 323, category: AvatarCategory.Hair, categoryID: (int)Hair.hair132,   sex: (int)Sex.Male,  level: 0, price: 7, nameJP: "髪型63",    nameEN: "Hair_63", nameCN: "髪_63"),
        new AvatarMaster(id: 324, category: AvatarCategory.Hair, categoryID: (int)Hair.hair133,   sex: (int)Sex.Male,  level: 0, price: 7, nameJP: "髪型64",    nameEN: "Hair_64", nameCN: "髪_64"),
        new AvatarMaster(id: 325, category: AvatarCategory.Hair, categoryID: (int)Hair.hair134,   sex: (int)Sex.Male,  level: 1, price: 7, nameJP: "髪型65",    nameEN: "Hair_65", nameCN: "髪_65"),
        new AvatarMaster(id: 326, category: AvatarCategory.Hair, categoryID: (int)Hair.hair135,   sex: (int)Sex.Male,  level: 1, price: 7, nameJP: "髪型66",    nameEN: "Hair_66", nameCN: "髪_66"),
        new AvatarMaster(id: 327, category: AvatarCategory.Hair, categoryID: (int)Hair.hair136,   sex: (int)Sex.Male,  level: 1, price: 6, nameJP: "髪型67",    nameEN: "Hair_67", nameCN: "髪_67"),
        new AvatarMaster(id: 328, category: AvatarCategory.Hair, categoryID: (int)Hair.hair137,   sex: (int)Sex.Male,  level: 1, price: 6, nameJP: "髪型68",    nameEN: "Hair_68", nameCN: "髪_68"),
        new AvatarMaster(id: 329, category: AvatarCategory.Hair, categoryID: (int)Hair.hair139,   sex: (int)Sex.Male,  level: 0, price: -1, nameJP: "烏帽子",    nameEN: "Eboshi", nameCN: "烏帽子"),
        new AvatarMaster(id: 358, category: AvatarCategory.Hair, categoryID: (int)Hair.hair152,   sex: (int)Sex.Male,  level: 0, price: 7, nameJP: "髪型69",    nameEN: "Hair_69", nameCN: "髪_69"),
        new AvatarMaster(id: 359, category: AvatarCategory.Hair, categoryID: (int)Hair.hair153,   sex: (int)Sex.Male,  level: 0, price: 8, nameJP: "髪型70",    nameEN: "Hair_70", nameCN: "髪_70"),
        new AvatarMaster(id: 360, category: AvatarCategory.Hair, categoryID: (int)Hair.hair154,   sex: (int)Sex.Male,  level: 0, price: 6, nameJP: "髪型71",    nameEN: "Hair_71", nameCN: "髪_71"),
        new AvatarMaster(id: 361, category: AvatarCategory.Hair, categoryID: (int)Hair.hair155,   sex: (int)Sex.Male,  level: 0, price: 6, nameJP: "髪型72",    nameEN: "Hair_72", nameCN: "髪_72"),
        new AvatarMaster(id: 362, category: AvatarCategory.Hair, categoryID: (int)Hair.hair156,   sex: (int)Sex.Male,  level: 0, price: 7, nameJP: "髪型73",    nameEN: "Hair_73", nameCN: "髪_73"),
        new AvatarMaster(id: 363, category: AvatarCategory.Hair, categoryID: (int)Hair.hair157,   sex: (int)Sex.Male,  level: 0, price: 7, nameJP: "髪型74",    nameEN: "Hair_74", nameCN: "髪_74"),
        new AvatarMaster(id: 364, category: AvatarCategory.Hair, categoryID: (int)Hair.hair158,   sex: (int)Sex.Male,  level: 0, price: 6, nameJP: "髪型75",    nameEN: "Hair_75", nameCN: "髪_75"),
        new AvatarMaster(id: 365, category: AvatarCategory.Hair, categoryID: (int)Hair.hair159,   sex: (int)Sex.Male,  level: 0, price: 6, nameJP: "髪型76",    nameEN: "Hair_76", nameCN: "髪_76"),
        new AvatarMaster(id: 366, category: AvatarCategory.Hair, categoryID: (int)Hair.hair160,   sex: (int)Sex.Male,  level: 0, price: 7, nameJP: "髪型77",    nameEN: "Hair_77", nameCN: "髪_77"),
        new AvatarMaster(id: 367, category: AvatarCategory.Hair, categoryID: (int)Hair.hair161,   sex: (int)Sex.Male,  level: 0, price: 8, nameJP: "髪型78",    nameEN: "Hair_78", nameCN: "髪_78"),
        new AvatarMaster(id: 368, category: AvatarCategory.Hair, categoryID: (int)Hair.hair162,   sex: (int)Sex.Male,  level: 0, price: 7, nameJP: "髪型79",    nameEN: "Hair_79", nameCN: "髪_79"),
        new AvatarMaster(id: 369, category: AvatarCategory.Hair, categoryID: (int)Hair.hair163,   sex: (int)Sex.Male,  level: 0, price: 7, nameJP: "髪型80",    nameEN: "Hair_80", nameCN: "髪_80"),
        new AvatarMaster(id: 431, category: AvatarCategory.Hair, categoryID: (int)Hair.hair181,   sex: (int)Sex.Male,  level: 0, price: 8, nameJP: "髪型81",    nameEN: "Hair_81", nameCN: "髪_81"),
        new AvatarMaster(id: 432, category: AvatarCategory.Hair, categoryID: (int)Hair.hair182,   sex: (int)Sex.Male,  level: 0, price: 7, nameJP: "髪型82",    nameEN: "Hair_82", nameCN: "髪_82"),
        new AvatarMaster(id: 433, category: AvatarCategory.Hair, categoryID: (int)Hair.hair183,   sex: (int)Sex.Male,  level: 0, price: 6, nameJP: "髪型83",    nameEN: "Hair_83", nameCN: "髪_83"),
        new AvatarMaster(id: 434, category: AvatarCategory.Hair, categoryID: (int)Hair.hair184,   sex: (int)Sex.Male,  level: 0, price: 6, nameJP: "髪型84",    nameEN: "Hair_84", nameCN: "髪_84"),
        new AvatarMaster(id: 435, category: AvatarCategory.Hair, categoryID: (int)Hair.hair185,   sex: (int)Sex.Male,  level: 0, price: 7, nameJP: "髪型85",    nameEN: "Hair_85", nameCN: "髪_85"),
        new AvatarMaster(id: 436, category: AvatarCategory.Hair, categoryID: (int)Hair.hair186,   sex: (int)Sex.Male,  level: 0, price: 8, nameJP: "髪型86",    nameEN: "Hair_86", nameCN: "髪_86"),
        new AvatarMaster(id: 437, category: AvatarCategory.Hair, categoryID: (int)Hair.hair187,   sex: (int)Sex.Male,  level: 0, price: 6, nameJP: "髪型87",    nameEN: "Hair_87", nameCN: "髪_87"),
        new AvatarMaster(id: 438, category: AvatarCategory.Hair, categoryID: (int)Hair.hair188,   sex: (int)Sex.Male,  level: 0, price: 6, nameJP: "髪型88",    nameEN: "Hair_88", nameCN: "髪_88"),
        new AvatarMaster(id: 439, category: AvatarCategory.Hair, categoryID: (int)Hair.hair189,   sex: (int)Sex.Male,  level: 0, price: 8, nameJP: "髪型89",    nameEN: "Hair_89", nameCN: "髪_89"),
        new AvatarMaster(id: 440, category: AvatarCategory.Hair, categoryID: (int)Hair.hair190,   sex: (int)Sex.Male,  level: 0, price: 8, nameJP: "髪型90",    nameEN: "Hair_90", nameCN: "髪_90"),
        new AvatarMaster(id: 441, category: AvatarCategory.Hair, categoryID: (int)Hair.hair191,   sex: (int)Sex.Male,  level: 0, price: 7, nameJP: "髪型91",    nameEN: "Hair_91", nameCN: "髪_91"),
        new AvatarMaster(id: 442, category: AvatarCategory.Hair, categoryID: (int)Hair.hair192,   sex: (int)Sex.Male,  level: 0, price: 6, nameJP: "髪型92",    nameEN: "Hair_92", nameCN: "髪_92"),
        new AvatarMaster(id: 443, category: AvatarCategory.Hair, categoryID: (int)Hair.hair193,   sex: (int)Sex.Male,  level: 0, price: 7, nameJP: "髪型93",    nameEN: "Hair_93", nameCN: "髪_93"),
        new AvatarMaster(id: 444, category: AvatarCategory.Hair, categoryID: (int)Hair.hair194,   sex: (int)Sex.Male,  level: 0, price: 8, nameJP: "髪型94",    nameEN: "Hair_94", nameCN: "髪_94"),
        new AvatarMaster(id: 445, category: AvatarCategory.Hair, categoryID: (int)Hair.hair195,   sex: (int)Sex.Male,  level: 0, price: 6, nameJP: "髪型95",    nameEN: "Hair_95", nameCN: "髪_95"),
        new AvatarMaster(id: 446, category: AvatarCategory.Hair, categoryID: (int)Hair.hair196,   sex: (int)Sex.Male,  level: 0, price: 6, nameJP: "髪型96",    nameEN: "Hair_96", nameCN: "髪_96"),
        //顔
        new AvatarMaster(id: 21, category: AvatarCategory.Face, categoryID: (int)Face.face1,   sex: (int)Sex.Neutral,  level: 0, price: 0, nameJP: "表情1",    nameEN: "Face_1", nameCN: "顔_1"),
        new AvatarMaster(id: 22, category: AvatarCategory.Face, categoryID: (int)Face.face2,   sex: (int)Sex.Neutral,  level: 0, price: 0, nameJP: "表情2",    nameEN: "Face_2", nameCN: "顔_2"),
        new AvatarMaster(id: 23, category: AvatarCategory.Face, categoryID: (int)Face.face3,   sex: (int)Sex.Neutral,  level: 0, price: 5, nameJP: "表情3",    nameEN: "Face_3", nameCN: "顔_3"),
        new AvatarMaster(id: 24, category: AvatarCategory.Face, categoryID: (int)Face.face4,   sex: (int)Sex.Neutral,  level: 0, price: 5, nameJP: "表情4",    nameEN: "Face_4", nameCN: "顔_4"),
        new AvatarMaster(id: 25, category: AvatarCategory.Face, categoryID: (int)Face.face5,   sex: (int)Sex.Neutral,  level: 0, price: 5, nameJP: "表情5",    nameEN: "Face_5", nameCN: "顔_5"),
        new AvatarMaster(id: 26, category: AvatarCategory.Face, categoryID: (int)Face.face6,   sex: (int)Sex.Neutral,  level: 0, price: 5, nameJP: "表情6",    nameEN: "Face_6", nameCN: "顔_6"),
        new AvatarMaster(id: 27, category: AvatarCategory.Face, categoryID: (int)Face.face7,   sex: (int)Sex.Neutral,  level: 0, price: 5, nameJP: "表情7",    nameEN: "Face_7", nameCN: "顔_7"),
        new AvatarMaster(id: 28, category: AvatarCategory.Face, categoryID: (int)Face.face8,   sex: (int)Sex.Neutral,  level: 0, price: 5, nameJP: "表情8",    nameEN: "Face_8", nameCN: "顔_8"),
        new AvatarMaster(id: 29, category: AvatarCategory.Face, categoryID: (int)Face.face9,   sex: (int)Sex.Neutral,  level: 0, price: 5, nameJP: "表情9",    nameEN: "Face_9", nameCN: "顔_9"),
        new AvatarMaster(id: 30, category: AvatarCategory.Face, categoryID: (int)Face.face10,   sex: (int)Sex.Neutral,  level: 0, price: 5, nameJP: "表情10",    nameEN: "Face_10", nameCN: "顔_10"),
        new AvatarMaster(id: 128, category: AvatarCategory.Face, categoryID: (int)Face.face11,   sex: (int)Sex.Neutral,  level: 0, price: 5, nameJP: "表情11",    nameEN: "Face_11", nameCN: "顔_11"),
        new AvatarMaster(id: 129, category: AvatarCategory.Face, categoryID: (int)Face.face12,   sex: (int)Sex.Neutral,  level: 0, price: 5, nameJP: "表情12",    nameEN: "Face_12", nameCN: "顔_12"),
        new AvatarMaster(id: 130, category: AvatarCategory.Face, categoryID: (int)Face.face13,   sex: (int)Sex.Neutral,  level: 0, price: 5, nameJP: "表情13",    nameEN: "Face_13", nameCN: "顔_13"),
        new AvatarMaster(id: 131, category: AvatarCategory.Face, categoryID: (int)Face.face14,   sex: (int)Sex.Neutral,  level: 0, price: 5, nameJP: "表情14",    nameEN: "Face_14", nameCN: "顔_14"),
        new AvatarMaster(id: 184, category: AvatarCategory.Face, categoryID: (int)Face.face15,   sex: (int)Sex.Neutral,  level: 0, price: 5, nameJP: "表情15",    nameEN: "Face_15", nameCN: "顔_15"),
        new AvatarMaster(id: 185, category: AvatarCategory.Face, categoryID: (int)Face.face16,   sex: (int)Sex.Neutral,  level: 0, price: 5, nameJP: "表情16",    nameEN: "Face_16", nameCN: "顔_16"),
        new AvatarMaster(id: 186, category: AvatarCategory.Face, categoryID: (int)Face.face17,   sex: (int)Sex.Neutral,  level: 0, price: 5, nameJP: "表情17",    nameEN: "Face_17", nameCN: "顔_17"),
        new AvatarMaster(id: 187, category: AvatarCategory.Face, categoryID: (int)Face.face18,   sex: (int)Sex.Neutral,  level: 0, price: 5, nameJP: "表情18",    nameEN: "Face_18", nameCN: "顔_18"),
        new AvatarMaster(id: 208, category: AvatarCategory.Face, categoryID: (int)Face.face19,   sex: (int)Sex.Neutral,  level: 0, price: 5, nameJP: "表情19",    nameEN: "Face_19", nameCN: "顔_19"),
        new AvatarMaster(id: 209, category: AvatarCategory.Face, categoryID: (int)Face.face20,   sex: (int)Sex.Neutral,  level: 0, price: 5, nameJP: "表情20",    nameEN: "Face_20", nameCN: "顔_20"),
        new AvatarMaster(id: 210, category: AvatarCategory.Face, categoryID: (int)Face.face21,   sex: (int)Sex.Neutral,  level: 0, price: 5, nameJP: "表情21",    nameEN: "Face_21", nameCN: "顔_21"),
        new AvatarMaster(id: 211, category: AvatarCategory.Face, categoryID: (int)Face.face22,   sex: (int)Sex.Neutral,  level: 0, price: 5, nameJP: "表情22",    nameEN: "Face_22", nameCN: "顔_22"),
        new AvatarMaster(id: 220, category: AvatarCategory.Face, categoryID: (int)Face.face23,   sex: (int)Sex.Neutral,  level: 0, price: 5, nameJP: "表情23",    nameEN: "Face_23", nameCN: "顔_23"),
        new AvatarMaster(id: 221, category: AvatarCategory.Face, categoryID: (int)Face.face24,   sex: (int)Sex.Neutral,  level: 0, price: 5, nameJP: "表情24",    nameEN: "Face_24", nameCN: "顔_24"),
        new AvatarMaster(id: 222, category: AvatarCategory.Face, categoryID: (int)Face.face25,   sex: (int)Sex.Neutral,  level: 0, price: 6, nameJP: "表情25",    nameEN: "Face_25", nameCN: "顔_25"),
        new AvatarMaster(id: 223, category: AvatarCategory.Face, categoryID: (int)Face.face26,   sex: (int)Sex.Neutral,  level: 0, price: 6, nameJP: "表情26",    nameEN: "Face_26", nameCN: "顔_26"),
        new AvatarMaster(id: 235, category: AvatarCategory.Face, categoryID: (int)Face.face27,   sex: (int)Sex.Neutral,  level: 0, price: 6, nameJP: "表情27",    nameEN: "Face_27", nameCN: "顔_27"),
        new AvatarMaster(id: 236, category: AvatarCategory.Face, categoryID: (int)Face.face28,   sex: (int)Sex.Neutral,  level: 0, price: 6, nameJP: "表情28",    nameEN: "Face_28", nameCN: "顔_28"),
        new AvatarMaster(id: 237, category: AvatarCategory.Face, categoryID: (int)Face.face29,   sex: (int)Sex.Neutral,  level: 0, price: 6, nameJP: "表情29",    nameEN: "Face_29", nameCN: "顔_29"),
        new AvatarMaster(id: 238, category: AvatarCategory.Face, categoryID: (int)Face.face30,   sex: (int)Sex.Neutral,  level: 0, price: 6, nameJP: "表情30",    nameEN: "Face_30", nameCN: "顔_30"),
        new AvatarMaster(id: 394, category: AvatarCategory.Face, categoryID: (int)Face.face31,   sex: (int)Sex.Male,  level: 0, price: -1, nameJP: "吸血鬼顔",    nameEN: "Vampire face", nameCN: "吸血鬼顔"),
        //輪郭
        new AvatarMaster(id: 31, category: AvatarCategory.Head, categoryID: (int)Head.head1,   sex: (int)Sex.Female,  level: 0, price: 0, nameJP: "輪郭1",    nameEN: "Head_1", nameCN: "輪郭_1"),
        new AvatarMaster(id: 32, category: AvatarCategory.Head, categoryID: (int)Head.head2,   sex: (int)Sex.Female,  level: 0, price: 5, nameJP: "輪郭2",    nameEN: "Head_2", nameCN: "輪郭_2"),
        new AvatarMaster(id: 33, category: AvatarCategory.Head, categoryID: (int)Head.head3,   sex: (int)Sex.Female,  level: 0, price: 5, nameJP: "輪郭3",    nameEN: "Head_3", nameCN: "輪郭_3"),
        new AvatarMaster(id: 34, category: AvatarCategory.Head, categoryID: (int)Head.head4,   sex: (int)Sex.Female,  level: 0, price: 5, nameJP: "輪郭4",    nameEN: "Head_4", nameCN: "輪郭_4"),
        new AvatarMaster(id: 35, category: AvatarCategory.Head, categoryID: (int)Head.head5,   sex: (int)Sex.Female,  level: 0, price: 7, nameJP: "輪郭5",    nameEN: "Head_5", nameCN: "輪郭_5"),
        new AvatarMaster(id: 36, category: AvatarCategory.Head, categoryID: (int)Head.head6,   sex: (int)Sex.Male,  level: 0, price: 0, nameJP: "輪郭6",    nameEN: "Head_6", nameCN: "輪郭_6"),
        new AvatarMaster(id: 37, category: AvatarCategory.Head, categoryID: (int)Head.head7,   sex: (int)Sex.Male,  level: 0, price: 5, nameJP: "輪郭7",    nameEN: "Head_7", nameCN: "輪郭_7"),
        new AvatarMaster(id: 38, category: AvatarCategory.Head, categoryID: (int)Head.head8,   sex: (int)Sex.Male,  level: 0, price: 5, nameJP: "輪郭8",    nameEN: "Head_8", nameCN: "輪郭_8"),
        new AvatarMaster(id: 39, category: AvatarCategory.Head, categoryID: (int)Head.head9,   sex: (int)Sex.Male,  level: 0, price: 5, nameJP: "輪郭9",    nameEN: "Head_9", nameCN: "輪郭_9"),
        new AvatarMaster(id: 40, category: AvatarCategory.Head, categoryID: (int)Head.head10,   sex: (int)Sex.Male,  level: 0, price: 7, nameJP: "輪郭10",    nameEN: "Head_10", nameCN: "輪郭_10"),

        new AvatarMaster(id: 158, category: AvatarCategory.Head, categoryID: (int)Head.head11,   sex: (int)Sex.Neutral,  level: 0, price: 8, nameJP: "輪郭11",    nameEN: "Head_11", nameCN: "輪郭_11"),
        new AvatarMaster(id: 159, category: AvatarCategory.Head, categoryID: (int)Head.head12,   sex: (int)Sex.Neutral,  level: 0, price: 8, nameJP: "輪郭12",    nameEN: "Head_12", nameCN: "輪郭_12"),
        

        //体
        new AvatarMaster(id: 41, category: AvatarCategory.Body, categoryID: (int)Body.body1,   sex: (int)Sex.Female,  level: 0, price: 0, nameJP: "服装1",       nameEN: "Body_1", nameCN: "服装_1"),
        new AvatarMaster(id: 42, category: AvatarCategory.Body, categoryID: (int)Body.body2,   sex: (int)Sex.Female,  level: 0, price: 0, nameJP: "服装2",       nameEN: "Body_2", nameCN: "服装_2"),
        new AvatarMaster(id: 43, category: AvatarCategory.Body, categoryID: (int)Body.body3,   sex: (int)Sex.Female,  level: 0, price: 17, nameJP: "服装3",       nameEN: "Body_3", nameCN: "服装_3"),
        new AvatarMaster(id: 44, category: AvatarCategory.Body, categoryID: (int)Body.body4,   sex: (int)Sex.Female,  level: 0, price: 20, nameJP: "服装4",       nameEN: "Body_4", nameCN: "服装_4"),
        new AvatarMaster(id: 45, category: AvatarCategory.Body, categoryID: (int)Body.body5,   sex: (int)Sex.Male,  level: 0, price: 0, nameJP: "服装5",       nameEN: "Body_5", nameCN: "服装_5"),
        new AvatarMaster(id: 46, category: AvatarCategory.Body, categoryID: (int)Body.body6,   sex: (int)Sex.Male,  level: 0, price: 0, nameJP: "服装6",       nameEN: "Body_6", nameCN: "服装_6"),
        new AvatarMaster(id: 47, category: AvatarCategory.Body, categoryID: (int)Body.body7,   sex: (int)Sex.Male,  level: 0, price: 15, nameJP: "服装7",       nameEN: "Body_7", nameCN: "服装_7"),
        new AvatarMaster(id: 48, category: AvatarCategory.Body, categoryID: (int)Body.body8,   sex: (int)Sex.Male,  level: 0, price: 17, nameJP: "服装8",       nameEN: "Body_8", nameCN: "服装_8"),
        new AvatarMaster(id: 49, category: AvatarCategory.Body, categoryID: (int)Body.body9,   sex: (int)Sex.Male,  level: 0, price: 18, nameJP: "服装9",       nameEN: "Body_9", nameCN: "服装_9"),
        new AvatarMaster(id: 124, category: AvatarCategory.Body, categoryID: (int)Body.body10,   sex: (int)Sex.Female,  level: 0, price: 15, nameJP: "服装10",       nameEN: "Body_10", nameCN: "服装_10"),
        new AvatarMaster(id: 125, category: AvatarCategory.Body, categoryID: (int)Body.body11,   sex: (int)Sex.Female,  level: 0, price: 17, nameJP: "服装11",       nameEN: "Body_11", nameCN: "服装_11"),
        new AvatarMaster(id: 126, category: AvatarCategory.Body, categoryID: (int)Body.body12,   sex: (int)Sex.Male,  level: 0, price: 17, nameJP: "服装12",       nameEN: "Body_12", nameCN: "服装_12"),
        new AvatarMaster(id: 127, category: AvatarCategory.Body, categoryID: (int)Body.body13,   sex: (int)Sex.Male,  level: 0, price: 20, nameJP: "服装13",       nameEN: "Body_13", nameCN: "服装_13"),
        new AvatarMaster(id: 160, category: AvatarCategory.Body, categoryID: (int)Body.body14,   sex: (int)Sex.Female,  level: 0, price: 20, nameJP: "服装14",       nameEN: "Body_14", nameCN: "服装_14"),
        new AvatarMaster(id: 161, category: AvatarCategory.Body, categoryID: (int)Body.body15,   sex: (int)Sex.Female,  level: 0, price: 17, nameJP: "服装15",       nameEN: "Body_15", nameCN: "服装_15"),
        new AvatarMaster(id: 162, category: AvatarCategory.Body, categoryID: (int)Body.body16,   sex: (int)Sex.Female,  level: 0, price: -1, nameJP: "服装16",       nameEN: "Body_16", nameCN: "服装_16"),
        new AvatarMaster(id: 163, category: AvatarCategory.Body, categoryID: (int)Body.body17,   sex: (int)Sex.Male,  level: 0, price: 18, nameJP: "服装17",       nameEN: "Body_17", nameCN: "服装_17"),
        new AvatarMaster(id: 164, category: AvatarCategory.Body, categoryID: (int)Body.body18,   sex: (int)Sex.Male,  level: 0, price: 16, nameJP: "服装18",       nameEN: "Body_18", nameCN: "服装_18"),
        new AvatarMaster(id: 165, category: AvatarCategory.Body, categoryID: (int)Body.body19,   sex: (int)Sex.Male,  level: 0, price: -1, nameJP: "服装19",       nameEN: "Body_19", nameCN: "服装_19"),
        new AvatarMaster(id: 188, category: AvatarCategory.Body, categoryID: (int)Body.body20,   sex: (int)Sex.Female,  level: 0, price: 16, nameJP: "服装20",       nameEN: "Body_20", nameCN: "服装_20"),
        new AvatarMaster(id: 189, category: AvatarCategory.Body, categoryID: (int)Body.body21,   sex: (int)Sex.Female,  level: 0, price: 18, nameJP: "服装21",       nameEN: "Body_21", nameCN: "服装_21"),
        new AvatarMaster(id: 190, category: AvatarCategory.Body, categoryID: (int)Body.body22,   sex: (int)Sex.Male,  level: 0, price: 18, nameJP: "服装22",       nameEN: "Body_22", nameCN: "服装_22"),
        new AvatarMaster(id: 191, category: AvatarCategory.Body, categoryID: (int)Body.body23,   sex: (int)Sex.Male,  level: 0, price: 20, nameJP: "服装23",       nameEN: "Body_23", nameCN: "服装_23"),
        new AvatarMaster(id: 212, category: AvatarCategory.Body, categoryID: (int)Body.body24,   sex: (int)Sex.Female,  level: 0, price: 16, nameJP: "服装24",       nameEN: "Body_24", nameCN: "服装_24"),
        new AvatarMaster(id: 213, category: AvatarCategory.Body, categoryID: (int)Body.body25,   sex: (int)Sex.Female,  level: 0, price: 18, nameJP: "服装25",       nameEN: "Body_25", nameCN: "服装_25"),
        new AvatarMaster(id: 214, category: AvatarCategory.Body, categoryID: (int)Body.body26,   sex: (int)Sex.Male,  level: 0, price: 20, nameJP: "服装26",       nameEN: "Body_26", nameCN: "服装_26"),
        new AvatarMaster(id: 215, category: AvatarCategory.Body, categoryID: (int)Body.body27,   sex: (int)Sex.Male,  level: 0, price: 18, nameJP: "服装27",       nameEN: "Body_27", nameCN: "服装_27"),
        new AvatarMaster(id: 224, category: AvatarCategory.Body, categoryID: (int)Body.body28,   sex: (int)Sex.Female,  level: 0, price: -1, nameJP: "服装28",       nameEN: "Body_28", nameCN: "服装_28"),
        new AvatarMaster(id: 225, category: AvatarCategory.Body, categoryID: (int)Body.body29,   sex: (int)Sex.Male,  level: 0, price: -1, nameJP: "服装29",       nameEN: "Body_29", nameCN: "服装_29"),
        new AvatarMaster(id: 226, category: AvatarCategory.Body, categoryID: (int)Body.body30,   sex: (int)Sex.Female,  level: 0, price: 18, nameJP: "服装30",       nameEN: "Body_30", nameCN: "服装_30"),
        new AvatarMaster(id: 227, category: AvatarCategory.Body, categoryID: (int)Body.body31,   sex: (int)Sex.Female,  level: 0, price: 20, nameJP: "服装31",       nameEN: "Body_31", nameCN: "服装_31"),
        new AvatarMaster(id: 228, category: AvatarCategory.Body, categoryID: (int)Body.body32,   sex: (int)Sex.Male,  level: 0, price: 18, nameJP: "服装32",       nameEN: "Body_32", nameCN: "服装_32"),
        new AvatarMaster(id: 229, category: AvatarCategory.Body, categoryID: (int)Body.body33,   sex: (int)Sex.Male,  level: 0, price: 20, nameJP: "服装33",       nameEN: "Body_33", nameCN: "服装_33"),
        new AvatarMaster(id: 232, category: AvatarCategory.Body, categoryID: (int)Body.body34,   sex: (int)Sex.Female,  level: 0, price: 24, nameJP: "服装34",       nameEN: "Body_34", nameCN: "服装_34"),
        new AvatarMaster(id: 233, category: AvatarCategory.Body, categoryID: (int)Body.body35,   sex: (int)Sex.Female,  level: 0, price: 24, nameJP: "服装35",       nameEN: "Body_35", nameCN: "服装_35"),
        new AvatarMaster(id: 239, category: AvatarCategory.Body, categoryID: (int)Body.body36,   sex: (int)Sex.Female,  level: 0, price: 18, nameJP: "服装36",       nameEN: "Body_36", nameCN: "服装_36"),
        new AvatarMaster(id: 240, category: AvatarCategory.Body, categoryID: (int)Body.body37,   sex: (int)Sex.Female,  level: 0, price: 20, nameJP: "服装37",       nameEN: "Body_37", nameCN: "服装_37"),
        new AvatarMaster(id: 241, category: AvatarCategory.Body, categoryID: (int)Body.body38,   sex: (int)Sex.Male,  level: 0, price: 22, nameJP: "服装38",       nameEN: "Body_38", nameCN: "服装_38"),
        new AvatarMaster(id: 242, category: AvatarCategory.Body, categoryID: (int)Body.body39,   sex: (int)Sex.Male,  level: 0, price: 19, nameJP: "服装39",       nameEN: "Body_39", nameCN: "服装_39"),
        new AvatarMaster(id: 243, category: AvatarCategory.Body, categoryID: (int)Body.body40,   sex: (int)Sex.Female,  level: 0, price: -1, nameJP: "巫女服",       nameEN: "Shrine princess", nameCN: "巫女"),
        new AvatarMaster(id: 244, category: AvatarCategory.Body, categoryID: (int)Body.body41,   sex: (int)Sex.Male,  level: 0, price: -1, nameJP: "鎧",       nameEN: "armor", nameCN: "甲胄"),
        new AvatarMaster(id: 283, category: AvatarCategory.Body, categoryID: (int)Body.body42,   sex: (int)Sex.Female,  level: 0, price: 16, nameJP: "服装40",       nameEN: "Body_40", nameCN: "服装_40"),
        new AvatarMaster(id: 284, category: AvatarCategory.Body, categoryID: (int)Body.body43,   sex: (int)Sex.Female,  level: 0, price: 16, nameJP: "服装41",       nameEN: "Body_41", nameCN: "服装_41"),
        new AvatarMaster(id: 285, category: AvatarCategory.Body, categoryID: (int)Body.body44,   sex: (int)Sex.Male,  level: 0, price: 18, nameJP: "服装42",       nameEN: "Body_42", nameCN: "服装_42"),
        new AvatarMaster(id: 286, category: AvatarCategory.Body, categoryID: (int)Body.body45,   sex: (int)Sex.Male,  level: 0, price: 15, nameJP: "服装43",       nameEN: "Body_43", nameCN: "服装_43"),
        new AvatarMaster(id: 287, category: AvatarCategory.Body, categoryID: (int)Body.body46,   sex: (int)Sex.Female,  level: 0, price: 22, nameJP: "服装44",       nameEN: "Body_44", nameCN: "服装_44"),
        new AvatarMaster(id: 288, category: AvatarCategory.Body, categoryID: (int)Body.body47,   sex: (int)Sex.Male,  level: 0, price: 24, nameJP: "服装45",       nameEN: "Body_45", nameCN: "服装_45"),
        new AvatarMaster(id: 330, category: AvatarCategory.Body, categoryID: (int)Body.body48,   sex: (int)Sex.Female,  level: 0, price: 18, nameJP: "服装46",       nameEN: "Body_46", nameCN: "服装_46"),
        new AvatarMaster(id: 331, category: AvatarCategory.Body, categoryID: (int)Body.body49,   sex: (int)Sex.Female,  level: 0, price: 20, nameJP: "服装47",       nameEN: "Body_47", nameCN: "服装_47"),
        new AvatarMaster(id: 332, category: AvatarCategory.Body, categoryID: (int)Body.body50,   sex: (int)Sex.Female,  level: 0, price: 16, nameJP: "服装48",       nameEN: "Body_48", nameCN: "服装_48"),
        new AvatarMaster(id: 333, category: AvatarCategory.Body, categoryID: (int)Body.body51,   sex: (int)Sex.Male,  level: 0, price: 15, nameJP: "服装49",       nameEN: "Body_49", nameCN: "服装_49"),
        new AvatarMaster(id: 334, category: AvatarCategory.Body, categoryID: (int)Body.body52,   sex: (int)Sex.Male,  level: 0, price: 15, nameJP: "服装50",       nameEN: "Body_50", nameCN: "服装_50"),
        new AvatarMaster(id: 335, category: AvatarCategory.Body, categoryID: (int)Body.body53,   sex: (int)Sex.Male,  level: 0, price: 16, nameJP: "服装51",       nameEN: "Body_51", nameCN: "服装_51"),
        new AvatarMaster(id: 336, category: AvatarCategory.Body, categoryID: (int)Body.body54,   sex: (int)Sex.Female,  level: 0, price: -1, nameJP: "唐衣",       nameEN: "Karaginu", nameCN: "唐衣"),
        new AvatarMaster(id: 337, category: AvatarCategory.Body, categoryID: (int)Body.body55,   sex: (int)Sex.Male,  level: 0, price: -1, nameJP: "狩衣",       nameEN: "Kariginu", nameCN: "狩衣"),
        new AvatarMaster(id: 370, category: AvatarCategory.Body, categoryID: (int)Body.body56,   sex: (int)Sex.Female,  level: 0, price: 17, nameJP: "服装52",       nameEN: "Body_52", nameCN: "服装_52"),
        new AvatarMaster(id: 371, category: AvatarCategory.Body, categoryID: (int)Body.body57,   sex: (int)Sex.Female,  level: 0, price: 16, nameJP: "服装53",       nameEN: "Body_53", nameCN: "服装_53"),
        new AvatarMaster(id: 372, category: AvatarCategory.Body, categoryID: (int)Body.body58,   sex: (int)Sex.Female,  level: 0, price: 18, nameJP: "服装54",       nameEN: "Body_54", nameCN: "服装_54"),
        new AvatarMaster(id: 373, category: AvatarCategory.Body, categoryID: (int)Body.body59,   sex: (int)Sex.Male,  level: 0, price: 21, nameJP: "服装55",       nameEN: "Body_55", nameCN: "服装_55"),
        new AvatarMaster(id: 374, category: AvatarCategory.Body, categoryID: (int)Body.body60,   sex: (int)Sex.Male,  level: 0, price: 18, nameJP: "服装56",       nameEN: "Body_56", nameCN: "服装_56"),
        new AvatarMaster(id: 375, category: AvatarCategory.Body, categoryID: (int)Body.body61,   sex: (int)Sex.Male,  level: 0, price: 21, nameJP: "服装57",       nameEN: "Body_57", nameCN: "服装_57"),
        new AvatarMaster(id: 395, category: AvatarCategory.Body, categoryID: (int)Body.body62,   sex: (int)Sex.Male,  level: 0, price: -1, nameJP: "吸血鬼衣装",    nameEN: "Vampire costume", nameCN: "吸血鬼服装"),
        new AvatarMaster(id: 396, category: AvatarCategory.Body, categoryID: (int)Body.body63,   sex: (int)Sex.Female,  level: 0, price: -1, nameJP: "魔女ドレス",    nameEN: "Witch dress", nameCN: "巫婆礼服"),
        new AvatarMaster(id: 397, category: AvatarCategory.Body, categoryID: (int)Body.body64,   sex: (int)Sex.Male,  level: 0, price: 15, nameJP: "服装58",       nameEN: "Body_58", nameCN: "服装_58"),
        new AvatarMaster(id: 398, category: AvatarCategory.Body, categoryID: (int)Body.body65,   sex: (int)Sex.Male,  level: 0, price: 18, nameJP: "服装59",       nameEN: "Body_59", nameCN: "服装_59"),
        new AvatarMaster(id: 399, category: AvatarCategory.Body, categoryID: (int)Body.body66,   sex: (int)Sex.Male,  level: 0, price: 20, nameJP: "服装60",       nameEN: "Body_60", nameCN: "服装_60"),
        new AvatarMaster(id: 400, category: AvatarCategory.Body, categoryID: (int)Body.body67,   sex: (int)Sex.Male,  level: 0, price: 22, nameJP: "服装61",       nameEN: "Body_61", nameCN: "服装_61"),
        new AvatarMaster(id: 401, category: AvatarCategory.Body, categoryID: (int)Body.body68,   sex: (int)Sex.Female,  level: 0, price: 16, nameJP: "服装62",       nameEN: "Body_62", nameCN: "服装_62"),
        new AvatarMaster(id: 402, category: AvatarCategory.Body, categoryID: (int)Body.body69,   sex: (int)Sex.Female,  level: 0, price: 16, nameJP: "服装63",       nameEN: "Body_63", nameCN: "服装_63"),
        new AvatarMaster(id: 403, category: AvatarCategory.Body, categoryID: (int)Body.body70,   sex: (int)Sex.Female,  level: 0, price: 18, nameJP: "服装64",       nameEN: "Body_64", nameCN: "服装_64"),
        new AvatarMaster(id: 404, category: AvatarCategory.Body, categoryID: (int)Body.body71,   sex: (int)Sex.Female,  level: 0, price: 24, nameJP: "服装65",       nameEN: "Body_65", nameCN: "服装_65"),
        new AvatarMaster(id: 405, category: AvatarCategory.Body, categoryID: (int)Body.body72,   sex: (int)Sex.Female,  level: 0, price: -1, nameJP: "振り袖",       nameEN: "Furisode", nameCN: "Furisode"),
        new AvatarMaster(id: 406, category: AvatarCategory.Body, categoryID: (int)Body.body73,   sex: (int)Sex.Male,  level: 0, price: -1, nameJP: "紋付袴",       nameEN: "Hakama", nameCN: "Hakama"),
        new AvatarMaster(id: 456, category: AvatarCategory.Body, categoryID: (int)Body.body74,   sex: (int)Sex.Female,  level: 0, price: -1, nameJP: "令和（女）",       nameEN: "Reiwa F", nameCN: "令和 F"),
        new AvatarMaster(id: 457, category: AvatarCategory.Body, categoryID: (int)Body.body75,   sex: (int)Sex.Male,  level: 0, price: -1, nameJP: "令和（男）",       nameEN: "Reiwa M", nameCN: "令和 M"),
        //アクセサリ1
        new AvatarMaster(id: 50, category: AvatarCategory.Accessory1, categoryID: (int)Accessory1.none,   sex: (int)Sex.Neutral,  level: 0, price: 0, nameJP: "外す",    nameEN: "Remove", nameCN: "删除"),
        new AvatarMaster(id: 51, category: AvatarCategory.Accessory2, categoryID: (int)Accessory2.none,   sex: (int)Sex.Neutral,  level: 0, price: 0, nameJP: "外す",    nameEN: "Remove", nameCN: "删除"),
        new AvatarMaster(id: 52, category: AvatarCategory.Accessory1, categoryID: (int)Accessory1.accessory1,   sex: (int)Sex.Neutral,  level: 0, price: 0, nameJP: "眼鏡1",    nameEN: "Acc1_1", nameCN: "装飾1_1"),
        new AvatarMaster(id: 53, category: AvatarCategory.Accessory1, categoryID: (int)Accessory1.accessory2,   sex: (int)Sex.Neutral,  level: 0, price: 7, nameJP: "眼鏡2",    nameEN: "Acc1_2", nameCN: "装飾1_2"),
        new AvatarMaster(id: 54, category: AvatarCategory.Accessory1, categoryID: (int)Accessory1.accessory3,   sex: (int)Sex.Neutral,  level: 0, price: 5, nameJP: "眼鏡3",    nameEN: "Acc1_3", nameCN: "装飾1_3"),
        new AvatarMaster(id: 55, category: AvatarCategory.Accessory1, categoryID: (int)Accessory1.accessory4,   sex: (int)Sex.Neutral,  level: 0, price: 5, nameJP: "眼鏡4",    nameEN: "Acc1_4", nameCN: "装飾1_4"),
        new AvatarMaster(id: 56, category: AvatarCategory.Accessory1, categoryID: (int)Accessory1.accessory5,   sex: (int)Sex.Neutral,  level: 0, price: 7, nameJP: "眼鏡5",    nameEN: "Acc1_5", nameCN: "装飾1_5"),
        new AvatarMaster(id: 57, category: AvatarCategory.Accessory1, categoryID: (int)Accessory1.accessory6,   sex: (int)Sex.Neutral,  level: 0, price: 5, nameJP: "眼鏡6",    nameEN: "Acc1_6", nameCN: "装飾1_6"),
        new AvatarMaster(id: 289, category: AvatarCategory.Accessory1, categoryID: (int)Accessory1.accessory8,   sex: (int)Sex.Neutral,  level: 0, price: 7, nameJP: "眼鏡7",    nameEN: "Acc1_7", nameCN: "装飾1_7"),
        new AvatarMaster(id: 290, category: AvatarCategory.Accessory1, categoryID: (int)Accessory1.accessory9,   sex: (int)Sex.Neutral,  level: 0, price: 5, nameJP: "眼鏡8",    nameEN: "Acc1_8", nameCN: "装飾1_8"),
        new AvatarMaster(id: 291, category: AvatarCategory.Accessory1, categoryID: (int)Accessory1.accessory10,   sex: (int)Sex.Neutral,  level: 0, price: 8, nameJP: "眼鏡9",    nameEN: "Acc1_9", nameCN: "装飾1_9"),
        new AvatarMaster(id: 292, category: AvatarCategory.Accessory1, categoryID: (int)Accessory1.accessory11,   sex: (int)Sex.Neutral,  level: 0, price: 10, nameJP: "眼鏡10",    nameEN: "Acc1_10", nameCN: "装飾1_10"),
        new AvatarMaster(id: 376, category: AvatarCategory.Accessory1, categoryID: (int)Accessory1.accessory12,   sex: (int)Sex.Neutral,  level: 0, price: 6, nameJP: "ほくろ_1",    nameEN: "mole_1", nameCN: "痣_1"),
        new AvatarMaster(id: 377, category: AvatarCategory.Accessory1, categoryID: (int)Accessory1.accessory13,   sex: (int)Sex.Neutral,  level: 0, price: 6, nameJP: "そばかす_1",    nameEN: "freckles_1", nameCN: "雀斑_1"),
        //アクセサリ2
        new AvatarMaster(id: 58, category: AvatarCategory.Accessory2, categoryID: (int)Accessory2.accessory1,   sex: (int)Sex.Male,  level: 0, price: 5, nameJP: "髭1",    nameEN: "Acc2_1", nameCN: "装飾2_1"),
        new AvatarMaster(id: 132, category: AvatarCategory.Accessory2, categoryID: (int)Accessory2.accessory6,   sex: (int)Sex.Male,  level: 0, price: 5, nameJP: "髭2",    nameEN: "Acc2_2", nameCN: "装飾2_2"),
        new AvatarMaster(id: 133, category: AvatarCategory.Accessory2, categoryID: (int)Accessory2.accessory7,   sex: (int)Sex.Male,  level: 0, price: 5, nameJP: "髭3",    nameEN: "Acc2_3", nameCN: "装飾2_3"),
        new AvatarMaster(id: 134, category: AvatarCategory.Accessory2, categoryID: (int)Accessory2.accessory8,   sex: (int)Sex.Male,  level: 0, price: 5, nameJP: "髭4",    nameEN: "Acc2_4", nameCN: "装飾2_4"),
        new AvatarMaster(id: 59, category: AvatarCategory.Accessory2, categoryID: (int)Accessory2.accessory2,   sex: (int)Sex.Male,  level: 0, price: 0, nameJP: "髭5",    nameEN: "Acc2_5", nameCN: "装飾2_5"),
        new AvatarMaster(id: 135, category: AvatarCategory.Accessory2, categoryID: (int)Accessory2.accessory9,   sex: (int)Sex.Male,  level: 0, price: 5, nameJP: "髭6",    nameEN: "Acc2_6", nameCN: "装飾2_6"),
        new AvatarMaster(id: 136, category: AvatarCategory.Accessory2, categoryID: (int)Accessory2.accessory10,   sex: (int)Sex.Male,  level: 0, price: 5, nameJP: "髭7",    nameEN: "Acc2_7", nameCN: "装飾2_7"),
        new AvatarMaster(id: 137, category: AvatarCategory.Accessory2, categoryID: (int)Accessory2.accessory11,   sex: (int)Sex.Male,  level: 0, price: 5, nameJP: "髭8",    nameEN: "Acc2_8", nameCN: "装飾2_8"),
        new AvatarMaster(id: 60, category: AvatarCategory.Accessory2, categoryID: (int)Accessory2.accessory3,   sex: (int)Sex.Male,  level: 0, price: 5, nameJP: "髭9",    nameEN: "Acc2_9", nameCN: "装飾2_9"),
        new AvatarMaster(id: 138, category: AvatarCategory.Accessory2, categoryID: (int)Accessory2.accessory12,   sex: (int)Sex.Male,  level: 0, price: 5, nameJP: "髭10",    nameEN: "Acc2_10", nameCN: "装飾2_10"),
        new AvatarMaster(id: 139, category: AvatarCategory.Accessory2, categoryID: (int)Accessory2.accessory13,   sex: (int)Sex.Male,  level: 0, price: 5, nameJP: "髭11",    nameEN: "Acc2_11", nameCN: "装飾2_11"),
        new AvatarMaster(id: 140, category: AvatarCategory.Accessory2, categoryID: (int)Accessory2.accessory14,   sex: (int)Sex.Male,  level: 0, price: 5, nameJP: "髭12",    nameEN: "Acc2_12", nameCN: "装飾2_12"),
        new AvatarMaster(id: 61, category: AvatarCategory.Accessory2, categoryID: (int)Accessory2.accessory4,   sex: (int)Sex.Male,  level: 0, price: 5, nameJP: "髭13",    nameEN: "Acc2_13", nameCN: "装飾2_13"),
        new AvatarMaster(id: 141, category: AvatarCategory.Accessory2, categoryID: (int)Accessory2.accessory15,   sex: (int)Sex.Male,  level: 0, price: 5, nameJP: "髭14",    nameEN: "Acc2_14", nameCN: "装飾2_14"),
        new AvatarMaster(id: 142, category: AvatarCategory.Accessory2, categoryID: (int)Accessory2.accessory16,   sex: (int)Sex.Male,  level: 0, price: 5, nameJP: "髭15",    nameEN: "Acc2_15", nameCN: "装飾2_15"),
        new AvatarMaster(id: 143, category: AvatarCategory.Accessory2, categoryID: (int)Accessory2.accessory17,   sex: (int)Sex.Male,  level: 0, price: 5, nameJP: "髭16",    nameEN: "Acc2_16", nameCN: "装飾2_16"),
        new AvatarMaster(id: 62, category: AvatarCategory.Accessory2, categoryID: (int)Accessory2.accessory5,   sex: (int)Sex.Male,  level: 0, price: 5, nameJP: "髭17",    nameEN: "Acc2_17", nameCN: "装飾2_17"),
        new AvatarMaster(id: 144, category: AvatarCategory.Accessory2, categoryID: (int)Accessory2.accessory18,   sex: (int)Sex.Male,  level: 0, price: 5, nameJP: "髭18",    nameEN: "Acc2_18", nameCN: "装飾2_18"),
        new AvatarMaster(id: 145, category: AvatarCategory.Accessory2, categoryID: (int)Accessory2.accessory19,   sex: (int)Sex.Male,  level: 0, price: 5, nameJP: "髭19",    nameEN: "Acc2_19", nameCN: "装飾2_19"),
        new AvatarMaster(id: 146, category: AvatarCategory.Accessory2, categoryID: (int)Accessory2.accessory20,   sex: (int)Sex.Male,  level: 0, price: 5, nameJP: "髭20",    nameEN: "Acc2_20", nameCN: "装飾2_20"),
        new AvatarMaster(id: 378, category: AvatarCategory.Accessory2, categoryID: (int)Accessory2.accessory34,   sex: (int)Sex.Male,  level: 0, price: 5, nameJP: "髭21",    nameEN: "Acc2_21", nameCN: "装飾2_21"),
        new AvatarMaster(id: 379, category: AvatarCategory.Accessory2, categoryID: (int)Accessory2.accessory35,   sex: (int)Sex.Male,  level: 0, price: 5, nameJP: "髭22",    nameEN: "Acc2_22", nameCN: "装飾2_22"),
        new AvatarMaster(id: 380, category: AvatarCategory.Accessory2, categoryID: (int)Accessory2.accessory36,   sex: (int)Sex.Male,  level: 0, price: 5, nameJP: "髭23",    nameEN: "Acc2_23", nameCN: "装飾2_23"),
        new AvatarMaster(id: 381, category: AvatarCategory.Accessory2, categoryID: (int)Accessory2.accessory37,   sex: (int)Sex.Male,  level: 0, price: 5, nameJP: "髭24",    nameEN: "Acc2_24", nameCN: "装飾2_24"),

        new AvatarMaster(id: 147, category: AvatarCategory.Accessory2, categoryID: (int)Accessory2.accessory21,   sex: (int)Sex.Female,  level: 0, price: 6, nameJP: "ピアス1",    nameEN: "Acc2_21", nameCN: "装飾2_21"),
        new AvatarMaster(id: 148, category: AvatarCategory.Accessory2, categoryID: (int)Accessory2.accessory22,   sex: (int)Sex.Female,  level: 0, price: 7, nameJP: "ピアス2",    nameEN: "Acc2_22", nameCN: "装飾2_22"),
        new AvatarMaster(id: 149, category: AvatarCategory.Accessory2, categoryID: (int)Accessory2.accessory23,   sex: (int)Sex.Female,  level: 0, price: 6, nameJP: "ピアス3",    nameEN: "Acc2_23", nameCN: "装飾2_23"),
        new AvatarMaster(id: 230, category: AvatarCategory.Accessory2, categoryID: (int)Accessory2.accessory29,   sex: (int)Sex.Female,  level: 0, price: -1, nameJP: "ピアス4",    nameEN: "Acc2_24", nameCN: "装飾2_24"),
        new AvatarMaster(id: 231, category: AvatarCategory.Accessory2, categoryID: (int)Accessory2.accessory30,   sex: (int)Sex.Female,  level: 0, price: -1, nameJP: "ピアス5",    nameEN: "Acc2_25", nameCN: "装飾2_25"),
        new AvatarMaster(id: 293, category: AvatarCategory.Accessory2, categoryID: (int)Accessory2.accessory31,   sex: (int)Sex.Female,  level: 0, price: 6, nameJP: "ピアス6",    nameEN: "Acc2_29", nameCN: "装飾2_29"),
        new AvatarMaster(id: 294, category: AvatarCategory.Accessory2, categoryID: (int)Accessory2.accessory32,   sex: (int)Sex.Female,  level: 0, price: 8, nameJP: "ピアス7",    nameEN: "Acc2_30", nameCN: "装飾2_30"),
        new AvatarMaster(id: 295, category: AvatarCategory.Accessory2, categoryID: (int)Accessory2.accessory33,   sex: (int)Sex.Female,  level: 0, price: 7, nameJP: "ピアス8",    nameEN: "Acc2_31", nameCN: "装飾2_31"),
        new AvatarMaster(id: 447, category: AvatarCategory.Accessory2, categoryID: (int)Accessory2.accessory39,   sex: (int)Sex.Female,  level: 0, price: 7, nameJP: "ピアス9",    nameEN: "Acc2_32", nameCN: "装飾2_32"),
        new AvatarMaster(id: 448, category: AvatarCategory.Accessory2, categoryID: (int)Accessory2.accessory40,   sex: (int)Sex.Female,  level: 0, price: 7, nameJP: "ピアス10",    nameEN: "Acc2_33", nameCN: "装飾2_33"),

        new AvatarMaster(id: 150, category: AvatarCategory.Accessory2, categoryID: (int)Accessory2.accessory24,   sex: (int)Sex.Neutral,  level: 0, price: 6, nameJP: "マスク1",    nameEN: "Acc2_26", nameCN: "装飾2_26"),
        new AvatarMaster(id: 151, category: AvatarCategory.Accessory2, categoryID: (int)Accessory2.accessory25,   sex: (int)Sex.Neutral,  level: 0, price: 6, nameJP: "マスク2",    nameEN: "Acc2_27", nameCN: "装飾2_27"),
        new AvatarMaster(id: 152, category: AvatarCategory.Accessory2, categoryID: (int)Accessory2.accessory26,   sex: (int)Sex.Neutral,  level: 0, price: 6, nameJP: "マスク3",    nameEN: "Acc2_28", nameCN: "装飾2_28"),
        new AvatarMaster(id: 166, category: AvatarCategory.Accessory2, categoryID: (int)Accessory2.accessory27,   sex: (int)Sex.Neutral,  level: 0, price: -1, nameJP: "落書き",    nameEN: "FacePaint", nameCN: "面对油漆"),
        new AvatarMaster(id: 382, category: AvatarCategory.Accessory2, categoryID: (int)Accessory2.accessory38,   sex: (int)Sex.Neutral,  level: 0, price: 5, nameJP: "ほくろ2",    nameEN: "mole_2", nameCN: "痣_2"),
        //装飾
        new AvatarMaster(id: 63, category: AvatarCategory.Decoration, categoryID: (int)Decoration.decoration1,   sex: (int)Sex.Neutral,  level: 0, price: 0, nameJP: "脇息1",       nameEN: "Kyousoku_1", nameCN: "脇息_1"),
        new AvatarMaster(id: 64, category: AvatarCategory.Decoration, categoryID: (int)Decoration.decoration2,   sex: (int)Sex.Neutral,  level: 0, price: 0, nameJP: "脇息2",       nameEN: "Kyousoku_2", nameCN: "脇息_2"),
        new AvatarMaster(id: 65, category: AvatarCategory.Decoration, categoryID: (int)Decoration.decoration3,   sex: (int)Sex.Neutral,  level: 0, price: 3, nameJP: "脇息3",       nameEN: "Kyousoku_3", nameCN: "脇息_3"),
        new AvatarMaster(id: 66, category: AvatarCategory.Decoration, categoryID: (int)Decoration.decoration4,   sex: (int)Sex.Neutral,  level: 0, price: 3, nameJP: "脇息4",       nameEN: "Kyousoku_4", nameCN: "脇息_4"),
        new AvatarMaster(id: 67, category: AvatarCategory.Decoration, categoryID: (int)Decoration.decoration5,   sex: (int)Sex.Neutral,  level: 0, price: 5, nameJP: "脇息5",       nameEN: "Kyousoku_5", nameCN: "脇息_5"),
        new AvatarMaster(id: 68, category: AvatarCategory.Decoration, categoryID: (int)Decoration.decoration6,   sex: (int)Sex.Neutral,  level: 0, price: 5, nameJP: "脇息6",       nameEN: "Kyousoku_6", nameCN: "脇息_6"),
        new AvatarMaster(id: 69, category: AvatarCategory.Decoration, categoryID: (int)Decoration.decoration7,   sex: (int)Sex.Neutral,  level: 0, price: 7, nameJP: "脇息7",       nameEN: "Kyousoku_7", nameCN: "脇息_7"),
        new AvatarMaster(id: 70, category: AvatarCategory.Decoration, categoryID: (int)Decoration.decoration8,   sex: (int)Sex.Neutral,  level: 0, price: 7, nameJP: "脇息8",       nameEN: "Kyousoku_8", nameCN: "脇息_8"),
        new AvatarMaster(id: 71, category: AvatarCategory.Decoration, categoryID: (int)Decoration.decoration9,   sex: (int)Sex.Neutral,  level: 0, price: 10, nameJP: "脇息9",       nameEN: "Kyousoku_9", nameCN: "脇息_9"),
        new AvatarMaster(id: 72, category: AvatarCategory.Decoration, categoryID: (int)Decoration.decoration10,   sex: (int)Sex.Neutral,  level: 0, price: 10, nameJP: "脇息10",       nameEN: "Kyousoku_10", nameCN: "脇息_10"),
        new AvatarMaster(id: 245, category: AvatarCategory.Decoration, categoryID: (int)Decoration.decoration11,   sex: (int)Sex.Neutral,  level: 0, price: 10, nameJP: "脇息11",       nameEN: "Kyousoku_11", nameCN: "脇息_11"),
        new AvatarMaster(id: 246, category: AvatarCategory.Decoration, categoryID: (int)Decoration.decoration12,   sex: (int)Sex.Neutral,  level: 0, price: -1, nameJP: "鈴",       nameEN: "bell", nameCN: "鈴"),
        new AvatarMaster(id: 296, category: AvatarCategory.Decoration, categoryID: (int)Decoration.decoration13,   sex: (int)Sex.Neutral,  level: 0, price: 12, nameJP: "脇息12",       nameEN: "Kyousoku_12", nameCN: "脇息_12"),
        new AvatarMaster(id: 297, category: AvatarCategory.Decoration, categoryID: (int)Decoration.decoration14,   sex: (int)Sex.Neutral,  level: 0, price: 12, nameJP: "脇息13",       nameEN: "Kyousoku_13", nameCN: "脇息_13"),
        new AvatarMaster(id: 298, category: AvatarCategory.Decoration, categoryID: (int)Decoration.decoration15,   sex: (int)Sex.Neutral,  level: 0, price: 15, nameJP: "脇息14",       nameEN: "Kyousoku_14", nameCN: "脇息_14"),
        new AvatarMaster(id: 299, category: AvatarCategory.Decoration, categoryID: (int)Decoration.decoration16,   sex: (int)Sex.Neutral,  level: 0, price: 15, nameJP: "脇息15",       nameEN: "Kyousoku_15", nameCN: "脇息_15"),
        new AvatarMaster(id: 338, category: AvatarCategory.Decoration, categoryID: (int)Decoration.decoration17,   sex: (int)Sex.Neutral,  level: 0, price: 13, nameJP: "脇息16",       nameEN: "Kyousoku_16", nameCN: "脇息_16"),
        new AvatarMaster(id: 339, category: AvatarCategory.Decoration, categoryID: (int)Decoration.decoration18,   sex: (int)Sex.Neutral,  level: 0, price: 13, nameJP: "脇息17",       nameEN: "Kyousoku_17", nameCN: "脇息_17"),
        new AvatarMaster(id: 340, category: AvatarCategory.Decoration, categoryID: (int)Decoration.decoration19,   sex: (int)Sex.Neutral,  level: 0, price: 15, nameJP: "脇息18",       nameEN: "Kyousoku_18", nameCN: "脇息_18"),
        new AvatarMaster(id: 341, category: AvatarCategory.Decoration, categoryID: (int)Decoration.decoration20,   sex: (int)Sex.Neutral,  level: 0, price: 15, nameJP: "脇息19",       nameEN: "Kyousoku_19", nameCN: "脇息_19"),
        new AvatarMaster(id: 407, category: AvatarCategory.Decoration, categoryID: (int)Decoration.decoration21,   sex: (int)Sex.Neutral,  level: 0, price: 13, nameJP: "脇息20",       nameEN: "Kyousoku_20", nameCN: "脇息_20"),
        new AvatarMaster(id: 408, category: AvatarCategory.Decoration, categoryID: (int)Decoration.decoration22,   sex: (int)Sex.Neutral,  level: 0, price: 13, nameJP: "脇息21",       nameEN: "Kyousoku_21", nameCN: "脇息_21"),
        new AvatarMaster(id: 409, category: AvatarCategory.Decoration, categoryID: (int)Decoration.decoration23,   sex: (int)Sex.Neutral,  level: 0, price: -1, nameJP: "羽子板",       nameEN: "Hagoita", nameCN: "羽子板"),
        new AvatarMaster(id: 449, category: AvatarCategory.Decoration, categoryID: (int)Decoration.decoration24,   sex: (int)Sex.Neutral,  level: 0, price: 15, nameJP: "脇息22",       nameEN: "Kyousoku_22", nameCN: "脇息_22"),
        new AvatarMaster(id: 450, category: AvatarCategory.Decoration, categoryID: (int)Decoration.decoration25,   sex: (int)Sex.Neutral,  level: 0, price: 15, nameJP: "脇息23",       nameEN: "Kyousoku_23", nameCN: "脇息_23"),
        new AvatarMaster(id: 458, category: AvatarCategory.Decoration, categoryID: (int)Decoration.decoration26,   sex: (int)Sex.Neutral,  level: 0, price: -1, nameJP: "脇息24",       nameEN: "Kyousoku_24", nameCN: "脇息_24"),
        new AvatarMaster(id: 459, category: AvatarCategory.Decoration, categoryID: (int)Decoration.decoration27,   sex: (int)Sex.Neutral,  level: 0, price: -1, nameJP: "脇息25",       nameEN: "Kyousoku_25", nameCN: "脇息_25"),
        //食べ物
        new AvatarMaster(id: 73, category: AvatarCategory.Food, categoryID: (int)Food.food1,   sex: (int)Sex.Neutral,  level: 0, price: 0, nameJP: "飲物1",    nameEN: "Food_1", nameCN: "飲物_1"),
        new AvatarMaster(id: 74, category: AvatarCategory.Food, categoryID: (int)Food.food2,   sex: (int)Sex.Neutral,  level: 0, price: 0, nameJP: "飲物2",    nameEN: "Food_2", nameCN: "飲物_2"),
        new AvatarMaster(id: 75, category: AvatarCategory.Food, categoryID: (int)Food.food3,   sex: (int)Sex.Neutral,  level: 0, price: 5, nameJP: "飲物3",    nameEN: "Food_3", nameCN: "飲物_3"),
        new AvatarMaster(id: 76, category: AvatarCategory.Food, categoryID: (int)Food.food4,   sex: (int)Sex.Neutral,  level: 0, price: 5, nameJP: "飲物4",    nameEN: "Food_4", nameCN: "飲物_4"),
        new AvatarMaster(id: 77, category: AvatarCategory.Food, categoryID: (int)Food.food5,   sex: (int)Sex.Neutral,  level: 0, price: 5, nameJP: "飲物5",    nameEN: "Food_5", nameCN: "飲物_5"),
        new AvatarMaster(id: 153, category: AvatarCategory.Food, categoryID: (int)Food.food6,   sex: (int)Sex.Neutral,  level: 0, price: 5, nameJP: "食べ物1",    nameEN: "Food_6", nameCN: "食物_1"),
        new AvatarMaster(id: 154, category: AvatarCategory.Food, categoryID: (int)Food.food7,   sex: (int)Sex.Neutral,  level: 0, price: 5, nameJP: "食べ物2",    nameEN: "Food_7", nameCN: "食物_2"),
        new AvatarMaster(id: 155, category: AvatarCategory.Food, categoryID: (int)Food.food8,   sex: (int)Sex.Neutral,  level: 0, price: 5, nameJP: "食べ物3",    nameEN: "Food_8", nameCN: "食物_3"),
        new AvatarMaster(id: 156, category: AvatarCategory.Food, categoryID: (int)Food.food9,   sex: (int)Sex.Neutral,  level: 0, price: 5, nameJP: "食べ物4",    nameEN: "Food_9", nameCN: "食物_4"),
        new AvatarMaster(id: 157, category: AvatarCategory.Food, categoryID: (int)Food.food10,   sex: (int)Sex.Neutral,  level: 0, price: 5, nameJP: "食べ物5",    nameEN: "Food_10", nameCN: "食物_5"),
        new AvatarMaster(id: 167, category: AvatarCategory.Food, categoryID: (int)Food.food11,   sex: (int)Sex.Neutral,  level: 0, price: -1, nameJP: "食べ物6",    nameEN: "Food_11", nameCN: "食物_6"),
        new AvatarMaster(id: 216, category: AvatarCategory.Food, categoryID: (int)Food.food12,   sex: (int)Sex.Neutral,  level: 0, price: 5, nameJP: "食べ物7",    nameEN: "Food_12", nameCN: "食物_7"),
        new AvatarMaster(id: 217, category: AvatarCategory.Food, categoryID: (int)Food.food13,   sex: (int)Sex.Neutral,  level: 0, price: 5, nameJP: "食べ物8",    nameEN: "Food_13", nameCN: "食物_8"),
        new AvatarMaster(id: 218, category: AvatarCategory.Food, categoryID: (int)Food.food14,   sex: (int)Sex.Neutral,  level: 0, price: -1, nameJP: "食べ物9",    nameEN: "Food_14", nameCN: "食物_9"),
        new AvatarMaster(id: 219, category: AvatarCategory.Food, categoryID: (int)Food.food15,   sex: (int)Sex.Neutral,  level: 0, price: -1, nameJP: "食べ物10",    nameEN: "Food_15", nameCN: "食物_10"),
        new AvatarMaster(id: 247, category: AvatarCategory.Food, categoryID: (int)Food.food16,   sex: (int)Sex.Neutral,  level: 0, price: 5, nameJP: "食べ物11",    nameEN: "Food_16", nameCN: "食物_11"),
        new AvatarMaster(id: 248, category: AvatarCategory.Food, categoryID: (int)Food.food17,   sex: (int)Sex.Neutral,  level: 0, price: 5, nameJP: "食べ物12",    nameEN: "Food_17", nameCN: "食物_12"),
        new AvatarMaster(id: 300, category: AvatarCategory.Food, categoryID: (int)Food.food18,   sex: (int)Sex.Neutral,  level: 0, price: 10, nameJP: "食べ物13",    nameEN: "Food_18", nameCN: "食物_13"),
        new AvatarMaster(id: 301, category: AvatarCategory.Food, categoryID: (int)Food.food19,   sex: (int)Sex.Neutral,  level: 0, price: 10, nameJP: "食べ物14",    nameEN: "Food_19", nameCN: "食物_14"),
        new AvatarMaster(id: 302, category: AvatarCategory.Food, categoryID: (int)Food.food20,   sex: (int)Sex.Neutral,  level: 0, price: 10, nameJP: "食べ物15",    nameEN: "Food_20", nameCN: "食物_15"),
        new AvatarMaster(id: 303, category: AvatarCategory.Food, categoryID: (int)Food.food21,   sex: (int)Sex.Neutral,  level: 0, price: 10, nameJP: "食べ物16",    nameEN: "Food_21", nameCN: "食物_16"),
        new AvatarMaster(id: 342, category: AvatarCategory.Food, categoryID: (int)Food.food22,   sex: (int)Sex.Neutral,  level: 0, price: 10, nameJP: "食べ物17",    nameEN: "Food_22", nameCN: "食物_17"),
        new AvatarMaster(id: 343, category: AvatarCategory.Food, categoryID: (int)Food.food23,   sex: (int)Sex.Neutral,  level: 0, price: 10, nameJP: "食べ物18",    nameEN: "Food_23", nameCN: "食物_18"),
        new AvatarMaster(id: 344, category: AvatarCategory.Food, categoryID: (int)Food.food24,   sex: (int)Sex.Neutral,  level: 0, price: 10, nameJP: "食べ物19",    nameEN: "Food_24", nameCN: "食物_19"),
        new AvatarMaster(id: 345, category: AvatarCategory.Food, categoryID: (int)Food.food25,   sex: (int)Sex.Neutral,  level: 0, price: 10, nameJP: "食べ物20",    nameEN: "Food_25", nameCN: "食物_20"),
        new AvatarMaster(id: 410, category: AvatarCategory.Food, categoryID: (int)Food.food26,   sex: (int)Sex.Neutral,  level: 0, price: 10, nameJP: "食べ物21",    nameEN: "Food_26", nameCN: "食物_21"),
        new AvatarMaster(id: 411, category: AvatarCategory.Food, categoryID: (int)Food.food27,   sex: (int)Sex.Neutral,  level: 0, price: 10, nameJP: "食べ物22",    nameEN: "Food_27", nameCN: "食物_22"),
        new AvatarMaster(id: 412, category: AvatarCategory.Food, categoryID: (int)Food.food28,   sex: (int)Sex.Neutral,  level: 0, price: 10, nameJP: "食べ物23",    nameEN: "Food_28", nameCN: "食物_23"),
        new AvatarMaster(id: 413, category: AvatarCategory.Food, categoryID: (int)Food.food29,   sex: (int)Sex.Neutral,  level: 0, price: 10, nameJP: "食べ物24",    nameEN: "Food_29", nameCN: "食物_24"),
        new AvatarMaster(id: 414, category: AvatarCategory.Food, categoryID: (int)Food.food30,   sex: (int)Sex.Neutral,  level: 0, price: -1, nameJP: "鏡餅",    nameEN: "Kagamimochi", nameCN: "鏡餅"),
        new AvatarMaster(id: 451, category: AvatarCategory.Food, categoryID: (int)Food.food31,   sex: (int)Sex.Neutral,  level: 0, price: 10, nameJP: "食べ物25",    nameEN: "Food_29", nameCN: "食物_25"),
        new AvatarMaster(id: 452, category: AvatarCategory.Food, categoryID: (int)Food.food32,   sex: (int)Sex.Neutral,  level: 0, price: 10, nameJP: "食べ物26",    nameEN: "Food_30", nameCN: "食物_26"),
        new AvatarMaster(id: 453, category: AvatarCategory.Food, categoryID: (int)Food.food33,   sex: (int)Sex.Neutral,  level: 0, price: 10, nameJP: "食べ物27",    nameEN: "Food_31", nameCN: "食物_27"),
        new AvatarMaster(id: 454, category: AvatarCategory.Food, categoryID: (int)Food.food34,   sex: (int)Sex.Neutral,  level: 0, price: 10, nameJP: "飲物6",    nameEN: "Food_6", nameCN: "飲物_6"),
        //クッション
        new AvatarMaster(id: 455, category: AvatarCategory.Cushion, categoryID: (int)Cushion.cushion1,   sex: (int)Sex.Neutral,  level: 0, price: 0, nameJP: "敷物1",    nameEN: "Cushion_1", nameCN: "敷物_1"),
        new AvatarMaster(id: 79, category: AvatarCategory.Cushion, categoryID: (int)Cushion.cushion2,   sex: (int)Sex.Neutral,  level: 0, price: 0, nameJP: "敷物2",    nameEN: "Cushion_2", nameCN: "敷物_2"),
        new AvatarMaster(id: 80, category: AvatarCategory.Cushion, categoryID: (int)Cushion.cushion3,   sex: (int)Sex.Neutral,  level: 0, price: 5, nameJP: "敷物3",    nameEN: "Cushion_3", nameCN: "敷物_3"),
        new AvatarMaster(id: 81, category: AvatarCategory.Cushion, categoryID: (int)Cushion.cushion4,   sex: (int)Sex.Neutral,  level: 0, price: 5, nameJP: "敷物4",    nameEN: "Cushion_4", nameCN: "敷物_4"),
        new AvatarMaster(id: 82, category: AvatarCategory.Cushion, categoryID: (int)Cushion.cushion5,   sex: (int)Sex.Neutral,  level: 0, price: 5, nameJP: "敷物5",    nameEN: "Cushion_5", nameCN: "敷物_5"),
        new AvatarMaster(id: 83, category: AvatarCategory.Cushion, categoryID: (int)Cushion.cushion6,   sex: (int)Sex.Neutral,  level: 0, price: 7, nameJP: "敷物6",    nameEN: "Cushion_6", nameCN: "敷物_6"),
        new AvatarMaster(id: 84, category: AvatarCategory.Cushion, categoryID: (int)Cushion.cushion7,   sex: (int)Sex.Neutral,  level: 0, price: 7, nameJP: "敷物7",    nameEN: "Cushion_7", nameCN: "敷物_7"),
        new AvatarMaster(id: 85, category: AvatarCategory.Cushion, categoryID: (int)Cushion.cushion8,   sex: (int)Sex.Neutral,  level: 0, price: 7, nameJP: "敷物8",    nameEN: "Cushion_8", nameCN: "敷物_8"),
        new AvatarMaster(id: 86, category: AvatarCategory.Cushion, categoryID: (int)Cushion.cushion9,   sex: (int)Sex.Neutral,  level: 0, price: 7, nameJP: "敷物9",    nameEN: "Cushion_9", nameCN: "敷物_9"),
        new AvatarMaster(id: 87, category: AvatarCategory.Cushion, categoryID: (int)Cushion.cushion10,   sex: (int)Sex.Neutral,  level: 0, price: 7, nameJP: "敷物10",    nameEN: "Cushion_10", nameCN: "敷物_10"),
        new AvatarMaster(id: 249, category: AvatarCategory.Cushion, categoryID: (int)Cushion.cushion11,   sex: (int)Sex.Neutral,  level: 0, price: 8, nameJP: "敷物11",    nameEN: "Cushion_11", nameCN: "敷物_11"),
        new AvatarMaster(id: 250, category: AvatarCategory.Cushion, categoryID: (int)Cushion.cushion12,   sex: (int)Sex.Neutral,  level: 0, price: 8, nameJP: "敷物12",    nameEN: "Cushion_12", nameCN: "敷物_12"),
        new AvatarMaster(id: 251, category: AvatarCategory.Cushion, categoryID: (int)Cushion.cushion13,   sex: (int)Sex.Neutral,  level: 0, price: 8, nameJP: "敷物13",    nameEN: "Cushion_13", nameCN: "敷物_13"),
        new AvatarMaster(id: 252, category: AvatarCategory.Cushion, categoryID: (int)Cushion.cushion14,   sex: (int)Sex.Neutral,  level: 0, price: 8, nameJP: "敷物14",    nameEN: "Cushion_14", nameCN: "敷物_14"),
        new AvatarMaster(id: 253, category: AvatarCategory.Cushion, categoryID: (int)Cushion.cushion15,   sex: (int)Sex.Neutral,  level: 0, price: 8, nameJP: "敷物15",    nameEN: "Cushion_15", nameCN: "敷物_15"),
        new AvatarMaster(id: 254, category: AvatarCategory.Cushion, categoryID: (int)Cushion.cushion16,   sex: (int)Sex.Neutral,  level: 0, price: 8, nameJP: "敷物16",    nameEN: "Cushion_16", nameCN: "敷物_16"),
        new AvatarMaster(id: 255, category: AvatarCategory.Cushion, categoryID: (int)Cushion.cushion17,   sex: (int)Sex.Neutral,  level: 0, price: 5, nameJP: "敷物17",    nameEN: "Cushion_17", nameCN: "敷物_17"),
        new AvatarMaster(id: 256, category: AvatarCategory.Cushion, categoryID: (int)Cushion.cushion18,   sex: (int)Sex.Neutral,  level: 0, price: 5, nameJP: "敷物18",    nameEN: "Cushion_18", nameCN: "敷物_18"),
        new AvatarMaster(id: 257, category: AvatarCategory.Cushion, categoryID: (int)Cushion.cushion19,   sex: (int)Sex.Neutral,  level: 0, price: 5, nameJP: "敷物19",    nameEN: "Cushion_19", nameCN: "敷物_19"),
        new AvatarMaster(id: 258, category: AvatarCategory.Cushion, categoryID: (int)Cushion.cushion20,   sex: (int)Sex.Neutral,  level: 0, price: 5, nameJP: "敷物20",    nameEN: "Cushion_20", nameCN: "敷物_20"),
        new AvatarMaster(id: 383, category: AvatarCategory.Cushion, categoryID: (int)Cushion.cushion21,   sex: (int)Sex.Neutral,  level: 0, price: 7, nameJP: "敷物21",    nameEN: "Cushion_21", nameCN: "敷物_21"),
        new AvatarMaster(id: 384, category: AvatarCategory.Cushion, categoryID: (int)Cushion.cushion22,   sex: (int)Sex.Neutral,  level: 0, price: 7, nameJP: "敷物22",    nameEN: "Cushion_22", nameCN: "敷物_22"),
        new AvatarMaster(id: 385, category: AvatarCategory.Cushion, categoryID: (int)Cushion.cushion23,   sex: (int)Sex.Neutral,  level: 0, price: 7, nameJP: "敷物23",    nameEN: "Cushion_23", nameCN: "敷物_23"),
        new AvatarMaster(id: 386, category: AvatarCategory.Cushion, categoryID: (int)Cushion.cushion24,   sex: (int)Sex.Neutral,  level: 0, price: 7, nameJP: "敷物24",    nameEN: "Cushion_24", nameCN: "敷物_24"),
        new AvatarMaster(id: 387, category: AvatarCategory.Cushion, categoryID: (int)Cushion.cushion25,   sex: (int)Sex.Neutral,  level: 0, price: 7, nameJP: "敷物25",    nameEN: "Cushion_25", nameCN: "敷物_25"),
        new AvatarMaster(id: 388, category: AvatarCategory.Cushion, categoryID: (int)Cushion.cushion26,   sex: (int)Sex.Neutral,  level: 0, price: 6, nameJP: "敷物26",    nameEN: "Cushion_26", nameCN: "敷物_26"),
        new AvatarMaster(id: 389, category: AvatarCategory.Cushion, categoryID: (int)Cushion.cushion27,   sex: (int)Sex.Neutral,  level: 0, price: 6, nameJP: "敷物27",    nameEN: "Cushion_27", nameCN: "敷物_27"),
        new AvatarMaster(id: 390, category: AvatarCategory.Cushion, categoryID: (int)Cushion.cushion28,   sex: (int)Sex.Neutral,  level: 0, price: 6, nameJP: "敷物28",    nameEN: "Cushion_28", nameCN: "敷物_28"),
        new AvatarMaster(id: 391, category: AvatarCategory.Cushion, categoryID: (int)Cushion.cushion29,   sex: (int)Sex.Neutral,  level: 0, price: 6, nameJP: "敷物29",    nameEN: "Cushion_29", nameCN: "敷物_29"),
        new AvatarMaster(id: 392, category: AvatarCategory.Cushion, categoryID: (int)Cushion.cushion30,   sex: (int)Sex.Neutral,  level: 0, price: 6, nameJP: "敷物30",    nameEN: "Cushion_30", nameCN: "敷物_30"),
    };

    /// <summary>
    /// Bundle table. Static field initializers run in textual order, so this list is built after
    /// AvatarMasterList is filled and each slot lookup can find its item. Moving this declaration
    /// above the master table would make the constructors scan a null list and the type's static
    /// initialization would fail. Bundles keep their declared order (21, 19, 20, 17, ...), not id
    /// order.
    /// </summary>
    public static List<AvatarShopSetMaster> AvatarShopSetMasterList = new List<AvatarShopSetMaster>
    {
        new AvatarShopSetMaster
        (
            id: 21,
            slot1: 416,
            slot2: 32,
            slot3: 404,
            slot4: 53,
            slot5: 450,
            slot6: 451,
            setName: "令嬢セット",
            setNameEN: "Milady Set",
            setNameCN: "小姐套装",
            sex: 2, offParcent: 30
            ),
        new AvatarShopSetMaster
        (
            id: 19,
            slot1: 312,
            slot2: 222,
            slot3: 31,
            slot4: 403,
            slot5: 407,
            slot6: 412,
            setName: "フェミニン女性セット",
            setNameEN: "Feminine ladies set",
            setNameCN: "可爱的女性集",
            sex: 2, offParcent: 15
            ),
        new AvatarShopSetMaster
        (
            id: 20,
            slot1: 369,
            slot2: 29,
            slot3: 36,
            slot4: 399,
            slot5: 413,
            slot6: 388,
            setName: "勝負スーツセット", setNameEN: "Suit set",
            setNameCN: "年轻男子套",
            sex: 1, offParcent: 15
            ),
        new AvatarShopSetMaster
        (
            id: 17,
            slot1: 346,
            slot2: 33,
            slot3: 370,
            slot4: 294,
            slot5: 69,
            slot6: 154,
            setName: "パーティセット",
            setNameEN: "Party set",
            setNameCN: "会派対礼服",
            sex: 2, offParcent: 20
            ),
        new AvatarShopSetMaster
        (
            id: 18,
            slot1: 359,
            slot2: 187,
            slot3: 37,
            slot4: 373,
            slot5: 298,
            slot6: 383,
            setName: "モード系セット",
            setNameEN: "Fashionable set",
            setNameCN: "时尚套装",
            sex: 1, offParcent: 10
            ),
        new AvatarShopSetMaster
        (
            id: 15,
            slot1: 307,
            slot2: 129,
            slot3: 295,
            slot4: 232,
            slot5: 338,
            slot6: 83,
            setName: "エレガント女性セット",
            setNameEN: "Elegant set",
            setNameCN: "优雅的女士套装",
            sex: 2, offParcent: 20
            ),
        new AvatarShopSetMaster
        (
            id: 13,
            slot1: 268,
            slot2: 184,
            slot3: 33,
            slot4: 287,
            slot5: 296,
            slot6: 303,
            setName: "豪華な和服女性セット",
            setNameEN: "Luxurious kimono set",
            setNameCN: "女式豪华和服套装",
            sex: 2, offParcent: 15
            ),
        new AvatarShopSetMaster
        (
            id: 14,
            slot1: 282,
            slot2: 187,
            slot3: 36,
            slot4: 288,
            slot5: 298,
            slot6: 301,
            setName: "豪華な和服男性セット",
            setNameEN: "Luxurious hakama set",
            setNameCN: "豪华和服套装",
            sex: 1, offParcent: 15
            ),
    };

    /// <summary>
    /// Fallback outfits used by AvatarLoad: entry 0 for sexType 1 and entry 1 for any other value.
    /// The values are categoryIDs, the same numbers AvatarData and the saved string hold, not
    /// master ids. Both entries wear Accessory1.none and Accessory2.none and share the same
    /// decoration, food and cushion.
    /// </summary>
    public static List<AvatarData> AvatarDataDefaultList = new List<AvatarData>
    {
        new AvatarData(
            (int)Hair.hair11,
            (int)Face.face2,
            (int)Head.head6,
            (int)Body.body5,
            (int)Accessory1.none,
            (int)Accessory2.none,
            (int)Decoration.decoration1,
            (int)Food.food1,
            (int)Cushion.cushion1),
        new AvatarData(
            (int)Hair.hair1,
            (int)Face.face1,
            (int)Head.head1,
            (int)Body.body1,
            (int)Accessory1.none,
            (int)Accessory2.none,
            (int)Decoration.decoration1,
            (int)Food.food1,
            (int)Cushion.cushion1)
    };


    /// <summary>
    /// Picks each slot uniformly from the part numbers of the prefab's sprite list for that slot
    /// (1 to Count; an accessory also 0, none). The result is not checked against sex, price or
    /// ownership. The result is shown and saved straight away, bypassing the save guard.
    /// </summary>
    public void AvatarRandomChangeButton()
    {
        //IDでバラバラになっている場合があるため、それぞれにシャッフルを行っている
        AvatarItem avatarItem = myPageDataPrefab.avatarItem;
        // Random.Range with int arguments excludes the upper bound, so adding 1 to Count makes the
        // last sprite reachable. Example: with 40 sprites in hair1SpriteList the result is 1 to
        // 40. The picked number is used directly as the hair categoryID.
        int hair = UnityEngine.Random.Range(1, avatarItem.hair1SpriteList.Count + 1);
        int face = UnityEngine.Random.Range(1, avatarItem.faceSpriteList.Count + 1);
        int head = UnityEngine.Random.Range(1, avatarItem.headSpriteList.Count + 1);
        int body = UnityEngine.Random.Range(1, avatarItem.bodySpriteList.Count + 1);
        // The accessory ranges start at 0 and end at Count, so with 12 sprites there are thirteen
        // equally likely outcomes, 0 included.
        int accessory1 = UnityEngine.Random.Range(0, avatarItem.accessory1SpriteList.Count + 1);
        int accessory2 = UnityEngine.Random.Range(0, avatarItem.accessory2SpriteList.Count + 1);
        // Decoration, food and cushion start at 1, like hair, face, head and body, so these slots
        // never get 0.
        int decoration = UnityEngine.Random.Range(1, avatarItem.decorationSpriteList.Count + 1);
        int food = UnityEngine.Random.Range(1, avatarItem.foodSpriteList.Count + 1);
        int cushion = UnityEngine.Random.Range(1, avatarItem.cushionSpriteList.Count + 1);
        AvatarData avatarData = new AvatarData(
            hair,
            face,
            head,
            body,
            accessory1,
            accessory2,
            decoration,
            food,
            cushion
            );
        // The local avatarItem above is the prefab's component and is used only for its sprite
        // counts. this.avatarItem is the on-screen clone that is actually redrawn.
        this.avatarItem.Initialize(avatarData);
        // nowAvatarData is replaced with the new value, and it is saved at once even when isTry is
        // set. Unlike AvatarSet, the catalog is not refreshed.
        nowAvatarData = avatarData;
        AvatarDataSave(avatarData);
    }
    /// <summary>
    /// Equips one catalog item. Clicking the item already worn in its category returns before
    /// anything is redrawn, refreshed or saved, so repeated taps leave the save guard as it was.
    /// </summary>
    public void AvatarSet(AvatarMaster am)
    {
        // The comparison uses am.category to pick the slot. Example: with hair categoryID 5 worn,
        // clicking a Hair item with categoryID 5 returns here, while a Face item with categoryID 5
        // is compared against the face slot instead.
        if (am.categoryID == nowAvatarData.GetAvatarCategoryID(am.category))
        {
            return;
        }
        
        //クリックしたアイテムをセットする
        nowAvatarData.SetAvatarCategoryID(am.category, am.categoryID);
        //アバターを更新する
        AvatarChange(nowAvatarData);
        //カタログを更新する
        AvatarCatalogRefresh();
        //セーブする
        avatarSaveGuard.SetActive(false);
        // The guard was hidden just above. In normal mode AvatarSaveButton writes the string and
        // shows it again in this same call. In try mode it stays hidden and the change exists only
        // in nowAvatarData, because leaving through the scene buttons does not save.
        if (!isTry)
        {
            AvatarSaveButton();
        }
    }

    /// <summary>
    /// Only redraws the on-screen avatar. It neither changes nowAvatarData nor saves, so whether
    /// the shown look becomes the current one is up to the caller.
    /// </summary>
    public void AvatarChange(AvatarData ad)
    {
        avatarItem.Initialize(ad);
    }



    /// <summary>
    /// Creates one catalog entry for each AvatarMasterList item, in list order, then refreshes to
    /// decide which entries appear. The template is hidden first so it never shows as an extra
    /// entry, and every clone starts in that same inactive state.
    /// </summary>
    protected virtual void AvatarCatalogGenerate()
    {
        avatarCatalogItemOriginal.gameObject.SetActive(false);
        for (int i = 0; i < AvatarMasterList.Count; i++)
        {
            AvatarCatalogItem avatarCatalogItem = Instantiate(avatarCatalogItemOriginal);
            // Setting the parent adds the clone as the last child, so the children end up in
            // master-table order. Local position is then zeroed and the scale copied from the
            // template.
            avatarCatalogItem.transform.parent = avatarCatalogItemOriginal.transform.parent;
            avatarCatalogItem.transform.localScale = avatarCatalogItemOriginal.transform.localScale;
            avatarCatalogItem.transform.localPosition = Vector3.zero;
            avatarCatalogItemList.Add(avatarCatalogItem);
        }
        AvatarCatalogRefresh();
    }

    /// <summary>
    /// Decides visibility for every catalog entry by applying up to three filters in turn: sex,
    /// purchase state and category tab. The first filter that rejects an entry hides it and moves
    /// on to the next one. An entry that passes all three is re-initialized with its master item
    /// and shown. Nothing here reads nowAvatarData, so the items worn do not change which entries
    /// appear.
    /// </summary>
    protected virtual void AvatarCatalogRefresh()
    {
        // Loops over the catalog clones but reads AvatarMasterList with the same i. The two lists
        // have equal length because AvatarCatalogGenerate made one clone per master entry.
        for (int i = 0; i < avatarCatalogItemList.Count; i++)
        {
            AvatarCatalogItem avatarCatalogItem = avatarCatalogItemList[i];
            //性別不一致、価格未設定がDebugで、購入判定ありの場合表示させない
            if (!isShop)
            {
                // Neutral items pass for either sex. Outside the shop, any other item shows only
                // when its sex value equals SaveData.OnlineIconSexType. Example: with the player
                // set to Sex.Male, id 1 (a Sex.Female hair) is hidden and id 11 is kept. In the
                // shop this check is skipped, so items of both sexes are listed.
                if (AvatarMasterList[i].sex != (int)Sex.Neutral)
                {
                    if (AvatarMasterList[i].sex != SaveData.OnlineIconSexType)
                    {
                        // SetActive is called only when the state actually changes; every hide
                        // below uses the same guard.
                        if (avatarCatalogItem.gameObject.activeSelf) avatarCatalogItem.gameObject.SetActive(false);
                        continue;
                    }

                }
            }

            //試着の場合、購入確認を行う
            bool shopBuyFlag = false;
            // Try mode, when isShop is false and isTry is true. An unbought item priced 1 or more
            // stays listed, with shopBuyFlag passed to Initialize as true. An unbought item priced
            // -1 is hidden. Any other price, such as 0, passes without a purchase check. Example:
            // id 316 (price -1) appears only once its status is no longer Potentials, while id 2
            // (price 5) is listed either way, flagged until bought.
            if (!isShop && isTry)
            {
                //購入判定あり
                if(AvatarMasterList[i].price >= 1)
                {
                    //商品が購入されていない場合
                    if (SaveData.OnlineIconBuyLoad((int)AvatarMasterList[i].category, AvatarMasterList[i].categoryID) == (int)PurchaseStatus.Potentials)
                    {
                        //ショップで購入表示を行うため、非表示にしない
                        shopBuyFlag = true;
                    }
                }
                else if (AvatarMasterList[i].price == -1)
                {
                    //商品が購入されていない場合
                    if (SaveData.OnlineIconBuyLoad((int)AvatarMasterList[i].category, AvatarMasterList[i].categoryID) == (int)PurchaseStatus.Potentials)
                    {
                        if (avatarCatalogItem.gameObject.activeSelf) avatarCatalogItem.gameObject.SetActive(false);
                        continue;
                    }
                }
            }
            else if (isShop)
            {
                // Shop mode: items priced exactly PriceDefine.Default, or at any negative price
                // such as -1, are never listed here.
                if (AvatarMasterList[i].price == (int)PriceDefine.Default || AvatarMasterList[i].price < 0)
                {
                    if (avatarCatalogItem.gameObject.activeSelf) avatarCatalogItem.gameObject.SetActive(false);
                    continue;
                }

                // Items priced above PriceDefine.Default stay in the shop only while their
                // purchase status is Potentials, so a bought item drops out of the list at the
                // next refresh.
                if (AvatarMasterList[i].price > (int)PriceDefine.Default)
                {
                    if (SaveData.OnlineIconBuyLoad((int)AvatarMasterList[i].category, AvatarMasterList[i].categoryID) != (int)PurchaseStatus.Potentials)
                    {
                        if (avatarCatalogItem.gameObject.activeSelf) avatarCatalogItem.gameObject.SetActive(false);
                        continue;
                    }
                }
            }
            else
            {
                //購入判定あり
                if (AvatarMasterList[i].price != (int)PriceDefine.Default)
                {
                    //商品が購入されていない場合
                    if (SaveData.OnlineIconBuyLoad((int)AvatarMasterList[i].category, AvatarMasterList[i].categoryID) == (int)PurchaseStatus.Potentials)
                    {
                        // Normal mode, when neither flag is set. Any item whose price differs from
                        // PriceDefine.Default, the -1 items included, is hidden while its status
                        // is Potentials. So the player sees only default-priced items and items
                        // already bought.
                        if (avatarCatalogItem.gameObject.activeSelf) avatarCatalogItem.gameObject.SetActive(false);
                        continue;
                    }
                }
            }

            // Category filter by tab index: 0 hair, 1 face, 2 head, 3 body, 4 both accessory
            // slots, 5 decoration, food and cushion together. Any other index reaches the default
            // case and hides nothing, so every entry that passed the earlier filters is shown.
            switch (nowCatalogCategoryTabIndex)
            {
                case 0:
                    // Example: on tab 0, entry id 21 (Face) is hidden here, even though it passed
                    // the sex and purchase filters as a neutral, price 0 item.
                    if (AvatarMasterList[i].category != AvatarCategory.Hair)
                    {
                        if (avatarCatalogItem.gameObject.activeSelf) avatarCatalogItem.gameObject.SetActive(false);
                        continue;
                    }
                    break;
                case 1:
                    if (AvatarMasterList[i].category != AvatarCategory.Face)
                    {
                        if (avatarCatalogItem.gameObject.activeSelf) avatarCatalogItem.gameObject.SetActive(false);
                        continue;
                    }
                    break;
                case 2:
                    if (AvatarMasterList[i].category != AvatarCategory.Head)
                    {
                        if (avatarCatalogItem.gameObject.activeSelf) avatarCatalogItem.gameObject.SetActive(false);
                        continue;
                    }
                    break;
                case 3:
                    if (AvatarMasterList[i].category != AvatarCategory.Body)
                    {
                        if (avatarCatalogItem.gameObject.activeSelf) avatarCatalogItem.gameObject.SetActive(false);
                        continue;
                    }
                    break;
                case 4:
                    // Both accessory categories share tab 4, so the Remove entries for the two
                    // slots (ids 50 and 51) both appear here, each clearing its own slot when
                    // picked.
                    if (AvatarMasterList[i].category != AvatarCategory.Accessory1 && AvatarMasterList[i].category != AvatarCategory.Accessory2)
                    {
                        if (avatarCatalogItem.gameObject.activeSelf) avatarCatalogItem.gameObject.SetActive(false);
                        continue;
                    }
                    break;
                case 5:
                    // Three categories share tab 5. Within it, entries follow master-table order,
                    // which lists every decoration, then every food, then every cushion.
                    if (AvatarMasterList[i].category != AvatarCategory.Decoration && AvatarMasterList[i].category != AvatarCategory.Food && AvatarMasterList[i].category != AvatarCategory.Cushion)
                    {
                        if (avatarCatalogItem.gameObject.activeSelf) avatarCatalogItem.gameObject.SetActive(false);
                        continue;
                    }
                    break;
                default:
                    break;
            }


            // Initialize runs for every visible entry on every refresh, so a change in purchase
            // state or buy flag is picked up. It is given the prefab's AvatarItem, not the
            // on-screen clone.
            avatarCatalogItem.Initialize(AvatarMasterList[i], myPageDataPrefab.avatarItem, isShop, shopBuyFlag);
            if (!avatarCatalogItem.gameObject.activeSelf) avatarCatalogItem.gameObject.SetActive(true);
        }
        // Switching the container off and on makes Unity run OnDisable and then OnEnable on it and
        // its active descendants. Components that rebuild when enabled then see the new set of
        // visible entries.
        catalogParentObject.gameObject.SetActive(false);
        catalogParentObject.gameObject.SetActive(true);
    }

    /// <summary>
    /// Saves nowAvatarData through AvatarDataSave, which also writes PlayerPrefs to storage, then
    /// shows the guard to mark the shown look as saved. It is public so a button can call it in try
    /// mode; in normal mode AvatarSet calls it itself.
    /// </summary>
    public void AvatarSaveButton()
    {
        AvatarDataSave(nowAvatarData);
        avatarSaveGuard.SetActive(true);
    }
    /// <summary>
    /// Matches the two sex filter objects to the stored sex. It runs once from Start and again
    /// after each sex change.
    /// </summary>
    protected virtual void AvatarSexTypeInitialize()
    {
        // Only an exact Sex.Male value hides the M object; every other stored value, including an
        // unexpected number, takes the else branch.
        if(SaveData.OnlineIconSexType == (int)Sex.Male)
        {
            sexTypeChangeMFilter.gameObject.SetActive(false);
            sexTypeChangeFFilter.gameObject.SetActive(true);
        }
        else
        {
            sexTypeChangeMFilter.gameObject.SetActive(true);
            sexTypeChangeFFilter.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Switches the stored sex, then reloads the avatar and refreshes the catalog. Passing the sex
    /// already stored returns at once, so nothing is redrawn or saved.
    /// </summary>
    public void AvatarSexTypeChangeButton(int sex)
    {
        if (SaveData.OnlineIconSexType == sex) return;
        // The new sex is saved to storage immediately, whatever the save guard shows and even in
        // try mode.
        SaveData.OnlineIconSexType = sex;
        PlayerPrefs.Save();
        AvatarSexTypeInitialize();
        // Reloads from the saved string, not from nowAvatarData, so unsaved try-mode changes are
        // dropped here. If the saved string parses, its parts are kept whatever the new sex; the
        // new sex's default outfit is used only when the string is empty or does not parse.
        nowAvatarData = AvatarLoad(SaveData.OnlineIcon, SaveData.OnlineIconSexType);
        AvatarChange(nowAvatarData);
        // A refresh is needed because the catalog's sex filter reads SaveData.OnlineIconSexType,
        // which just changed.
        AvatarCatalogRefresh();
    }
    /// <summary>
    /// Hides the guard at the current tab index and shows all the others. If the index is past the
    /// end of the list or negative, every guard is shown.
    /// </summary>
    protected virtual void CatalogTabInitialize()
    {
        for (int i = 0; i < catalogCategoryTabGuardList.Count; i++)
        {
            GameObject go = catalogCategoryTabGuardList[i];
            if (i == nowCatalogCategoryTabIndex)
            {
                go.gameObject.SetActive(false);
            }
            else
            {
                go.gameObject.SetActive(true);
            }
        }
    }

    /// <summary>
    /// Selects a catalog tab. The index is stored first because both CatalogTabInitialize and
    /// AvatarCatalogRefresh read nowCatalogCategoryTabIndex rather than taking it as an argument.
    /// </summary>
    public void CatalogTabChangeButton(int index)
    {
        nowCatalogCategoryTabIndex = index;
        CatalogTabInitialize();
        AvatarCatalogRefresh();
    }

    public void BackButton()
    {
        // Starts the change to the scene named by SceneName.MyPage. Nothing is saved on the way
        // out, so a try-mode look that was not saved is lost.
        SceneChanger.SceneChangeStart(ShogiSingleton.SceneName.MyPage.ToString());
    }


    public void ShopButton()
    {
        // Starts the change to the scene named by SceneName.AvatarShop, again without saving
        // nowAvatarData first.
        SceneChanger.SceneChangeStart(ShogiSingleton.SceneName.AvatarShop.ToString());
    }

    public void AvatarChangeSceneButton()
    {
        // Starts the change to the scene named by SceneName.AvatarChange through the same
        // SceneChanger call, with no save beforehand.
        SceneChanger.SceneChangeStart(ShogiSingleton.SceneName.AvatarChange.ToString());
    }




}
