/*
 * Builds KIF or CSA game records from saved games and writes one of them to a numbered file or the
 * clipboard. The parameterless exports load user slots 1 through SaveData.UserKifuMax, join their
 * texts with ';' and take piece slotNum - 1. The list overloads join the non-null list entries and
 * take piece 0. Each public export sets exportType before any text is built, and that value picks
 * which GetSengoName overload names the players. After a file write, or after a non-empty
 * clipboard copy, Finish shows the success dialog and closes the export dialog.
 */
using System.Collections.Generic;
using DateTimeExtensions;
using static GameProgram;
using UnityEngine;
using UnityEngine.UI;

public class KifuExport : MonoBehaviour
{
    /// <summary>
    /// Line ending used by both formats; some lines write \r\n literally to the same effect.
    /// </summary>
    private const string newLine = "\r\n";

    [Header("----- Debug -----")]

    [SerializeField]
    private InputField inputSlot;

    [SerializeField]
    private GameObject exportSuccessDialog;
    [SerializeField]
    private GameObject exportDialog;

    /// <summary>
    /// Set by each public export before text is built, and read by both per-record builders to pick
    /// the naming overload.
    /// </summary>
    private int exportType;  //0→記録書き出し 1→リスト内棋譜書き出し

    /// <summary>
    /// One-based slot number set from outside. The slot exports read piece slotNum - 1, so it must
    /// be at least 1 and no larger than UserKifuMax.
    /// </summary>
    public static int slotNum = 0;


    /// <summary>
    /// Builds the CSA text of every user slot into one ';'-separated string.
    /// </summary>
    private string GetCsaText()
    {
        string csaText = string.Empty;

        for (int i = 0, length = SaveData.UserKifuMax;i < length; i++)
        {
            // KifuLoad takes one-based slot numbers, hence i + 1.
            var kifuData = KifuLocalUserDataManager.KifuLoad(i + 1);

            // The separator is added before every slot after the first, even an empty one, so
            // piece k of the split stays slot k+1. With slots 1 and 3 filled and 2 empty, the text
            // is A;\r\n;\r\nC and piece 2 is \r\nC.
            if (i != 0)
            {
                csaText += ";\r\n";
            }

            if (kifuData == null)
            {
                continue;
            }

            csaText += GetCsaTextToKifuData(kifuData);            
        }

        return csaText;
    }


    /// <summary>
    /// Joins the CSA text of the list's records in list order.
    /// </summary>
    private string GetCsaText(List<KifuData> kifuList)
    {
        string csaText = string.Empty;

        for (int i = 0, length = kifuList.Count; i < length; i++)
        { 
            var kifuData = kifuList[i];

            if (kifuData == null)
            {
                continue;
            }

            // Here null entries are skipped and the separator goes only between records, so piece 0
            // is the first record of the list.
            if (csaText != string.Empty)
            {
                csaText += ";\r\n";
            }

            csaText += GetCsaTextToKifuData(kifuData);
        }

        return csaText;
    }


    /// <summary>
    /// Builds the KIF text of every user slot into one string, with the same slot alignment as the
    /// parameterless GetCsaText.
    /// </summary>
    private string GetKifText()
    {
        string kifText = string.Empty;

        for (int i = 0, length = SaveData.UserKifuMax;i < length; i++)
        {
            var kifuData = KifuLocalUserDataManager.KifuLoad(i + 1);

            // A bare ';' is used here, so with slots 1 and 3 filled the text is A;;C, piece 1 is
            // empty and piece 2 is C with no leading line break.
            if(i != 0)
            {
                kifText += ";";
            }

            if(kifuData == null)
            {
                continue;
            }

            kifText += GetKifTextToKifuData(kifuData);
        }

        return kifText;
    }


