/// <summary>
/// Which opening book the SilverStar engine reads: 0 is the book asset of SilverStarAI, any other
/// number a book in Resources.
/// </summary>
public static class SilverStarJoseki
{
	public static int JosekiNumber = 0;

	public static string GetJosekiName()
	{
		return "SilverStarJoseki" + JosekiNumber;
	}
}
