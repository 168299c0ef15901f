/*
 * Searches for a forced checkmate using proof-number search over a tree kept as a flat list of
 * nodes that refer to each other by index. PNS builds the root, then repeatedly descends to the
 * most proving node, expands it and recomputes proof and disproof numbers upward. This repeats
 * until the root is proven, disproven or the node limit is passed. The board passed in is moved
 * and taken back in place as the walk goes, so currentKyokumen and currentSengo match the node
 * being worked on. At the end the board is unwound to its starting position.
 */
using System.Collections.Generic;
using UnityEngine;

public class PNSSolver : CheckmateExplorer
{
    private List<Node> nodes;
    private Kyokumen currentKyokumen;
    private int currentSengo;
    /// <summary>
    /// Stands for an unreachable number. Sums are capped at it with Mathf.Min, and since each term
    /// is at most inf, a sum never exceeds twice inf, well within int.
    /// </summary>
    private const int inf = 100000000;
    private int depthMax = 5;
    /// <summary>
    /// PNS stops once the list holds more than this many nodes, returning false if the root is
    /// still unresolved.
    /// </summary>
    public int nodesMax = 1000000;

    private void PrintNodes()
    {
        for (int i = 0; i < nodes.Count; i++)
        {
            Node n = nodes[i];
            string str = i + ": " + n.te.PrintData() + ", parent: " + n.parent + ", depth: " + n.depth + ", (" + n.proof + ", " + n.disproof + ")";
            Debug.Log(str);
        }
    }

    /// <summary>
    /// Returns the number of plies in the mating line, or 0 when PNS cannot prove a mate; the first
    /// two moves go to firstTe and secondTe.
    /// </summary>
    protected override int ComputeCheckmate(int sengo, Kyokumen k, int depthMax, ref int countVal, int depth = 0, bool onRoot = true)
    {
        bool canForceCheckmate = PNS(k, sengo, depthMax);
        if (!canForceCheckmate)
        {
            return 0;
        }
        List<GameProgram.Te> results = GetCheckmateProcedure();
        if (results.Count >= 1)
        {
            firstTe = results[0];
        }
        if (results.Count >= 2)
        {
            secondTe = results[1];
        }
        return results.Count;
    }

    public List<GameProgram.Te> GetCheckmateProcedure()
    {
        List<GameProgram.Te> results = new List<GameProgram.Te>();
        int child = 0;
        // Starts at the root, index 0, and follows provenChild links until a node has none,
        // collecting each move; it reads the nodes left by the last PNS call.
        while ((child = nodes[child].provenChild) != -1)
        {
            results.Add(nodes[child].te);
        }
        return results;
    }

    public int GetNodesCount()
    {
        int count = 0;
        if (nodes != null)
        {
            count = nodes.Count;
        }
        return count;
    }

    /// <summary>
    /// ノードをクリアする。
    /// </summary>
    private void Init()
    {
        nodes = new List<Node>();
    }

    /// <summary>
    /// PNSの主処理。
    /// </summary>
    public bool PNS(Kyokumen k, int sengo, int depthMax)
    {
        Init();
        //局面を保持
        currentKyokumen = k;
        //先後を保持
        currentSengo = sengo;
        //探索の深さの限界値を保持
        this.depthMax = depthMax;
        //証明数、反証数、子ノードの初期値等を設定して、初期局面のノードを作成
        Node root = new Node(NodeType.OR, -1, new GameProgram.Te(), 0);
        nodes.Add(root);
        //探索開始局面を最初のノードとする
        int root_index = 0;
        //最初のノードを評価
        Evaluate(root_index);
        //最初のノードの証明数、反証数を設定
        SetProofAndDisproofNumbers(root_index);

        // current is the node whose position the board now shows. UpdateAncestors hands it to the
        // next descent, so a descent can start below the root.
        int current = root_index;
        //最初のノードの証明数、反証数のどちらかが0になるか
        //作成されたノードの数が指定された数を超えたら探索を終了
        while(nodes[root_index].proof != 0 && nodes[root_index].disproof != 0 && nodes.Count <= this.nodesMax)
        {
            //最も証明に近いノードを選択
            int index = SelectMostProvingNode(current);
            //選択されたノードの子を生成して評価し、証明数、反証数を設定、再計算
            ExpandNode(index);
            //最初のノードから現在のノードまで戻りながら
            //現在のノードから辿ったノードの証明数、反証数を更新
            current = UpdateAncestors(index, root_index);
        }

        //currentがoriginalになるまで巻き戻し
        while (current != root_index)
        {
            // Takes back each move from the last current node up to the root, so the Kyokumen
            // passed in ends in the position it started in.
            Back(current);
            current = nodes[current].parent;
        }

        //最初のノードを証明できたらtrueを返す
        return nodes[root_index].proof == 0;
    }

