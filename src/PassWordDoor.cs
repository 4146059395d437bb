/*
 * Clears password-door obstacles on calControl's grid. Door heads are registered with addHeads,
 * and clearUpPassWordDoor acts on a head at a given cell. checkHeadsBodys flood-fills the
 * PassWordDoorBody cells reachable from that head, separately in each of the four directions. It
 * marks each collected cell's name "over" so no cell is visited twice. Any direction whose bodies
 * touch another head is dropped. The clear coroutine then destroys the head and, 0.1 s apart, each
 * kept body, adding score to each. Finally it asks calControl to refresh. inIt resets the shared
 * state between uses.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class PassWordDoor : MonoBehaviour {

	public CalControl calControl;

	[HideInInspector]
	public bool isPassWordDoor;


	/// <summary>
	/// Indexed by getIndex of the head's tag. Entry 0 is also the effect spawned on every body
	/// cell.
	/// </summary>
	public GameObject[] eff_doors = new GameObject[7];
	public class HeadBodys
	{
		public int i;
		public int j;
		/// <summary>
		/// Each body cell is stored as (i, j) in the Vector2's x and y.
		/// </summary>
		public List<Vector2> bodys = new List<Vector2>();
	}
	List<HeadBodys> heads = new List<HeadBodys>();



	List<CalSelf> overG = new List<CalSelf>();
	List<Vector2> left = new List<Vector2>();
	List<Vector2> right = new List<Vector2>();
	List<Vector2> up = new List<Vector2>();
	List<Vector2> down = new List<Vector2>();
	/// <summary>
	/// Rebuilt on every clearing from the four shared lists, so a direction index m means the same
	/// side here, in add_Head_Bodys and in isOtherHeads.
	/// </summary>
	List<List<Vector2>> fourDir = new List<List<Vector2>>();


	bool[] isOtherHeads = new bool[4]; //分别对应左，右，上，下方向的四门头是否存在
	int curHead;

	enum Direction
	{
		UP,
		DOWN,
		LEFT,
		RIGHT
	}

	SpecialDataInfo spdi = SpecialDataInfo.GetInstance;

	public void inIt()
	{
		isPassWordDoor = false;
		heads.Clear();
		overG.Clear();
	}

	public void addHeads(int i,int j)
	{
		HeadBodys hb = new HeadBodys();
		hb.i = i;
		hb.j = j;
		heads.Add(hb);
	}

	public void clearUpPassWordDoor(int i,int j)
	{
		int l = heads.Count;
		if(l <= 0)
		{
			isPassWordDoor = false;
			return;
		}
		for(int m=0;m<l;m++)
		{
			// Only the first head registered at (i, j) is cleared; a cell with no head does
			// nothing.
			if(i==heads[m].i && j ==heads[m].j)
			{
				checkHeadsBodys(m);
				break;
			}
		}
	}

	void checkHeadsBodys(int m)
	{
		for(int i=0;i<isOtherHeads.Length;i++)
		{
			isOtherHeads[i] = false;
		}


		curHead = m;
		fourDir.Clear();
		left.Clear(); right.Clear(); up.Clear(); down.Clear();
		fourDir.Add(left);
		fourDir.Add(right);
		fourDir.Add(up);
		fourDir.Add(down);

		forFourDir(heads[m].i,heads[m].j);


		for(int i=0;i<isOtherHeads.Length;i++)
		{
			// Cells found in a direction that reached another head are not added, so they survive
			// this clearing.
			if(!isOtherHeads[i])
			{
				for(int j=0;j<fourDir[i].Count;j++)
				{
					heads[m].bodys.Add(fourDir[i][j]);
				}
			}
		}


		StartCoroutine(clear(m));
	}

	void forFourDir(int p,int r)
	{
		forLeft(p,r);
		forRight(p,r);
		forUp(p,r);
		forDown(p,r);
	}


	/// <summary>
	/// i is bounded by M and j by N: left and right step i, while up and down step j.
	/// </summary>
	void forLeft(int p,int r)
	{
		int dir = 1;
		if(p-dir>=0)
		{
			if(isBodyForTheHead(p-dir,r,Direction.RIGHT,0))
			{
				fourDir[0].Add(new Vector2(p-dir,r));
				add_Head_Bodys(0,p-dir,r);
			}
		}
	}
	void forRight(int p,int r)
	{

		int dir = 1;
		if(p+dir<calControl.M)
		{
			if(isBodyForTheHead(p+dir,r,Direction.LEFT,1))
			{
				fourDir[1].Add(new Vector2(p+dir,r));
				add_Head_Bodys(1,p+dir,r);
			}
		}
	}
	void forUp(int p,int r)
	{
		int dir = 1;
		if(r+dir<calControl.N)
		{
			if(isBodyForTheHead(p,r+dir,Direction.DOWN,2))
			{
				fourDir[2].Add(new Vector2(p,r+dir));
				add_Head_Bodys(2,p,r+dir);
			}
		}
	}
	void forDown(int p,int r)
	{
		int dir = 1;
		if(r-dir>=0)
		{
			if(isBodyForTheHead(p,r-dir,Direction.UP,3))
			{
				fourDir[3].Add(new Vector2(p,r-dir));
				add_Head_Bodys(3,p,r-dir);
			}
		}
	}

	/// <summary>
	/// Recursive flood fill from a body cell. It terminates because isBodyForTheHead returns false
	/// for cells already marked "over", and recursion depth can reach the number of connected body
	/// cells.
	/// </summary>
	void add_Head_Bodys(int m, int p, int r)
	{
		int dir = 1;
		if(p+dir<calControl.M)
		{
			if(isBodyForTheHead(p+dir,r,Direction.LEFT,m))
			{
				fourDir[m].Add(new Vector2(p+dir,r));
				add_Head_Bodys(m,p+dir,r);
			}
		}
		if(p-dir>=0)
		{
			if(isBodyForTheHead(p-dir,r,Direction.RIGHT,m))
			{
				fourDir[m].Add(new Vector2(p-dir,r));
				add_Head_Bodys(m,p-dir,r);
			}
		}

		if(r+dir<calControl.N)
		{
			if(isBodyForTheHead(p,r+dir,Direction.DOWN,m))
			{
				fourDir[m].Add(new Vector2(p,r+dir));
				add_Head_Bodys(m,p,r+dir);
			}
		}
		if(r-dir>=0)
		{
			if(isBodyForTheHead(p,r-dir,Direction.UP,m))
			{
				fourDir[m].Add(new Vector2(p,r-dir));
				add_Head_Bodys(m,p,r-dir);
			}
		}
	}

	bool isBodyForTheHead(int i,int j,Direction dir,int m)
	{
		// A name of "over" means the cell was already collected during this clearing.
		if(calControl.elements_self[i,j] == null || calControl.elements_self[i,j].name == "over")
		{
			return false;
		}


		CalSelf cs = calControl.elements_self[i,j];
		if(cs.effect==Effect.PassWordDoorBody)
		{




			// dir names the side the cell was reached from. That neighbour is not tested, because
			// it may be the current head or an already collected body.
			if(dir==Direction.UP)
			{
				if(judgeIsOtherHead(i-1,j,m) || judgeIsOtherHead(i+1,j,m) || judgeIsOtherHead(i,j-1,m)){return false;}
			}else if(dir==Direction.DOWN)
			{
				if(judgeIsOtherHead(i-1,j,m) || judgeIsOtherHead(i+1,j,m) || judgeIsOtherHead  (i,j+1,m)){return false;}
			}else if(dir==Direction.LEFT)
			{
				if(judgeIsOtherHead(i+1,j,m) || judgeIsOtherHead(i,j-1,m) || judgeIsOtherHead(i,j+1,m)){return false;}
			}else if(dir==Direction.RIGHT)
			{
				if(judgeIsOtherHead(i-1,j,m) || judgeIsOtherHead(i,j-1,m) || judgeIsOtherHead  (i,j+1,m)){return false;}
			}

			// Marking the cell here, before recursion continues, is what keeps the fill from
			// looping.
			calControl.elements_self[i,j].name = "over";
			overG.Add(calControl.elements_self[i,j]);
			
			return true;
		}
		return false;

	}


	bool judgeIsOtherHead(int i,int j,int m)
	{
		if(judgeIsOutBound(i,j)){return false;}
		if(calControl.elements_self[i,j] == null)
		{
			return false;
		}
		CalSelf cs = calControl.elements_self[i,j];
		// A door cell other than the current head flags direction m, which drops that whole
		// direction.
		if(cs.effect==Effect.PassWordDoor && (i != heads[curHead].i || j != heads[curHead].j))
		{
			isOtherHeads[m] = true;
			return true;
		}

		return false;
	}
	bool judgeIsOutBound(int i,int j)
	{
		if(i<0 || i >= calControl.M || j<0 || j>=calControl.N)
		{
			return true;
		}
		return false;
	}

	IEnumerator clear(int m)
	{
		calControl.soundControl.playObs();

		string missTag = string.Empty;
		if(calControl.elements_self[heads[m].i,heads[m].j]!=null)
		{
			missTag = calControl.elements_self[heads[m].i,heads[m].j].tag;
		}

		int index = getIndex(missTag);

		
		calControl.calProcedure.destoryElemet(heads[m].i,heads[m].j,eff_doors[index]);


		calControl.isObstacles[heads[m].i,heads[m].j] = false;

		// Each removed cell, head and bodies alike, earns this same score; a head with 4 bodies
		// adds it 5 times.
		int score = CSVDataInfo.GetInstance.RemoveScores[0].password;



		calControl.calProcedure.addScore(score);
		// Every visited cell is renamed here, including cells from dropped directions, so the next
		// clearing can collect them again.
		for(int i=0;i<overG.Count;i++)
		{
			if(overG[i] != null)
			{
				overG[i].name = "notOver";
			}
		}
		overG.Clear();

		int soundCount = 0;

		for(int i=0;i<heads[m].bodys.Count;i++)
		{

			int p = (int)heads[m].bodys[i].x;
			int r = (int)heads[m].bodys[i].y;
			
			calControl.calProcedure.destoryElemet(p,r,null);
			calControl.isObstacles[p,r] = false;
			calControl.calProcedure.addScore(score);

			soundCount++;
			// Sound plays only for the first five bodies, besides the head's sound.
			if(soundCount<=5)
			{
				calControl.soundControl.playObs();
			}
			if(eff_doors[0] != null)
			{


				// The effect is placed 2 units lower in z than the cell's position.
				Instantiate(eff_doors[0],calControl.elementPos[p,r]- new Vector3(0,0,2),eff_doors[0].transform.rotation);
			}

			yield return new WaitForSeconds(0.1f);
		}


		checkToRefreshElemet();
	}

	/// <summary>
	/// Moves go along paths with sine easing and destroys it when the move time ends.
	/// </summary>
	void setTailMove(GameObject go ,Vector3[] paths,float t)
	{
		Hashtable ht = new Hashtable();
		ht.Add("path",paths);
		ht.Add("easeType",iTween.EaseType.easeInOutSine);
		ht.Add("time",t);
		iTween.MoveTo(go,ht);
		Destroy(go,t);
	}


	int getIndex(string tag_)
	{
		// Index 0 is skipped, so tag 0, an empty tag or an unknown tag all map to 0.
		for(int i=1;i<spdi.elements_6_tag.Length;i++)
		{
			if(tag_ == spdi.elements_6_tag[i])
			{
				return i;
			}
		}
		return 0;
	}

	void checkToRefreshElemet()
	{

		// Runs only after every body has been destroyed.
		List<int>  num = calControl.judgeIsRepeatRefresh();
		StartCoroutine(calControl.judgeRefreshAgain_i(num));
	}

}