    /// <summary>
    /// Joins the KIF text of the non-null list records.
    /// </summary>
    private string GetKifText(List<KifuData> kifuList)
    {
        string kifText = string.Empty;

        for (int i = 0, length = kifuList.Count; i < length; i++)
        {
            var kifuData = kifuList[i];

            if (kifuData == null)
            {
                continue;
            }

            // The ';\r\n' separator goes only between records, so every piece after the first
            // starts with a line break; the list exports read only piece 0.
            if (kifText != string.Empty)
            {
                kifText += ";\r\n";
            }

            kifText += GetKifTextToKifuData(kifuData);
        }

        return kifText;
    }


    /// <summary>
    /// Builds one KIF record: header lines with start and end times, handicap and player names,
    /// then one numbered line per stored move and a final resignation line.
    /// </summary>
    private string GetKifTextToKifuData(KifuData kifuData)
    {
        string kifText = string.Empty;

        // The saved timestamp is taken as the end time, and kifuData.time seconds before it as the
        // start, so an end of 10:05:00 with time 300 gives a start of 10:00:00.
        var endTime = StringToDateTime(kifuData.insertDataTtime);
        var totalTimeSpan = new System.TimeSpan(0, 0, kifuData.time);
        var startTime = endTime - totalTimeSpan;

        kifText += "開始日時：" + startTime.ToPattern() + newLine;
        kifText += "終了日時：" + endTime.ToPattern() + newLine;

        // Teai values below 10 index Kyokumen.TeaiString; larger values get the fixed label for
        // other handicaps.
        if (kifuData.teai < 10) kifText += "手合割：" + Kyokumen.TeaiString[kifuData.teai] + newLine;
        else kifText += "手合割：その他\r\n";

        string[] sengoName = new string[2];

        // List exports name players from the record's own order and title; slot exports use the
        // CPU level, the order and the current game settings.
        if (exportType == 1)
        {
            sengoName = GetSengoName(kifuData);
        }
        else
        {
            sengoName = GetSengoName(kifuData.level, kifuData.order);
        }

        // Name index 1 goes on the first header line and index 0 on the second, the reverse of the
        // CSA N+ and N- order.
        kifText += "下手：" + sengoName[1] + newLine;
        kifText += "上手：" + sengoName[0] + newLine;

        kifText += "手数----指手---------消費時間--\r\n";

        List<Te> te = kifuData.kifu;
        int nowCount = te.Count;
        Pos newKifuTo = new Pos();
        // Tracks which squares hold a piece already promoted, indexed [dan][suji] in stored
        // coordinates. Drops, whose origin is (0,0), use row and column 0.
        bool[][] promoteFromAndTo = new bool[11][];
        for (int i = 0; i < 11; i++) promoteFromAndTo[i] = new bool[11];
        for (int i = 0; i < 11; i++)
        {
            for (int j = 0; j < 11; j++)
            {
                promoteFromAndTo[i][j] = false;
            }
        }

        for (int n = 0; n < nowCount; n++)
        {
            // Even move indexes belong to the first player and odd ones to the second.
            int sengo = n % 2;
            bool newPromotion = te[n].promote;
            // The promoted flag travels with the piece: it is copied from the origin to the
            // destination, then the origin is cleared. A capture therefore overwrites the captured
            // piece's flag.
            promoteFromAndTo[te[n]._to.dan][te[n]._to.suji] = promoteFromAndTo[te[n]._from.dan][te[n]._from.suji];
            promoteFromAndTo[te[n]._from.dan][te[n]._from.suji] = false;
            // An unflagged piece becomes flagged when this move promotes. A piece already flagged
            // keeps its flag and has newPromotion cleared, so a move stored with promote on an
            // already promoted piece is not printed as a promotion.
            if (!promoteFromAndTo[te[n]._to.dan][te[n]._to.suji])
            {
                if (te[n].promote)
                {
                    promoteFromAndTo[te[n]._to.dan][te[n]._to.suji] = true;
                }
            }
            else
            {
                newPromotion = false;
            }

            //表示は新たな棋譜データを用いる
            Pos newKifuFrom = new Pos();
            Pos newKifuToLocal = new Pos();
            // Board squares are mirrored with 10 - n on both axes, so stored dan 2, suji 8 becomes
            // dan 8, suji 2 and prints as (28). Drops keep the default origin.
            if (te[n]._from != new Pos(0, 0))
            {
                newKifuFrom.dan = 10 - te[n]._from.dan;
                newKifuFrom.suji = 10 - te[n]._from.suji;
            }
            newKifuToLocal.dan = 10 - te[n]._to.dan;
            newKifuToLocal.suji = 10 - te[n]._to.suji;
            //新しい棋譜で使用する移動元
            string str = "(" + newKifuFrom.suji + newKifuFrom.dan + ")";
            // A stored suji of 0 marks a drop, which prints no origin in parentheses.
            if (te[n]._from.suji == 0) str = string.Empty;
            // A stored promoting move holds the promoted piece; the KIF text names the piece moved.
            Te newTe = new Te(newKifuFrom, newKifuToLocal, newPromotion && KyokumenUtil.IsPromoted(te[n].koma) ? te[n].koma - 8 : te[n].koma, newPromotion);//新しい棋譜に変換したteData

            // PrintOnly gets the whole stored move list and the previous move's mirrored
            // destination, which is the default Pos on the first move. newKifuTo is updated only
            // after printing, so each call sees the prior move's square.
            string strMove = newTe.PrintOnly(sengo, te.ToArray(), te.Count, newKifuTo, newPromotion);
            newKifuTo = newKifuToLocal;

            // Move numbers are right-aligned to width 4, so move 7 starts with three spaces.
            kifText += string.Empty + string.Format("{0, 4}", n + 1) + " ";
            kifText += strMove + str;
        
            //個人トレーニング以外の棋譜は時間を保持してないので
            kifText += " (00:00/00:00:00)";
            
            kifText += newLine;
        }

        // Every record ends with a resignation line numbered one past the last move, whatever
        // kifuData.result holds.
        kifText += string.Empty + string.Format("{0, 4}", nowCount + 1) + " ";
        kifText += "投了 (00:00/00:00:00)";

        

        return kifText;
    }

