/*
 * Draws a polyline as separate two-point LineRenderer objects parented to content, and keeps them
 * in objes so the next Print or Refresh destroys them. Print clears the old lines first, then
 * calls DrawLine once for each pair of neighbouring points.
 */
using System.Collections.Generic;
using UnityEngine;

public class GenerateLR : MonoBehaviour
{

    private List<GameObject> objes;

    [SerializeField]
    private Vector2 width;

    [SerializeField]
    private Transform content;

    /// <summary>
    /// i,i+1に対し，LineRendererをアタッチ
    /// </summary>
    private LineRenderer DrawLine(List<Vector2> my2DVec, int startPos)
    {
        List<Vector3> TwoPoints = new List<Vector3>();

        for (int i = 0; i < 2; i++)
        {
            // Reads indexes startPos and startPos+1 and sets z to 0, so startPos must be at most
            // Count-2.
            TwoPoints.Add(new Vector3(my2DVec[startPos + i].x, my2DVec[startPos + i].y, 0.0f));
        }

        var allLineObj = new GameObject("Line");

        allLineObj.transform.SetParent(content);

        LineRenderer lineRend = allLineObj.AddComponent<LineRenderer>();

        lineRend.SetVertexCount(2);

        // width.x is the width at the start of the line and width.y the width at its end.
        lineRend.SetWidth(width.x, width.y);

        var point1 = TwoPoints[0];
        var point2 = TwoPoints[1];

        lineRend.SetPosition(0, point1);
        lineRend.SetPosition(1, point2);

        return lineRend;
    }

    /// <summary>
    /// i,i+1を順に結んでいき，リストに保存する．
    /// </summary>
    public void Print(List<Vector2> my2DPoint)
    {
        Refresh();

        // n points give n-1 lines, for example 4 points give 3; with 0 or 1 points no line is made
        // and objes stays empty.
        for (int i = 0; i < my2DPoint.Count - 1; i++)
        {
            objes.Add(DrawLine(my2DPoint, i).gameObject);
        }
    }

    /// <summary>
    /// リストの中身を消去し，リストを初期化（if分岐は，消去対象がないときのnull例外防止）
    /// </summary>
    public void Refresh()
    {
        // objes is null before the first Print or Refresh call; Unity's Destroy takes effect at
        // the end of the frame, not at once.
        if (objes != null)
        {
            GameObject[] temp = objes.ToArray();

            for (int i = 0; i < temp.Length; i++)
            {
                Destroy(temp[i]);
            }
        }
        objes = new List<GameObject>();
    }
}
