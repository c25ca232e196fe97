/*
 * Tints a building's tiles red while its trigger overlaps objects tagged "Iso", and otherwise
 * green when selected or white when not. The trigger callbacks set isCollider and keep a running
 * overlap count. SetChangeColor sets the selection and repaints every tile. Update clears the
 * overlap flag once Coll is disabled, and keeps selected tiles at their default tint in GAMING
 * mode. Nothing runs in a friend's town.
 */
using UnityEngine;

public class BuildIsoCheck : MonoBehaviour {

	public PolygonCollider2D Coll;
	/// <summary>
	/// Number of "Iso" enters minus exits. The tint clears only when this reaches zero or below.
	/// </summary>
	private int collsionCount = 0;
	public tk2dSprite[] singleTiles;
    public SpriteRenderer[] SpriteTiles;

	[HideInInspector]
	public bool isCollider = false;

	private bool isSelect = false;
	private Color colorDefault = Color.white;
	private Color colorCollider = new Color(0.875f, 0.547f, 0.547f, 1f);

    void Start()
    {
		collsionCount = 0;
    }

    void Update()
    {

		if(DataManager.Instance.isFriendTown) return;


		if(singleTiles.Length > 0)
		{
			// With Coll switched off, the overlap flag is cleared here by polling, and selected
			// tiles go back to their default tint.
			if(!Coll.enabled && isCollider)
			{
				if(isSelect)
				{
					foreach(tk2dSprite frTile in singleTiles)
					{
						if(frTile != null)
						{
							frTile.color = colorDefault;
						}
					}
				}

				isCollider = false;
			}
			
			
			// In GAMING mode, selected tiles are forced back to the default tint every frame,
			// which overrides any collision tint.
			if((int)GameManager.Instance().GameMode == (int)GameModeInfo.GAMING)
			{
				if(isSelect)
				{
					foreach(tk2dSprite frTile in singleTiles)
					{
						if(frTile != null)
						{
							if(frTile.color != colorDefault)
							{
								frTile.color = colorDefault;
							}
						}
					}
					
				}
			}
		}
		
		
		// This repeats the tk2d block for SpriteRenderer tiles. Both blocks run when both arrays
		// are non-empty.
		if(SpriteTiles.Length > 0)
		{
			if(!Coll.enabled && isCollider)
			{
				if(isSelect)
				{
					foreach(SpriteRenderer frTile in SpriteTiles)
					{
						if(frTile != null)
						{
							frTile.color = colorDefault;
						}
					}
				}
				
				isCollider = false;
			}
			
			
			if((int)GameManager.Instance().GameMode == (int)GameModeInfo.GAMING)
			{
				if(isSelect)
				{
					foreach(SpriteRenderer frTile in SpriteTiles)
					{
						if(frTile != null)
						{
							if(frTile.color != colorDefault)
							{
								frTile.color = colorDefault;
							}
						}
					}
					
				}
			}
		}
    }


	/// <summary>
	/// Unlike the trigger handlers, this repaints with the collision tint even when the building is
	/// not selected.
	/// </summary>
	public void SetChangeColor(bool _bSelect)
	{
		isSelect = _bSelect;

		if(isSelect)
		{
			colorDefault = new Color(0.43f, 0.838f, 0.234f, 1f);
		}
		else
		{
			colorDefault = Color.white;
		}

		colorCollider = new Color(0.875f, 0.547f, 0.547f, 1f);

		if(isCollider)
		{
			foreach(SpriteRenderer frTile in SpriteTiles)
			{
				if(frTile != null)
				{
					frTile.color = colorCollider;
				}
			}
			
			foreach(tk2dSprite frTile in singleTiles)
			{
				if(frTile != null)
				{
					frTile.color = colorCollider;
				}
			}
		}
		else
		{
			foreach(SpriteRenderer frTile in SpriteTiles)
			{
				if(frTile != null)
				{
					frTile.color = colorDefault;
				}
			}
			
			foreach(tk2dSprite frTile in singleTiles)
			{
				if(frTile != null)
				{
					frTile.color = colorDefault;
				}
			}
		}

	}


    /// <summary>
    /// Every "Iso" entry counts, but the tiles are painted only while the building is selected.
    /// </summary>
    void OnTriggerEnter2D(Collider2D other)
    {
		if(other.tag == "Iso")
        {
			if(isSelect)
			{
				foreach(SpriteRenderer frTile in SpriteTiles)
				{
					if(frTile != null)
					{
						frTile.color = colorCollider;
					}
				}
				
				foreach(tk2dSprite frTile in singleTiles)
				{
					if(frTile != null)
					{
						frTile.color = colorCollider;
					}
				}
			}

			isCollider = true;
			collsionCount++;
        }
    }

    void OnTriggerStay2D(Collider2D other)
    {
		// This re-raises the overlap flag after Update cleared it, and leaves the count unchanged.
		if(isCollider) return;
		
		if(other.tag == "Iso")
		{
			if(isSelect)
			{
				foreach(SpriteRenderer frTile in SpriteTiles)
				{
					if(frTile != null)
					{
						frTile.color = colorCollider;
					}
				}
				
				foreach(tk2dSprite frTile in singleTiles)
				{
					if(frTile != null)
					{
						frTile.color = colorCollider;
					}
				}
			}

			isCollider = true;
		}
    }

    void OnTriggerExit2D(Collider2D other)
    {
		if(other.tag == "Iso")
		{
			// For example, two overlaps give a count of 2. The first exit leaves 1 and the tint
			// stays; the second brings the count to 0 and restores the default.
			collsionCount--;

			if(collsionCount <= 0)
			{
				if(isSelect)
				{
					foreach(SpriteRenderer frTile in SpriteTiles)
					{
						if(frTile != null)
						{
							frTile.color = colorDefault;
						}
					}
					
					foreach(tk2dSprite frTile in singleTiles)
					{
						if(frTile != null)
						{
							frTile.color = colorDefault;
						}
					}
				}

				isCollider = false;
			}
		}
    }

}
