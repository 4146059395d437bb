using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// The board's rules: lines, the specials they leave and set off, what a clear removes and
/// scores, and whether any move is left.
/// </summary>
public class CalProcedure : MonoBehaviour
{
	/// <summary>
	/// A special to leave at a cell once its line is cleared.
	/// </summary>
	public class Make
	{
		public int i, j, index;
		public string tag;
	}

	[HideInInspector]
	public CalControl calControl;

	CalScore calScore = CalScore.GetInstance;
	SpecialDataInfo spet = SpecialDataInfo.GetInstance;

	const int NORMAL = 0, LINE_H = 1, LINE_V = 2, EXP = 3, JEWEL = 4, OTHER = 5;

	/// <summary>
	/// The colour 1..6 of a tile that can be part of a line (plain, special or bomb), else 0.
	/// </summary>
	int colourOf(CalSelf cs)
	{
		if (cs == null || cs.effect != Effect.NULL || kindOf(cs) == JEWEL || kindOf(cs) == OTHER && cs.index_element != spet.zhaDan_index)
		{
			return 0;
		}
		return System.Array.IndexOf(spet.elements_6_tag, cs.tag) > 0 ? System.Array.IndexOf(spet.elements_6_tag, cs.tag) : 0;
	}

	int kindOf(CalSelf cs)
	{
		int index = cs.index_element;
		if (index >= spet.red_index && index <= spet.blue_index)
		{
			return NORMAL;
		}
		if (index >= spet.red_H_index && index <= spet.blue_Exp_index)
		{
			return LINE_H + (index - spet.red_H_index) % 3;
		}
		return index == spet.jewel_index ? JEWEL : OTHER;
	}

	/// <summary>
	/// The element index of a special of a colour: kind LINE_H, LINE_V or EXP.
	/// </summary>
	int specialIndex(int colour, int kind)
	{
		return spet.red_H_index + (colour - 1) * 3 + kind - LINE_H;
	}

	CalSelf at(int i, int j)
	{
		if (i < 0 || i >= calControl.M || j < calControl.start_N || j >= calControl.N)
		{
			return null;
		}
		return calControl.elements_self[i, j];
	}

	#region lines
	/// <summary>
	/// Every run of three or more of a colour, across rows and down columns.
	/// </summary>
	public List<List<CalSelf>> findLines()
	{
		List<List<CalSelf>> lines = new List<List<CalSelf>>();
		for (int pass = 0; pass < 2; pass++)
		{
			int outer = pass == 0 ? calControl.N : calControl.M;
			int inner = pass == 0 ? calControl.M : calControl.N;
			for (int a = 0; a < outer; a++)
			{
				List<CalSelf> run = new List<CalSelf>();
				int runColour = 0;
				for (int b = 0; b <= inner; b++)
				{
					CalSelf cs = b == inner ? null : (pass == 0 ? at(b, a) : at(a, b));
					int colour = colourOf(cs);
					if (colour != 0 && colour == runColour)
					{
						run.Add(cs);
						continue;
					}
					if (run.Count >= 3)
					{
						lines.Add(run);
					}
					run = new List<CalSelf>();
					runColour = colour;
					if (colour != 0)
					{
						run.Add(cs);
					}
				}
			}
		}
		return lines;
	}

	int runLength(int i, int j, int di, int dj, int colour)
	{
		int count = 0;
		for (int k = 1; colourOf(at(i + di * k, j + dj * k)) == colour; k++)
		{
			count++;
		}
		return count;
	}

	public bool hasLineAt(int i, int j)
	{
		int colour = colourOf(at(i, j));
		if (colour == 0)
		{
			return false;
		}
		return runLength(i, j, -1, 0, colour) + runLength(i, j, 1, 0, colour) >= 2
			|| runLength(i, j, 0, -1, colour) + runLength(i, j, 0, 1, colour) >= 2;
	}

