/*
 * Builds 64-bit Zobrist keys for shogi positions by XOR-ing one random word per square and piece
 * code, and one per hand kind and count. Awake fills the seed tables from an xorshift128 generator
 * with a fixed starting state. generateByFullState hashes the board as stored plus a side-to-move
 * seed. generate has no turn seed; for odd turns it reads the board rotated half a turn, with
 * owners and hands swapped.
 */
using System;
using UnityEngine;


/// <summary>
/// 将棋盤面の現局面を元に生成した、ユニークな符号。
/// 
/// references:
/// * [ゾブリスト - Wikipedia](https://ja.wikipedia.org/wiki/%E3%82%BE%E3%83%96%E3%83%AA%E3%82%B9%E3%83%88)
/// </summary>
public class ZobristHashKeyGen : SingletonMonoBehaviour<ZobristHashKeyGen>
{
    private ulong[,,] seeds_board; //局面ごとの符号
    private ulong[] seeds_turn; //手番ごとの符号
    private ulong[,,] seeds_hand; //持駒ごとの符号

    /// <summary>
    /// With a fixed starting state, the seeds, and so all keys, repeat exactly between runs.
    /// </summary>
    private ulong _x = 123456789UL;
    private ulong _y = 362436069UL;
    private ulong _z = 521288629UL;
    private ulong _w = 88675123UL;

    void Awake()
    {
        base.Awake();
        seeds_board = new ulong[9, 9, 32];
        seeds_turn = new ulong[2];
        seeds_hand = new ulong[2, 9, 19];

        InitSeeds();
    }

    #region public methods

    /// <summary>
    /// ハッシュキーを生成する。
    /// </summary>
    /// <param name="danWidth">盤面の段の数。</param>
    /// <returns>ハッシュキー。</returns>
    public ulong generate(Kyokumen kyokumen, int turn, int danWidth = 9)
    {
        ulong key = 0UL;
        bool isBlack = turn % 2 == 1;
        //盤上の駒
        for (int dan = 0; dan < danWidth; ++dan)
        {
            for (int suji = 0; suji < 9; ++suji)
            {
                // The board is indexed 1 to 9: for an odd turn, dan 0 and suji 0 read Board[9][9],
                // otherwise Board[1][1].
                int danValue = isBlack ? 9 - dan : dan + 1;
                int sujiValue = isBlack ? 9 - suji : suji + 1;
                KOMAINF komaInf = kyokumen.Board[danValue][sujiValue];
                if (isBlack)
                {
                    komaInf = KyokumenUtil.SwitchOwner(komaInf);
                }
                // The piece code is the third index, so it must stay below 32.
                key ^= seeds_board[dan, suji, (int)komaInf];
            }
        }
        //持ち駒
        for (int i = 0; i < 2; ++i)
        {
            for (int j = 1; j <= 7; ++j)
            {
                int count = kyokumen.Hand[i][j];
                // Counts index the third dimension, so a hand may hold at most 18 of a kind; only
                // kinds 1 to 7 are read.
                key ^= seeds_hand[isBlack ? i ^ 1 : i, j, count];
            }
        }
        return key;
    }

    public ulong generateByFullState(Kyokumen kyokumen, int turn)
    {
        ulong key = seeds_turn[turn % 2];
        for (int dan = 1; dan <= 9; ++dan)
        {
            for (int suji = 1; suji <= 9; ++suji)
            {
                int komaInfIndex = (int)kyokumen.Board[dan][suji];
                key ^= seeds_board[dan - 1, suji - 1, komaInfIndex];
            }
        }
        for (int i = 0; i < 2; ++i)
        {
            for (int j = 1; j <= 7; ++j)
            {
                int count = kyokumen.Hand[i][j];
                // Negative counts are clamped to 0 here, unlike in generate.
                count = Math.Max(0, count);
                key ^= seeds_hand[i, j, count];
            }
        }
        return key;
    }
    #endregion public methods

    #region private methods
    /// <summary>
    /// xorshift of xorshift128. 周期は 2^128-1。
    /// </summary>
    /// <returns>疑似乱数を返します</returns>
    private ulong xor128()
    {
        ulong t = _x ^ (_x << 11);
        _x = _y; _y = _z; _z = _w;
        return _w = _w ^ (_w >> 19) ^ (t ^ (t >> 8));
    }

    /// <summary>
    /// シード配列に値をランダム設定
    /// 完全な一意性は保証しないが、問題は起きないだろう。
    /// </summary>
    private void InitSeeds()
    {
        // Filling order is board, then turn, then hand; changing it or the table sizes changes
        // every key.
        for (int i = 0; i < 9; ++i)
        {
            for (int j = 0; j < 9; ++j)
            {
                for (int k = 0; k < 32; ++k)
                {
                    seeds_board[i, j, k] = xor128();
                }
            }
        }
        for (int i = 0; i < 2; ++i)
        {
            seeds_turn[i] = xor128();
        }
        for (int i = 0; i < 2; ++i)
        {
            for (int j = 0; j < 9; ++j)
            {
                for (int k = 0; k < 19; ++k)
                {
                    seeds_hand[i, j, k] = xor128();
                }
            }
        }
    }
    #endregion private methods
}
