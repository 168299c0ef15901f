/*
 * Draws a score graph across turns. Print clamps the scores, picks a vertical scale from
 * pointSetUps, turns each score into a point inside boardSizeTrans's area and passes the list to
 * WriteGraph. WriteGraph feeds the points to a UILineRenderer, places a pooled dot object on each
 * point and hides the dots it does not use. The line renderer is created on the first Print and
 * destroyed by Close, so the next Print creates it again.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SituationGraphDialog : MonoBehaviour {
	public UILineRenderer linePrefab;
	public UILineRenderer lineRenderer;
	public GameObject tenPrefab;

	[SerializeField]
	private Transform tenContent;
	[SerializeField]
	private Transform lineContent;
	[SerializeField]
	private Text turnText;
	[SerializeField]
	private Text[] pointText;
	[SerializeField]
	private RectTransform boardSizeTrans;
	
	private List<GameObject> tenList = new List<GameObject>();
	private int maxPoint = 9999;

	/// <summary>
	/// Each row lists the six axis labels from top to bottom; the first value is the full-scale
	/// height that Print uses.
	/// </summary>
	private int[][] pointSetUps = new int[][] {
		new int[] {300,200,100,-100,-200,-300},
		new int[] {900,600,300,-300,-600,-900},
		new int[] {2700,1800,900,-900,-1800,-2700},
		new int[] {8100,5400,2700,-2700,-5400,-8100},
		new int[] {9999,6666,3333,-3333,-6666,-9999}
	};

	private float[] tenScales = new float[] {
		1f,0.8f,0.6f,0.4f,0.2f
	};

	/// <summary>
	/// Indexed by the integer value of Language.NowLanguage, so the enum's order must match this
	/// array.
	/// </summary>
	private string[] turnString = new string[] {
		"ターン","Turn","回合"
	};

	private void OnEnable() {}

	public void Close() {
		if(lineRenderer != null) {
			Destroy(lineRenderer.gameObject);
		}
		gameObject.SetActive(false);
	}
	
	public void Print(int[] pointOrigion,int pointLength) {
		if(lineRenderer == null) {
			lineRenderer = Instantiate(linePrefab);
			lineRenderer.transform.SetParent(lineContent);
			lineRenderer.transform.localScale = Vector3.one;
			lineRenderer.transform.localPosition = Vector3.zero;
			lineRenderer.gameObject.SetActive(true);
		}

		List<Vector2> lv = new List<Vector2>();
		// Cloned so that clamping leaves the caller's array unchanged; only the first pointLength
		// entries are used.
		int[] point = (int[])pointOrigion.Clone();

		int maxabs = 0;
		for(int i = 0; i < pointLength; i++) {
			point[i] = Mathf.Clamp(point[i],-maxPoint,maxPoint);
			maxabs = System.Math.Max (maxabs,Mathf.Abs(point[i]));
		}
		
		//表示する範囲決定
		int jud = pointSetUps.Length - 1;
		// Picks the first scale whose top value exceeds the largest score: a maximum of 450 skips
		// 300 and takes 900, while a maximum of 9999 matches no row and keeps the last one.
		for (int k = 0; k < pointSetUps.Length; k++) {
			if(pointSetUps[k][0] > maxabs) {
				jud = k;
				break;
			}
		}
		float boardSizePointY = pointSetUps[jud][0];

		Vector2 boardSize = boardSizeTrans.sizeDelta;
		if(point == null) {
			WriteGraph(new List<Vector2>());
		} else {
			lv.Add(Vector2.zero);
			
			for(int i = 1; i <= pointLength; i++) {
				int pv = point [i-1];
				// x spreads the turns evenly across the width; y maps plus or minus the scale to
				// half the height, so 450 on a 900 scale with height 400 gives 100.
				lv.Add(new Vector2(boardSize.x / pointLength * i,boardSize.y * pv / boardSizePointY / 2));
			}
			
			WriteGraph(lv);
		}
		
		
		//文字表示
		if(Language.NowLanguage == Language.LANGUAGE.Chinese && FontManager.Incetanse != null) {
			FontManager.Incetanse.ChinieseSet(ref turnText);
		}
		turnText.text = pointLength.ToString() + turnString[(int)Language.NowLanguage];
		// pointText needs at least six entries, one for each label in the row.
		for (int k = 0; k < pointSetUps[jud].Length; k++) {
			pointText[k].text = pointSetUps[jud][k].ToString();
		}
	}
	
	private void WriteGraph(List<Vector2> point) {
		int num = 0;
		// With no turns only the origin exists, so the line and every dot are hidden.
		if(point.Count <= 1) {
			lineRenderer.gameObject.SetActive(false);
			for(; num < tenList.Count;num++) {
				tenList[num].gameObject.SetActive(false);
			}
			return;
		}
		
		if(point[0] == Vector2.zero) {
			point[0] = Vector2.one * 0.01f;
		}

		//ライン表示
		lineRenderer.gameObject.SetActive(true);
		lineRenderer.points = point;
		lineRenderer.UpdateWrite();

		//ドット表示
		for(int i = 0; i < lineRenderer.points.Count;i++) {
			GameObject ten = null;
			// Dot objects are reused by index, and new ones are created only when the pool runs
			// out.
			if(i < tenList.Count) {
				ten = tenList[i];
			} else {
				ten = Instantiate(tenPrefab);
				ten.transform.SetParent(tenContent);
				ten.transform.localPosition = Vector3.zero;
				tenList.Add(ten);
			}
			int tenCount = 10;
			int juge = point.Count / tenCount < tenScales.Length - 1 ? point.Count / tenCount : tenScales.Length - 1;
			ten.transform.localScale = Vector3.one * 0.7f;
			ten.gameObject.SetActive(true);
			ten.transform.localPosition = lineRenderer.points[i];
			num++;
		}
		
		for(; num < tenList.Count;num++) {
			tenList[num].gameObject.SetActive(false);
		}
	}
}