    /// <summary>
    /// Builds one CSA record: version line, player names, $-prefixed header fields, a fixed
    /// starting board for the handicap, a first-mover line, one line per move and a closing %TORYO.
    /// </summary>
    private string GetCsaTextToKifuData(KifuData kifuData)
    {
        string csaText = string.Empty;
        csaText += "V2.2" + "\r\n";

        string[] sengoName = new string[2];

        if(exportType == 1)
        {
            sengoName = GetSengoName(kifuData);
        }
        else
        {
            sengoName = GetSengoName(kifuData.level, kifuData.order);
        }
     
        // Name index 0 goes to the + side and index 1 to the - side.
        csaText += "N+" + sengoName[0] + newLine;
        csaText += "N-" + sengoName[1] + newLine;


        // Start and end times are derived the same way as in the KIF builder.
        var endTime = StringToDateTime(kifuData.insertDataTtime);
        var totalTimeSpan = new System.TimeSpan(0, 0, kifuData.time);
        var startTime = endTime - totalTimeSpan;
        
        csaText += "$EVENT:" + "\r\n";
        csaText += "$SITE:" + "\r\n";
        csaText += "$START_TIME:" + startTime.ToPattern() + newLine;
        csaText += "$END_TIME:" + endTime.ToPattern() + newLine;
        // Time limit, event, site and opening are written as fixed values regardless of the
        // record.
        csaText += "$TIME_LIMIT:99:00+00" + "\r\n";
     
        csaText += "$OPENING:" + "\r\n";
        // $TITLE through $INSERTDATATIME copy the record fields as stored, including the raw
        // timestamp string.
        csaText +=  "$TITLE:" + kifuData.title + newLine;
        csaText += "$LEVEL:" + kifuData.level + newLine;
        csaText += "$ORDER:" + kifuData.order + newLine;
        csaText +=  "$TESUU:" + kifuData.count + newLine;
        csaText +=  "$RESULT:" + kifuData.result + newLine;
        csaText +=  "$INSERTDATATIME:" + kifuData.insertDataTtime + newLine;

        //局面情報
        switch ((Kyokumen.TeaiName)kifuData.teai)
        {
            // Each handicap writes the full nine-row board. Rows P1 to P6 are the same in every
            // case, and only P7 to P9 on the + side change.
            case Kyokumen.TeaiName.TEAI_0_HIRATE:
                    csaText +=
    @"P1-KY-KE-GI-KI-OU-KI-GI-KE-KY
P2 * -HI *  *  *  *  * -KA *
P3-FU-FU-FU-FU-FU-FU-FU-FU-FU
P4 *  *  *  *  *  *  *  *  *
P5 *  *  *  *  *  *  *  *  *
P6 *  *  *  *  *  *  *  *  *
P7+FU+FU+FU+FU+FU+FU+FU+FU+FU
P8 * +KA *  *  *  *  * +HI *
P9+KY+KE+GI+KI+OU+KI+GI+KE+KY
";
                break;

            //香落ち
            case Kyokumen.TeaiName.TEAI_1_KYOU:
                    csaText +=
    @"P1-KY-KE-GI-KI-OU-KI-GI-KE-KY
P2 * -HI *  *  *  *  * -KA *
P3-FU-FU-FU-FU-FU-FU-FU-FU-FU
P4 *  *  *  *  *  *  *  *  *
P5 *  *  *  *  *  *  *  *  *
P6 *  *  *  *  *  *  *  *  *
P7+FU+FU+FU+FU+FU+FU+FU+FU+FU
P8 * +KA *  *  *  *  * +HI *
P9 * +KE+GI+KI+OU+KI+GI+KE+KY
";
                break;

            //角落ち
            case Kyokumen.TeaiName.TEAI_2_KAKU:
                    csaText +=
    @"P1-KY-KE-GI-KI-OU-KI-GI-KE-KY
P2 * -HI *  *  *  *  * -KA *
P3-FU-FU-FU-FU-FU-FU-FU-FU-FU
P4 *  *  *  *  *  *  *  *  *
P5 *  *  *  *  *  *  *  *  *
P6 *  *  *  *  *  *  *  *  *
P7+FU+FU+FU+FU+FU+FU+FU+FU+FU
P8 *  *  *  *  *  *  * +HI *
P9+KY+KE+GI+KI+OU+KI+GI+KE+KY
";
                break;

            //飛車落ち
            case Kyokumen.TeaiName.TEAI_3_HISYA:
                    csaText +=
    @"P1-KY-KE-GI-KI-OU-KI-GI-KE-KY
P2 * -HI *  *  *  *  * -KA *
P3-FU-FU-FU-FU-FU-FU-FU-FU-FU
P4 *  *  *  *  *  *  *  *  *
P5 *  *  *  *  *  *  *  *  *
P6 *  *  *  *  *  *  *  *  *
P7+FU+FU+FU+FU+FU+FU+FU+FU+FU
P8 * +KA *  *  *  *  *  *  *
P9+KY+KE+GI+KI+OU+KI+GI+KE+KY
";
                break;

            //飛香落ち
            case Kyokumen.TeaiName.TEAI_4_HISYAKYOU:
                    csaText +=
    @"P1-KY-KE-GI-KI-OU-KI-GI-KE-KY
P2 * -HI *  *  *  *  * -KA *
P3-FU-FU-FU-FU-FU-FU-FU-FU-FU
P4 *  *  *  *  *  *  *  *  *
P5 *  *  *  *  *  *  *  *  *
P6 *  *  *  *  *  *  *  *  *
P7+FU+FU+FU+FU+FU+FU+FU+FU+FU
P8 * +KA *  *  *  *  *  *  *
P9 * +KE+GI+KI+OU+KI+GI+KE+KY
";
                break;

            //飛角落ち
            case Kyokumen.TeaiName.TEAI_5_KAKUHISYA:
                    csaText +=
    @"P1-KY-KE-GI-KI-OU-KI-GI-KE-KY
P2 * -HI *  *  *  *  * -KA *
P3-FU-FU-FU-FU-FU-FU-FU-FU-FU
P4 *  *  *  *  *  *  *  *  *
P5 *  *  *  *  *  *  *  *  *
P6 *  *  *  *  *  *  *  *  *
P7+FU+FU+FU+FU+FU+FU+FU+FU+FU
P8 *  *  *  *  *  *  *  *  *
P9+KY+KE+GI+KI+OU+KI+GI+KE+KY
";
                break;

            //4枚落ち
            case Kyokumen.TeaiName.TEAI_6_DROP4:
                    csaText +=
    @"P1-KY-KE-GI-KI-OU-KI-GI-KE-KY
P2 * -HI *  *  *  *  * -KA *
P3-FU-FU-FU-FU-FU-FU-FU-FU-FU
P4 *  *  *  *  *  *  *  *  *
P5 *  *  *  *  *  *  *  *  *
P6 *  *  *  *  *  *  *  *  *
P7+FU+FU+FU+FU+FU+FU+FU+FU+FU
P8 *  *  *  *  *  *  *  *  *
P9 * +KE+GI+KI+OU+KI+GI+KE * 
";
                break;

            //6枚落ち
            case Kyokumen.TeaiName.TEAI_7_DROP6:
                    csaText +=
    @"P1-KY-KE-GI-KI-OU-KI-GI-KE-KY
P2 * -HI *  *  *  *  * -KA *
P3-FU-FU-FU-FU-FU-FU-FU-FU-FU
P4 *  *  *  *  *  *  *  *  *
P5 *  *  *  *  *  *  *  *  *
P6 *  *  *  *  *  *  *  *  *
P7+FU+FU+FU+FU+FU+FU+FU+FU+FU
P8 *  *  *  *  *  *  *  *  *
P9 *  * +GI+KI+OU+KI+GI *  * 
";
                break;

            //8枚落ち
            case Kyokumen.TeaiName.TEAI_8_DROP8:
                    csaText +=
    @"P1-KY-KE-GI-KI-OU-KI-GI-KE-KY
P2 * -HI *  *  *  *  * -KA *
P3-FU-FU-FU-FU-FU-FU-FU-FU-FU
P4 *  *  *  *  *  *  *  *  *
P5 *  *  *  *  *  *  *  *  *
P6 *  *  *  *  *  *  *  *  *
P7+FU+FU+FU+FU+FU+FU+FU+FU+FU
P8 *  *  *  *  *  *  *  *  *
P9 *  *  * +KI+OU+KI *  *  * 
";
                break;

            //10枚落ち
            case Kyokumen.TeaiName.TEAI_9_DROP10:
                csaText +=
    @"P1-KY-KE-GI-KI-OU-KI-GI-KE-KY
P2 * -HI *  *  *  *  * -KA *
P3-FU-FU-FU-FU-FU-FU-FU-FU-FU
P4 *  *  *  *  *  *  *  *  *
P5 *  *  *  *  *  *  *  *  *
P6 *  *  *  *  *  *  *  *  *
P7+FU+FU+FU+FU+FU+FU+FU+FU+FU
P8 *  *  *  *  *  *  *  *  *
P9 *  *  *  * +OU *  *  *  * 
";
                break;

            //19枚落ち
            case Kyokumen.TeaiName.TEAI_10_DROP19:
                csaText +=
    @"P1-KY-KE-GI-KI-OU-KI-GI-KE-KY
P2 * -HI *  *  *  *  * -KA *
P3-FU-FU-FU-FU-FU-FU-FU-FU-FU
P4 *  *  *  *  *  *  *  *  *
P5 *  *  *  *  *  *  *  *  *
P6 *  *  *  *  *  *  *  *  *
P7 *  *  *  *  *  *  *  *  *
P8 *  *  *  *  *  *  *  *  *
P9 *  *  *  * +OU *  *  *  * 
";
                break;

            //歩三兵
            case Kyokumen.TeaiName.TEAI_11_FUSANBYOU:
                csaText +=
    @"P1-KY-KE-GI-KI-OU-KI-GI-KE-KY
P2 * -HI *  *  *  *  * -KA *
P3-FU-FU-FU-FU-FU-FU-FU-FU-FU
P4 *  *  *  *  *  *  *  *  *
P5 *  *  *  *  *  *  *  *  *
P6 *  *  *  *  *  *  *  *  *
P7 *  *  *  *  *  *  *  *  *
P8 *  *  *  *  *  *  *  *  *
P9 *  *  *  * +OU *  *  *  * 
";
                break;

            // A teai value with no named case falls back to the even-game layout.
            default:
                csaText += 
@"P1-KY-KE-GI-KI-OU-KI-GI-KE-KY
P2 * -HI *  *  *  *  * -KA *
P3-FU-FU-FU-FU-FU-FU-FU-FU-FU
P4 *  *  *  *  *  *  *  *  *
P5 *  *  *  *  *  *  *  *  *
P6 *  *  *  *  *  *  *  *  *
P7+FU+FU+FU+FU+FU+FU+FU+FU+FU
P8 * +KA *  *  *  *  * +HI *
P9+KY+KE+GI+KI+OU+KI+GI+KE+KY
";
                break;
        }

        // The lone + line has the + side move first, matching the + given to even move indexes
        // below.
        csaText += "+" + "\r\n";

        List<Te> te = kifuData.kifu;
        int nowCount = te.Count;
        for (int n = 0; n < nowCount; n++)
        {
            // Squares are mirrored with 10 - n and written suji then dan, so stored suji 8, dan 2
            // becomes 28.
            string from = string.Empty;
            from += 10 - te[n]._from.suji;
            from += 10 - te[n]._from.dan;

            // Drops, stored with suji 0, write their stored origin digits unmirrored, for example
            // 00 for (0,0).
            if (te[n]._from.suji == 0)
            {
                from = string.Empty;
                from += te[n]._from.suji;
                from += te[n]._from.dan;
            }

            string to = string.Empty;
            to += 10 - te[n]._to.suji;
            to += 10 - te[n]._to.dan;

            string komaInfo;
            // The piece is written by its enum name. A value above 16 is first reduced by 16 and
            // named as a KOMAINF, so 17 is written as the name of KOMAINF 1.
            komaInfo = te[n].koma.ToString();

            if((int)te[n].koma > 16)
            {
                komaInfo = ((KOMAINF)((int)te[n].koma - 16)).ToString();
            }
            

            // Even move indexes get +, odd ones get -.
            csaText += (n % 2 == 0) ? "+" :  "-";
            csaText += from;
            csaText += to;
            csaText += komaInfo;
            csaText += newLine;
        }

        // Every CSA record ends with %TORYO, whatever result is stored.
        csaText += "%TORYO" + "\r\n";

        return csaText;
    }

