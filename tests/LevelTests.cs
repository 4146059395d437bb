/*
 * Drives single levels end to end: each test starts an offline host, sets saved data and the
 * CalScore singleton, loads the level scene through play, then acts with the runner's text
 * commands (swap, tap, click, send, wait, show) or calls the board's own routines directly. Most
 * tests repaint the board first so that only the cells a test paints can form a line, then read
 * the result back from CalScore, the saved data in GlobeData_UI, the board array and the panels
 * listed by show. The fields are set again by every call to play and are replaced when a test
 * loads a new level.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

// A level: playing it, its tools, its tutorial, winning and losing, run through the host's level
// scene and its tap and swap commands.
[Collection("StubEngine")]
public class LevelTests
{
	HostRunner runner;
	CalScore calScore;
	GlobeData_UI gdu;
	/// <summary>
	/// Reassigned when a new level is loaded, because the old board object is left behind.
	/// </summary>
	CalControl board;

	// Level index level, loaded the way the map starts it, played from its first move. The
	// tutorial is marked as seen unless the test is about it; energy, when given, is what the
	// player has on entering.
	void play(int level, bool isTutorial = false, int energy = -1)
	{
		runner = HostRunner.Start(new HostOptions { Offline = true });
		calScore = CalScore.GetInstance;
		gdu = GlobeData_UI.GetInstance;
		// A value of 200 here is how a tutorial is marked as seen.
		if (!isTutorial)
			gdu.setInt("guidetN", 200);
		if (energy >= 0)
			gdu.setInData(KeyType.ENERGY, energy);
		calScore.curLevel = level;
		// Cleared so the level loads as a regular level and not as the boss.
		calScore.isBoss = false;
		// the map sets the UI scale a level's coin packs take; this starts the level without it
		GlobelUICtrl.deleta_X = 1f;
		Application.LoadLevel("xiao3");
		// The output of the wait is kept so a failed start shows what the host printed.
		string printed = runner.Run("wait 5");
		board = calScore.calControl;
		Assert.True(calScore.isStart, printed);
		if (!isTutorial)
			paintBoard();
	}

	// Repaints the plain tiles in a 2x2 pattern of orange, yellow, green and cyan: no line and no
	// move, so a test's own cells decide what happens.
	void paintBoard()
	{
		// Worked colours: cell (0,0) gets 2, (0,1) gets 3, (1,0) gets 4 and (1,1) gets 5, so every
		// row and every column alternates between two colours.
		for (int i = 0; i < board.M; i++)
			for (int j = 0; j < board.N; j++)
				if (isPlain(i, j))
					paint(i, j, (i % 2) * 2 + (j % 2) + 2);
	}

	bool isPlain(int i, int j)
	{
		CalSelf cs = board.elements_self[i, j];
		// Holes (null), obstacle cells and special tiles (index above 6) are left as they are.
		return cs != null && !board.isObstacles[i, j] && cs.index_element >= 1 && cs.index_element <= 6;
	}

	void paint(int i, int j, int index)
	{
		CalSelf cs = board.elements_self[i, j];
		// Plain colours 1 to 6 map straight to their tag; indexes from 7 map in threes onto one
		// colour, for example 7, 8 and 9 give tag 1 and 10 gives tag 2.
		string tag = SpecialDataInfo.GetInstance.elements_6_tag[index <= 6 ? index : (index - 7) / 3 + 1];
		board.pool.setElement(cs, index, tag);
	}

	string tagAt(int i, int j)
	{
		// Returns null for an empty cell instead of throwing.
		return board.elements_self[i, j] == null ? null : board.elements_self[i, j].tag;
	}

	int count(string tag)
	{
		int n = 0;
		// Counts every cell with the tag, special tiles and bombs included.
		foreach (CalSelf cs in board.elements_self)
			if (cs != null && cs.tag == tag)
				n++;
		return n;
	}

	// Red at (col,row), (col+1,row) and (col+2,row+1): the swap of (col+2,row+1) with (col+2,row)
	// makes a line; returns once the board has settled.
	void swapALine(int row = 0, int col = 0)
	{
		// For row 0 and col 0: red at (0,0), (1,0) and (2,1); the swap moves (2,1) down to (2,0)
		// and completes the row.
		paint(col, row, 1); paint(col + 1, row, 1); paint(col + 2, row + 1, 1);
		runner.Run("swap " + (col + 2) + " " + (row + 1) + " " + (col + 2) + " " + row);
		runner.Run("wait 3");
		// Gives a cascade up to five more seconds, so the next step never starts while lines are
		// still clearing.
		for (int k = 0; k < 5 && board.isLinking_Remove; k++)
			runner.Run("wait 1");
	}

	// The level's tasks all but done: the next line of red wins.
	void winWithALine(int row = 0)
	{
		// Every other task is dropped, so red is the only one left and the line meets it.
		calScore.taskHashNew.Clear();
		calScore.taskHashNew["red"] = 1;
		swapALine(row);
	}

	// The level's bombs with turns, painted blue to keep out of the tests' red lines.
	List<CalSelf> blueBombs()
	{
		// The bombs are collected first and repainted afterwards, in a second loop.
		List<CalSelf> bombs = new List<CalSelf>();
		foreach (CalSelf cs in board.elements_self)
			if (cs != null && cs.index_element == 59)
				bombs.Add(cs);
		foreach (CalSelf bomb in bombs)
			board.pool.setElement(bomb, 59, "Blue");
		return bombs;
	}

	// The first row where swapALine's line misses the bombs.
	int rowClearOf(List<CalSelf> bombs)
	{
		int row = 0;
		// swapALine at col 0 uses columns 0 to 2 and rows row and row+1; for example a bomb at
		// (1,0) blocks row 0, and row 1 is returned.
		while (bombs.Exists(bomb => bomb.i <= 2 && (bomb.j == row || bomb.j == row + 1)))
			row++;
		return row;
	}

	string panels()
	{
		// Reads the line of the show output that starts with "panels: "; an empty string means
		// that line was not printed.
		foreach (string line in runner.Run("show").Split('\n'))
			if (line.StartsWith("panels: "))
				return line.Trim();
		return "";
	}

	[Fact]
	public void aSwapThatMakesALineClearsItScoresCountsTheTaskAndSpendsAMove()
	{
		// Level index 0 starts with 20 moves, so one move spent leaves 19.
		play(0);
		swapALine();
		Assert.Equal(19, calScore.totalMoveCount);
		// The red task starts at 10, and a line of three takes at least three off it.
		Assert.True((int)calScore.taskHashNew["red"] <= 7);
		Assert.True(calScore.integral >= 60);
		Assert.Contains("moves: 19", runner.Run("show"));
		// Level 1 has no colour-changing tiles: none are coming.
		Assert.False(board.selfChangeControl.isProduce);
	}

	[Fact]
	public void aSwapThatMakesNoLineSwapsBack()
	{
		play(0);
		// The two tiles are kept to check that the same objects return to their cells and their
		// place.
		CalSelf a = board.elements_self[0, 0], b = board.elements_self[1, 0];
		runner.Run("swap 0 0 1 0");
		runner.Run("wait 1");
		Assert.Same(a, board.elements_self[0, 0]);
		Assert.Same(b, board.elements_self[1, 0]);
		Assert.Equal(board.elementPos[0, 0], a.transform.position);
		Assert.Equal(20, calScore.totalMoveCount);
		Assert.Equal(0, calScore.integral);
	}

	[Fact]
	public void fourInALineLeaveARowTileFiveAJewelAndACrossABombTile()
	{
		// Three groups are painted apart so that no line touches another.
		play(0);
		for (int i = 0; i < 4; i++) paint(i, 0, 1);
		for (int i = 0; i < 5; i++) paint(i, 2, 6);
		// An L shape: three along row 4 and three up column 8, sharing the corner (8,4), which is
		// where the made tile is expected.
		paint(6, 4, 1); paint(7, 4, 1); paint(8, 4, 1); paint(8, 5, 1); paint(8, 6, 1);
		List<CalProcedure.Make> makes = new List<CalProcedure.Make>();
		// findLines gives the raw lines and groupLines turns them into made tiles, one per group
		// here.
		board.calProcedure.groupLines(board.calProcedure.findLines(), new List<CalSelf>(), makes);
		Assert.Equal(3, makes.Count);
		Assert.Contains(makes, m => m.j == 0 && m.index == 7);
		Assert.Contains(makes, m => m.j == 2 && m.index == 25);
		Assert.Contains(makes, m => m.i == 8 && m.j == 4 && m.index == 9);
	}

	[Fact]
	public void aRowTileInALineClearsItsRowAndAJewelSwappedClearsAColour()
	{
		play(0);
		// A red row tile (index 7) in the middle of a red line at row 3.
		paint(0, 3, 1); paint(1, 3, 7); paint(2, 3, 1);
		List<CalSelf> clear = new List<CalSelf> { board.elements_self[0, 3], board.elements_self[1, 3], board.elements_self[2, 3] };
		// Blasted directly, with no wait, so the row is checked before anything falls into it.
		board.calProcedure.blast(clear, new HashSet<CalSelf>(), new List<CalProcedure.Make>(), 0, 1);
		for (int i = 0; i < board.M; i++)
			Assert.Null(board.elements_self[i, 3]);

		// The count is taken after row 3 is gone, because its yellows no longer exist.
		int yellow = count("Yellow");
		paint(0, 0, 1);
		// (0,0) becomes a jewel and is swapped with (0,1), which paintBoard left yellow (index 3).
		board.pool.setElement(board.elements_self[0, 0], 25, "Jewel");
		List<CalSelf> hit = board.calProcedure.exchangeSpecial(board.elements_self[0, 0], board.elements_self[0, 1], new HashSet<CalSelf>());
		// The hit holds every yellow tile plus one more.
		Assert.Equal(yellow + 1, hit.Count);
	}

	[Fact]
	public void aJewelSwappedWithABombWithTurnsClearsItsColourAsWithAPlainTile()
	{
		// Level index 8 is the one with bombs.
		play(8);
		CalSelf bomb = blueBombs()[0];
		// The left neighbour takes the jewel, or the right one when the bomb is in column 0.
		CalSelf jewel = board.elements_self[bomb.i == 0 ? 1 : bomb.i - 1, bomb.j];
		board.pool.setElement(jewel, 25, "Jewel");
		// The bomb keeps its index 59 and only its colour tag changes to yellow, so it counts
		// among the yellows.
		board.pool.setElement(bomb, 59, "Yellow");
		int yellow = count("Yellow");
		List<CalSelf> hit = board.calProcedure.exchangeSpecial(jewel, bomb, new HashSet<CalSelf>());
		Assert.Equal(yellow + 1, hit.Count);
		// No tile of the colour was turned into a row or column tile.
		Assert.DoesNotContain(hit, cs => cs.index_element >= 7 && cs.index_element <= 24);
	}

	[Fact]
	public void tilesThatFallIntoALineClearInTheSameChain()
	{
		play(0);
		// Blue fills column 1 from row 0 to row 2, red waits above at (1,3), and reds sit either
		// side of (1,0).
		paint(1, 0, 6); paint(1, 1, 6); paint(1, 2, 6);
		paint(1, 3, 1); paint(0, 0, 1); paint(2, 0, 1);
		// Clearing the blue column lets (1,3) fall to row 0, between the two reds, which makes a
		// second line in the same chain.
		board.judgeRemoveElementAll(1, 0);
		runner.Run("wait 3");
		// 3 blue, then 3 red at one and a half times.
		Assert.True(calScore.integral >= 150);
		Assert.True((int)calScore.taskHashNew["red"] <= 7);
	}

	[Fact]
	public void aStuckBoardIsShuffledIntoOneWithAMoveAndNoLine()
	{
		play(0);
		// The painted pattern has no move, so the board starts stuck.
		Assert.True(board.calProcedure.calculateUnableRemove());
		board.StartCoroutine(board.setRefresh(0));
		runner.Run("wait 1");
		Assert.False(board.calProcedure.calculateUnableRemove());
		Assert.Empty(board.calProcedure.findLines());
	}

	[Fact]
	public void theHammerClearsATileAndIsSpentAndWithNoneLeftThePurchaseOpens()
	{
		play(0);
		gdu.setInData(KeyType.TOOLS_CHUIZI, 1);
		// Kept so the check after the tap sees whether that tile object is gone.
		CalSelf hit = board.elements_self[4, 4];
		runner.Run("click GameUICtrl.useMyTools_1");
		runner.Run("tap 4 4");
		runner.Run("wait 2");
		// Compared with == rather than Assert.Null, so the engine's object equality decides, under
		// which a destroyed tile equals null.
		Assert.True(hit == null);
		Assert.Equal(0, gdu.pullIntData(KeyType.TOOLS_CHUIZI));
		Assert.Contains("HammerCount: 0", runner.Run("show"));
		// With no hammer left, the same button opens a purchase instead of the tool.
		runner.Run("click GameUICtrl.useMyTools_1");
		runner.Run("wait 1");
		// Here tools are bought by text message: its confirmation opens.
		Assert.Contains("Confirm", panels());
	}

	[Fact]
	public void theShuffleLineSwapAndJewelToolsWorkOnTheBoard()
	{
		// Level index 3, where tools 2 to 5 are open.
		play(3);
		gdu.setInData(KeyType.TOOLS_SHUAXIN, 1);
		gdu.setInData(KeyType.TOOLS_HENGSHU, 1);
		gdu.setInData(KeyType.TOOLS_JIAOHUAN, 1);
		gdu.setInData(KeyType.TOOLS_JEWEL, 1);
		runner.Run("click GameUICtrl.useMyTools_2");
		runner.Run("wait 1");
		Assert.False(board.calProcedure.calculateUnableRemove());

		// The shuffle scattered the colours, so the board is repainted before any line could form
		// by chance.
		paintBoard();
		runner.Run("click GameUICtrl.useMyTools_3");
		runner.Run("tap 4 4");
		runner.Run("wait 1");
		int index = board.elements_self[4, 4].index_element;
		// The line tool turns the tapped tile into a row or column tile, indexes 7 to 24.
		Assert.InRange(index, 7, 24);

		CalSelf a = board.elements_self[0, 0], b = board.elements_self[1, 0];
		runner.Run("click GameUICtrl.useMyTools_4");
		runner.Run("swap 0 0 1 0");
		runner.Run("wait 2");
		// A swap made with the swap tool stays even though it makes no line, unlike the plain swap
		// in aSwapThatMakesNoLineSwapsBack.
		Assert.Same(a, board.elements_self[1, 0]);
		Assert.Same(b, board.elements_self[0, 0]);

		runner.Run("click GameUICtrl.useMyTools_5");
		runner.Run("wait 1");
		// A jewel was placed on the board by the tool.
		Assert.Equal(1, count("Jewel"));
		// Each of the four tools was spent once.
		foreach (KeyType key in new[] { KeyType.TOOLS_SHUAXIN, KeyType.TOOLS_HENGSHU, KeyType.TOOLS_JIAOHUAN, KeyType.TOOLS_JEWEL })
			Assert.Equal(0, gdu.pullIntData(key));
	}

	[Fact]
	public void aToolNotOpenYetSaysFromWhichLevel()
	{
		// Tool 3 is not open on level index 0.
		play(0);
		gdu.setInData(KeyType.TOOLS_HENGSHU, 1);
		runner.Run("click GameUICtrl.useMyTools_3");
		// The message names level 2, followed by text 121 of the language table.
		Assert.Contains("ToolLocked: 2" + CSVDataInfo.GetInstance.TextInfosLanguage[121], runner.Run("show"));
		// The locked tool is not armed.
		Assert.False(board.useTools.isUsingTools);
		runner.Run("wait 2");
		// The message is gone after two seconds.
		Assert.DoesNotContain("ToolLocked", runner.Run("show"));
	}

	[Fact]
	public void aLineOfTheDoorsColourNextToItsHeadOpensTheWholeDoor()
	{
		// Level index 6 is the one with the door.
		play(6);
		// The door: head (4,3), bodies (3,3), (3,4) and (4,4); the body beside the head is reached
		// around the corner first.
		paint(3, 2, 1); paint(5, 2, 1); paint(4, 1, 1);
		// Tile (4,1) moves up into (4,2) between the reds at (3,2) and (5,2), next to the head at
		// (4,3).
		runner.Run("swap 4 1 4 2");
		runner.Run("wait 3");
		foreach (CalSelf cs in board.elements_self)
			Assert.True(cs == null || cs.effect == Effect.NULL);
		// Both the head cell and the far body cell are free of obstacles afterwards.
		Assert.False(board.isObstacles[3, 4] || board.isObstacles[4, 3]);
	}

	[Fact]
	public void aBombAtNoTurnsOffersTheBombContinueWhichGivesTurnsBack()
	{
		play(8);
		List<CalSelf> bombs = blueBombs();
		Assert.Equal(2, bombs.Count);
		// Each bomb on this level starts with 12 turns; setting one to 1 makes the next move its
		// last.
		Assert.Equal(12, bombs[0].boomCount);
		bombs[0].boomCount = 1;
		swapALine(rowClearOf(bombs));
		Assert.True(calScore.isLose);
		Assert.Contains("Continue", panels());
		// The bomb continue is paid in coins, so enough are given for it.
		gdu.setInData(KeyType.MONEY, 1000);
		runner.Run("click GameUICtrl.continueMyGame");
		Assert.True(calScore.isStart);
		// Worked: the count went 1 to 0 on the line, and the continue sets it to 5.
		Assert.Equal(5, bombs[0].boomCount);
	}

	[Fact]
	public void theLastTaskFinishedOnABombsLastTurnWins()
	{
		play(8);
		List<CalSelf> bombs = blueBombs();
		bombs[0].boomCount = 1;
		// The same move both spends the bomb's last turn and finishes the tasks.
		winWithALine(rowClearOf(bombs));
		Assert.True(calScore.isWin);
		// The count stays at 1, so the win is settled before the bomb's turn is taken.
		Assert.Equal(1, bombs[0].boomCount);
	}

	[Fact]
	public void colourChangingTilesComeEveryFewMovesAndChange()
	{
		play(10);
		// Level index 10 reads this list of four counts from its table.
		Assert.Equal(new[] { 2, 3, 3, 2 }, calScore.task_changeSelf_int);
		// Every third move, the next two tiles that fall in are changing ones; the move that brings
		// them in changes them to their next colour (unless a line takes them first).
		List<SelfChange> changing = board.selfChangeControl.changeSelf_List;
		for (int move = 0; move < 12 && changing.Count == 0; move++)
			swapALine(move % 4 * 2);
		Assert.NotEmpty(changing);
		// tags_index[0] is compared with the tile's index: a tile that differs has changed from
		// the start.
		Assert.All(changing, sc => Assert.NotEqual(sc.tags_index[0], sc.calSelf.index_element));
	}

	[Fact]
	public void theTargetStepsDownEachMoveAndLeavingTheBottomWins()
	{
		// Level index 11 has the target (index 60) at (0,4).
		play(11);
		CalSelf target = board.elements_self[0, 4];
		Assert.Equal(60, target.index_element);
		// The line is made at columns 6 to 8, away from the target's column 0.
		swapALine(0, 6);
		Assert.Equal(3, target.j);
		// Worked: after the first move the target is at row 3; four more moves take it down to
		// rows 2, 1, 0 and off the bottom.
		for (int k = 0; k < 4; k++)
			swapALine(0, 6);
		Assert.True(calScore.isWin);
		// Winning level index 11 opens level 12.
		Assert.Equal(12, gdu.getInt("MaxLevel", 0));
	}

	[Fact]
	public void theFirstTutorialStepTakesOnlyItsMoveAndGoesOn()
	{
		play(0, true);
		Assert.True(GuidetNovice.isLeading);
		GuidetNovice novice = board.guidetNovice;
		// Not the guided swap: it is refused and costs no move.
		runner.Run("swap 0 0 1 0");
		runner.Run("wait 1");
		Assert.Equal(20, calScore.totalMoveCount);
		// The guided swap, which is taken and costs one move.
		runner.Run("swap 3 4 3 3");
		runner.Run("wait 6");
		Assert.Equal(19, calScore.totalMoveCount);
		Assert.Equal(1, novice.leadCount);
	}

	[Fact]
	public void finishingTheTasksWinsWithStarsAndTheNextLevelPanelStartsTheNextLevel()
	{
		play(0);
		DCAgent.Recorded.Clear();
		winWithALine();
		Assert.True(calScore.isWin);
		// MaxLevel holds the number of levels opened, 1 after level index 0 is won.
		Assert.Equal(1, gdu.getInt("MaxLevel", 0));
		Assert.True(gdu.StarsInSignleLevel[0] >= 1);
		Assert.True(gdu.ScoreInSignleLevel[0] >= 60);
		// Recorded by DataEye under the level's name.
		Assert.Contains("DCLevels.complete 攻关1", DCAgent.Recorded);
		// Two seconds let the win panel come up before it is read.
		runner.Run("wait 2");
		string shown = runner.Run("show");
		Assert.True(shown.Contains("Level(Clone): 1"), shown);
		runner.Run("click GameUICtrl.goNextLevel");
		runner.Run("wait 1");
		shown = runner.Run("show");
		Assert.Contains("NextLevelNumber(Clone): 2", shown);
		// The count of 12 is the blue task of the next level, checked again once it starts.
		Assert.Contains("Count: 12", shown);
		Assert.False(calScore.gameUICtrl.winOrLose.activeSelf);

		runner.Run("click GameUICtrl.startGame");
		runner.Run("wait 3");
		// Starting the next level builds a new board.
		Assert.NotSame(board, calScore.calControl);
		Assert.Equal(1, calScore.calControl.level);
		Assert.Equal(12, (int)calScore.taskHashNew["blue"]);
	}

	[Fact]
	public void theContinueOfferCountsDownToTheLosePanelWhenLeftAloneAndDataEyeRecordsTheLoss()
	{
		DCAgent.Recorded.Clear();
		play(0);
		// One move left, so the line below spends the last move with tasks still open.
		calScore.totalMoveCount = 1;
		swapALine();
		// The continue offer counts down from 5.
		Assert.Contains("Countdown: 5", runner.Run("show"));
		// Nine seconds are more than the countdown, so the offer has closed on its own by then.
		runner.Run("wait 9");
		Assert.False(calScore.gameUICtrl.purchseBefor.activeSelf);
		Assert.True(calScore.gameUICtrl.lose.activeInHierarchy);
		// The begin record is written when the level is entered, before the loss.
		Assert.Contains("DCLevels.begin 1 攻关1", DCAgent.Recorded);
		Assert.Contains("DCLevels.fail 攻关1 任务未完成", DCAgent.Recorded);
	}

	[Fact]
	public void buyingMovesGoesOnAndTooFewCoinsOpensTheCoinTip()
	{
		play(0);
		calScore.totalMoveCount = 1;
		swapALine();
		// The continue costs stepPrice from table row 0, so 0 coins is short.
		gdu.setInData(KeyType.MONEY, 0);
		runner.Run("click GameUICtrl.continueMyGame");
		runner.Run("wait 1");
		Assert.Contains("NotEnoughCoins", panels());
		// The offer stays, and play does not restart while the coin tip is shown.
		Assert.False(calScore.isStart);
		gdu.setInData(KeyType.MONEY, 1000);
		runner.Run("click GameUICtrl.continueMyGame");
		Assert.True(calScore.isStart);
		Assert.Equal(gdu.StepAndTimesInformation[0].stepAddNums, calScore.totalMoveCount);
		// Worked: with 1000 coins, the price of table row 0 is taken off and its stepAddNums moves
		// are given.
		Assert.Equal(1000 - gdu.StepAndTimesInformation[0].stepPrice, gdu.pullIntData(KeyType.MONEY));
	}

	[Fact]
	public void pauseStopsTheMovesAndQuittingToTheMapSpendsEnergy()
	{
		play(0);
		runner.Run("click GameUICtrl.stopTheGame");
		runner.Run("wait 1");
		paint(0, 0, 1); paint(1, 0, 1); paint(2, 1, 1);
		// The swap is refused while paused, so no move is spent.
		runner.Run("swap 2 1 2 0");
		Assert.Equal(20, calScore.totalMoveCount);
		runner.Run("click GameUICtrl.endStopTheGame");
		runner.Run("swap 2 1 2 0");
		runner.Run("wait 3");
		Assert.Equal(19, calScore.totalMoveCount);
		int energy = gdu.pullIntData(KeyType.ENERGY);
		runner.Run("click GameUICtrl.endGame");
		runner.Run("wait 3");
		// Quitting a level that is not won costs one energy point.
		Assert.Equal(energy - 1, gdu.pullIntData(KeyType.ENERGY));
		Assert.Equal("LevelSelectMap", Application.loadedLevelName);
	}

	[Fact]
	public void aToolBoughtForCoinsInTheLevelIsAddedAndPlayGoesOn()
	{
		play(0);
		gdu.setInData(KeyType.MONEY, 100);
		runner.Run("click GameUICtrl.showToolsInformations_1");
		runner.Run("wait 1");
		Assert.Contains("BuyTools", panels());
		// The purchase panel pauses play.
		Assert.False(calScore.isStart);
		// Held down, + and - keep the count between 1 and the tool's most: 1 where tools are
		// priced for SMS, as here.
		runner.Run("send More OnPress true");
		runner.Run("wait 0.5");
		runner.Run("send More OnPress false");
		runner.Run("send Fewer OnPress true");
		runner.Run("wait 0.5");
		runner.Run("send Fewer OnPress false");
		Assert.Equal("1", calScore.gameUICtrl.numsNeedToBuy.text);
		// The price is read back from its label, since it comes from the tool's table row.
		int price = int.Parse(calScore.gameUICtrl.priceOfToos.text);

		runner.Run("click GameUICtrl.sureToPayForTheTools");
		Assert.Equal(100 - price, gdu.pullIntData(KeyType.MONEY));
		Assert.Equal(1, gdu.pullIntData(KeyType.TOOLS_CHUIZI));
		string shown = runner.Run("show");
		Assert.Contains("Got: x1", shown);
		Assert.Contains("HammerCount: 1", shown);
		// Play starts again only after the got panel is closed.
		runner.Run("click GameUICtrl.closeTheGetObjs");
		runner.Run("wait 1");
		Assert.True(calScore.isStart);
		Assert.DoesNotContain("BuyTools", panels());

		// the level's shop lists the table's tools: a row's buy takes its coins and adds the tool
		gdu.setInData(KeyType.MONEY, 200);
		runner.Run("click GameUICtrl.setDataOfTheShopList");
		runner.Run("click 3/SetTheShopDataInItems.purchseThisItem");
		// Worked: row 3 of the shop costs 120 coins, so 200 leaves 80.
		Assert.Equal(80, gdu.pullIntData(KeyType.MONEY));
		Assert.Contains("HammerCount: 2", runner.Run("show"));
	}

	[Fact]
	public void aToolShortOfCoinsOpensTheCoinPacksAndIsBoughtWhenTheyCloseWithEnough()
	{
		play(0);
		gdu.setInData(KeyType.MONEY, 0);
		runner.Run("click GameUICtrl.showToolsInformations_1");
		runner.Run("click GameUICtrl.sureToPayForTheTools");
		runner.Run("wait 1");
		Assert.Contains("NotEnoughCoins", panels());
		// The tip's button leads on to the coin packs.
		runner.Run("click GameUICtrl.showTheCashObjsForGetMoney");
		Assert.Contains("CoinPacks(Clone)", panels());
		// Nothing is bought while the packs are open.
		Assert.Equal(0, gdu.pullIntData(KeyType.TOOLS_CHUIZI));

		// A coin pack bought while the packs were open.
		gdu.setInData(KeyType.MONEY, 200);
		runner.Run("click GameUICtrl.closeTheCashObjs");
		// Closing the packs with enough coins buys the waiting hammer at the price on its label.
		Assert.Equal(1, gdu.pullIntData(KeyType.TOOLS_CHUIZI));
		Assert.Equal(200 - int.Parse(calScore.gameUICtrl.priceOfToos.text), gdu.pullIntData(KeyType.MONEY));
		Assert.Contains("Got", panels());
	}

	[Fact]
	public void aRetryWithNoEnergyLeftOffersEnergyWhichBuysFivePointsAndReplays()
	{
		// Enters with 1 energy, which the retry below spends.
		play(0, false, 1);
		gdu.setInData(KeyType.MONEY, 200);
		calScore.totalMoveCount = 1;
		swapALine();
		runner.Run("click GameUICtrl.loseTheGame");
		runner.Run("wait 1");
		runner.Run("click GameUICtrl.againThisLevel");
		runner.Run("wait 2");
		// The retry used the last point, so the energy panel opens instead of the level.
		Assert.Equal(0, gdu.pullIntData(KeyType.ENERGY));
		string shown = runner.Run("show");
		Assert.Contains("Energy", panels());
		Assert.Contains("Energy: 0/5", shown);
		// The countdown to the next point.
		Assert.Matches(@"Description: 09:5\d", shown);

		runner.Run("click GameUICtrl.purchseEnegry_1");
		// Row 1 of the energy table sets both the points added and their price.
		Assert.Equal(gdu.PurchseEnegryInformation[1].addNums, gdu.pullIntData(KeyType.ENERGY));
		Assert.Equal(200 - gdu.PurchseEnegryInformation[1].price, gdu.pullIntData(KeyType.MONEY));
		Assert.Contains("Got", panels());
		runner.Run("click GameUICtrl.closeTheGetObjs");
		runner.Run("wait 3");
		// After the got panel closes, the level is replayed on a new board with its 20 moves.
		Assert.NotSame(board, calScore.calControl);
		Assert.Equal(20, calScore.totalMoveCount);
	}

	[Fact]
	public void theNextLevelPanelCancelledLeavesTheLevelWonWhichCostsNoEnergyToLeave()
	{
		play(0);
		winWithALine();
		runner.Run("wait 2");
		runner.Run("click GameUICtrl.goNextLevel");
		runner.Run("wait 1");
		int energy = gdu.pullIntData(KeyType.ENERGY);
		runner.Run("click GameUICtrl.backTheStarAlpha");
		// The cancel lowers the number back to the level just won.
		Assert.Equal(0, calScore.curLevel);
		runner.Run("click GameUICtrl.endGame");
		runner.Run("wait 3");
		// Leaving a won level costs no energy, unlike
		// pauseStopsTheMovesAndQuittingToTheMapSpendsEnergy.
		Assert.Equal(energy, gdu.pullIntData(KeyType.ENERGY));
		Assert.Equal("LevelSelectMap", Application.loadedLevelName);
	}

	[Fact]
	public void afterLevelFifteenComesTheBossAndAfterTheBossTheMap()
	{
		// Level index 14 is the fifteenth level.
		play(14);
		gdu.setInt("MaxLevel", 15);
		// Boss key 0 is set so that the boss follows this level.
		gdu.setInt(GlobelUICtrl.string_BossKey + 0, 1);
		winWithALine();
		runner.Run("wait 2");
		runner.Run("click GameUICtrl.goNextLevel");
		runner.Run("wait 1");
		Assert.True(calScore.isBoss);
		// The boss is numbered from 0 on its own.
		Assert.Equal(0, calScore.curLevel);
		Assert.True(calScore.gameUICtrl.task_GoNextGameObjs.transform.FindChild("BossLevelObjs").gameObject.activeSelf);
		// Cancelled, the panel leaves the boss to play: its number is not lowered as a level's is.
		runner.Run("click GameUICtrl.backTheStarAlpha");
		Assert.Equal(0, calScore.curLevel);

		runner.Run("click GameUICtrl.againThisLevel");
		runner.Run("wait 3");
		board = calScore.calControl;
		Assert.True(calScore.isBoss);
		// The boss starts with 35 moves.
		Assert.Equal(35, calScore.totalMoveCount);
		// A new board was built, so it is repainted before the line.
		paintBoard();
		DCAgent.Recorded.Clear();
		winWithALine();
		// Winning the boss saves its pass key.
		Assert.True(gdu.hasKey(GlobelUICtrl.string_BossKey_Pass + 0));
		Assert.True(gdu.StarsInSignleBossLevel[0] >= 1);
		Assert.Contains("DCLevels.complete BOSS攻关1", DCAgent.Recorded);
		runner.Run("wait 2");
		runner.Run("click GameUICtrl.goNextLevel");
		runner.Run("wait 3");
		// After the boss, the next button goes to the map.
		Assert.Equal("LevelSelectMap", Application.loadedLevelName);
	}

	[Fact]
	public void theGameSpeedIsKeptForTheNextLevel()
	{
		play(0);
		runner.Run("click GameUICtrl.changeTheGameSpeed_2");
		// Speed button 2 sets the time scale to 2.
		Assert.Equal(2f, Time.timeScale);
		runner.Run("click GameUICtrl.endGame");
		runner.Run("wait 3");
		// The map runs at normal speed.
		Assert.Equal(1f, Time.timeScale);
		Application.LoadLevel("xiao3");
		runner.Run("wait 1");
		Assert.Equal(2f, Time.timeScale);
		// The saved speed is set again when a level loads, and its toggle is shown on.
		Assert.True(calScore.gameUICtrl.speedToggle[2].value);
	}

	[Fact]
	public void theFreeContinueHintShowsOnceWithItsTurningHand()
	{
		play(0);
		calScore.totalMoveCount = 1;
		swapALine();
		GuidetNovice novice = board.guidetNovice;
		// The hint's hand, from the free continue's own object.
		Transform hand = GuidetNoviceFreeContinue.gnfc.puisa.transform;
		Assert.True(novice.g_guiadet.activeSelf);
		// The hint shows text 86 of the language table.
		Assert.Equal(CSVDataInfo.GetInstance.TextInfosLanguage[86], novice.label_guidet.text);
		float angle = hand.localEulerAngles.z;
		runner.Run("wait 0.5");
		// Half a second later the hand's angle has changed, so it turns.
		Assert.NotEqual(angle, hand.localEulerAngles.z);

		gdu.setInData(KeyType.MONEY, 1000);
		runner.Run("click GameUICtrl.continueMyGame");
		// Taking the continue hides the hint and its hand.
		Assert.False(novice.g_guiadet.activeSelf);
		Assert.False(hand.gameObject.activeSelf);
		calScore.totalMoveCount = 1;
		swapALine(2);
		Assert.True(calScore.isLose);
		// A second loss in the same level shows no hint.
		Assert.False(novice.g_guiadet.activeSelf);
	}

	[Fact]
	public void theHammerTutorialOnLevelTenGivesAHammerAndTeachesIt()
	{
		// Level index 9 with its tutorial on.
		play(9, true);
		GuidetNovice novice = board.guidetNovice;
		Assert.True(GuidetNovice.isLeading);
		// The tutorial gives one hammer on entering.
		Assert.Equal(1, gdu.pullIntData(KeyType.TOOLS_CHUIZI));
		CalSelf hit = board.elements_self[0, 4];
		runner.Run("click GameUICtrl.useMyTools_1");
		runner.Run("wait 1");
		// Picking the hammer moves the tutorial on one step.
		Assert.Equal(1, novice.leadCount);
		runner.Run("tap 0 4");
		runner.Run("wait 3");
		Assert.True(hit == null);
		Assert.Equal(0, gdu.pullIntData(KeyType.TOOLS_CHUIZI));
		// Using the hammer ends the tutorial.
		Assert.False(GuidetNovice.isLeading);
	}

	[Fact]
	public void theBigToolsPackageIsOfferedOnALostLevelOnlyWhereSendPackageSellsIt()
	{
		foreach (int operatorId in new[] { 2, 1 })
		{
			play(0);
			// Set after the level has loaded, so it is in place before the loss.
			DontDestroyObj.ddo.Operator = operatorId;
			calScore.totalMoveCount = 1;
			swapALine();
			runner.Run("click GameUICtrl.loseTheGame");
			runner.Run("wait 2");
			// The package is offered for every operator but 2, here for 1 only.
			Assert.Equal(operatorId != 2, SendPackage.sp.tuhaoObj.activeSelf);
		}
	}
}
