/*
 * Plain data record for one avatar part: id, category with an index inside it, sex, price and
 * names in three languages.
 */
using UnityEngine;

public class AvatarMaster
{
    public int id;
    public AvatarCategory category;
    public int categoryID;
    public int sex;
    public int subHair;
    public int price;
    public string name;
	public string nameEN;
	public string nameCN;
	public AvatarMaster(int id, AvatarCategory category, int categoryID, int sex, int level, int price,
		string nameJP, string nameEN, string nameCN)
	{
		this.id = id;
		this.category = category;
		this.categoryID = categoryID;
		this.sex = sex;
		// The constructor's level argument is stored in subHair.
		this.subHair = level;
		this.price = price;
		this.name = nameJP;
		this.nameEN = nameEN;
		this.nameCN = nameCN;
	}
}
