/*
 * Shop overlay for swords and potions, reading and writing the shared counts in DataManager. marks
 * shows which of the two swords is equipped: index 0 lights the first mark and any other index
 * lights the second, refreshed on enable and after a purchase. Each purchase checks the balance,
 * deducts the cost, updates DataManager and saves the changed counts to PlayerPrefs. A failed
 * check only shows a toast.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShopUI : MonoBehaviour
{
    public GameObject[] marks;

    public Text gold;
    public Text dimond;

    private void OnEnable()
    {
        bool check = DataManager.selectSwordIndex == 0;
        marks[0].SetActive(check);
        marks[1].SetActive(!check);
    }

    void Start()
    {
        gold.text = DataManager.goldNum.ToString();
        dimond.text = DataManager.dimandNum.ToString();
    }

    private void Update()
    {
        gold.text = DataManager.goldNum.ToString();
        dimond.text = DataManager.dimandNum.ToString();
    }

    public void SwordBtnClick(int index)
    {
        AudioManager.Instance.PlayerBtnSound();
        // Clicking the equipped sword is rejected before any cost check, so it is never paid for
        // twice in a row.
        if(index == DataManager.selectSwordIndex)
        {
            Toast.Instance.ShowToast("这件装备已经穿在身上了!");
            return;
        }

        if(index == 0)
        {
            // Sword 0 costs 136 gold. With 136 gold the check passes and leaves 0; with 135 it
            // fails and nothing changes.
            if (DataManager.goldNum - 136 >= 0)
            {
                DataManager.selectSwordIndex = index;
                DataManager.goldNum -= 136;
                bool temp = index == 0;
                marks[0].SetActive(temp);
                marks[1].SetActive(!temp);
                Toast.Instance.ShowToast("购买成功,自动装备");
                PlayerPrefs.SetInt("Gold", DataManager.goldNum);
            }
            else
            {
                Toast.Instance.ShowToast("金币不足,购买失败");
            }
        }
        
        if(index == 1)
        {
            // Sword 1 costs 88 diamonds instead of gold. temp is false here, so marks[1] is lit.
            if(DataManager.dimandNum - 88 >= 0)
            {
                DataManager.selectSwordIndex = index;
                DataManager.dimandNum -= 88;
                bool temp = index == 0;
                marks[0].SetActive(temp);
                marks[1].SetActive(!temp);
                Toast.Instance.ShowToast("购买成功,自动装备");
                PlayerPrefs.SetInt("Dimond", DataManager.dimandNum);
            }
            else
            {
                Toast.Instance.ShowToast("钻石不足,购买失败");
            }
        }
    }

    public void BackBtnClick()
    {
        AudioManager.Instance.PlayerBtnSound();
        gameObject.SetActive(false);
        Singleton<CallAndroid>.GetInstance.CallingAndroid("JniInit");
    }

    public void SmallClick()
    {
        AudioManager.Instance.PlayerBtnSound();
        // A small potion costs 88 gold, and gold and the new count are saved together so both keys
        // match DataManager.
        if(DataManager.goldNum - 88 >= 0)
        {
            DataManager.goldNum -= 88;
            DataManager.smallDrugNum++;
            Toast.Instance.ShowToast("购买成功,现有" + DataManager.smallDrugNum + "个");
            PlayerPrefs.SetInt("Gold", DataManager.goldNum);
            PlayerPrefs.SetInt("SmallDrug", DataManager.smallDrugNum);
        }
        else
        {
            Toast.Instance.ShowToast("金币不足,购买失败");
        }
    }

    public void BigClick()
    {
        AudioManager.Instance.PlayerBtnSound();
        // Large potion: 188 gold per unit, otherwise the same as SmallClick.
        if(DataManager.goldNum - 188 >= 0)
        {
            DataManager.goldNum -= 188;
            DataManager.bigDrugNum++;
            Toast.Instance.ShowToast("购买成功,现有" + DataManager.bigDrugNum + "个");
            PlayerPrefs.SetInt("Gold", DataManager.goldNum);
            PlayerPrefs.SetInt("BigDrug", DataManager.bigDrugNum);
        }
        else
        {
            Toast.Instance.ShowToast("金币不足,购买失败");
        }  
    }
}
