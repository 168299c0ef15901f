/// <summary>
/// One row of the record table, for one CPU level.
/// </summary>
[System.Serializable]
public class RecordData {

	//オフラインの強さのレベルレベル
	public int level;	

	//AIに対しての勝利回数
	public int win;

	//AIに対しての敗北回数
	public int lose;

	//AIに対しての引き分け回数
	public int draw;

	/// <summary>
	/// Never set by RecordManager; RecordNode works the rate out from win and lose instead.
	/// </summary>
	public int rate;

}
