using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// The board of the level, on the main camera: builds it from the level's row, reads the pointer,
/// swaps tiles, lets them fall and refill, runs the chains and ends each round. Cell (i,j) is
/// column i from the left and row j from the bottom.
/// </summary>
public class CalControl : MonoBehaviour
{
	/// <summary>
	/// Levels in the game: the rows of LvlInfo.
	/// </summary>
	public static int maxLevel = 15;
	/// <summary>
	/// World y of the board's top edge; tiles above it stay hidden while they fall in.
	/// </summary>
	public static float maxHeight;

	public int M, N, start_N, level;
	public CalSelf[,] elements_self;
	public Vector3[,] elementPos;
	public bool[,] isActives;
	public bool[,] isObstacles;
	[HideInInspector]
	public bool isLinking_Remove;

	public float cellSize = 0.7f;

	public SoundControl soundControl;
	public GuidetNovice guidetNovice;
	public JewelFuntion jewelFuntion;
	public PassWordDoor passWordDoor;
	public SelfChangeControl selfChangeControl;

	public ElementPool pool;
	public CalProcedure calProcedure;
	public UseTools useTools;
	public WinOrLost winOrLost;
	public ProZhaDan prozhadan;
	public FindTarget findTarget;

	CalScore calScore = CalScore.GetInstance;
	CalData calData = CalData.GetInstance;
	SpecialDataInfo spet = SpecialDataInfo.GetInstance;

	int press_i = -1, press_j = -1;
	CalSelf selected;
	float idleTime;
	CalSelf[] prompt = new CalSelf[2];
	bool isLeadMoved;
	bool needRecheck;
	/// <summary>
	/// The two tiles of the move being resolved; a special made by it goes where they are.
	/// </summary>
	[HideInInspector]
	public CalSelf[] movedTiles = new CalSelf[2];

	void Awake()
	{
		calScore.calControl = this;
		pool.calControl = this;
		calProcedure.calControl = this;
		useTools.calControl = this;
		winOrLost.calControl = this;
		prozhadan.calControl = this;
		findTarget.calControl = this;
		passWordDoor.calControl = this;
	}

	void Start()
	{
		calScore.setTasks();
		level = calScore.curLevel;
		buildBoard();
		GameUICtrl ui = calScore.gameUICtrl;
		ui.StartCoroutine(ui.setDataOfCashInGameSence());
		ui.changeTheGameSpeedStates();
		ui.laterTheStart();
		ui.showGameData();
		ui.showTaskTips();
		soundControl.playBGMusic(level);
		UmengStatistics.StartLevel(level + 1);
	}

	/// <summary>
	/// Lets the player move, with the level's tutorial when it has one.
	/// </summary>
	public void startGame()
	{
		calScore.isStart = true;
		idleTime = 0;
		if (!calScore.isBoss && guidetNovice.judgeIsGuidetNovice(level))
		{
			guidetNovice.init(true);
			guidetNovice.startLead();
		}
		else
		{
			guidetNovice.init(false);
		}
	}

	#region board
	void buildBoard()
	{
		LvlInfo row = calScore.lvlInfo;
		M = row.SW;
		N = row.SH;
		start_N = 0;
		elements_self = new CalSelf[M, N];
		elementPos = new Vector3[M, N];
		isActives = new bool[M, N];
		isObstacles = new bool[M, N];
		Vector3 origin = new Vector3(-(M - 1) * cellSize / 2f, -(N - 1) * cellSize / 2f - 0.5f, 0);
		for (int i = 0; i < M; i++)
		{
			for (int j = 0; j < N; j++)
			{
				elementPos[i, j] = origin + new Vector3(i * cellSize, j * cellSize, 0);
			}
		}
		maxHeight = elementPos[0, N - 1].y + cellSize / 2f;

		// Condition is the layout, top row first, rows split by '|': 0 a random colour, 1-6 that
		// colour, a-f a password door head of that colour, # a door body, T the target, . no cell.
		string[] layout = string.IsNullOrEmpty(row.Condition) ? null : row.Condition.Split('|');
		passWordDoor.inIt();
		// The fixed pieces go first, so the random colours can keep clear of their lines too.
		for (int pass = 0; pass < 2; pass++)
		{
			for (int j = 0; j < N; j++)
			{
				for (int i = 0; i < M; i++)
				{
					char c = layout == null ? '0' : layout[N - 1 - j][i];
					isActives[i, j] = c != '.';
					if ((c == '0') == (pass == 1))
					{
						placePiece(c, i, j);
					}
				}
			}
		}
		prozhadan.setUp();
		if (calScore.task_changeSelf_int[2] > 0)
		{
			selfChangeControl.setChangeSelfTask();
		}
		if (calProcedure.calculateUnableRemove())
		{
			StartCoroutine(setRefresh(0));
		}
	}