    /// <summary>
    /// Parses the two timestamp shapes a record can hold. Text containing 'T' is read as
    /// year-month-day, then T, then hour:minute:second. Any other text is read as month/day/year, a
    /// space, then hour:minute:second.
    /// </summary>
    private System.DateTime StringToDateTime(string insertDataTime)
    {
        //サーバーからの返答で無い場合
        if (0 <= insertDataTime.IndexOf("T"))
        {
            //日時
            string[] splitDateT = insertDataTime.Split('T');
            string[] date = splitDateT[0].Split('-');
            string year = date[0];
            string month = date[1];
            string dayT = date[2];


            //時刻
            string[] splitTimeT = splitDateT[1].Split(':');
            string hourT = splitTimeT[0];
            string minuteT = splitTimeT[1];
            string secondT = splitTimeT[2];

            // Every part goes through int.Parse, so a field that is not a plain integer, such as
            // seconds with a fraction, throws FormatException.
            var newDateTime = new System.DateTime(int.Parse(year), int.Parse(month), int.Parse(dayT),
                                               int.Parse(hourT), int.Parse(minuteT), int.Parse(secondT));
            return newDateTime;
        }

        //スペースで分割(日時，時刻)
        string[] spliteDay = insertDataTime.Split(' ');

        //スラッシュで分割(日)
        string[] splitDate = spliteDay[0].Split('/');

        //コロンで分割(時刻)
        string[] splitTime = spliteDay[1].Split(':');

        //日時
        string Year = splitDate[2];
        // In the slash form the year is the third field and the month the first.
        string mount = splitDate[0];
        string day = splitDate[1];

        //時刻
        string hour = splitTime[0];
        string minute = splitTime[1];
        string second = splitTime[2];

        var dateTime = new System.DateTime(int.Parse(Year), int.Parse(mount), int.Parse(day),
                                            int.Parse(hour), int.Parse(minute), int.Parse(second));
        return dateTime;
    }