	/// <summary>
	/// Joins lines that share a tile and puts their tiles in clear. A group with five in a line
	/// leaves a jewel, one across both ways a bomb tile, four in a line a row or column tile: at
	/// the moved tile when it is in the group, else at the crossing or the middle. Returns the
	/// bonus points for tiles past the shortest line.
	/// </summary>
	public int groupLines(List<List<CalSelf>> lines, List<CalSelf> clear, List<Make> makes)
	{
		ScoreRule rule = CSVDataInfo.GetInstance.RemoveScores[0];
		int bonus = 0;
		bool[] done = new bool[lines.Count];
		for (int a = 0; a < lines.Count; a++)
		{
			if (done[a])
			{
				continue;
			}
			List<List<CalSelf>> group = new List<List<CalSelf>>();
			group.Add(lines[a]);
			done[a] = true;
			for (int g = 0; g < group.Count; g++)
			{
				for (int b = 0; b < lines.Count; b++)
				{
					if (!done[b] && shares(group[g], lines[b]))
					{
						group.Add(lines[b]);
						done[b] = true;
					}
				}
			}
			int longest = 0;
			bool isH = false, isV = false;
			CalSelf cross = null, place = null;
			List<CalSelf> longestLine = null;
			for (int g = 0; g < group.Count; g++)
			{
				List<CalSelf> line = group[g];
				bool horizontal = line[0].j == line[1].j;
				isH |= horizontal;
				isV |= !horizontal;
				if (line.Count > longest)
				{
					longest = line.Count;
					longestLine = line;
				}
				if (line.Count > rule.removecount)
				{
					bonus += (line.Count - rule.removecount) * rule.singlescore;
				}
				for (int k = 0; k < line.Count; k++)
				{
					if (clear.Contains(line[k]))
					{
						cross = line[k];
					}
					else
					{
						clear.Add(line[k]);
					}
					if (line[k] == calControl.movedTiles[0] || line[k] == calControl.movedTiles[1])
					{
						place = line[k];
					}
				}
			}
			if (longest < 4 && !(isH && isV))
			{
				continue;
			}
			if (place == null)
			{
				place = cross != null ? cross : longestLine[longest / 2];
			}
			int colour = colourOf(place);
			Make make = new Make();
			make.i = place.i;
			make.j = place.j;
			if (longest >= 5)
			{
				make.index = spet.jewel_index;
				make.tag = spet.jewel;
				bonus += rule.s_zuanshi;
				calControl.soundControl.playChangeExp();
			}
			else if (isH && isV)
			{
				make.index = specialIndex(colour, EXP);
				make.tag = spet.elements_6_tag[colour];
				bonus += rule.s_baozha;
				calControl.soundControl.playChangeHV();
			}
			else
			{
				make.index = specialIndex(colour, longestLine[0].j == longestLine[1].j ? LINE_H : LINE_V);
				make.tag = spet.elements_6_tag[colour];
				bonus += rule.s_hengshu;
				calControl.soundControl.playChangeOneKind();
			}
			makes.Add(make);
		}
		return bonus;
	}

	bool shares(List<CalSelf> a, List<CalSelf> b)
	{
		for (int k = 0; k < a.Count; k++)
		{
			if (b.Contains(a[k]))
			{
				return true;
			}
		}
		return false;
	}
	#endregion

	#region moves left
	/// <summary>
	/// True when no swap of two neighbours makes a line or sets off a jewel: the board is stuck.
	/// </summary>
	public bool calculateUnableRemove()
	{
		return !findMove(new CalSelf[2]);
	}

	/// <summary>
	/// Finds a swap that works and puts its two tiles in move.
	/// </summary>
	public bool findMove(CalSelf[] move)
	{
		for (int i = 0; i < calControl.M; i++)
		{
			for (int j = calControl.start_N; j < calControl.N; j++)
			{
				for (int d = 0; d < 2; d++)
				{
					int i2 = i + (d == 0 ? 1 : 0), j2 = j + (d == 1 ? 1 : 0);
					CalSelf a = at(i, j), b = at(i2, j2);
					if (a == null || b == null || calControl.isObstacles[i, j] || calControl.isObstacles[i2, j2])
					{
						continue;
					}
					bool works = kindOf(a) == JEWEL && colourOf(b) != 0 || kindOf(b) == JEWEL && colourOf(a) != 0;
					if (!works)
					{
						calControl.elements_self[i, j] = b;
						calControl.elements_self[i2, j2] = a;
						works = hasLineAt(i, j) || hasLineAt(i2, j2);
						calControl.elements_self[i, j] = a;
						calControl.elements_self[i2, j2] = b;
					}
					if (works)
					{
						move[0] = a;
						move[1] = b;
						return true;
					}
				}
			}
		}
		return false;
	}
	#endregion