    /// <summary>
    /// ノードを評価し、ノードの状態、子ノードを設定する。
    /// </summary>
    /// <param name="v">評価するノード</param>
    private void Evaluate(int v, bool virtualExpand = true)
    {
        //ノードの値を「Unknown」で初期化
        nodes[v].value = NodeState.Unknown;
        if (nodes[v].type == NodeType.OR)
        {
            // OR nodes list the checking moves of the side to move. The HashSet drops moves it
            // treats as equal, and children are created in the set's enumeration order.
            List<GameProgram.Te> teList = currentKyokumen.MakeOute(currentSengo);
            //王手がない場合は「Disproven」を設定
            if (teList.Count == 0)
            {
                nodes[v].value = NodeState.Disproven;
            }
            HashSet<GameProgram.Te> hash = new HashSet<GameProgram.Te>(teList);
            // Children are made only when asked for and not made already; each starts as an
            // unevaluated AND node one ply deeper.
            if (virtualExpand && nodes[v].children.Count == 0)
            {
                //次に行ける局面をノードに設定
                //局面の数だけ子ノードを作成し、
                //先後やノードタイプやノード情報を設定してノードリストに追加
                foreach (var te in hash)
                {
                    nodes[v].children.Add(nodes.Count);
                    Node node = new Node(NodeType.AND, v, te, nodes[v].depth + 1);
                    nodes.Add(node);
                }
            }
            return;
        }
        else
        {
            GameProgram.Te[] o_teArray = new GameProgram.Te[600];	//	着手リスト
            int o_numberOfMoves = 0;	//	着手数
            currentKyokumen.MakeMoves(currentSengo, ref o_numberOfMoves, ref o_teArray);
            //詰していたら「Proven」を設定
            if (o_numberOfMoves == 0)
            {
                nodes[v].value = NodeState.Proven;

                // A mate records its own depth, which is the number of plies from the root.
                nodes[v].provenDepth = nodes[v].depth;
            }
            else if (nodes[v].depth == depthMax)
            {
                // A node at the depth limit that still has moves is treated as disproven: with
                // depthMax 5, a side to move at depth 5 with any move left ends the line there.
                nodes[v].value = NodeState.Disproven;
            }
            if (virtualExpand && nodes[v].children.Count == 0)
            {
                //次に行ける局面をノードに設定
                //局面の数だけ子ノードを作成し、
                //先後やノードタイプやノード情報を設定してノードリストに追加
                for (int i = 0; i < o_numberOfMoves; i++)
                {
                    nodes[v].children.Add(nodes.Count);
                    Node node = new Node(NodeType.OR, v, o_teArray[i], nodes[v].depth + 1);
                    nodes.Add(node);
                }
            }
        }
    }

