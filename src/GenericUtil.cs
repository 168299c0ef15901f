/// <summary>
/// Exchanges the values of two variables of any type through their references.
/// </summary>
public static class GenericUtil
{
	public static void Swap<T>(ref T a, ref T b)
	{
		T temp = a;
		a = b;
		b = temp;
	}
}