	#region clearing
	/// <summary>
	/// What swapping two tiles sets off with no line needed: a jewel with a colour clears that
	/// colour (turning it into the other special first when it is one), two jewels the board, two
	/// specials a cross, three rows and columns, or a 5x5 square. Null when it is no such pair.
	/// </summary>
	public List<CalSelf> exchangeSpecial(CalSelf a, CalSelf b, HashSet<CalSelf> fired)
	{
		ScoreRule rule = CSVDataInfo.GetInstance.RemoveScores[0];
		int ka = kindOf(a), kb = kindOf(b);
		if (ka == JEWEL && kb != JEWEL)
		{
			CalSelf temp = a; a = b; b = temp;
			ka = kindOf(a); kb = JEWEL;
		}
		List<CalSelf> clear = new List<CalSelf>();
		SoundControl sound = calControl.soundControl;
		if (ka == JEWEL && kb == JEWEL)
		{
			addArea(clear, 0, calControl.M - 1, calControl.start_N, calControl.N - 1);
			addScore(rule.zuanshizuanshi);
			fired.Add(a);
			sound.playOneKindOneKind();
		}
		else if (kb == JEWEL && colourOf(a) != 0)
		{
			int colour = colourOf(a);
			for (int i = 0; i < calControl.M; i++)
			{
				for (int j = calControl.start_N; j < calControl.N; j++)
				{
					CalSelf cs = at(i, j);
					if (colourOf(cs) != colour)
					{
						continue;
					}
					if (ka != NORMAL && ka != OTHER && kindOf(cs) == NORMAL)
					{
						int kind = ka == EXP ? EXP : Random.Range(LINE_H, LINE_V + 1);
						calControl.pool.setElement(cs, specialIndex(colour, kind), cs.tag);
					}
					clear.Add(cs);
				}
			}
			if (ka == NORMAL || ka == OTHER) { addScore(rule.zuanshi); sound.playOneKind(); }
			else if (ka == EXP) { addScore(rule.baozhazuanshi); sound.playExp_OneKind(); }
			else { addScore(rule.hengshuzuanshi); sound.playOneKind_HV(); }
		}
		else if (ka != NORMAL && ka != OTHER && ka != JEWEL && kb != NORMAL && kb != OTHER)
		{
			int reach = ka == EXP && kb == EXP ? 2 : (ka == EXP || kb == EXP ? 1 : 0);
			if (reach == 2)
			{
				addArea(clear, b.i - 2, b.i + 2, b.j - 2, b.j + 2);
				addScore(rule.baozhabaozha);
				sound.playExp_Exp();
			}
			else
			{
				addArea(clear, b.i - reach, b.i + reach, calControl.start_N, calControl.N - 1);
				addArea(clear, 0, calControl.M - 1, b.j - reach, b.j + reach);
				if (reach == 1) { addScore(rule.hengshubaozha); sound.playExp_HV(); }
				else { addScore(rule.hengshu * 2); sound.play_HV(); }
			}
			fired.Add(a);
			fired.Add(b);
		}
		else
		{
			return null;
		}
		if (!clear.Contains(a)) clear.Add(a);
		if (!clear.Contains(b)) clear.Add(b);
		fired.Add(b);
		return clear;
	}

	void addArea(List<CalSelf> clear, int i1, int i2, int j1, int j2)
	{
		for (int i = i1; i <= i2; i++)
		{
			for (int j = j1; j <= j2; j++)
			{
				CalSelf cs = at(i, j);
				if (cs != null && !calControl.isObstacles[i, j] && cs.index_element != spet.find_index_start && !clear.Contains(cs))
				{
					clear.Add(cs);
				}
			}
		}
	}

