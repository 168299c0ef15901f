/*
 * Drives a help screen that puts one chosen piece alone on an empty board and highlights the
 * squares its generated moves reach. Initialize must run before anything else, because Start is
 * empty; it creates the game model, the lists and the nodes. SelectKoma records the piece and
 * calls DisplayUpdate, which rebuilds the board, generates moves into a buffer and hands
 * SelectEffect a predicate for moves from the selected square. SelectEffect turns off the earlier
 * highlights before marking new ones, and keeps the marked squares in a list for the next
 * clearing.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class HelpGameController : GameControllerBase {
	/// <summary>
	/// Piece that SetBoard places on the centre square each time it rebuilds the board.
	/// </summary>
	public KOMAINF selectKomaType;
	
	/// <summary>
	/// Number of valid entries in lastTeBuf after the latest MakeMoves call; SelectEffect scans
	/// only this many.
	/// </summary>
	private int lastTeNum;
	private GameProgram.Te[] lastTeBuf;
	
	/// <summary>
	/// Squares now showing the move highlight, kept so the next SelectEffect call can switch them
	/// off.
	/// </summary>
	private List<PanelNode> goble01Panels;

	private PanelNode selectNode;


	/// <summary>
	/// Left empty so the base Start does not run; setup happens only when Initialize is called.
	/// </summary>
	protected override void Start() {}

	public void Initialize() {
		gameProgram = new GameProgram();
		handPanels = new List<PanelNode>();
		log = new List<GameProgram.Te>();
		goble01Panels = new List<PanelNode>();
		// Both sides are set to human players.
		playerTypes = new PlayerType[] {PlayerType.Player,PlayerType.Player};

		CreateNode();
		boardVector = Vector3.one;
	}

	public void SelectKoma(KOMAINF komaInf) {
		// Index 5,5 is the centre of the 9 by 9 playing area, because rows and columns 0 and 10
		// form the off-board border.
		selectNode = panelNodeArray [5][5];
		selectNode.komaInf = komaInf;
		selectKomaType = komaInf;

		DisplayUpdate();
	}

	public void DisplayUpdate() {
		SetBoard();
		BoardRewrite ();
		// The count and buffer are reset first so that MakeMoves fills a fresh list; the buffer
		// has 600 slots for generated moves.
		lastTeNum = 0;
		lastTeBuf = new GameProgram.Te[600];
		gameProgram.kyokumen.MakeMoves(gameProgram.gameSengo,ref lastTeNum,ref lastTeBuf);

		// Reads selectNode when it is called, so it tests against the node that is current during
		// SelectEffect.
		Func<int,int,GameProgram.Te,bool> func =
		((h,w,te) => {
			return te._from == new GameProgram.Pos(selectNode.dan,selectNode.suji)
				&& h == te._to.dan && w == te._to.suji;
		});
		
		SelectEffect(func);
	}

	private void SetBoard() {
		// Rebuilt on every call so that moves are generated from a board holding only
		// selectKomaType at 5,5.
		gameProgram.kyokumen.Board = new KOMAINF[][]
		{
			new KOMAINF[] {KOMAINF.OUT_BD,KOMAINF.OUT_BD,KOMAINF.OUT_BD,KOMAINF.OUT_BD,KOMAINF.OUT_BD,KOMAINF.OUT_BD,KOMAINF.OUT_BD,KOMAINF.OUT_BD,KOMAINF.OUT_BD,KOMAINF.OUT_BD,KOMAINF.OUT_BD},
			new KOMAINF[] {KOMAINF.OUT_BD,KOMAINF.EMPTY,KOMAINF.EMPTY ,KOMAINF.EMPTY ,KOMAINF.EMPTY ,KOMAINF.EMPTY ,KOMAINF.EMPTY ,KOMAINF.EMPTY ,KOMAINF.EMPTY ,KOMAINF.EMPTY ,KOMAINF.OUT_BD},
			new KOMAINF[] {KOMAINF.OUT_BD,KOMAINF.EMPTY,KOMAINF.EMPTY ,KOMAINF.EMPTY ,KOMAINF.EMPTY ,KOMAINF.EMPTY ,KOMAINF.EMPTY ,KOMAINF.EMPTY ,KOMAINF.EMPTY ,KOMAINF.EMPTY ,KOMAINF.OUT_BD},
			new KOMAINF[] {KOMAINF.OUT_BD,KOMAINF.EMPTY,KOMAINF.EMPTY ,KOMAINF.EMPTY ,KOMAINF.EMPTY ,KOMAINF.EMPTY ,KOMAINF.EMPTY ,KOMAINF.EMPTY ,KOMAINF.EMPTY ,KOMAINF.EMPTY ,KOMAINF.OUT_BD},
			new KOMAINF[] {KOMAINF.OUT_BD,KOMAINF.EMPTY,KOMAINF.EMPTY ,KOMAINF.EMPTY ,KOMAINF.EMPTY ,KOMAINF.EMPTY ,KOMAINF.EMPTY ,KOMAINF.EMPTY ,KOMAINF.EMPTY ,KOMAINF.EMPTY ,KOMAINF.OUT_BD},
			new KOMAINF[] {KOMAINF.OUT_BD,KOMAINF.EMPTY,KOMAINF.EMPTY ,KOMAINF.EMPTY ,KOMAINF.EMPTY ,selectKomaType      ,KOMAINF.EMPTY ,KOMAINF.EMPTY ,KOMAINF.EMPTY ,KOMAINF.EMPTY ,KOMAINF.OUT_BD},
			new KOMAINF[] {KOMAINF.OUT_BD,KOMAINF.EMPTY,KOMAINF.EMPTY ,KOMAINF.EMPTY ,KOMAINF.EMPTY ,KOMAINF.EMPTY ,KOMAINF.EMPTY ,KOMAINF.EMPTY ,KOMAINF.EMPTY ,KOMAINF.EMPTY ,KOMAINF.OUT_BD},
			new KOMAINF[] {KOMAINF.OUT_BD,KOMAINF.EMPTY,KOMAINF.EMPTY ,KOMAINF.EMPTY ,KOMAINF.EMPTY ,KOMAINF.EMPTY ,KOMAINF.EMPTY ,KOMAINF.EMPTY ,KOMAINF.EMPTY ,KOMAINF.EMPTY ,KOMAINF.OUT_BD},
			new KOMAINF[] {KOMAINF.OUT_BD,KOMAINF.EMPTY,KOMAINF.EMPTY ,KOMAINF.EMPTY ,KOMAINF.EMPTY ,KOMAINF.EMPTY ,KOMAINF.EMPTY ,KOMAINF.EMPTY ,KOMAINF.EMPTY ,KOMAINF.EMPTY ,KOMAINF.OUT_BD},
			new KOMAINF[] {KOMAINF.OUT_BD,KOMAINF.EMPTY,KOMAINF.EMPTY ,KOMAINF.EMPTY ,KOMAINF.EMPTY ,KOMAINF.EMPTY ,KOMAINF.EMPTY ,KOMAINF.EMPTY ,KOMAINF.EMPTY ,KOMAINF.EMPTY ,KOMAINF.OUT_BD},
			new KOMAINF[] {KOMAINF.OUT_BD,KOMAINF.OUT_BD,KOMAINF.OUT_BD,KOMAINF.OUT_BD,KOMAINF.OUT_BD,KOMAINF.OUT_BD,KOMAINF.OUT_BD,KOMAINF.OUT_BD,KOMAINF.OUT_BD,KOMAINF.OUT_BD,KOMAINF.OUT_BD}
		};
	}
	
	//ゴーブルエフェクトの変更
	public void SelectEffect(Func<int,int,GameProgram.Te,bool> jug) {
		for (int i = 0; i < goble01Panels.Count; i++) {
			goble01Panels[i].GoAbleImageActiveChenge(false,false);
		}
		goble01Panels = new List<PanelNode>();
		if (selectNode == null) {
			return;
		}
		// An empty selected square leaves nothing highlighted.
		if (selectNode.komaInf != KOMAINF.EMPTY) {
			selectNode.transform.SetAsLastSibling();
			for(int f = 1;f < height+1;f++) {
				for(int suji = 1;suji < width+1;suji++) {
					// A square is added once for each matching move, so it can appear in
					// goble01Panels more than once.
					for(int j = 0; j < lastTeNum;j++) {
						if (panelNodeArray[f][suji] == selectNode) {
							continue;
						}
						// Squares holding a piece of the side to move are skipped.
						if (!GameProgram.IsSelf(gameProgram.gameSengo,panelNodeArray[f][suji].komaInf)) {
							panelNodeArray[f][suji].FlyAnimation(false);
							if (jug(f,suji,lastTeBuf[j])) {
								PanelNode node = panelNodeArray[f][suji];
								node.ShadowEffectActiveChenge(false);
								node.GoAbleImageActiveChenge(true,gameProgram.gameSengo % 2 == 1);
								node.transform.SetAsLastSibling();
								goble01Panels.Add(node);
							}
						}
					}
				}
			}
		}
	}
}