    /// <summary>
    /// Returns the first player's name at index 0 and the second player's at index 1. With sengo 0
    /// the user moves first against CPU Level plus the level number, so level 3 gives CPU Level3 in
    /// slot 1. An empty user name becomes Player1. When both game-setting players are
    /// PlayerType.Player, the CPU name becomes Guest and the stored user name is used, even when
    /// empty.
    /// </summary>
    private string[] GetSengoName(int cpuLevel, int sengo)
    {
        string[] sengoName = new string[2];

        //先後の情報あり
        string firstPlayerStr = sengo == 0 ? SaveData.UserName : "CPU Level" + cpuLevel;
        string laterPlayerStr = sengo == 0 ? "CPU Level" + cpuLevel : SaveData.UserName;

        //プレイヤーが存在しない場合（デフォルトプレイヤー）
        if (SaveData.UserName == string.Empty)
        {
            firstPlayerStr = sengo == 0 ? "Player1" : "CPU Level" + cpuLevel;
            laterPlayerStr = sengo == 0 ? "CPU Level" + cpuLevel : "Player1";
        }

        //先後にプレイヤーが設定されてる場合
        if (ShogiSingleton.instance.gameSetting.firstPlayer == ShogiSingleton.instance.gameSetting.laterPlayer
            && ShogiSingleton.instance.gameSetting.firstPlayer == PlayerType.Player)
        {
            firstPlayerStr = sengo == 0 ? SaveData.UserName : "Guest";
            laterPlayerStr = sengo == 0 ? "Guest" : SaveData.UserName;
        }

        sengoName[0] = firstPlayerStr;
        sengoName[1] = laterPlayerStr;


        return sengoName;
    }

