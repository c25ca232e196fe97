/*
 * Places a profession unit prefab, or an empty placeholder when the type is None, at a grid cell
 * of a block zone, parented under this object.
 */
using UnityEngine;

public class CtrlUnit : MonoBehaviour {
	public GameObject		PrefabFarmer;
	public GameObject		PrefabEngineer;
	public GameObject		PrefabAdventure;
	public GameObject		PrefabMerchant;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	/// <summary> 블럭위치 세팅값으로 인해 지형에 대해 EmptyObject 생성 </summary>
	public void CreateEmptyObject( BlockType block, int gridIndex )
	{
		// The name records block and index, e.g. "New_GameObject_<block>_3" for cell 3.
		GameObject go = new GameObject("New_GameObject_"+block.ToString()+"_"+gridIndex.ToString());
		go.transform.parent = this.gameObject.transform;
		// gridIndex is 1-based and the block's integer value indexes BlockZone, so block 0 with
		// gridIndex 1 reads BlockZone[0]._GridPos[0].
		go.transform.position = GameManager.Instance()._ZoneCtrl.BlockZone[block.GetHashCode()]._GridPos[gridIndex - 1];
	}

	public void CreatePros(ProsType type, BlockType block, int gridIndex )
	{
		if( type != ProsType.None )
		{
			GameObject go = null;

			if( type == ProsType.Farmer )
			{
				go = Instantiate( PrefabFarmer );
			}
			else if( type == ProsType.Engineer )
			{
				go = Instantiate( PrefabEngineer );
			}
			else if( type == ProsType.Adventurer )
			{
				go = Instantiate( PrefabAdventure );
			}
			else if( type == ProsType.Merchant )
			{
				go = Instantiate( PrefabMerchant );
			}

			go.transform.parent = this.gameObject.transform;
			// Uses the same 1-based cell lookup as CreateEmptyObject.
			go.transform.position = GameManager.Instance()._ZoneCtrl.BlockZone[block.GetHashCode()]._GridPos[gridIndex - 1];

		}else{
			CreateEmptyObject (block, gridIndex);
		}
	}
}