	void placePiece(char c, int i, int j)
	{
		if (c >= '1' && c <= '6')
		{
			int colour = c - '0';
			pool.produce(colour, spet.elements_6_tag[colour], i, j, elementPos[i, j]);
		}
		else if (c >= 'a' && c <= 'f')
		{
			int colour = c - 'a' + 1;
			CalSelf head = pool.produce(spet.passWordDoor_index + colour, spet.elements_6_tag[colour], i, j, elementPos[i, j]);
			head.effect = Effect.PassWordDoor;
			isObstacles[i, j] = true;
			passWordDoor.addHeads(i, j);
			passWordDoor.isPassWordDoor = true;
		}
		else if (c == '#')
		{
			CalSelf body = pool.produce(spet.passWordDoorBody_index, spet.empty, i, j, elementPos[i, j]);
			body.effect = Effect.PassWordDoorBody;
			isObstacles[i, j] = true;
		}
		else if (c == 'T')
		{
			pool.produce(spet.find_index_start, spet.empty, i, j, elementPos[i, j]);
		}
		else if (c == '0')
		{
			int colour = calData.setRandomNumber(level);
			// Redraws while the colour would finish a line with the tiles already placed.
			for (int tries = 0; tries < 20 && makesLine(i, j, spet.elements_6_tag[colour]); tries++)
			{
				colour = calData.setRandomNumber(level);
			}
			pool.produce(colour, spet.elements_6_tag[colour], i, j, elementPos[i, j]);
		}
	}

	bool makesLine(int i, int j, string t)
	{
		return sameRun(i, j, -1, 0, t) + sameRun(i, j, 1, 0, t) >= 2 || sameRun(i, j, 0, -1, t) + sameRun(i, j, 0, 1, t) >= 2;
	}

	int sameRun(int i, int j, int di, int dj, string t)
	{
		int count = 0;
		for (int k = 1; sameTag(i + di * k, j + dj * k, t); k++)
		{
			count++;
		}
		return count;
	}

	bool sameTag(int i, int j, string t)
	{
		return i >= 0 && i < M && j >= 0 && j < N && elements_self[i, j] != null && !isObstacles[i, j] && elements_self[i, j].tag == t;
	}

	/// <summary>
	/// Moves a tile to cell (i,j) in the board and on screen.
	/// </summary>
	public void moveElement(CalSelf cs, int i, int j, float t)
	{
		cs.i = i;
		cs.j = j;
		elements_self[i, j] = cs;
		cs.GetComponent<SelfMoveing>().moveTo(elementPos[i, j], t);
	}

	/// <summary>
	/// The columns that have an empty cell to fill.
	/// </summary>
	public List<int> judgeIsRepeatRefresh()
	{
		List<int> cols = new List<int>();
		for (int i = 0; i < M; i++)
		{
			for (int j = start_N; j < N; j++)
			{
				if (isActives[i, j] && !isObstacles[i, j] && elements_self[i, j] == null)
				{
					cols.Add(i);
					break;
				}
			}
		}
		return cols;
	}

	/// <summary>
	/// Fills the given columns, then clears the lines the new tiles made: at once when the board
	/// is idle, else by the chain that runs.
	/// </summary>
	public IEnumerator judgeRefreshAgain_i(List<int> cols)
	{
		yield return StartCoroutine(fall(cols));
		if (!isLinking_Remove)
		{
			StartCoroutine(chain(null));
		}
		else
		{
			needRecheck = true;
		}
	}

	/// <summary>
	/// Tiles drop to the lowest free cells of their column (obstacles stay and are passed over),
	/// and new tiles fall in from above the board.
	/// </summary>
	IEnumerator fall(List<int> cols)
	{
		bool moved = false;
		float t = 0.35f;
		for (int c = 0; c < cols.Count; c++)
		{
			int i = cols[c];
			List<int> slots = new List<int>();
			List<CalSelf> tiles = new List<CalSelf>();
			for (int j = start_N; j < N; j++)
			{
				if (isActives[i, j] && !isObstacles[i, j])
				{
					slots.Add(j);
					if (elements_self[i, j] != null)
					{
						tiles.Add(elements_self[i, j]);
						elements_self[i, j] = null;
					}
				}
			}
			for (int k = 0; k < slots.Count; k++)
			{
				if (k < tiles.Count)
				{
					if (tiles[k].j != slots[k])
					{
						moved = true;
					}
					moveElement(tiles[k], i, slots[k], t);
				}
				else
				{
					Vector3 start = new Vector3(elementPos[i, slots[k]].x, maxHeight + (k - tiles.Count + 0.5f) * cellSize, 0);
					CalSelf cs = newElement(i, slots[k], start);
					moveElement(cs, i, slots[k], t);
					moved = true;
				}
			}
		}
		if (moved)
		{
			soundControl.playElementFall();
			yield return new WaitForSeconds(t);
		}
	}

