/*
 * Holds references to three item objects, each with a top and a bottom image.
 */
using UnityEngine;
using UnityEngine.UI;

public class ui_RealItems_Info : MonoBehaviour
{
	#region DECLARE
	public GameObject stItem1;
	public GameObject stItem2;
	public GameObject stItem3;
	public Image imgItem1_Top;
	public Image imgItem2_Top;
	public Image imgItem3_Top;
	public Image imgItem1_Bottom;
	public Image imgItem2_Bottom;
	public Image imgItem3_Bottom;
	#endregion

	#region STANDARD FUNCTION
	void Start()
	{
	}

	void Update()
	{
	}
	#endregion
	public void SetItems()
	{
		
	}

	#region BUTTON CLOSE
	/// <summary>
	/// Deactivates the panel rather than destroying it, so the same instance can be shown again.
	/// </summary>
	public void OnCloseUI()
	{
		gameObject.SetActive(false);
	}
	#endregion
}