    /// <summary>
    /// Uses the record title as the opponent's name, with sides taken from kifuData.order. With an
    /// empty user name, sides come from TaikyokuSetUpManager.senteType instead and the user shows
    /// as Player1.
    /// </summary>
    private string[] GetSengoName(KifuData kifuData)
    {
        string[] sengoName = new string[2];

        string firstPlayerStr = kifuData.order == 0 ? SaveData.UserName : kifuData.title;
        string laterPlayerStr = kifuData.order == 0 ? kifuData.title : SaveData.UserName;

        if (SaveData.UserName == string.Empty)
        {
            firstPlayerStr = TaikyokuSetUpManager.senteType == 0 ? "Player1" : kifuData.title;
            laterPlayerStr = TaikyokuSetUpManager.senteType == 0 ? kifuData.title : "Player1";
        }

        sengoName[0] = firstPlayerStr;
        sengoName[1] = laterPlayerStr;

        return sengoName;
    }

    /// <summary>
    /// Either dialog may be unassigned; Unity's bool conversion skips missing or destroyed objects.
    /// </summary>
    private void Finish()
    {
        if (exportSuccessDialog)
        {
            exportSuccessDialog.SetActive(true);
        }

        if (exportDialog)
        {
            exportDialog.SetActive(false);
        }
    }