	/// <summary>
	/// A new tile of a drawn colour; while SelfChangeControl is producing, it is a colour-changing
	/// one.
	/// </summary>
	CalSelf newElement(int i, int j, Vector3 pos)
	{
		int colour = calData.setRandomNumber(level);
		CalSelf cs = pool.produce(colour, spet.elements_6_tag[colour], i, j, pos);
		if (selfChangeControl.isProduce)
		{
			SelfChange sc = cs.gameObject.AddComponent<SelfChange>();
			sc.init(this, cs);
			sc.setFirst();
			selfChangeControl.changeSelf_List.Add(sc);
			selfChangeControl.produceOne();
		}
		return cs;
	}

	/// <summary>
	/// Shuffles the tiles that can move until the board has no line and at least one move, then
	/// shows them flying to their new cells.
	/// </summary>
	public IEnumerator setRefresh(float delay)
	{
		bool isOwn = !isLinking_Remove;
		isLinking_Remove = true;
		stopPrompting();
		yield return new WaitForSeconds(delay);
		List<Vector2> cells = new List<Vector2>();
		List<CalSelf> tiles = new List<CalSelf>();
		for (int i = 0; i < M; i++)
		{
			for (int j = start_N; j < N; j++)
			{
				CalSelf cs = elements_self[i, j];
				if (cs != null && !isObstacles[i, j] && cs.index_element != spet.find_index_start)
				{
					cells.Add(new Vector2(i, j));
					tiles.Add(cs);
				}
			}
		}
		for (int tries = 0; tries < 20; tries++)
		{
			// The cells are filled in turn, each with a tile drawn from those left that finishes
			// no line with the ones placed before.
			for (int k = 0; k < cells.Count; k++)
			{
				elements_self[(int)cells[k].x, (int)cells[k].y] = null;
			}
			List<CalSelf> left = new List<CalSelf>(tiles);
			for (int k = 0; k < cells.Count; k++)
			{
				int i = (int)cells[k].x, j = (int)cells[k].y;
				int first = Random.Range(0, left.Count), pick = -1;
				for (int n = 0; n < left.Count && pick < 0; n++)
				{
					if (!makesLine(i, j, left[(first + n) % left.Count].tag))
					{
						pick = (first + n) % left.Count;
					}
				}
				if (pick < 0)
				{
					// No tile left fits: a plain one takes a colour that does.
					pick = first;
					for (int colour = 1; colour <= 6 && left[pick].index_element <= spet.blue_index && makesLine(i, j, left[pick].tag); colour++)
					{
						pool.setElement(left[pick], colour, spet.elements_6_tag[colour]);
					}
				}
				CalSelf cs = left[pick];
				left.RemoveAt(pick);
				elements_self[i, j] = cs;
				cs.i = i;
				cs.j = j;
			}
			if (calProcedure.findLines().Count == 0 && !calProcedure.calculateUnableRemove())
			{
				break;
			}
		}
		for (int k = 0; k < tiles.Count; k++)
		{
			moveElement(tiles[k], tiles[k].i, tiles[k].j, 0.5f);
		}
		soundControl.playIn();
		yield return new WaitForSeconds(0.5f);
		if (isOwn)
		{
			isLinking_Remove = false;
		}
	}
	#endregion

	#region input
	void Update()
	{
		if (!calScore.isStart || isLinking_Remove)
		{
			press_i = -1;
			return;
		}
		if (Input.GetMouseButtonDown(0))
		{
			stopPrompting();
			cellAt(Input.mousePosition, out press_i, out press_j);
		}
		else if (Input.GetMouseButtonUp(0))
		{
			int up_i, up_j;
			bool isOnBoard = cellAt(Input.mousePosition, out up_i, out up_j);
			if (press_i < 0)
			{
				if (!isOnBoard && useTools.isUsingTools)
				{
					useTools.cancel();
				}
				return;
			}
			if (up_i == press_i && up_j == press_j)
			{
				tapCell(press_i, press_j);
			}
			else
			{
				// A drag names the neighbour in its main direction.
				int di = up_i - press_i, dj = up_j - press_j;
				if (Mathf.Abs(di) >= Mathf.Abs(dj))
				{
					swapCells(press_i, press_j, press_i + (di > 0 ? 1 : -1), press_j);
				}
				else
				{
					swapCells(press_i, press_j, press_i, press_j + (dj > 0 ? 1 : -1));
				}
			}
			press_i = -1;
		}
		else if (!useTools.isUsingTools && !GuidetNovice.isLeading)
		{
			idleTime += Time.deltaTime;
			if (idleTime > 5f && prompt[0] == null)
			{
				showPrompt();
			}
		}
	}

