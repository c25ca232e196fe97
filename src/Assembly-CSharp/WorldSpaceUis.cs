using UnityEngine;

public class WorldSpaceUis : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
    }
    /// <summary>
    /// Does nothing outside GAMING mode. CheckGameObjectSelect runs before the quest UI is drawn.
    /// </summary>
    public void OnQuestBoard()
    {
        if (GameManager.Instance().GameMode != GameModeInfo.GAMING)
            return;

        GameManager.Instance().CheckGameObjectSelect();
        SceneManager.Instance().DrawGUI(SceneUI.Town_Quest);

    }
}
