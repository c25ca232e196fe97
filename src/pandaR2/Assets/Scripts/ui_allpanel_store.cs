using UnityEngine;
using UnityEngine.UI;

// 상점 패널 : 탭(ui_store_toggleMenu)으로 재료 상점 / 장식 상점의 카테고리를 고른다.
public class ui_allpanel_store : MonoBehaviour 
{
    public ui_store_item storeItem;
    public ui_store_deco storeDeco;
    public int ProsCategory;        // 프로스 상점(Town_Store_Pros)으로 열 때의 카테고리
    public Toggle ProsTab;          // 그 카테고리의 탭

    // TownUI[10].SendMessage("InitPros")
    public void InitPros()
    {
        ProsTab.isOn = true;
        SelectItem(ProsCategory);
    }

    public void SelectItem(int val)
    {
        if (storeItem != null)
        {
            storeItem.SelectList(val);
        }

        if (storeDeco != null)
        {
            storeDeco.SelectList(val);
        }

        SoundManager.Instance.PlaySound(FxSoundType.fx_Button);
    }

    // 재료 상점에서 다른 UI로 넘어갈 때 (SceneManager.DrawGUI)
    public void OnCloseUIEvent()
    {
    }
}