    /// <summary>
    /// 証明数、反証数を設定する。
    /// </summary>
    /// <param name="v">対象のノード</param>
    private void SetProofAndDisproofNumbers(int v)
    {
        //ノードが「展開されていない」場合
        if (nodes[v].expanded == false)
        {
            switch (nodes[v].value)
            {
                //証明数を無限、反証数を0に設定
                case NodeState.Disproven:
                    nodes[v].proof = inf;
                    nodes[v].disproof = 0;
                    break;
                //証明数を0、反証数を無限に設定
                case NodeState.Proven:
                    nodes[v].proof = 0;
                    nodes[v].disproof = inf;
                    break;
                //証明数、反証数をノードの子の数に設定
                case NodeState.Unknown:
                    // An unknown leaf with no children cannot be searched further, so it
                    // counts as disproven.
                    nodes[v].proof = nodes[v].disproof = nodes[v].children.Count;
                    if (nodes[v].children.Count == 0)
                    {
                        nodes[v].proof = inf;
                    }
                    break;
            }
            return;
        }
        //ノードが「展開されている」場合

        //ノードがANDノード
        if (nodes[v].type == NodeType.AND)
        {
            // Sums the children's proof numbers, capped at inf, and takes the smallest disproof.
            // For example, children with proof 1, 2 and inf give inf, so one unprovable reply
            // makes the node unprovable.
            nodes[v].proof = 0;
            nodes[v].disproof = inf;
            foreach (int i in nodes[v].children)
            {
                //子の証明数の合計が自分の証明数
                //ゼロで勝利
                nodes[v].proof = Mathf.Min(nodes[v].proof + nodes[i].proof, inf);//ゼロで勝利

                //子の反証数の最小値が自分の反証数
                //ゼロで負け
                nodes[v].disproof = Mathf.Min(nodes[v].disproof, nodes[i].disproof);

                //詰み発見済みの最深の子ノードと自分に記録
                if (nodes[i].provenDepth > nodes[v].provenDepth)
                {
                    // With equal depths the earliest child in the list is kept, since the test is
                    // strictly greater.
                    nodes[v].provenDepth = nodes[i].provenDepth;
                    nodes[v].provenChild = i;
                }
            }
        }
        //ノードがORノード
        else
        {
            // The mirror image: the smallest child proof becomes the node's proof, and the
            // disproofs are summed and capped at inf.
            nodes[v].proof = inf;
            nodes[v].disproof = 0;
            //並び配置を変えることによって、
            //同じ手数詰み、最速詰み、どちらも見つけられるかもしれないし見つけられないかもしれない
            foreach (int i in nodes[v].children)
            {
                //子の反証数の合計が自分の反証数
                nodes[v].disproof = Mathf.Min(nodes[v].disproof + nodes[i].disproof, inf);

                //子の証明数の最小値が自分の証明数
                nodes[v].proof = Mathf.Min(nodes[v].proof, nodes[i].proof);

                //証明が完了している場合最速詰みを更新
                if (nodes[i].proof == 0)
                {
                    // provenChild ends as the last child in list order whose proof is 0, and that
                    // child's provenDepth is taken as is.
                    nodes[v].provenDepth = nodes[i].provenDepth;
                    nodes[v].provenChild = i;
                }
            }
        }
    }

    /// <summary>
    /// もっとも証明につながるノードまで探索していく
    /// </summary>
    /// <param name="v">開始ノード</param>
    int SelectMostProvingNode(int v)
    {
        //ノードが展開されているまで
        while (nodes[v].expanded)
        {
            int min_disproof = inf;
            int min_proof = inf;
            int min_child = -1;
            //ANDの場合次の手を最大距離から探す
            if (nodes[v].type == NodeType.AND)
            {
                //反証数が最小の子を選択
                foreach (int i in nodes[v].children)
                {
                    if (min_disproof > nodes[i].disproof)
                    {
                        min_child = i;
                        min_disproof = nodes[i].disproof;
                    }
                }
            }
            //ORの場合次の手を最小距離から探す
            else
            {
                //証明数が最小の子を選択
                foreach (int i in nodes[v].children)
                {
                    if (min_proof > nodes[i].proof)
                    {
                        min_child = i;
                        min_proof = nodes[i].proof;
                    }
                }
            }
            v = min_child;
            //開始ノードから選ばれたノードまで局面を辿っていく
            if (v == -1)
            {
                Debug.Log("error!!!!!!!!!!!!!!!!!!!!!!!!");
            }
            // Each step down plays the chosen child's move on the board, keeping it in step with
            // v.
            Move(v);
        }
        return v;
    }

    /// <summary>
    /// ノードまで局面を移動
    /// </summary>
    void Move(int v)
    {
        // The capture returned by Move is stored on the node's move so Back can restore it; sengo
        // is 0 or 1 and flips with each ply.
        nodes[v].te.capure = currentKyokumen.Move(currentSengo, nodes[v].te);
        currentSengo ^= 1;
    }

