/*
 * A piece button on the help screen: tapping it passes komaType to HelpManager.HelpSelectTap, and
 * Initialize(true) hides its filter to mark it selected.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// ヘルプ項目クラス
/// </summary>
public class HelpSelect : MonoBehaviour
{
	// 駒種
	public KOMAINF komaType;
	// フィルター画像
	[SerializeField] private Image filterImage;
	// ヘルプマネージャー
	[SerializeField] private HelpManager helpManager;

    // 初期化
    public void Initialize( bool active )
    {
        filterImage.enabled = !active;
    }

	// 説明表示タップ
	public void HelpManager()
	{
		helpManager.HelpSelectTap(komaType);
	}
}
