/*
 * Builds, counts and removes a staggered grid of prefab instances under a "GridData" child of
 * FieldGrids. It also looks up blocks in BlockZone by name and toggles grid display on all of
 * them.
 */
using UnityEngine;

public class CtrlZone : MonoBehaviour
{
	public ActBlock[]		BlockZone;
	public GameObject		FieldGrids;
	public GameObject		GridPrefab;

	// Use this for initialization
	void Start()
	{
	}

	void LateUpdate()
	{
	}

	public bool isGridData()
	{
		Transform tran = FieldGrids.transform.Find( "GridData" );
		if( tran != null )
		{
			return true;
		}
		return false;
	}

	public void CreateGridData( Vector2 size )
	{
		// Fractional sizes round up through the < loop tests, so a width of 2.5 gives three
		// columns.
		if( size.x <= 0.00f || size.y <= 0.00f )
		{
			Debug.LogError( "GridCount Error! ( Count Size >= 1 )" );
			Debug.LogError( "Try again after deletion \"GridData\"" );
			return;
		}

		GameObject root = new GameObject( "GridData" );
		root.transform.parent = FieldGrids.transform;

		// Each row starts 0.64 further right and 0.32 lower, and each column steps +0.64 in x and
		// +0.32 in y; for size (2,2) the cells land at (-0.64,0), (0,0.32), (0,-0.32) and
		// (0.64,0).
		float _left = size.x * -0.64f;

		for( int row = 0; row < size.y; row++ )
		{
			float _Top = row * ( -1 * 0.32f );
			float x = _left + ( row * 0.64f );

			for( int col = 0; col < size.x; col++ )
			{
				x += 0.64f;

				GameObject go = Instantiate( GridPrefab,new Vector3( x,_Top,0.00f ),Quaternion.identity ) as GameObject;
				go.name = col.ToString() + "," + row.ToString();
				go.transform.parent = root.transform;
				_Top += 0.32f;
			}
		}

		Debug.Log( "Create GridData Success!, " + size.x.ToString() + " X " + size.y.ToString() + ", Total : " + ( size.x * size.y ).ToString() );
	}

	public int GetGridsCount()
	{
		// Throws if no GridData exists, since Find then returns null; check isGridData first.
		return FieldGrids.transform.Find( "GridData" ).childCount;
	}

	public void DeleteGridData()
	{
		if( isGridData() )
		{
			DestroyImmediate( FieldGrids.transform.Find( "GridData" ).gameObject );
		}
	}

	public bool isActiveBlock( int No )
	{
		// No = 3 looks up the block named "No3".
		string NumName = "No" + No.ToString();
		return isActiveBlock( NumName );
	}

	public bool isActiveBlock( string NumName )
	{
		for( int a = 0;a < BlockZone.Length;a ++ )
		{
			// The first block with that name decides the result; if no name matches, the result is
			// false.
			if( NumName == BlockZone[ a ].name )
			{
				return ( BlockZone[ a ].isBlockActive() );
			}
		}
		return false;
	}

	public void SetDrawActiveGrid()
	{
		for( int a = 0;a < BlockZone.Length;a ++ )
		{
			BlockZone[ a ].SetGridActive( true );
		}
	}

	public void SetUnDrawGrid()
	{
		for( int a = 0;a < BlockZone.Length;a ++ )
		{
			BlockZone[ a ].SetGridActive( false );
		}
	}
}
