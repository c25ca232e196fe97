/*
 * Holds designer-placed transforms that describe the paths event monsters take and hands out their
 * world positions. The Crood_Road classes group a start, an end and intermediate points.
 * EventMonstersCrood picks entries from its four arrays either at random or by a given index.
 */
using UnityEngine;
// Event 몬스터들의 좌표 조합 표현 클래스

using System;
[Serializable]
public class Crood_Road1
{
	public Transform TransStart;
	public Transform TransEnd;
}
[Serializable]
public class Crood_Road2
{
	public Transform TransStart;
	public Transform TransPoint;
	public Transform TransMiddlee;
	public Transform TransDestn;
	public Transform TransEnd;
}
[Serializable]
public class Crood_Road3
{
	public Transform TransStart;
	public Transform TransPoint1;
	public Transform TransPoint2;
	public Transform TransPoint3;
	public Transform TransMiddlee;
	public Transform TransDestn1;
	public Transform TransDestn2;
	public Transform TransDestn3;
	public Transform TransEnd;

}

public class EventMonstersCrood : MonoBehaviour 
{
	public Crood_Road1[] Lines;
	public Crood_Road1[] Cross;
	public Crood_Road2[] Tilde;

	public Crood_Road3[] Circle;


	// Use this for initialization
	void Start () 
	{
	}
	
	// Update is called once per frame
	void Update () 
	{
	}

	/// <summary>
	/// GetLineStart and GetLineEnd each draw their own index, so a start and an end may come from
	/// different entries.
	/// </summary>
	public Vector3 GetLineStart()
	{
		int _num		= UnityEngine.Random.Range(0, Lines.Length - 1);
		return Lines[_num].TransStart.position;
	}
	public Vector3 GetLineEnd()
	{
		int _num		= UnityEngine.Random.Range(0, Lines.Length - 1);
		return Lines[_num].TransEnd.position;
	}

	/// <summary>
	/// Always entry 12, so Cross must hold at least 13 elements.
	/// </summary>
	public Vector3 GetSManStart()
	{
		return Cross[12].TransStart.position;
	}
	public Vector3 GetSManEnd()
	{
		return Cross[12].TransEnd.position;
	}

	/// <summary>
	/// Returning an index rather than a position lets GetCrossStart and GetCrossEnd be called for
	/// the same entry.
	/// </summary>
	public int GetCrossIndex()
	{
		int _num		= UnityEngine.Random.Range(0, Cross.Length - 1);
		return _num;
	}

	public Vector3 GetCrossStart(int idx)
	{
		return Cross[idx].TransStart.position;
	}
	public Vector3 GetCrossEnd(int idx)
	{
		return Cross[idx].TransEnd.position;
	}

	public Crood_Road2 GetTildePos()
	{
		// An empty Tilde array makes the index access throw.
		int _num		= UnityEngine.Random.Range(0, Tilde.Length);
		return Tilde[_num];
	}

	public Crood_Road3 GetCirclePos()
	{
		// An empty Circle array makes the index access throw.
		int _num		= UnityEngine.Random.Range(0, Circle.Length);
		return Circle[_num];
	}
}
