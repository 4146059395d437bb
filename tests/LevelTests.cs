using System.Collections.Generic;
using UnityEngine;
using Xunit;

// A level (JOBS.md 20, 21, 26), run through the host's level scene and its tap and swap commands.
[Collection("StubEngine")]
public class LevelTests
{
	HostRunner runner;
	CalScore calScore = CalScore.GetInstance;
	GlobeData_UI gdu = GlobeData_UI.GetInstance;
	CalControl board;

	// Level index level, loaded the way the map starts it, played from its first move. The
	// tutorial is marked as seen unless the test is about it.
	void play(int level, bool isTutorial = false)
	{
		runner = HostRunner.Start(new HostOptions { Offline = true });
		if (!isTutorial)
			gdu.setInt("guidetN", 200);
		calScore.curLevel = level;
		calScore.isBoss = false;
		Application.LoadLevel("xiao3");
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
		for (int i = 0; i < board.M; i++)
			for (int j = 0; j < board.N; j++)
				if (isPlain(i, j))
					paint(i, j, (i % 2) * 2 + (j % 2) + 2);
	}

	bool isPlain(int i, int j)
	{
		CalSelf cs = board.elements_self[i, j];
		return cs != null && !board.isObstacles[i, j] && cs.index_element >= 1 && cs.index_element <= 6;
	}

	void paint(int i, int j, int index)
	{
		CalSelf cs = board.elements_self[i, j];
		string tag = SpecialDataInfo.GetInstance.elements_6_tag[index <= 6 ? index : (index - 7) / 3 + 1];
		board.pool.setElement(cs, index, tag);
	}

	string tagAt(int i, int j)
	{
		return board.elements_self[i, j] == null ? null : board.elements_self[i, j].tag;
	}

	int count(string tag)
	{
		int n = 0;
		foreach (CalSelf cs in board.elements_self)
			if (cs != null && cs.tag == tag)
				n++;
		return n;
	}

	[Fact]
	public void aSwapThatMakesALineClearsItScoresCountsTheTaskAndSpendsAMove()
	{
		play(0);
		paint(0, 0, 1); paint(1, 0, 1); paint(2, 1, 1);
		runner.Run("swap 2 1 2 0");
		runner.Run("wait 2");
		Assert.Equal(19, calScore.totalMoveCount);
		Assert.Equal(7, (int)calScore.taskHashNew["red"]);
		Assert.Equal(60, calScore.integral);
		Assert.Contains("score: 60", runner.Run("show"));
	}
}
