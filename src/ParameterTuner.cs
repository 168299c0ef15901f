/*
 * Tunes the learner's KP and KKP evaluation tables from sampled positions. Each StartTuning call
 * rebuilds the initial layout and zeroes both gradient tables. It then runs dfs, which walks a
 * random path of positions drawn from the NeighborHolder. At each position, it compares the first
 * stored move against every other legal move after following the learner's best line. The
 * gradients are then applied with weight decay. UpdateDiffTable and dfs share the board k and the
 * gradient tables, so dfs must undo every move before it returns.
 */
using System.Collections;
using UnityEngine;

public class ParameterTuner : SingletonMonoBehaviour<ParameterTuner>
{
    private AIforLearning ai;
    private NeighborHolder neighborHolder;
    private Kyokumen k;
    /// <summary>
    /// These sizes must match the learner's KP and KKP arrays, since the update loops index both
    /// with the same bounds.
    /// </summary>
    private const int komaNumKP = 21;
    private const int komaNumKKP = 11;
    private const int masuNum = 81;
    //KP勾配テーブル
    private float[,,] KPdv;
    //KKP勾配テーブル
    private float[,,,] KKPdv;
    /// <summary>
    /// Sets how steep T is: a score gap of about 36 moves T from 0.5 to roughly 0.73.
    /// </summary>
    private float sigCoef = 0.0274f;
    
    public void Init(AIforLearning ai){
        this.ai = ai;
        this.ai.Init(0, 0);
    }

    //1回の学習処理　αは学習率, λは正則化パラメータ
    public IEnumerator StartTuning(float alpha, float lambda){
        k = new Kyokumen();
        k.InitLayout();
        //勾配テーブルの初期化
        KPdv = new float[komaNumKP, masuNum, masuNum];
        for (int i = 0; i < komaNumKP; ++i)
            for (int j = 0; j < masuNum; ++j)
                for (int l = 0; l < masuNum; ++l)
                    KPdv[i, j, l] = 0;

        // 11 × 81³ is about 5.8 million floats, allocated afresh on every call.
        KKPdv = new float[komaNumKKP, masuNum, masuNum, masuNum];
        for (int i = 0; i < komaNumKKP; ++i)
            for (int j = 0; j < masuNum; ++j)
                for (int l = 0; l < masuNum; ++l)
                    for (int m = 0; m < masuNum; ++m)
                        KKPdv[i, j, l, m] = 0;

        dfs(0);

        //パラメータの更新
        for (int i = 0; i < komaNumKP; ++i)
            for (int j = 0; j < masuNum; ++j)
                for (int l = 0; l < masuNum; ++l)
                    ai.KP[i, j, l] += alpha * (KPdv[i, j, l] - lambda * ai.KP[i, j, l]);

        for (int i = 0; i < komaNumKKP; ++i)
            for (int j = 0; j < masuNum; ++j)
                for (int l = 0; l < masuNum; ++l)
                    for (int m = 0; m < masuNum; ++m)
                        ai.KKP[i, j, l, m] += alpha * (KKPdv[i, j, l, m] - lambda * ai.KKP[i, j, l, m]);
        yield break;
    }

    private void Start(){
        neighborHolder = SingletonMonoBehaviour<NeighborHolder>.Instance;
        neighborHolder.SetReferredHeight(9);
		neighborHolder.GenerateHashMap();
    }

    //感度関数 1/(1+exp(-sigCoef * x))
    float T(float x)
    {
        float eps = 0;
        return 1 / (1 + Mathf.Exp(-sigCoef * (x + eps)));
    }

    //評価傾度
    float Sigmoid(float x)
    {
        // (1 − T)·T is the slope of T divided by sigCoef. It peaks at 0.25 when x is 0 and falls
        // toward 0 for large gaps.
        return (1 - T(x)) * T(x);
    }

    //差分量を更新
    void UpdateDiffTable(float sigmoidValue, int sign)
    {
        //先手玉座標
        GameProgram.Pos sPos = KyokumenUtil.FindKoma(KOMAINF.OU, k);
        //後手玉座標
        GameProgram.Pos rPos = KyokumenUtil.FindKoma(KOMAINF.EOU, k);

        // Without both kings there is no king square to index by, so the position adds nothing.
        if (sPos == default(GameProgram.Pos) || rPos == default(GameProgram.Pos))
            return;

        for (int sx = 1; sx <= 9; ++sx)
        {
            for (int sy = 1; sy <= 9; ++sy)
            {
                KOMAINF koma = k.Board[sx][sy];

                if (koma == KOMAINF.NONE)
                    continue;
                

                //KP専用
                //先手KP
                KPdv[ai.komaDictionary[(int)koma], KyokumenUtil.Pos2Idx(sPos), KyokumenUtil.Pos2Idx(sx, sy)] -= sign * sigmoidValue;

                //後手KP
                KPdv[ai.komaDictionary[(int)KyokumenUtil.SwitchOwner(koma)], KyokumenUtil.Pos2Idx(KyokumenUtil.ReversePos(rPos)), KyokumenUtil.Pos2Idx(KyokumenUtil.ReversePos(new GameProgram.Pos(sx, sy)))] += sign * sigmoidValue;

                //KKP専用
                //敵コマが先に来る場合，盤面を反転
                if (GameProgram.IsSelf(koma))
                {
                    //先手KKP 味方 味方 敵
                    KKPdv[ai.komaDictionary[(int)koma], KyokumenUtil.Pos2Idx(sPos), KyokumenUtil.Pos2Idx(rPos), KyokumenUtil.Pos2Idx(sx, sy)] -= sign * sigmoidValue;
                }
                else
                {
                    // The enemy piece is mapped through defaultType before the dictionary lookup,
                    // because its features are stored as if seen from its own side.
                    koma = GameProgram.defaultType[(int)koma];

                    //後手KKP 敵 敵 味方
                    KKPdv[ai.komaDictionary[(int)koma], KyokumenUtil.Pos2Idx(KyokumenUtil.ReversePos(rPos)), KyokumenUtil.Pos2Idx(KyokumenUtil.ReversePos(sPos)), KyokumenUtil.Pos2Idx(KyokumenUtil.ReversePos(new GameProgram.Pos(sx, sy)))] += sign * sigmoidValue;
                }
            }
        }
    }