    /// <summary>
    /// Writes slot slotNum's KIF text to the next free Kifu&lt;n&gt;.kif under /KIF in the
    /// persistent data path. An empty slot still produces a file.
    /// </summary>
    public void ExportKif()
    {
        exportType = 0;
        string kifText = GetKifText();
        string[] splitKifText = kifText.Split(';');
        string[] outputString = new string[1];
        outputString[0] = splitKifText[slotNum - 1];
        KifuCSAConverter.WriteGroup("/KIF", "Kifu", outputString, ".kif");
        Finish();
    }


    /// <summary>
    /// Exports only the first non-null record of the list. If there is none, piece 0 is empty and a
    /// file holding one empty line is still written.
    /// </summary>
    public void ExportKif(List<KifuData> kifuList)
    {
        exportType = 1;
        string kifText = GetKifText(kifuList);
        string[] splitKifText = kifText.Split(';');
        string[] outputString = new string[1];
        outputString[0] = splitKifText[0];
        KifuCSAConverter.WriteGroup("/KIF", "Kifu", outputString, ".kif");
        Finish();
    }


    /// <summary>
    /// Works like the slot KIF export but with CSA text, into /CSA with .csa. Pieces after the
    /// first keep the leading line break left by the ';\r\n' separator.
    /// </summary>
    public void ExportCsa()
    {
        exportType = 0;
        string csaText = GetCsaText();
        string[] splitCsaText = csaText.Split(';');
        string[] outputString = new string[1];
        outputString[0] = splitCsaText[slotNum - 1];
        KifuCSAConverter.WriteGroup("/CSA", "Kifu", outputString, ".csa");
        Finish();
    }


