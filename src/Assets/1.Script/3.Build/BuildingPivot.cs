/*
 * EditPivot scales a tk2d sprite to ObjSize, then places its object right of its parent by 0.64
 * per extra width unit.
 */
using UnityEngine;

public class BuildingPivot : MonoBehaviour {

	public tk2dSprite spr;
	
	public Vector2 ObjSize = new Vector2(1, 1);
	
	void Start () 
	{
		if(spr == null)
		{
			spr = gameObject.GetComponent<tk2dSprite>();
		}
	}


	// Update is called once per frame
	void Update () {
	
	}

	public void EditPivot()
	{
		spr.scale = new Vector3 (ObjSize.x, ObjSize.y, 1);

		// 건물 Pivot 자동 설정
		float nX = 0;
		float nY = 0;
		
		// A width of 3 gives the parent's x plus 1.28. The y and z values copy the parent's.
		nX = (gameObject.transform.parent.position.x + (((int)ObjSize.x - 1) * 0.64f));
		nY = gameObject.transform.parent.position.y;
		
		gameObject.transform.position = new Vector3(nX, nY, gameObject.transform.parent.position.z);

	}

}