	/// <summary>
	/// Removes the tiles in clear and what the specials among them set off (a row, a column, the
	/// 3x3 around, or a jewel's colour), counts the cleared colours toward the tasks, opens the
	/// password doors next to a cleared tile of their colour, scores it all for this link of the
	/// chain and leaves the new specials. Returns how long to wait before the tiles fall.
	/// </summary>
	public float blast(List<CalSelf> clear, HashSet<CalSelf> fired, List<Make> makes, int bonus, int linkCount)
	{
		ScoreRule rule = CSVDataInfo.GetInstance.RemoveScores[0];
		SoundControl sound = calControl.soundControl;
		for (int k = 0; k < clear.Count; k++)
		{
			CalSelf cs = clear[k];
			int kind = kindOf(cs);
			if (fired.Contains(cs) || kind == NORMAL || kind == OTHER)
			{
				continue;
			}
			fired.Add(cs);
			if (kind == LINE_H)
			{
				addArea(clear, 0, calControl.M - 1, cs.j, cs.j);
				bonus += rule.hengshu;
				sound.play_HV();
			}
			else if (kind == LINE_V)
			{
				addArea(clear, cs.i, cs.i, calControl.start_N, calControl.N - 1);
				bonus += rule.hengshu;
				sound.play_HV();
			}
			else if (kind == EXP)
			{
				addArea(clear, cs.i - 1, cs.i + 1, cs.j - 1, cs.j + 1);
				bonus += rule.baozha;
				sound.playExp();
			}
			else
			{
				int colour = Random.Range(1, 7);
				for (int i = 0; i < calControl.M; i++)
				{
					for (int j = calControl.start_N; j < calControl.N; j++)
					{
						if (colourOf(at(i, j)) == colour && !clear.Contains(at(i, j)))
						{
							clear.Add(at(i, j));
						}
					}
				}
				bonus += rule.zuanshi;
				sound.playOneKind();
			}
		}
		List<Vector2> heads = new List<Vector2>();
		int tiles = 0;
		for (int k = 0; k < clear.Count; k++)
		{
			CalSelf cs = clear[k];
			if (cs == null)
			{
				continue;
			}
			int colour = colourOf(cs);
			if (colour != 0)
			{
				tiles++;
				string key = getKey(colour);
				if (calScore.taskHashNew.ContainsKey(key))
				{
					calControl.jewelFuntion.produce(calControl.elementPos[cs.i, cs.j], cs.tag, 0.8f);
				}
				findHeads(cs.i, cs.j, cs.tag, heads);
			}
			if (cs.index_element == spet.zhaDan_index)
			{
				bonus += rule.zhadan;
			}
			destoryElemet(cs.i, cs.j, null);
		}
		float multiple = linkCount >= rule.linkcount ? 1f + (rule.multiple - 1f) * (linkCount - rule.linkcount + 1) : 1f;
		addScore(Mathf.RoundToInt((tiles * rule.singlescore + bonus) * multiple));
		for (int k = 0; k < makes.Count; k++)
		{
			if (at(makes[k].i, makes[k].j) == null)
			{
				calControl.pool.produce(makes[k].index, makes[k].tag, makes[k].i, makes[k].j, calControl.elementPos[makes[k].i, makes[k].j]);
			}
		}
		float wait = 0.25f;
		for (int k = 0; k < heads.Count; k++)
		{
			calControl.passWordDoor.clearUpPassWordDoor((int)heads[k].x, (int)heads[k].y);
			// The door's bodies go one every 0.1 s; the chain waits for the longest door.
			wait = Mathf.Max(wait, 0.1f * countBodies() + 0.15f);
		}
		return wait;
	}

	string getKey(int colour)
	{
		string[] keys = new string[]{calScore.key_red, calScore.key_orange, calScore.key_yellow, calScore.key_green, calScore.key_cyan, calScore.key_blue};
		return keys[colour - 1];
	}

	void findHeads(int i, int j, string tag, List<Vector2> heads)
	{
		if (!calControl.passWordDoor.isPassWordDoor)
		{
			return;
		}
		int[] di = new int[]{-1, 1, 0, 0};
		int[] dj = new int[]{0, 0, -1, 1};
		for (int d = 0; d < 4; d++)
		{
			CalSelf cs = at(i + di[d], j + dj[d]);
			if (cs != null && cs.effect == Effect.PassWordDoor && cs.tag == tag && !heads.Contains(new Vector2(cs.i, cs.j)))
			{
				heads.Add(new Vector2(cs.i, cs.j));
			}
		}
	}

	int countBodies()
	{
		int count = 0;
		for (int i = 0; i < calControl.M; i++)
		{
			for (int j = calControl.start_N; j < calControl.N; j++)
			{
				if (at(i, j) != null && at(i, j).effect == Effect.PassWordDoorBody)
				{
					count++;
				}
			}
		}
		return count;
	}

	/// <summary>
	/// Takes the tile at (i,j) off the board, with an effect played where it was.
	/// </summary>
	public void destoryElemet(int i, int j, GameObject effect)
	{
		CalSelf cs = calControl.elements_self[i, j];
		if (cs == null)
		{
			return;
		}
		if (effect != null)
		{
			GameObject eff = (GameObject)Instantiate(effect, calControl.elementPos[i, j] - new Vector3(0, 0, 2), effect.transform.rotation);
			Destroy(eff, 1f);
		}
		calControl.elements_self[i, j] = null;
		Destroy(cs.gameObject);
	}

	/// <summary>
	/// Adds points to the score: the star bar follows, a new star plays its sound, and a score
	/// task shows as done once its score is reached.
	/// </summary>
	public void addScore(int n)
	{
		calScore.integral += n;
		calScore.gameUICtrl.updateIntegralData();
		int stars = 0;
		for (int k = 0; k < 3; k++)
		{
			if (calScore.integral >= calScore.integral_123[k])
			{
				stars = k + 1;
			}
		}
		if (stars > calScore.starNumber)
		{
			calScore.starNumber = stars;
			calControl.soundControl.playStart(stars - 1);
			if (stars == 1 && calScore.isIntegralTask)
			{
				calScore.gameUICtrl.showTheTaskEnd("jifen");
			}
		}
	}
	#endregion
}