    /// <summary>
    /// Writes the first non-null list record as CSA into /CSA.
    /// </summary>
    public void ExportCsa(List<KifuData> kifuList)
    {
        exportType = 1;
        string csaText = GetCsaText(kifuList);
        string[] splitCsaText = csaText.Split(';');
        string[] outputString = new string[1];
        outputString[0] = splitCsaText[0];
        KifuCSAConverter.WriteGroup("/CSA", "Kifu", outputString, ".csa");
        Finish();
    }

    /// <summary>
    /// Copies slot slotNum's KIF text through UniClipboard. An empty piece copies nothing and
    /// leaves the dialogs as they are, whereas the file exports always call Finish.
    /// </summary>
    public void ClipBoardKifExport()
    {
        exportType = 0;
        string kifText = GetKifText();

        string[] splitKifText = kifText.Split(';');

        string concatKifText = string.Empty;

        concatKifText = splitKifText[slotNum - 1];

        if(!string.IsNullOrEmpty(concatKifText))
        {
            UniClipboard.SetText(concatKifText);
            Finish();
        }
    }

    /// <summary>
    /// Copies the first non-null list record's KIF text, and does nothing when the list has none.
    /// </summary>
    public void ClipBoardKifExport(List<KifuData> kifuList)
    {
        exportType = 1;
        string kifText = GetKifText(kifuList);

        string[] splitKifText = kifText.Split(';');

        string concatKifText = string.Empty;

        concatKifText = splitKifText[0];

        if (!string.IsNullOrEmpty(concatKifText))
        {
            UniClipboard.SetText(concatKifText);
            Finish();
        }
    }


    /// <summary>
    /// Copies slot slotNum's CSA text. For slots after the first, the copied text includes the
    /// leading \r\n from the separator.
    /// </summary>
    public void ClipBoardCsaExport()
    {
        exportType = 0;
        string csaText = GetCsaText();

        string[] splitCsaText = csaText.Split(';');

        string concatCsaText = string.Empty;

        concatCsaText = splitCsaText[slotNum - 1];

        if (!string.IsNullOrEmpty(concatCsaText))
        {
            UniClipboard.SetText(concatCsaText);
            Finish();
        }
    }

    /// <summary>
    /// Copies the first non-null list record's CSA text, which has no leading separator.
    /// </summary>
    public void ClipBoardCsaExport(List<KifuData> kifuList)
    {
        exportType = 1;
        string csaText = GetCsaText(kifuList);

        string[] splitCsaText = csaText.Split(';');

        string concatCsaText = string.Empty;

        concatCsaText = splitCsaText[0];

        if (!string.IsNullOrEmpty(concatCsaText))
        {
            UniClipboard.SetText(concatCsaText);
            Finish();
        }
    }
}