	/// <summary>
	/// The cell under a screen point, through the main camera; false off the board.
	/// </summary>
	bool cellAt(Vector3 screen, out int i, out int j)
	{
		Vector3 w = Camera.main.ScreenToWorldPoint(screen);
		i = Mathf.RoundToInt((w.x - elementPos[0, 0].x) / cellSize);
		j = Mathf.RoundToInt((w.y - elementPos[0, 0].y) / cellSize);
		if (i < 0 || i >= M || j < 0 || j >= N || !isActives[i, j])
		{
			i = -1;
			j = -1;
			return false;
		}
		return true;
	}

	bool isOperable(int i, int j)
	{
		return !GuidetNovice.isLeading || guidetNovice.judgeIsOperation(i, j);
	}

	void tapCell(int i, int j)
	{
		if (!isOperable(i, j))
		{
			return;
		}
		if (useTools.isUsingTools && useTools.useOn(i, j))
		{
			return;
		}
		CalSelf cs = elements_self[i, j];
		if (selected != null)
		{
			CalSelf first = selected;
			first.clearSelectElement();
			selected = null;
			if (Mathf.Abs(first.i - i) + Mathf.Abs(first.j - j) == 1)
			{
				swapCells(first.i, first.j, i, j);
				return;
			}
			if (first == cs)
			{
				return;
			}
		}
		if (cs != null && !isObstacles[i, j])
		{
			selected = cs;
			cs.selectElement();
			if (useTools.isUsingTools)
			{
				soundControl.playToolsJiaoHuan_Select();
			}
		}
	}

	void swapCells(int i1, int j1, int i2, int j2)
	{
		if (selected != null)
		{
			selected.clearSelectElement();
			selected = null;
		}
		if (i2 < 0 || i2 >= M || j2 < 0 || j2 >= N || !isOperable(i1, j1) || !isOperable(i2, j2))
		{
			return;
		}
		CalSelf a = elements_self[i1, j1];
		CalSelf b = elements_self[i2, j2];
		if (a == null || b == null || isObstacles[i1, j1] || isObstacles[i2, j2])
		{
			return;
		}
		if (useTools.isUsingTools && !useTools.isExchange())
		{
			useTools.useOn(i1, j1);
			return;
		}
		StartCoroutine(exchange(a, b, useTools.isUsingTools));
	}

	void showPrompt()
	{
		if (calProcedure.findMove(prompt))
		{
			prompt[0].selectElement();
			prompt[1].selectElement();
		}
		else
		{
			prompt[0] = null;
		}
	}

	/// <summary>
	/// Takes back the hint of a possible move and starts the idle time anew.
	/// </summary>
	public void stopPrompting()
	{
		idleTime = 0;
		for (int k = 0; k < prompt.Length; k++)
		{
			if (prompt[k] != null)
			{
				prompt[k].clearSelectElement();
			}
			prompt[k] = null;
		}
	}
	#endregion

	#region moves and chains
	void swapInBoard(CalSelf a, CalSelf b, float t)
	{
		int ai = a.i, aj = a.j;
		moveElement(a, b.i, b.j, t);
		moveElement(b, ai, aj, t);
	}

	/// <summary>
	/// A swap of two neighbours: kept and resolved when it makes a line or sets off a special (or
	/// the swap tool makes it), else swapped back.
	/// </summary>
	IEnumerator exchange(CalSelf a, CalSelf b, bool isTool)
	{
		isLinking_Remove = true;
		stopPrompting();
		soundControl.playChange();
		swapInBoard(a, b, 0.2f);
		yield return new WaitForSeconds(0.25f);
		HashSet<CalSelf> fired = new HashSet<CalSelf>();
		List<CalSelf> blast = calProcedure.exchangeSpecial(a, b, fired);
		if (blast == null && !isTool && !calProcedure.hasLineAt(a.i, a.j) && !calProcedure.hasLineAt(b.i, b.j))
		{
			soundControl.playExchange();
			swapInBoard(a, b, 0.2f);
			yield return new WaitForSeconds(0.25f);
			isLinking_Remove = false;
			yield break;
		}
		if (isTool)
		{
			useTools.spend();
		}
		else
		{
			calScore.totalMoveCount--;
			calScore.gameUICtrl.updateTimeOrStepData();
			if (!calScore.isTime && calScore.totalMoveCount == 5)
			{
				calScore.calCondition.warnFewLeft();
			}
		}
		isLeadMoved = GuidetNovice.isLeading;
		movedTiles[0] = a;
		movedTiles[1] = b;
		yield return StartCoroutine(linkRemove(blast, fired));
		yield return StartCoroutine(roundEnd(!isTool));
	}

