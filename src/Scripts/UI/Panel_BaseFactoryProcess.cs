/*
 * Base component for factory-process panels: it holds an attached flag exposed through IsAttached
 * and declares empty virtual hooks for subclasses to override.
 */
using UnityEngine;

public class Panel_BaseFactoryProcess : MonoBehaviour {

    protected bool  bAttached = false;
	
	public bool	IsAttached { get { return bAttached; } set { bAttached = value; } }

	public virtual void InitFactoryProcess()
	{

	}

	public virtual void BelongToCard( int nIdx )
    {

    }

	public virtual void BelongToCard( int nIdx, bool bAttached )
	{

	}

	public virtual void RestoreDirectingPanel()
	{

	}


}