    //教師データの探索
    void dfs(int depth)
    {
        int depthMax = ai.GetDepthMax();

        //現局面から生成可能な手の集合を取得
        var neighbors = neighborHolder.GetNeighbors(k, 0);

        if (neighbors.Count == 0)
            return;

        // The first neighbor's move is treated as the teacher move.
        GameProgram.Te searched = neighbors[0].te;

        int num = 0;
        GameProgram.Te[] moves = new GameProgram.Te[600];
        k.MakeMoves(0, ref num, ref moves);

        // With one or no legal move there is nothing to compare against.
        if(num <= 1)
            return;

        searched.capure = k.Move(0, searched);

        //教師手の評価探索
        float bestVal = -1f * ai.DetermineMove(depthMax, k, 1);
        k.Back(0, searched);

        int startID = 1;


        //勾配テーブルを更新
        float max_sum = 0;

        for (int i = 0; i < num; ++i)
        {
            GameProgram.Te te = moves[i];
            
            if(te == searched)
                continue;

            te.capure = k.Move(0, te);

            float val = -1f * ai.DetermineMove(depthMax, k, 1);
            // Example: val 120 and bestVal 100 give 20, T(20) ≈ 0.634, and Sigmoid ≈ 0.232. A
            // rival move that looks better than the teacher gets a larger gradient.
            float miniMaxVal = (float)startID * (val - bestVal);

            // The learner's best line is replayed with sides alternating, starting with side 1, so
            // the gradient is taken at the leaf. It is undone below in reverse order.
            for (int j = 0; j < depthMax; ++j)
            {
                int owner = 0;
                if (j % 2 == 0)
                    owner = 1;
                else
                    owner = 0;
                ai.bestFlow[j].capure = k.Move(owner, ai.bestFlow[j]);
            }

            float sig = Sigmoid(miniMaxVal);

            UpdateDiffTable(sig, startID);
            max_sum += sig;
            

            for (int j = depthMax - 1; j >= 0; --j)
            {
                int owner = 0;
                if (j % 2 == 0)
                    owner = 1;
                else
                    owner = 0;
                k.Back(owner, ai.bestFlow[j]);
            }

            k.Back(0, te);

        }

        searched.capure = k.Move(0, searched);

        bestVal = -1f * ai.DetermineMove(depthMax, k, 1);

        for (int j = 0; j < depthMax; ++j)
        {
            int owner = 0;
            if (j % 2 == 0)
                owner = 1;
            else
                owner = 0;

            ai.bestFlow[j].capure = k.Move(owner, ai.bestFlow[j]);
        }

        // The teacher's leaf gets the opposite sign, weighted by the sum of all the rivals'
        // sigmoids, which raises its features while the rivals' features drop.
        UpdateDiffTable(max_sum, -startID);

        for (int j = depthMax - 1; j >= 0; --j)
        {
            int owner = 0;
            if (j % 2 == 0)
                owner = 1;
            else
                owner = 0;
            k.Back(owner, ai.bestFlow[j]);
        }

        k.Back(0, searched);


        int hitNum = 0;

        foreach (var neighbor in neighbors)
        {
            hitNum += neighbor.numAppearance;
        }

        // 適当に見つかった局面に移動
        if (hitNum == 0)
            return;

        // Weighted pick by appearance count. With counts 3 and 1, id is drawn from 0 to 3: values
        // 0 to 2 pick the first neighbor and 3 picks the second.
        int id = Random.Range(0, hitNum);
        int cntNum = 0;

        foreach (var neighbor in neighbors)
        {
            cntNum += neighbor.numAppearance;

            if (cntNum <= id)
                continue;

            GameProgram.Te tmpTe = neighbor.te;
            tmpTe.capure = k.Move(0, tmpTe);
            // The board is reversed so the recursion again plays as side 0, then reversed back
            // before the move is taken back.
            k.Reverse();
            dfs(depth + 1);
            k.Reverse();
            k.Back(0, tmpTe);

            break;
        }
    }
    
}