	/// <summary>
	/// Clears what a tool hits, then lets the board settle; no move is spent.
	/// </summary>
	public IEnumerator toolRemove(List<CalSelf> blast)
	{
		isLinking_Remove = true;
		isLeadMoved = GuidetNovice.isLeading;
		yield return StartCoroutine(linkRemove(blast, new HashSet<CalSelf>()));
		yield return StartCoroutine(roundEnd(false));
	}

	/// <summary>
	/// Clears the lines through (i,j), with the chain that follows, when the board is idle.
	/// </summary>
	public void judgeRemoveElementAll(int i, int j)
	{
		if (calProcedure.hasLineAt(i, j))
		{
			if (isLinking_Remove)
			{
				needRecheck = true;
			}
			else
			{
				StartCoroutine(chain(null));
			}
		}
	}

	IEnumerator chain(List<CalSelf> blast)
	{
		isLinking_Remove = true;
		yield return StartCoroutine(linkRemove(blast, new HashSet<CalSelf>()));
		yield return StartCoroutine(roundEnd(false));
	}

	/// <summary>
	/// Clears the first blast (if any), then every line on the board, letting the tiles fall after
	/// each clear, until no line is left. Each pass is one more link of the chain.
	/// </summary>
	IEnumerator linkRemove(List<CalSelf> blast, HashSet<CalSelf> fired)
	{
		int linkCount = 0;
		while (true)
		{
			List<CalSelf> clear = blast;
			List<CalProcedure.Make> makes = new List<CalProcedure.Make>();
			int bonus = 0;
			if (clear == null)
			{
				List<List<CalSelf>> lines = calProcedure.findLines();
				needRecheck = false;
				if (lines.Count == 0)
				{
					break;
				}
				clear = new List<CalSelf>();
				bonus = calProcedure.groupLines(lines, clear, makes);
			}
			blast = null;
			linkCount++;
			soundControl.playLinking(linkCount - 1);
			float wait = calProcedure.blast(clear, fired, makes, bonus, linkCount);
			fired = new HashSet<CalSelf>();
			movedTiles[0] = movedTiles[1] = null;
			yield return new WaitForSeconds(wait);
			yield return StartCoroutine(fall(judgeIsRepeatRefresh()));
		}
		soundControl.playLinking_grade(linkCount);
	}

	/// <summary>
	/// After a move: bombs count down unless it won the level, colour-changing tiles
	/// change (when it was a move), the target moves, the tutorial goes on, the tasks are checked
	/// and a stuck board is shuffled.
	/// </summary>
	IEnumerator roundEnd(bool isMove)
	{
		if (isMove)
		{
			if (!calScore.calCondition.isWon() && prozhadan.cutDown())
			{
				isLinking_Remove = false;
				yield break;
			}
			// Only a level with colour-changing tiles (bianse) makes them.
			if (calScore.task_changeSelf_int[2] > 0)
			{
				selfChangeControl.cutDownCount();
			}
			if (selfChangeControl.changeSelf_List.Count > 0)
			{
				selfChangeControl.startChange();
				// The changes take two shakes of 0.3 s; their lines are cleared below.
				yield return new WaitForSeconds(0.75f);
				needRecheck = true;
			}
			if (calScore.isFindTarget && guidetNovice.judgeIsMoveCat())
			{
				findTarget.startMove();
				needRecheck = true;
			}
		}
		while (findTarget.isMoving)
		{
			yield return null;
		}
		while (needRecheck)
		{
			yield return StartCoroutine(linkRemove(null, new HashSet<CalSelf>()));
		}
		if (isLeadMoved)
		{
			isLeadMoved = false;
			guidetNovice.leadNext();
		}
		calScore.calCondition.checkTask();
		if (!calScore.isGetResult && calProcedure.calculateUnableRemove())
		{
			yield return StartCoroutine(setRefresh(0.3f));
		}
		isLinking_Remove = false;
	}
	#endregion
}
