/*
 * Holds up to maxSlotCount chosen ProsInfo entries in fixed slots, each shown by a child image,
 * and forwards every change to the grandparent transform through SendMessage. OnEnable empties all
 * slots. OnSelectPros fills a slot and OnDeselectPros frees one, keeping curCnt equal to the
 * number of used slots. OnClickConfirm then hands the whole slot array upward.
 */
using UnityEngine;
using UnityEngine.UI;

public class ui_ProsSlot : MonoBehaviour {

    ProsInfo[] prosInfo;
    bool[] usedFlag;
    Image[] imgPros;
    int curCnt;

    public int maxSlotCount;

    void Awake()
    {
        // An inspector value of zero means unset, so three slots are used, and the arrays are
        // sized only after this.
        if (maxSlotCount == 0)
            maxSlotCount = 3;

        prosInfo = new ProsInfo[maxSlotCount];
        usedFlag = new bool[maxSlotCount];
        imgPros = new Image[maxSlotCount];

        imgPros[0] = transform.FindChild("slot_00/Image_pros").GetComponent<Image>();
        imgPros[1] = transform.FindChild("slot_01/Image_pros").GetComponent<Image>();
        imgPros[2] = transform.FindChild("slot_02/Image_pros").GetComponent<Image>();

        // The array was just allocated, so each entry is null and each slot image starts hidden.
        for (int i = 0; i < maxSlotCount; i++) 
        {
            if (prosInfo[i] == null)
                imgPros[i].enabled = false;
        }
    }

    void OnEnable()
    {
        for (int i = 0; i < maxSlotCount; i++) 
		{
            imgPros[i].enabled = false;
		}

        // Clears the slots each time the object is enabled, so a reopened panel starts empty with
        // a count of zero.
        for (int i = 0; i < usedFlag.Length; i++) {
            usedFlag[i] = false;
            prosInfo[i] = null;
		}

        curCnt = 0;
    }

    public void OnSelectPros(ProsInfo info)
    {
        if (curCnt < maxSlotCount)
		{
            // Takes the first free slot, so a freed slot 0 is refilled before later ones. The
            // grandparent is told only when a slot is actually taken. No duplicate check is made,
            // so the same info can fill two slots.
            for (int i = 0; i < maxSlotCount; i++) 
			{
                if (!usedFlag[i]) 
				{
                    usedFlag[i] = true;
                    prosInfo[i] = info;

                    imgPros[i].sprite = prosInfo[i].Image;
                    imgPros[i].enabled = true;

                    curCnt += 1;

                    transform.parent.parent.SendMessage("OnSelectPros", info);

                    break;
				}
			}
		}
    }
    public void OnDeselectPros(ProsInfo info)
    {
        if (curCnt > 0)
        {
            for (int i = 0; i < maxSlotCount; i++)
            {
                // usedFlag is tested first, so empty slots with null info are never read; only the
                // first slot whose GameName matches is freed.
                if (usedFlag[i] && (prosInfo[i].GameName == info.GameName))
                {
                    imgPros[i].enabled = false;
                    imgPros[i].sprite = null;

                    prosInfo[i] = null;

                    usedFlag[i] = false;
                    curCnt -= 1;

                    transform.parent.parent.SendMessage("OnDeselectPros", info);

                    break;
                }
            }
        }
    }

    public void OnClickConfirm()
    {
        if (curCnt > 0)
        {
            // Empty slots are sent as null entries inside the array.
            transform.parent.parent.SendMessage("OnClickConfirm", prosInfo);
        }
    }

}