    /// <summary>
    /// ノードから局面を移動
    /// </summary>
    void Back(int v)
    {
        // Undoes Move in reverse order: the side is flipped back first, so Back is called with the
        // side that made the move.
        currentSengo ^= 1;
        currentKyokumen.Back(currentSengo, nodes[v].te);
    }

    /// <summary>
    /// 子ノードを生成して評価する
    /// </summary>
    void ExpandNode(int v)
    {
        //選ばれたノードの子を生成して評価し、証明数、反証数を設定
        foreach (int c in nodes[v].children)
        {
            Move(c);
            // Children shallower than depthMax get their own children created, and children at
            // depthMax do not. So an OR child at depthMax with checks is an Unknown leaf without
            // children, and it gets proof inf.
            Evaluate(c, nodes[c].depth <= depthMax - 1);
            Back(c);
            SetProofAndDisproofNumbers(c);
            // Stops at the first child that settles the parent: a disproven reply for AND, a
            // proven check for OR. Children not reached keep the constructor's 1 and 1.
            if (nodes[v].type == NodeType.AND)
            {
                if (nodes[c].disproof == 0)
                {
                    break;
                }
            }
            else
            {
                if (nodes[c].proof == 0)
                {
                    break;
                }
            }
        }
        nodes[v].expanded = true; ;
    }

    /// <summary>
    /// ノードの証明数、反証数を更新
    /// </summary>
    int UpdateAncestors(int v, int root)
    {
        // Walks up from the expanded node, taking back each move as it climbs. If a node's numbers
        // are unchanged, its ancestors' numbers cannot change either, so it returns there with the
        // board still at that node.
        while(v != root)
        {
            int oldProof = nodes[v].proof;
            int oldDisproof = nodes[v].disproof;
            SetProofAndDisproofNumbers(v);
            //証明数、反証数が変わっていなければ終了
            if (nodes[v].proof == oldProof && nodes[v].disproof == oldDisproof)
            {
                return v;
            }
            //全て更新の際は戻りながら更新する必要がある
            Back(v);
            v = nodes[v].parent;
        }
        SetProofAndDisproofNumbers(root);
        return root;
    }

    /// <summary>
    /// Links are indices into nodes: parent is -1 only at the root, and Evaluate fills children.
    /// </summary>
    private class Node
    {
        /// <summary>
        /// ノードの状態を表す
        /// ORノードかANDノードか
        /// </summary>
        public NodeType type;

        /// <summary>
        /// ノードの値を表す
        /// 証明できているか、反証できているか、判定できていないか
        /// </summary>
        public NodeState value;

        /// <summary>
        /// ノードを展開してるかどうか
        /// </summary>
        public bool expanded;

        /// <summary>
        /// ノードの証明数
        /// </summary>
        public int proof;

        /// <summary>
        /// ノードの反証数
        /// </summary>
        public int disproof;

        /// <summary>
        /// 子ノード設定用
        /// </summary>
        public List<int> children;

        /// <summary>
        /// 親ノードのインデックス
        /// </summary>
        public int parent;

        /// <summary>
        /// ノードの手
        /// </summary>
        public GameProgram.Te te;

        /// <summary>
        /// ノードの深さ
        /// </summary>
        public int depth;

        /// <summary>
        /// 証明達成済みで最も深い深さ
        /// </summary>
        public int provenDepth;

        /// <summary>
        /// 証明達成済みで最も深い深さの子ノードの手のインデックス
        /// </summary>
        public int provenChild;

        public Node(NodeType type, int parent, GameProgram.Te te, int depth)
        {
            this.type = type;
            this.parent = parent;
            this.te = te;
            this.depth = depth;
            expanded = false;
            // Fresh nodes count as 1 and 1, so unevaluated children add one each to their parent's
            // sums.
            proof = disproof = 1;
            value = NodeState.Unknown;
            children = new List<int>();
            //反証はあり得ない、証明もたどり着けていない等は-1で宣言
            provenDepth = -1;
            provenChild = -1;
        }
    }
    /// <summary>
    /// At OR nodes the searching side picks a check and needs one success; at AND nodes the other
    /// side moves and every reply must be answered.
    /// </summary>
    enum NodeType
    {
        AND,
        OR
    }
    enum NodeState
    {
        Proven,
        Disproven,
        Unknown
    }
}
